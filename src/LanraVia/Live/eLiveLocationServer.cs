namespace LanraVia.Live
{
    /// <summary>The live position services; the name is the first field of a live waypoint's Source ("Spot,GLID,messenger").</summary>
    public enum eLiveLocationServer
    {
        InReach,
        Spot,
        QV_TrackingGateway,
    }
}
