namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the Autoscroll profile type.
    /// </summary>
    public enum Autoscroll : byte
    {
        /// <summary>
        /// Speeds rise from None to Fast; Invalid marks a missing value.
        /// </summary>
        None = 0,
        Slow = 1,
        Medium = 2,
        Fast = 3,
        Invalid = Fit.UInt8Invalid
    }
} // namespace
