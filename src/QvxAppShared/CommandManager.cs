using System;
using System.Linq;
using System.Threading.Tasks;
using Eto.Forms;
using LanraVia.Db;
using LanraVia.Geo;
using QvxAppShared.Native;

namespace QvxAppShared
{
    /// <summary>
    /// The program's commands on the current selection (menus, tool bar and the explorer's context menu share
    /// them): the selection a view publishes, which commands it enables, and running them.
    /// </summary>
    public class CommandManager
    {
        SelectionCreator _creator;

        public CommandManager()
        {
            ShowInMapCommand = new Command((s, e) => ShowInMap?.Invoke(Area(Selection))) { MenuText = "Show in map", ToolBarText = "Show in map", Enabled = false };
            DeleteCommand = new Command(async (s, e) => await Delete(Selection)) { MenuText = "Delete", ToolBarText = "Delete", Enabled = false };
            SendCommand = new Command(async (s, e) => await Send(Selection)) { MenuText = "Send", ToolBarText = "Send", Enabled = false };
            LiveCommand = new Command(async (s, e) => await RefreshLive()) { MenuText = "Live positions", ToolBarText = "Live positions" };
            BackupCommand = new Command(async (s, e) => await QuickBackup.DoManualBackup()) { MenuText = "Backup", ToolBarText = "Backup" };
        }

        /// <summary>The selection the active view published last.</summary>
        public Selection Selection { get; private set; } = Selection.Empty;

        public Command ShowInMapCommand { get; }
        public Command DeleteCommand { get; }
        public Command SendCommand { get; }
        public Command LiveCommand { get; }
        public Command BackupCommand { get; }

        /// <summary>The map shows this area (the bounds of the selection) when Show in map runs.</summary>
        public event Action<LocationArea> ShowInMap;

        /// <summary>A view publishes its selection: it becomes the current one and the commands follow it.</summary>
        public void PublishSelection(Selection selection, Control sender, SelectionCreator creator)
        {
            Selection = selection ?? Selection.Empty;
            _creator = creator;
            EnableCommands(Selection);
        }

        /// <summary>Enables the commands that can work on the selection.</summary>
        public void EnableCommands(Selection selection)
        {
            ShowInMapCommand.Enabled = Area(selection) != null;
            DeleteCommand.Enabled = !Selection.IsNullOrEmpty(selection) && selection.All(m => m is FileEx || m is FolderEx || (m.Viewmodel != null && !m.IsReadOnly && !(m is CatEx)));
            SendCommand.Enabled = !Selection.IsNullOrEmpty(selection) && QvxApp.DropManager?.CanNetDrop(selection) == true;
        }

        /// <summary>Runs a command when it is enabled.</summary>
        public void ExecuteIfEnabled(Command command)
        {
            if (command.Enabled)
                command.Execute();
        }

        /// <summary>Shows a file or folder in the desktop's file viewer.</summary>
        public void ShowInExplorer(string path)
        {
            FileSystem.ShowInFileViewer(path);
        }

        /// <summary>After new items were made (a category, marks), the explorers read their databases again.</summary>
        public async Task UpdateAfterNew(Selection selection, bool select)
        {
            await ReloadExplorers(select ? selection : null);
        }

        /// <summary>
        /// Deletes the selection: database files and folders go to the trash, marks are marked as deleted in their
        /// database (they stay there and can be restored).
        /// </summary>
        async Task Delete(Selection selection)
        {
            if (Selection.IsNullOrEmpty(selection))
                return;
            if (QvxApp.DatabaseFactory.DeleteDbs(selection))
                QvxApp.ConnectionManager.RemoveSources(selection);
            else
            {
                foreach (var markex in selection.Where(m => m.Viewmodel != null))
                    markex.Viewmodel.DeleteItem(markex.Mark, DeleteMode.MarkAsDeleted);
            }
            PublishSelection(Selection.Empty, null, _creator);
            await ReloadExplorers(null);
        }

        /// <summary>NetDrop: scans the network for devices that listen and sends the selection to the first one found.</summary>
        static async Task Send(Selection selection)
        {
            if (Selection.IsNullOrEmpty(selection) || !await QvxApp.DropManager.Scan(selection.Datatype))
                return;
            var device = QvxApp.DropManager.AvailableDevices.FirstOrDefault();
            if (device == null)
                Helper.ShowMessage("NetDrop: no device found.");
            else
                await device.Send(selection.ToList());
        }

        /// <summary>
        /// Live trackers: each source of the settings' shared keys (separated by ';', e.g. "InReach,password,mapshareId")
        /// is a live waypoint in the database Shared locations, brought to the newest position of the feed it names.
        /// </summary>
        static async Task RefreshLive()
        {
            var db = QvxApp.DatabaseFactory.StandardDb(DefaultDbs.DbType.SharedLocations);
            var wps = db.GetWaypoints(0, null, null).Where(w => !w.Deleted).ToList();
            foreach (var source in QvxApp.AppSettings.SharedKeys.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var tracker = LanraVia.Live.LiveLocationFactory.Create(source);
                // the tracking gateway reports several devices and looks each up by its name: each device is a waypoint
                var names = tracker is LanraVia.Live.QVTG.TrackingGateway ? (await tracker.GetAllShared(source, null)).Select(w => w.Name).ToList() : new System.Collections.Generic.List<string> { null };
                foreach (var name in names)
                {
                    var wpex = (WaypointEx)(wps.FirstOrDefault(w => w.Source == source && (name == null || w.Name == name)) ?? new Waypoint { Name = name ?? source, Source = source }).NewMarkEx(db);
                    if (tracker != null && await tracker.UpdateWaypoint(wpex, null))
                    {
                        db.SetDefaultCategorieIfNull(wpex.Mark);
                        wpex.Save(true);
                    }
                }
            }
            await ReloadExplorers(null);
        }

        static async Task ReloadExplorers(Selection select)
        {
            var explorers = QvxApp.XplorerManager?.ControlContainer.Pages.Select(p => p.Content).OfType<UI.Xplorer.XplorerControlWithToolbar>().ToList();
            foreach (var explorer in explorers ?? new System.Collections.Generic.List<UI.Xplorer.XplorerControlWithToolbar>())
                await explorer.Reload(select);
        }

        /// <summary>Calculates the route again (quickcalc: the engine's quick pass) and saves it when it is in a database.</summary>
        public async Task RecalculateRoute(RouteEx routex, LanraVia.ReportProgressDelegate progress, bool quickcalc)
        {
            await routex.CalculateAsync(progress, quickcalc);
            routex.Save(true);
        }

        /// <summary>Saves the track with its points when it is in a database.</summary>
        public void UpdateDb(TrackEx trackex)
        {
            trackex.Save(true);
        }

        static LocationArea Area(Selection selection)
        {
            LocationArea area = null;
            foreach (var markex in selection ?? Selection.Empty)
            {
                var box = markex.BoundingBox;
                if (!LocationArea.IsValid(box))
                    continue;
                if (area == null)
                    area = box.Clone();
                else
                    area.Join(box);
            }
            return area;
        }
    }
}
