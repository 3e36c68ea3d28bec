/*
 * Bit flags for a 16-bit attitude validity value, one distinct bit per constant from 0x0001 to
 * 0x1000, set with OR and tested with AND; for example PitchValid | RollValid is 0x0006. Invalid
 * reuses Fit's 16-bit invalid marker.
 */
namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the AttitudeValidity profile type.
    /// </summary>
    public static class AttitudeValidity
    {
        public const ushort TrackAngleHeadingValid = 0x0001;
        public const ushort PitchValid = 0x0002;
        public const ushort RollValid = 0x0004;
        public const ushort LateralBodyAccelValid = 0x0008;
        public const ushort NormalBodyAccelValid = 0x0010;
        public const ushort TurnRateValid = 0x0020;
        public const ushort HwFail = 0x0040;
        public const ushort MagInvalid = 0x0080;
        public const ushort NoGps = 0x0100;
        public const ushort GpsInvalid = 0x0200;
        public const ushort SolutionCoasting = 0x0400;
        public const ushort TrueTrackAngle = 0x0800;
        public const ushort MagneticHeading = 0x1000;
        public const ushort Invalid = Fit.UInt16Invalid;
    }
} // namespace
