namespace Pe
{
    /// <summary>
    /// Article numbers of the map articles (HUC.AdjustMapApiUsageDays) and of mcARB (HUC.Is9_mcARB). Their values are
    /// not in the first commit; each constant is an opaque marker of its name, so no licence carries it.
    /// </summary>
    internal static class QA
    {
        internal const string map = "{QA.map}";
        internal const string mapBundle = "{QA.mapBundle}";
        internal const string mapUpdateQ1 = "{QA.mapUpdateQ1}";
        internal const string mapUpdateQ2 = "{QA.mapUpdateQ2}";
        internal const string mcARB = "{QA.mcARB}";
    }
}
