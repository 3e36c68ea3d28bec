using System;
using Eto.Forms;

namespace QvxAppShared.UI
{
    /// <summary>
    /// Tab page whose content is made when the page is shown: once, or anew each time when keep is false.
    /// </summary>
    public class LazyTabPage : TabPage
    {
        Func<Control> _create;
        bool _keep;

        public static LazyTabPage Fmw(Func<Control> create, string text, bool keep = true)
        {
            return new LazyTabPage { _create = create, _keep = keep, Text = text };
        }

        internal void Load()
        {
            if (Content == null || !_keep)
            {
                Content = _create();
            }
        }
    }
}
