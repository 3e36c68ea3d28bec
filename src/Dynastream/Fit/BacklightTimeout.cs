namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the BacklightTimeout profile type.
    /// </summary>
    public static class BacklightTimeout
    {
        /// <summary>
        /// Only 0 (Infinite) and Invalid are named; any other byte is a plain value.
        /// </summary>
        public const byte Infinite = 0x00;
        public const byte Invalid = Fit.UInt8Invalid;
    }
} // namespace
