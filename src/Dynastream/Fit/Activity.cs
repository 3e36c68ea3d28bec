namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the Activity profile type.
    /// </summary>
    public enum Activity : byte
    {
        /// <summary>
        /// Only Manual and AutoMultiSport are named; Invalid marks a missing value.
        /// </summary>
        Manual = 0,
        AutoMultiSport = 1,
        Invalid = Fit.UInt8Invalid
    }
} // namespace
