namespace Pe
{
    /// <summary>
    /// A licensed feature of an edition (bhM.QGVL); d4K also shows it as the shop an article belongs to, Navi being
    /// the program's own shop.
    /// </summary>
    public enum ShN
    {
        Navi,
        RouteOptimization,
    }
}
