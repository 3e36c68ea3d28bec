// Replacement for macOS CoreLocation (Xamarin.Mac), which runs only on macOS: a location value with the members
// the first commit reads, and the location service (CLLocationManager), which plays the fixes of the NMEA file named
// by the environment variable QVX_NMEA instead of a GPS receiver's. Speed, course and accuracies are negative when
// invalid, as CoreLocation reports them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Foundation;

namespace CoreLocation
{
    public struct CLLocationCoordinate2D
    {
        public CLLocationCoordinate2D(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude;
        public double Longitude;
    }

    public class CLLocation
    {
        public CLLocation(CLLocationCoordinate2D coordinate, double altitude, double hAccuracy, double vAccuracy, double course, double speed, NSDate timestamp)
        {
            Coordinate = coordinate;
            Altitude = altitude;
            HorizontalAccuracy = hAccuracy;
            VerticalAccuracy = vAccuracy;
            Course = course;
            Speed = speed;
            Timestamp = timestamp;
        }

        public CLLocationCoordinate2D Coordinate { get; }
        public double Altitude { get; }
        public double HorizontalAccuracy { get; }
        public double VerticalAccuracy { get; }
        // degrees from north
        public double Course { get; }
        // metres per second
        public double Speed { get; }
        public NSDate Timestamp { get; }
    }

    public class CLLocationsUpdatedEventArgs : EventArgs
    {
        public CLLocationsUpdatedEventArgs(CLLocation[] locations)
        {
            Locations = locations;
        }

        public CLLocation[] Locations { get; }
    }

    // The location service. StartUpdatingLocation plays the fixes of the NMEA file QVX_NMEA names (none when it names
    // none): the sentences of one time of day make one fix, RMC with status A gives position, date, speed (knots) and
    // course, GGA with a fix gives position and altitude; other sentences are skipped, checksums are not checked.
    // As CoreLocation does, the fixes are reported on the loop of the thread that started the updates (its
    // SynchronizationContext), in the file's order, each in its own LocationsUpdated, at the pace of their times as a
    // receiver delivers them. The playing is an async operation of that loop: the headless platform's loop runs until
    // the last fix has been handed on.
    public class CLLocationManager
    {
        public event EventHandler<CLLocationsUpdatedEventArgs> LocationsUpdated;

        public void StartUpdatingLocation()
        {
            var file = Environment.GetEnvironmentVariable("QVX_NMEA");
            if (string.IsNullOrEmpty(file))
                return;
            Play(ReadNmea(File.ReadAllLines(file)));
        }

        async void Play(List<CLLocation> fixes)
        {
            for (int i = 0; i < fixes.Count; i++)
            {
                if (i > 0)
                {
                    var seconds = fixes[i].Timestamp.SecondsSinceReferenceDate - fixes[i - 1].Timestamp.SecondsSinceReferenceDate;
                    await Task.Delay(TimeSpan.FromSeconds(seconds));
                }
                LocationsUpdated?.Invoke(this, new CLLocationsUpdatedEventArgs(new[] { fixes[i] }));
            }
        }

        class Fix
        {
            public string Time, Date;
            public double Lat, Lon, Alt = double.NaN, Speed = -1, Course = -1;
        }

        static List<CLLocation> ReadNmea(string[] lines)
        {
            var fixes = new List<Fix>();
            foreach (var line in lines)
            {
                var f = line.Split('*')[0].Trim().Split(',');
                bool rmc = f[0].EndsWith("RMC") && f.Length > 9 && f[2] == "A";
                bool gga = f[0].EndsWith("GGA") && f.Length > 9 && f[6] != "" && f[6] != "0";
                if (!rmc && !gga)
                    continue;
                if (fixes.Count == 0 || fixes[fixes.Count - 1].Time != f[1])
                    fixes.Add(new Fix { Time = f[1] });
                var fix = fixes[fixes.Count - 1];
                fix.Lat = Degrees(f[rmc ? 3 : 2], f[rmc ? 4 : 3] == "S");
                fix.Lon = Degrees(f[rmc ? 5 : 4], f[rmc ? 6 : 5] == "W");
                if (rmc)
                {
                    fix.Date = f[9];
                    fix.Speed = f[7] == "" ? -1 : Number(f[7]) * 1852 / 3600;
                    fix.Course = f[8] == "" ? -1 : Number(f[8]);
                }
                else if (f[9] != "")
                    fix.Alt = Number(f[9]);
            }
            // A fix without RMC takes the date of the fix before it (today's at the start).
            var date = DateTime.UtcNow.ToString("ddMMyy", CultureInfo.InvariantCulture);
            var locations = new List<CLLocation>();
            foreach (var fix in fixes)
            {
                date = fix.Date ?? date;
                var time = DateTime.ParseExact(date + fix.Time.Split('.')[0], "ddMMyyHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
                locations.Add(new CLLocation(new CLLocationCoordinate2D(fix.Lat, fix.Lon), double.IsNaN(fix.Alt) ? 0 : fix.Alt, 0, double.IsNaN(fix.Alt) ? -1 : 0, fix.Course, fix.Speed, (NSDate)time));
            }
            return locations;
        }

        static double Number(string s) => double.Parse(s, CultureInfo.InvariantCulture);

        // ddmm.mmmm (latitude) or dddmm.mmmm (longitude) to degrees
        static double Degrees(string s, bool negative)
        {
            var dm = Number(s);
            var deg = Math.Floor(dm / 100) + (dm % 100) / 60;
            return negative ? -deg : deg;
        }
    }
}
