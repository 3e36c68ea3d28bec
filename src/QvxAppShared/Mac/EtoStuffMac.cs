namespace QvxAppShared.Mac
{
    /// <summary>
    /// Eto setup before the application is made. The start needs nothing of it on the headless platform: the native
    /// styles of the Mac handlers (such as ContextMenuEx's "contextMenuTouch") have no native control here to style.
    /// </summary>
    public static class EtoStuffMac
    {
        public static void SetupEto()
        {
        }
    }
}
