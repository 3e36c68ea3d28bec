namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the BacklightMode profile type.
    /// </summary>
    public enum BacklightMode : byte
    {
        /// <summary>
        /// Off is 0. Modes are numbered 0 to 6, and Invalid marks a missing value.
        /// </summary>
        Off = 0,
        Manual = 1,
        KeyAndMessages = 2,
        AutoBrightness = 3,
        SmartNotifications = 4,
        KeyAndMessagesNight = 5,
        KeyAndMessagesAndSmartNotifications = 6,
        Invalid = Fit.UInt8Invalid
    }
} // namespace
