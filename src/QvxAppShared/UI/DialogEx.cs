using System;
using Eto.Drawing;
using Eto.Forms;
using LanraVia.Localization;

namespace QvxAppShared.UI
{
    /// <summary>
    /// The program's dialog: a header (with the help text as its tool tip), the content, and a bottom row with the
    /// links added by AddLink and the close button (AbortButton). TakeLocation centres it over the main window.
    /// </summary>
    public class DialogEx : Dialog
    {
        readonly StackLayout _links;

        public DialogEx(string title, string header, Control content, string help)
        {
            Title = title;
            AbortButton = new Button { Text = AppResources.CloseButton };
            AbortButton.Click += (s, e) => Close();
            _links = new StackLayout { Orientation = Orientation.Horizontal, Spacing = 6 };
            Content = Frame(header, help, content, _links, AbortButton);
            Resizable = true;
        }

        /// <summary>
        /// Adds a link to a web page at the bottom.
        /// </summary>
        public void AddLink(string text, string url)
        {
            var link = new LinkButton { Text = text };
            link.Click += (s, e) => Helper.OpenUrl(url);
            _links.Items.Add(link);
        }

        public void TakeLocation() => TakeLocation(this);

        // Header, content and the bottom row, shared with FormEx.
        internal static TableLayout Frame(string header, string help, Control content, Control links, Button close)
        {
            var title = StandardLayouts.TitleLayout(header);
            title.ToolTip = help;
            var l = new TableLayout { Padding = 0, Spacing = new Size(0, 6) };
            l.Rows.Add(new TableRow(title) { ScaleHeight = false });
            l.Rows.Add(new TableRow(new Panel { Padding = 6, Content = content }) { ScaleHeight = true });
            l.Rows.Add(new TableRow(StandardLayouts.HorizontalLayout(new Padding(6), links, null, close)) { ScaleHeight = false });
            return l;
        }

        // Centres the window over the main window.
        internal static void TakeLocation(Window window)
        {
            var main = QvxApp.MainWindow;
            if (main == null)
            {
                return;
            }
            var b = main.Bounds;
            window.Location = new Point(b.X + (b.Width - window.Size.Width) / 2, b.Y + (b.Height - window.Size.Height) / 2);
        }
    }
}
