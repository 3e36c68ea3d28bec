namespace LanraVia.Db
{
    /// <summary>
    /// Bits of RouteWaypoint.Flags for points a route calculation adds; a station the user placed has none (Flags 0,
    /// RouteWaypoint.IsRelevant).
    /// </summary>
    public enum WaypointEDITFlags
    {
        /// <summary>A turn point of the calculated directions, not a station.</summary>
        Wpt = 1,
    }
}
