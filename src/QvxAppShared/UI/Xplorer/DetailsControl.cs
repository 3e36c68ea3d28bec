using System.Linq;
using Eto.Drawing;
using Eto.Forms;
using LanraVia.Db;

namespace QvxAppShared.UI.Xplorer
{
    /// <summary>
    /// The details pane beside the explorer's list: the selected items' names and info, and the pane for their
    /// kind (folders: show on disc).
    /// </summary>
    public class DetailsControl : Panel, SelectionCreator
    {
        public Selection _selection = Selection.Empty;
        readonly Label _text = new Label();
        readonly Panel _more = new Panel();
        /// <summary>A line a subclass fills (e.g. a track's number of points).</summary>
        protected readonly Label _points = new Label();
        IDetails _moreinfo;

        public DetailsControl()
        {
            Content = new TableLayout { Padding = 6, Spacing = new Size(3, 3), Rows = { _text, _points, _more, null } };
        }

        /// <summary>Shows the selection.</summary>
        public virtual void Update(Selection selection)
        {
            _selection = selection ?? Selection.Empty;
            _text.Text = string.Join("\n", _selection.Take(20).Select(m => m.Mark?.Name + (string.IsNullOrEmpty(m.Mark?.Info) ? "" : ": " + m.Mark.Info)));
            var more = _selection.IsSingleFolder ? (IDetails)new MoreInfoFolders(this) : new MoreInfoNone();
            if (_moreinfo?.GetType() != more.GetType())
            {
                _moreinfo = more;
                _more.Content = (Control)more;
            }
            _moreinfo.Refresh();
        }
    }
}
