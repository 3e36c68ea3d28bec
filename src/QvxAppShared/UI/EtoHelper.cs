using Eto.Forms;

namespace QvxAppShared.UI
{
    public static class EtoHelper
    {
        /// <summary>
        /// Redraws one item of a tree grid, with its children when asked.
        /// </summary>
        public static void NQE(this TreeGridView tree, ITreeGridItem item, bool reloadChildren)
        {
            tree.ReloadItem(item, reloadChildren);
        }
    }
}
