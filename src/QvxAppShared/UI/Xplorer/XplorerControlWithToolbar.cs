/*
 * Shows the program's database sources as a tree beside a details pane, with a tool bar of shared
 * commands above. The constructor builds the list with this control as both its selection creator
 * and its extra handler, fills it from the connection manager's sources and refills it whenever
 * those change. Reload reads every top row again and keeps open child rows open, then selects the
 * given item; selection changes update the details pane, and gaining focus publishes the list's
 * selection to the command manager.
 */
using System.Linq;
using System.Threading.Tasks;
using Eto.Drawing;
using Eto.Forms;
using LanraVia.Db;

namespace QvxAppShared.UI.Xplorer
{
    /// <summary>
    /// One explorer: a tool bar with the commands on the selection, the tree of the program's databases, their
    /// categories and marks, and the details of the selection.
    /// </summary>
    public class XplorerControlWithToolbar : Panel, IPresenterExtra, SelectionCreator
    {
        public string Title { get; set; }

        public ListPresenter TreeControl { get; }

        public DetailsControl Details { get; } = new DetailsControl();

        public XplorerControlWithToolbar(UID uid)
        {
            // No drag and drop, single selection, no header, no cursor on double click, no sort
            // action on header clicks and default cell formatting.
            TreeControl = new ListPresenter(this, this, null, false, false, false, null, null);
            var commands = QvxApp.CommandManager;
            var toolbar = new StackLayout
            {
                Orientation = Orientation.Horizontal,
                Spacing = 3,
                Items = { new Button { Command = commands.ShowInMapCommand, Text = commands.ShowInMapCommand.ToolBarText }, new Button { Command = commands.DeleteCommand, Text = commands.DeleteCommand.ToolBarText }, new Button { Command = commands.BackupCommand, Text = commands.BackupCommand.ToolBarText } },
            };
            Content = new TableLayout
            {
                Spacing = new Size(3, 3),
                Rows = { toolbar, new TableRow(new Splitter { Panel1 = TreeControl, Panel2 = Details, Position = 300 }) { ScaleHeight = true } },
            };
            Fill();
            // Fill replaces all top rows with new ones, so after a change of sources every row
            // starts closed.
            QvxApp.ConnectionManager.SourcesChanged += Fill;
            // SelectAsync is not awaited, so the constructor returns before the item is found and
            // selected.
            if (uid != null)
                _ = SelectAsync(uid);
        }

        void Fill()
        {
            TreeControl.SetItems(QvxApp.ConnectionManager.Sources);
        }

        /// <summary>Reads the databases again (rows that are open stay open); selects the item when given.</summary>
        public async Task Reload(Selection select)
        {
            // Only top rows that hold others are reloaded; a DataStore of any other type reloads
            // nothing.
            foreach (var item in TreeControl.DataStore is TreeGridItemCollection roots ? roots.OfType<ListPresenterTreeItem>() : Enumerable.Empty<ListPresenterTreeItem>())
                Reload(item);
            TreeControl.ReloadData();
            if (!Selection.IsNullOrEmpty(select))
                await SelectAsync(UID.Create(select[0]));
        }

        static void Reload(ListPresenterTreeItem item)
        {
            // The ids of open child rows are taken before Reload clears the children; a closed row
            // gives null, and its placeholder alone comes back.
            var open = item.Expanded ? item.Children.OfType<ListPresenterTreeItem>().Where(c => c.Expanded).Select(c => c.Mark?.Id).ToList() : null;
            item.Reload();
            if (open != null)
            {
                foreach (var child in item.Children.OfType<ListPresenterTreeItem>().Where(c => open.Contains(c.Mark?.Id)))
                {
                    // Children are read directly, so only one level below a top row is reopened;
                    // deeper rows start closed.
                    child.Expanded = true;
                    child.LoadChildren();
                }
            }
        }

        /// <summary>Opens the rows down to the item of the UID and selects it.</summary>
        public async Task SelectAsync(UID uid)
        {
            // False searches under closed rows too, reading their children on the way.
            var item = await TreeControl.FindItemByUidAsync(uid, false);
            if (item == null)
                return;
            // Every ancestor is opened so the row is shown, and ReloadData refreshes the grid
            // before selecting it.
            for (var parent = item.Parent as ListPresenterTreeItem; parent != null; parent = parent.Parent as ListPresenterTreeItem)
                parent.Expanded = true;
            TreeControl.ReloadData();
            TreeControl.SelectedItem = item;
        }

        #region IPresenterExtra
        public void GotFocus()
        {
            QvxApp.CommandManager.PublishSelection(TreeControl.Selection, TreeControl, this);
        }

        public void ContextmenuOpening(MenuItemCollection items, ListPresenterItem item)
        {
            var commands = QvxApp.CommandManager;
            items.Add(commands.ShowInMapCommand);
            items.Add(commands.DeleteCommand);
        }

        public bool ProcessDoubleClick()
        {
            return false;
        }

        public Task<bool> ProcessSelectionChanged(Selection selection)
        {
            // Every selection change is accepted.
            Details.Update(selection);
            return Task.FromResult(true);
        }
        #endregion IPresenterExtra
    }
}
