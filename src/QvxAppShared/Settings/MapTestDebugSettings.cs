namespace QvxAppShared.Settings
{
    /// <summary>
    /// The map engine's test and debug switches (QvxApp.Settings.Maps.TestDebug).
    /// </summary>
    public class MapTestDebugSettings
    {
        public bool AutoCreateTiles { get; set; } = true;
        public bool NoLevelChange { get; set; }
        public bool DebugRects { get; set; }
        public int LevelOffset { get; set; }
        public bool UseInternalCaches { get; set; } = true;
    }
}
