namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the AutolapTrigger profile type.
    /// </summary>
    public enum AutolapTrigger : byte
    {
        Time = 0,
        Distance = 1,
        PositionStart = 2,
        PositionLap = 3,
        PositionWaypoint = 4,
        PositionMarked = 5,
        /// <summary>
        /// Off is a stored value (6), which is different from Invalid.
        /// </summary>
        Off = 6,
        Invalid = Fit.UInt8Invalid
    }
} // namespace
