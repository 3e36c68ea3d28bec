// Stand-in for the Garmin FIT SDK (Dynastream.Fit), which no registry serves: the base-type constants of the SDK's
// Fit class that the first commit's profile types use.
namespace Dynastream.Fit
{
    public static class Fit
    {
        public const byte UInt8Invalid = 0xFF;
        public const ushort UInt16Invalid = 0xFFFF;
        public const uint UInt32Invalid = 0xFFFFFFFF;
    }
}
