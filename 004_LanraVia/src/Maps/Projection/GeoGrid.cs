namespace LanraVia.Maps.Projection
{
    /// <summary>
    /// A map grid: its projection (Proj) on a datum with scale factor K, central meridian Lon_0, latitude of
    /// origin Lat_0, standard parallels Lat_1/Lat_2 and false easting/northing X0/Y0.
    /// </summary>
    public class GeoGrid
    {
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
    }
}
