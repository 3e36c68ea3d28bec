namespace LanraVia.Maps.Projection
{
    /// <summary>
    /// A geodetic datum: the ellipsoid (equatorial radius Er, polar radius B, inverse flattening Rf, F2) and the
    /// seven-parameter shift to WGS84 (Dx, Dy, Dz in metres, Rx, Ry, Rz rotations, M scale).
    /// </summary>
    public class GeoDatum
    {
        public GeoDatum()
        {
        }

        /// <summary>A datum known by its name only (a BRU/KAL calibration names it; its values are not in the file).</summary>
        public GeoDatum(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public double Er { get; set; }
        public double B { get; set; }
        public double Rf { get; set; }
        public double F2 { get; set; }
        public double Dx { get; set; }
        public double Dy { get; set; }
        public double Dz { get; set; }
        public double Rx { get; set; }
        public double Ry { get; set; }
        public double Rz { get; set; }
        public double M { get; set; }
        public string Info { get; set; }
    }
}
