// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: the record message (one track point).
namespace Dynastream.Fit
{
    public class RecordMesg : Mesg
    {
        public RecordMesg(Mesg mesg) : base(mesg) { }

        public static class FieldDefNum
        {
            public const byte PositionLat = 0;      // semicircles
            public const byte PositionLong = 1;     // semicircles
            public const byte Altitude = 2;         // m
            public const byte HeartRate = 3;        // bpm
            public const byte Cadence = 4;          // rpm
            public const byte Speed = 6;            // m/s
            public const byte Temperature = 13;     // °C
            public const byte AbsolutePressure = 91; // Pa
            public const byte Timestamp = 253;
        }
    }
}
