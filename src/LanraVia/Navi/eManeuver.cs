namespace LanraVia.Navi
{
    /// <summary>
    /// The kind of a route point: start, stop or destination, or the turn to take there. Stored as int in
    /// RouteWaypoint.Maneuver; ManeuverSymbols gives each its symbol.
    /// </summary>
    public enum eManeuver
    {
        Start,
        Intermediate,
        IntermidiateDest,
        ViaPoint,
        Destination,
        Straight,
        Left,
        SharpLeft,
        HalfLeft,
        KeepLeft,
        ForkLeft,
        Right,
        SharpRight,
        HalfRight,
        KeepRight,
        ForkRight,
        UTurnLeft,
        UTurnRight,
        RoundAbout,
        RoundAboutLeft1,
        RoundAboutLeft2,
        RoundAboutLeft3,
        RoundAboutRight1,
        RoundAboutRight2,
        RoundAboutRight3,
        RampLeft,
        RampRight,
        SplitLeft,
        SplitRight,
        CompassGrey,
        CompassRed,
        CompassYellow,
        CompassGreen,
        /// <summary>No maneuver known for the point (the symbol falls back to the grey compass).</summary>
        None,
    }
}
