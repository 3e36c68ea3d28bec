// Replacement for the Itinero routing library (not served by any registry): a point of a route's shape.
namespace Itinero.LocalGeo
{
    public struct Coordinate
    {
        public Coordinate(float latitude, float longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            Elevation = null;
        }

        public float Latitude { get; set; }
        public float Longitude { get; set; }

        /// <summary>Meters; OSM ways carry none, so it stays null.</summary>
        public short? Elevation { get; set; }

        /// <summary>Great-circle distance in meters.</summary>
        internal static float DistanceInMeter(float lat1, float lon1, float lat2, float lon2)
        {
            double rad = System.Math.PI / 180.0;
            double dlat = (lat2 - lat1) * rad, dlon = (lon2 - lon1) * rad;
            double a = System.Math.Sin(dlat / 2) * System.Math.Sin(dlat / 2) +
                       System.Math.Cos(lat1 * rad) * System.Math.Cos(lat2 * rad) * System.Math.Sin(dlon / 2) * System.Math.Sin(dlon / 2);
            return (float)(2 * 6371000.0 * System.Math.Asin(System.Math.Min(1.0, System.Math.Sqrt(a))));
        }

        /// <summary>Initial bearing from the first point to the second, degrees clockwise from north (0..360).</summary>
        internal static double Bearing(float lat1, float lon1, float lat2, float lon2)
        {
            double rad = System.Math.PI / 180.0;
            double y = System.Math.Sin((lon2 - lon1) * rad) * System.Math.Cos(lat2 * rad);
            double x = System.Math.Cos(lat1 * rad) * System.Math.Sin(lat2 * rad) -
                       System.Math.Sin(lat1 * rad) * System.Math.Cos(lat2 * rad) * System.Math.Cos((lon2 - lon1) * rad);
            return (System.Math.Atan2(y, x) / rad + 360.0) % 360.0;
        }
    }
}
