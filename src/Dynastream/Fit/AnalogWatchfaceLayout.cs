namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the AnalogWatchfaceLayout profile type.
    /// </summary>
    public enum AnalogWatchfaceLayout : byte
    {
        /// <summary>
        /// Three layouts numbered from 0; Invalid marks a missing value.
        /// </summary>
        Minimal = 0,
        Traditional = 1,
        Modern = 2,
        Invalid = Fit.UInt8Invalid
    }
} // namespace
