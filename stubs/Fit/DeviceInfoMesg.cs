// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: the device_info message.
namespace Dynastream.Fit
{
    public class DeviceInfoMesg : Mesg
    {
        public DeviceInfoMesg(Mesg mesg) : base(mesg) { }

        public DateTime GetTimestamp() => GetTime(253);
        /// <summary>One of the BatteryStatus constants.</summary>
        public byte? GetBatteryStatus() => Get<byte>(11);
    }
}
