/*
 * Bit flags for detected activity kinds in a 32-bit value; None is zero and every other constant
 * but Invalid sets one bit, so Running | Walking gives 0x00000009. Invalid reuses Fit's 32-bit
 * marker.
 */
namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the AutoActivityDetect profile type.
    /// </summary>
    public static class AutoActivityDetect
    {
        public const uint None = 0x00000000;
        public const uint Running = 0x00000001;
        public const uint Cycling = 0x00000002;
        public const uint Swimming = 0x00000004;
        public const uint Walking = 0x00000008;
        public const uint Elliptical = 0x00000020;
        public const uint Sedentary = 0x00000400;
        public const uint Invalid = Fit.UInt32Invalid;
    }
} // namespace
