using LanraVia.Localization;

namespace QvxAppShared
{
    /// <summary>
    /// The program's environment: texts by key.
    /// </summary>
    public static class AppEnvironmentFactory
    {
        /// <summary>
        /// The program text of a key from its text resources (AppResources); the key itself when they hold none.
        /// </summary>
        public static string LocalizeString(string key)
        {
            return AppResources.ResourceManager.GetString(key, AppResources.Culture) ?? key;
        }
    }
}
