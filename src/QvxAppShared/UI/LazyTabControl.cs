using Eto.Forms;

namespace QvxAppShared.UI
{
    /// <summary>
    /// Tab control whose LazyTabPages make their content when they are first shown.
    /// </summary>
    public class LazyTabControl : TabControl
    {
        public LazyTabControl()
        {
            SelectedIndexChanged += (s, e) => (SelectedPage as LazyTabPage)?.Load();
        }

        /// <summary>
        /// Shows the page of the index, making its content.
        /// </summary>
        public void Xm8(int index)
        {
            SelectedIndex = index;
            (Pages[index] as LazyTabPage)?.Load();
        }
    }
}
