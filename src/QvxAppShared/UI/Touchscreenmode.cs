namespace QvxAppShared.UI
{
    /// <summary>
    /// Whether the program runs in touch-screen mode (larger menus); off unless set.
    /// </summary>
    public static class Touchscreenmode
    {
        public static bool Active { get; set; }
    }
}
