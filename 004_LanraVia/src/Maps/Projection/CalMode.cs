namespace LanraVia.Maps.Projection
{
    /// <summary>How a map is calibrated.</summary>
    public enum CalMode
    {
        None,
        /// <summary>By a proj4 parameter string (CalibrationInfo.ProjParams).</summary>
        Proj4,
    }
}
