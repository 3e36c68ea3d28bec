namespace LanraVia.Portal
{
    /// <summary>
    /// Where a search looks: the whole world, the visible map, or a radius around the map cursor or the own location.
    /// The settings and the search code name the same regions differently; those names share one value.
    /// </summary>
    public enum eSearchRegion
    {
        Worldwide,
        CurrentMapDetail,
        RadiusAroundMapCursor,
        RadiusAroundMyLocation,
        Unlimited = Worldwide,
        DoSearchInWorldwide = Worldwide,
        MapCircleLimitWithin = CurrentMapDetail,
        DoSearchInMapVisible = CurrentMapDetail,
        CursorDistance = RadiusAroundMapCursor,
        LocationDistance = RadiusAroundMyLocation
    }
}
