// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: the small part of the FIT profile that
// this program reads (message names; field names, base types, scale and offset). Other fields are "unknown".
namespace Dynastream.Fit
{
    public static class Profile
    {
        /// <summary>
        /// The table holds only a few fields of a few messages, while the published FIT profile
        /// defines many more; Record, for instance, also has distance and power there. Any field
        /// left out here gives null from GetField.
        /// </summary>
        static readonly (ushort Mesg, byte Num, string Name, byte Type, double Scale, double Offset)[] Fields =
        {
            (MesgNum.FileId, 0, "Type", 0x00, 1, 0),
            (MesgNum.FileId, 1, "Manufacturer", 0x84, 1, 0),
            (MesgNum.FileId, 2, "Product", 0x84, 1, 0),
            (MesgNum.FileId, 3, "SerialNumber", 0x8C, 1, 0),
            (MesgNum.FileId, 4, "TimeCreated", 0x86, 1, 0),
            (MesgNum.FileId, 5, "Number", 0x84, 1, 0),
            (MesgNum.UserProfile, 0, "FriendlyName", 0x07, 1, 0),
            (MesgNum.UserProfile, 1, "Gender", 0x00, 1, 0),
            (MesgNum.UserProfile, 2, "Age", 0x02, 1, 0),
            (MesgNum.UserProfile, 4, "Weight", 0x84, 10, 0),
            (MesgNum.Session, 2, "StartTime", 0x86, 1, 0),
            (MesgNum.Session, 3, "StartPositionLat", 0x85, 1, 0),
            (MesgNum.Session, 4, "StartPositionLong", 0x85, 1, 0),
            (MesgNum.Session, 7, "TotalElapsedTime", 0x86, 1000, 0),
            (MesgNum.Session, 8, "TotalTimerTime", 0x86, 1000, 0),
            (MesgNum.Session, 9, "TotalDistance", 0x86, 100, 0),
            (MesgNum.Session, 14, "AvgSpeed", 0x84, 1000, 0),
            (MesgNum.Session, 15, "MaxSpeed", 0x84, 1000, 0),
            (MesgNum.Session, 16, "AvgHeartRate", 0x02, 1, 0),
            (MesgNum.Session, 17, "MaxHeartRate", 0x02, 1, 0),
            (MesgNum.Session, 26, "NumLaps", 0x84, 1, 0),
            (MesgNum.Lap, 2, "StartTime", 0x86, 1, 0),
            (MesgNum.Lap, 3, "StartPositionLat", 0x85, 1, 0),
            (MesgNum.Lap, 4, "StartPositionLong", 0x85, 1, 0),
            (MesgNum.Lap, 5, "EndPositionLat", 0x85, 1, 0),
            (MesgNum.Lap, 6, "EndPositionLong", 0x85, 1, 0),
            (MesgNum.Lap, 7, "TotalElapsedTime", 0x86, 1000, 0),
            (MesgNum.Lap, 8, "TotalTimerTime", 0x86, 1000, 0),
            (MesgNum.Lap, 9, "TotalDistance", 0x86, 100, 0),
            (MesgNum.Lap, 13, "AvgSpeed", 0x84, 1000, 0),
            (MesgNum.Lap, 14, "MaxSpeed", 0x84, 1000, 0),
            (MesgNum.Lap, 15, "AvgHeartRate", 0x02, 1, 0),
            (MesgNum.Lap, 16, "MaxHeartRate", 0x02, 1, 0),
            (MesgNum.Record, RecordMesg.FieldDefNum.PositionLat, "PositionLat", 0x85, 1, 0),
            (MesgNum.Record, RecordMesg.FieldDefNum.PositionLong, "PositionLong", 0x85, 1, 0),
            (MesgNum.Record, RecordMesg.FieldDefNum.Altitude, "Altitude", 0x84, 5, 500),
            (MesgNum.Record, RecordMesg.FieldDefNum.HeartRate, "HeartRate", 0x02, 1, 0),
            (MesgNum.Record, RecordMesg.FieldDefNum.Cadence, "Cadence", 0x02, 1, 0),
            (MesgNum.Record, RecordMesg.FieldDefNum.Speed, "Speed", 0x84, 1000, 0),
            (MesgNum.Record, RecordMesg.FieldDefNum.Temperature, "Temperature", 0x01, 1, 0),
            (MesgNum.Record, RecordMesg.FieldDefNum.AbsolutePressure, "AbsolutePressure", 0x86, 1, 0),
            (MesgNum.DeviceInfo, 11, "BatteryStatus", 0x02, 1, 0),
            (MesgNum.Course, 4, "Sport", 0x00, 1, 0),
            (MesgNum.Course, 5, "Name", 0x07, 1, 0),
            (MesgNum.Activity, 0, "TotalTimerTime", 0x86, 1000, 0),
            (MesgNum.Activity, 1, "NumSessions", 0x84, 1, 0),
            (MesgNum.Activity, 5, "LocalTimestamp", 0x86, 1, 0),
            (MesgNum.Monitoring, 3, "Cycles", 0x86, 2, 0),
            (MesgNum.Monitoring, 5, "ActivityType", 0x00, 1, 0),
        };

        /// <summary>A value-less field as the profile defines it, or null when the profile does not know it.
        /// Field 253 is the time stamp of every message.</summary>
        public static Field GetField(ushort mesgNum, byte fieldNum)
        {
            if (fieldNum == 253) return new Field(253, 0x86, "Timestamp", 1, 0);
            foreach (var f in Fields)
                if (f.Mesg == mesgNum && f.Num == fieldNum) return new Field(f.Num, f.Type, f.Name, f.Scale, f.Offset);
            return null;
        }

        internal static string GetMesgName(ushort mesgNum)
        {
            switch (mesgNum)
            {
                case MesgNum.FileId: return "FileId";
                case MesgNum.UserProfile: return "UserProfile";
                case MesgNum.Session: return "Session";
                case MesgNum.Lap: return "Lap";
                case MesgNum.Record: return "Record";
                case MesgNum.DeviceInfo: return "DeviceInfo";
                case MesgNum.Course: return "Course";
                case MesgNum.Activity: return "Activity";
                case MesgNum.Monitoring: return "Monitoring";
                case MesgNum.FieldDescription: return "FieldDescription";
                case MesgNum.DeveloperDataId: return "DeveloperDataId";
                // Messages the published profile does name, such as event or hrv, fall to
                // "unknown" here because only eleven numbers are listed.
                default: return "unknown";
            }
        }
    }
}
