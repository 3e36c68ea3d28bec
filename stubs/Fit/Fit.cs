// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: the base-type constants of the Fit class
// that the first commit's profile types and FitManager use.
namespace Dynastream.Fit
{
    public static class Fit
    {
        public const byte UInt8Invalid = 0xFF;
        public const ushort UInt16Invalid = 0xFFFF;
        public const uint UInt32Invalid = 0xFFFFFFFF;
        /// <summary>Base-type byte of a signed 32-bit field (bit 7 marks a type with byte order).</summary>
        public const byte SInt32 = 0x85;
    }
}
