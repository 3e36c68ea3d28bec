namespace LanraVia.Portal
{
    /// <summary>The area a search covers. The settings pages use the second set of names for the same areas.</summary>
    public enum eSearchRegion
    {
        Worldwide = 0,
        RadiusAroundMapCursor = 1,
        RadiusAroundMyLocation = 2,
        CurrentMapDetail = 3,

        DoSearchInWorldwide = Worldwide,
        Unlimited = Worldwide,
        CursorDistance = RadiusAroundMapCursor,
        LocationDistance = RadiusAroundMyLocation,
        DoSearchInMapVisible = CurrentMapDetail,
        MapCircleLimitWithin = CurrentMapDetail,
    }
}
