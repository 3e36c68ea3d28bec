namespace LanraVia.Maps.Projection
{
    /// <summary>How a map is calibrated.</summary>
    public enum CalMode
    {
        None,
        /// <summary>By a proj4 parameter string (CalibrationInfo.ProjParams).</summary>
        Proj4,
        /// <summary>By calibration points in a custom projection (CalibrationInfo.ProjParams, a grid's or the map's own).</summary>
        UsingCustomProjection,
        /// <summary>By calibration points in plain lat/lon, stretched linearly between them.</summary>
        Ruler,
    }
}
