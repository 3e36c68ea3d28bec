namespace QvxAppShared.UI.Default
{
    /// <summary>Names of the map's mouse cursors.</summary>
    public static class EC
    {
        public const string DrawRoute = "DrawRoute";
    }
}
