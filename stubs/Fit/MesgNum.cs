// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: global numbers of the messages read here.
namespace Dynastream.Fit
{
    public static class MesgNum
    {
        public const ushort FileId = 0;
        public const ushort UserProfile = 3;
        public const ushort Session = 18;
        public const ushort Lap = 19;
        public const ushort Record = 20;
        public const ushort DeviceInfo = 23;
        public const ushort Course = 31;
        public const ushort Activity = 34;
        public const ushort Monitoring = 55;
        public const ushort FieldDescription = 206;
        public const ushort DeveloperDataId = 207;
    }
}
