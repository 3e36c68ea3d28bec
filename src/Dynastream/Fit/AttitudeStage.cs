namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the AttitudeStage profile type.
    /// </summary>
    public enum AttitudeStage : byte
    {
        /// <summary>
        /// Stages rise from Failed to Valid; Invalid marks a missing value.
        /// </summary>
        Failed = 0,
        Aligning = 1,
        Degraded = 2,
        Valid = 3,
        Invalid = Fit.UInt8Invalid
    }
} // namespace
