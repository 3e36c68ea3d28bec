namespace QvxAppShared
{
    /// <summary>
    /// Keys of the settings pages' icons. The setting controls take them where they take the setting's name: each
    /// icon is named after the setting it stands for.
    /// </summary>
    public static class StaticResources
    {
        public const string AutoReclacIcon = nameof(Settings.NaviSettings.AutoRecalc);
        public const string MapzoomIcon = nameof(Settings.NaviSettings.AutoZoom);
        public const string SpeechIcon = nameof(Settings.NaviSettings.SpeechInstructions);
        public const string RadiusIcon = nameof(Settings.SearchSettings.FindRadiusMeter);
    }
}
