/*
 * Converts between Apple Foundation and CoreLocation values and the app's own types: dates in both
 * directions, and a native location into a coordinate whose speed is changed from metres per
 * second to kilometres per hour.
 */
using System;
using CoreLocation;
using Foundation;
using Pe;

namespace QvxAppShared.Native
{

    public class AppConverters
    {
        public static DateTime ToDateTime(NSDate raw)
        {
            // NSDate counts seconds from 1 January 2001, so 86400 seconds gives 2 January 2001 at
            // UTC midnight, expressed in local time.
            return new DateTime(2001, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(raw.SecondsSinceReferenceDate).ToLocalTime();
        }

        public static NSDate ToNSDate(DateTime date)
        {
            // A DateTime of unspecified kind is taken as UTC, so 12:00 with no kind is cast as
            // 12:00 UTC.
            if (date.Kind == DateTimeKind.Unspecified)
            {
                date = DateTime.SpecifyKind(date, DateTimeKind.Utc);
            }

            return (NSDate)date;
        }

        public static LanraVia.Geo.Coordinate ToCoordinate(CLLocation nativeLocation)
        {
            // A negative speed or course, which CoreLocation reports for an invalid reading, is
            // stored as 0. A speed of 5 m/s is stored as 18 km/h.
            return new LanraVia.Geo.Coordinate(nativeLocation.Coordinate.Latitude, nativeLocation.Coordinate.Longitude, nativeLocation.Altitude)
            {
                Speed = nativeLocation.Speed >= 0 ? (nativeLocation.Speed * 3.6) : 0, // m/s => km/h
                Course = nativeLocation.Course >= 0 ? nativeLocation.Course : 0,
                Datetime = ToDateTime(nativeLocation.Timestamp),
                More =
                {
		            HorizontalAccuracy = nativeLocation.HorizontalAccuracy,
		            VerticalAccuracy = nativeLocation.VerticalAccuracy
                }
	        };
        }
    }

}
