/*
 * A details panel for folder selections with one link that passes the selected folder's Source to
 * QvxApp.CommandManager.ShowInExplorer. The constructor builds the link inside a table layout.
 * Refresh enables it only when the selection is a single folder.
 */
using Eto.Drawing;
using Eto.Forms;
using LanraVia.Db;

namespace QvxAppShared.UI.Xplorer
{
    public class MoreInfoFolders : MoreInfoNone
    {
        private readonly DetailsControl _details;
        private readonly LinkButton _btnShowOnDisc;

        public MoreInfoFolders(DetailsControl details)
        {
            _details = details;

            _btnShowOnDisc = new LinkButton {Text = LanraVia.Localization.AppResources.TextShowOnDisc};
            _btnShowOnDisc.Click += (s, e) =>
                                    {
                                        // The click handler takes the first marked item's Source
                                        // and relies on Refresh having enabled the link only for a
                                        // single-folder selection.
                                        var folderPath = (_details._selection.MarkExFirstItem.Mark as FolderItem).Source;
                                        QvxApp.CommandManager.ShowInExplorer(folderPath);
                                    };

            // Bottom padding of 12 spaces this panel from what follows.
            var tl = new TableLayout
                     {
                         Padding = new Padding(0, 0, 0, 12),
                         Spacing = new Size(3, 3)
                     };
            tl.Rows.Add(_btnShowOnDisc);
            Content = tl;
        }

        public override void Refresh()
        {
            _btnShowOnDisc.Enabled = _details._selection.IsSingleFolder;
        }
    }
}
