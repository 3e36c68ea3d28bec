using System;
using System.Runtime.CompilerServices;
using static LanraVia.Geo.Units;

namespace LanraVia.Geo
{
    /// <summary>
    /// A position: latitude/longitude in degrees (WGS84) or, with Unit CoordinatePixel, y/x in pixels; altitude in
    /// metres, time, speed (km/h) and course (degrees). An empty coordinate holds NaN and is not IsOk.
    /// </summary>
    public class Coordinate
    {
        public double Latitude { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = double.NaN;
        public double Longitude { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = double.NaN;
        public double Altitude { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public DateTime Datetime { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public double Speed { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public double Course { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public eUnits Unit { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = eUnits.CoordinateWgs84;

        CoordinateMore _more;
        /// <summary>Rarely used fix details, created on first use.</summary>
        public CoordinateMore More { [MethodImpl(MethodImplOptions.NoInlining)] get => _more ?? (_more = new CoordinateMore()); }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Coordinate()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Coordinate(double lat, double lon)
        {
            Latitude = lat;
            Longitude = lon;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Coordinate(double lat, double lon, eUnits unit) : this(lat, lon)
        {
            Unit = unit;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Coordinate(double lat, double lon, double alt) : this(lat, lon)
        {
            Altitude = alt;
        }

        /// <summary>A position with altitude and its horizontal and vertical accuracy, metres.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Coordinate(double lat, double lon, double alt, int horizontalaccuracy, int verticalaccuracy) : this(lat, lon, alt)
        {
            More.HorizontalAccuracy = horizontalaccuracy;
            More.VerticalAccuracy = verticalaccuracy;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Coordinate(decimal lat, decimal lon, decimal alt) : this((double)lat, (double)lon, (double)alt)
        {
        }

        /// <summary>A new empty coordinate on every call, so callers may fill it in.</summary>
        public static Coordinate Empty { [MethodImpl(MethodImplOptions.NoInlining)] get => new Coordinate(); }

        /// <summary>Both values are numbers; lat/lon (not pixel) coordinates must also lie within ±90/±180.</summary>
        public bool IsOk
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (double.IsNaN(Latitude) || double.IsNaN(Longitude) || double.IsInfinity(Latitude) || double.IsInfinity(Longitude)) return false;
                if (Unit == eUnits.CoordinatePixel) return true;
                return Latitude >= -90 && Latitude <= 90 && Longitude >= -180 && Longitude <= 180;
            }
        }

        /// <summary>A number for the position (latitude and longitude to 1e-7 degree), e.g. as the id of a search hit.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long GetHashLong() => (long)Math.Round((Latitude + 90) * 1e7) * 3600000001L + (long)Math.Round((Longitude + 180) * 1e7);

        /// <summary>True when both are set, lie within delta_degree in latitude and longitude and within delta_altitude metres.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCoordinatesClose(Coordinate c1, Coordinate c2, double delta_degree, double delta_altitude)
        {
            if (c1 == null || c2 == null) return false;
            return Math.Abs(c1.Latitude - c2.Latitude) <= delta_degree && Math.Abs(c1.Longitude - c2.Longitude) <= delta_degree
                && Math.Abs(c1.Altitude - c2.Altitude) <= delta_altitude;
        }

        /// <summary>True when the coordinate is set and valid (IsOk).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsCoordinateOk(Coordinate c) => c != null && c.IsOk;

        /// <summary>Degrees, minutes and seconds of an angle's amount (the sign is left to the caller), e.g. -11.5 -> 11, 30, 0.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float[] ToDms(double degree)
        {
            var a = Math.Abs(degree);
            var d = Math.Floor(a);
            var m = Math.Floor((a - d) * 60);
            var s = ((a - d) * 60 - m) * 60;
            return new float[] { (float)d, (float)m, (float)s };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Coordinate Clone()
        {
            var c = (Coordinate)MemberwiseClone();
            c._more = _more?.Clone();
            return c;
        }

        /// <summary>Same position, altitude and unit.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Equals(Coordinate other)
        {
            if (other is null) return false;
            return Latitude.Equals(other.Latitude) && Longitude.Equals(other.Longitude) && Altitude.Equals(other.Altitude) && Unit == other.Unit;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj) => Equals(obj as Coordinate);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode() => HashCode.Combine(Latitude, Longitude, Altitude, Unit);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() => Coordinatesystems.ToStringCoo(this);

        /// <summary>"lat,lon" with 5 decimals (about 1 m), e.g. "49.12346,11.98765".</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ToString5() => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:F5},{1:F5}", Latitude, Longitude);
    }
}
