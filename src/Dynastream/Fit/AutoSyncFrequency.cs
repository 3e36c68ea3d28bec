namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the AutoSyncFrequency profile type.
    /// </summary>
    public enum AutoSyncFrequency : byte
    {
        /// <summary>
        /// Never disables auto sync; Invalid marks a missing value.
        /// </summary>
        Never = 0, //Do not auto sync
        Occasionally = 1,
        Frequent = 2,
        OnceADay = 3,
        Remote = 4, //Upload from remote
        Invalid = Fit.UInt8Invalid
    }
} // namespace
