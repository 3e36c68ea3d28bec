namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the CameraOrientationType profile type.
    /// </summary>
    public enum CameraOrientationType : byte
    {
        /// <summary>
        /// The stored value is an index, not degrees: 2 means 180.
        /// </summary>
        CameraOrientation0 = 0,
        CameraOrientation90 = 1,
        CameraOrientation180 = 2,
        CameraOrientation270 = 3,
        Invalid = Fit.UInt8Invalid
    }
} // namespace
