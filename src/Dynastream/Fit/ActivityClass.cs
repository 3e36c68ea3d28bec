namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the ActivityClass profile type.
    /// </summary>
    public enum ActivityClass : byte
    {
        /// <summary>
        /// Level (0x7F) and Athlete (0x80) use disjoint bits of one byte.
        /// </summary>
        Level = 0x7F,
        LevelMax = 100,
        Athlete = 0x80,
        Invalid = Fit.UInt8Invalid
    }
} // namespace
