// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: a FIT time stamp, seconds since
// 1989-12-31 00:00 UTC.
namespace Dynastream.Fit
{
    public class DateTime
    {
        static readonly System.DateTime Epoch = new System.DateTime(1989, 12, 31, 0, 0, 0, System.DateTimeKind.Utc);
        readonly uint _timeStamp;

        public DateTime(uint timeStamp)
        {
            _timeStamp = timeStamp;
        }

        public uint GetTimeStamp() => _timeStamp;

        /// <summary>The time in UTC.</summary>
        public System.DateTime GetDateTime() => Epoch.AddSeconds(_timeStamp);

        public override string ToString() => GetDateTime().ToString();
    }
}
