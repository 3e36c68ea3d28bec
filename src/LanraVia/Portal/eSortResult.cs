namespace LanraVia.Portal
{
    /// <summary>Order of the marks of a search result (SearchTools.SortResult).</summary>
    public enum eSortResult
    {
        None,
        Name,
        Distance,
        LastUsed,
        Rating,
        Scale,
    }
}
