namespace QvxAppShared.UI.Xplorer
{
    /// <summary>
    /// The windows that show or edit one mark's details (opened by the map's drawing tools).
    /// </summary>
    public class InfoDialogManager
    {
    }
}
