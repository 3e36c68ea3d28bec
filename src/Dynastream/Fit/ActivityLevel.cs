namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the ActivityLevel profile type.
    /// </summary>
    public enum ActivityLevel : byte
    {
        /// <summary>
        /// Levels rise from Low to High; Invalid marks a missing value.
        /// </summary>
        Low = 0,
        Medium = 1,
        High = 2,
        Invalid = Fit.UInt8Invalid
    }
} // namespace
