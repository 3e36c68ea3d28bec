namespace LanraVia.Portal
{
    /// <summary>Where a search job searches: a local source or an online portal (MultiSearch.CreateServer).</summary>
    public enum eSearchWhere
    {
        None,
        Database,
        Cyterix,
        Nominatim,
        NominatimReverse,
        OsmOverpass,
        GPSies,
        easyROUTES,
        TourenfahrerDB,
        Wikidata,
        GeoNamesOrg,
        GoogleGeocode,
        GoogleGeocodeForward,
        GooglePlaces,
        HERE,
        What3WordsForward,
        What3WordsReverse,
    }
}
