using System;

namespace Qv7.Declares
{
    /// <summary>
    /// The calibration of a Qv7 map as stored beside the image (&lt;image&gt;.BIN): points, datum, grid, projection mode
    /// (Proj, Ruler, Grid, ProjGrid) with its proj4 parameters, name, scale and area.
    /// Serializable, so renaming or retyping fields breaks previously stored data.
    /// </summary>
    [Serializable()]
    public class CalibrationInfo
    {
        public CalibrationPoint[] c;
        public GeoDatum mapdatum;
        public GeoGrid mapgrid;
        public string proj_mode;
        public string projparams;
        public string Name;
        public sMarkHeader header;
        public double scale_map;
        public clsAreaGeo area;
    }
}
