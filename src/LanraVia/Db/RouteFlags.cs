namespace LanraVia.Db
{
    /// <summary>Flags of a route (Route.Flags).</summary>
    public enum RouteFlags
    {
        /// <summary>Only the header of the route is stored; its full data can be downloaded from Source.</summary>
        Source = 0x00010000,
    }
}
