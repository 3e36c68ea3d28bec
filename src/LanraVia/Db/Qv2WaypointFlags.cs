namespace LanraVia.Db
{
    /// <summary>Flags of a route waypoint (RouteWaypoint.Flags).</summary>
    public enum Qv2WaypointFlags
    {
        /// <summary>A shaping point the route passes; navigation does not announce it as a stop.</summary>
        DontNavigate = 0x00040000,
    }
}
