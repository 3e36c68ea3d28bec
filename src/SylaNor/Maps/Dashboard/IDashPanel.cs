namespace SylaNor.Maps.Dashboard
{
    /// <summary>
    /// A panel of the map's dashboard (compass, scale, navigation instructions ...). Only the member the code in
    /// the build calls (NativeMapOverlayMac); the dashboard's panels implement it.
    /// </summary>
    public interface IDashPanel
    {
        /// <summary>Which dashboard element the panel shows.</summary>
        DashElement Element { get; }
    }
}
