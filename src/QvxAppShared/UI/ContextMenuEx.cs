/*
 * A context menu that switches to a touch style when touchscreen mode is active, and opens only
 * when it has entries.
 */
using Eto.Drawing;
using Eto.Forms;



namespace QvxAppShared.UI
{
    public class ContextMenuEx:ContextMenu
    {
        #region Construction
        public ContextMenuEx()
        {
            if (Touchscreenmode.Active)
            {
                Style = "contextMenuTouch";
            }
        }
        #endregion Construction


        #region Implementation
        public void ShowEx(Control relativeControl)
        {
            // Empty menus are not shown.
            if (Items.Count > 0)
            {
                Show(relativeControl);
            }
        }
        #endregion Implementation
    }
}
