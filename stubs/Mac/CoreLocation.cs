// Replacement for macOS CoreLocation (Xamarin.Mac), which runs only on macOS: a location value with the members
// the first commit reads. Speed and course are negative when invalid, as CoreLocation reports them.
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
}
