using LanraVia.Db.Style;

namespace QvX.Globals
{
    /// <summary>The program's globals that its parts need before they work outside the started program (an import
    /// in a tool or test): the built-in mark styles that imported marks fall back to.</summary>
    public static class Vars
    {
        static bool _initialized;

        public static void Init()
        {
            if (_initialized)
                return;
            _initialized = true;
            DefaultStyles.InitDefaultStyles(DefaultStyles.UserStyles);
        }
    }
}
