/*
 * Battery state codes 1 through 7, compared by equality rather than as bit flags, since Ok (3)
 * equals New | Good. Invalid reuses Fit's 8-bit marker.
 */
namespace Dynastream.Fit
{
    /// <summary>
    /// Implements the BatteryStatus profile type.
    /// </summary>
    public static class BatteryStatus
    {
        public const byte New = 0x01;
        public const byte Good = 0x02;
        public const byte Ok = 0x03;
        public const byte Low = 0x04;
        public const byte Critical = 0x05;
        public const byte Charging = 0x06;
        public const byte Unknown = 0x07;
        public const byte Invalid = Fit.UInt8Invalid;
    }
} // namespace
