// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: the monitoring message. Its cycles field
// counts steps when walking or running and strokes (cycles / 2) when swimming or cycling.
namespace Dynastream.Fit
{
    public class MonitoringMesg : Mesg
    {
        public MonitoringMesg(Mesg mesg) : base(mesg) { }

        public DateTime GetTimestamp() => GetTime(253);
        public ActivityType? GetActivityType() => (ActivityType?)Get<byte>(5);
        public uint? GetSteps() => Get<uint>(3, true);
        public float? GetStrokes() => Get<float>(3);
        public float? GetCycles() => Get<float>(3);
    }
}
