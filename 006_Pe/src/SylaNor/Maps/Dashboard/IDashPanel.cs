namespace SylaNor.Maps.Dashboard
{
    /// <summary>
    /// A panel of the map's dashboard (compass, scale, navigation instructions ...). Only the member the code in
    /// the build calls (NativeMapOverlayMac); the dashboard's panels join with issue 13.
    /// </summary>
    public interface IDashPanel
    {
        /// <summary>Which dashboard element the panel shows.</summary>
        DashElement Element { get; }
    }
}
