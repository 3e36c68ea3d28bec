using System;

namespace LanraVia.Maps.Projection
{
    /// <summary>
    /// A map grid: its projection (Proj) on a datum with scale factor K, central meridian Lon_0, latitude of
    /// origin Lat_0, standard parallels Lat_1/Lat_2 and false easting/northing X0/Y0.
    /// </summary>
    public class GeoGrid
    {
        public GeoGrid()
        {
        }

        /// <summary>A grid known by its name on a datum known by its name (as a BRU/KAL calibration names them).</summary>
        public GeoGrid(string grid, string datum)
        {
            Name = grid;
            Datum = new GeoDatum(datum);
        }

        public string Name { get; set; }
        public string Prefix { get; set; }
        public string Proj { get; set; }
        public GeoDatum Datum { get; set; }
        public double K { get; set; }
        public double Lon_0 { get; set; }
        public double Lat_0 { get; set; }
        public double Lat_1 { get; set; }
        public double Lat_2 { get; set; }
        public double X0 { get; set; }
        public double Y0 { get; set; }

        /// <summary>The grid as proj4 parameters: projection, origin, scale, false easting/northing, and the datum's
        /// ellipsoid and shift to WGS84 where the datum has them.</summary>
        public string ProjParams
        {
            get
            {
                var p = FormattableString.Invariant($"+proj={Proj} +lat_0={Lat_0} +lon_0={Lon_0} +k={K} +x_0={X0} +y_0={Y0}");
                if (Lat_1 != 0 || Lat_2 != 0)
                    p += FormattableString.Invariant($" +lat_1={Lat_1} +lat_2={Lat_2}");
                if (Datum != null && Datum.Er > 0)
                    p += FormattableString.Invariant($" +a={Datum.Er} +b={Datum.B} +towgs84={Datum.Dx},{Datum.Dy},{Datum.Dz},{Datum.Rx},{Datum.Ry},{Datum.Rz},{Datum.M}");
                return p;
            }
        }
    }
}
