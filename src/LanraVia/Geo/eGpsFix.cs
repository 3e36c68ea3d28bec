namespace LanraVia.Geo
{
    /// <summary>Quality of a GPS fix, worst first (so a fix below 3D compares lower).</summary>
    public enum eGpsFix
    {
        NoFix,
        Gnss2Dfix,
        Gnss3Dfix,
    }
}
