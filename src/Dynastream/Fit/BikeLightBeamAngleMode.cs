namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the BikeLightBeamAngleMode profile type.
    /// </summary>
    public static class BikeLightBeamAngleMode
    {
        /// <summary>
        /// Plain byte constants: 0 is Manual, 1 is Auto.
        /// </summary>
        public const byte Manual = 0x00;
        public const byte Auto = 0x01;
        public const byte Invalid = Fit.UInt8Invalid;
    }
} // namespace
