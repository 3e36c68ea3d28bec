using System;
using System.IO;
using System.Threading.Tasks;
using Eto.Forms;
using LanraVia.Db;
using LanraVia.Files;
using Pe;
using QvxAppShared.UI.Xplorer;

namespace QvxAppShared
{
    /// <summary>
    /// The program's databases, file operations, commands and explorer, made at the start and hosted in the main
    /// window.
    /// </summary>
    public partial class QvxApp
    {
        /// <summary>Opens or creates the standard databases at the start and keeps the open ones.</summary>
        public static DbManager DatabaseFactory { get; private set; }
        public static IFileOperations FileOperations { get; private set; }
        public static XplorerManager XplorerManager { get; private set; }
        public static CommandManager CommandManager { get; private set; }
        public static UndoManager UndoManager { get; private set; }
        public static ConnectionManager ConnectionManager { get; private set; }
        /// <summary>The map views (a stand-in until the map engine joins).</summary>
        public static SylaNor.Maps.MapsManager MapsManager { get; private set; }
        /// <summary>NetDrop: receives marks into My data and sends the selection (CommandManager's Send).</summary>
        public static LanraVia.NetDrop.DropManager DropManager { get; private set; }

        void StartServices()
        {
            FileOperations = new DesktopFileOperations();
            MapsManager = new SylaNor.Maps.MapsManager();
            CommandManager = new CommandManager();
            UndoManager = new UndoManager();
            ConnectionManager = new ConnectionManager();
            LanraVia.Globals.GC.PROJECTIONS = Path.Combine(DbRoot, "projections" + LanraVia.Globals.GC.QVMAP_SUFFIX);
            var temp = Directory.CreateDirectory(Path.Combine(HomeDir, "Temp")).FullName;
            DatabaseFactory = new DbManager(DbRoot, DbRoot, temp, FileOperations, new LanraVia.Diagnose.ConsoleDiagnose());
            ConnectionManager.AddConnectionSourceFromDb();
            // The tables that take new marks of each kind, kept in the settings.
            DefaultTables.Init(Settings.XPlorer.DefaultTablesUid, DatabaseFactory, selection => _ = CommandManager.UpdateAfterNew(selection, false));
            Settings.XPlorer.DefaultTablesUid = DefaultTables.DefaultTablesUid;
            DropManager = new LanraVia.NetDrop.DropManager(new NetDrop.NetDropPlatform(DatabaseFactory.StandardDb(DefaultDbs.DbType.MyData), Settings.NetDrop));
            XplorerManager = new XplorerManager();
        }

        /// <summary>The start's backup reminder (the question, and the backup if asked for), begun at Shown.</summary>
        static Task _startBackup;

        /// <summary>The main window shows the explorer, with the commands in its menu and tool bar.</summary>
        void HostExplorer()
        {
            var uid = string.IsNullOrEmpty(Settings.XPlorer.TreeCurrentUid) ? null : UID.Create(Settings.XPlorer.TreeCurrentUid, DatabaseFactory);
            XplorerManager.CreateNew(uid);
            MainWindow.Content = XplorerManager.ControlContainer;
            MainWindow.Menu.Items.Add(new SubMenuItem { Text = "&Explorer", Items = { CommandManager.ShowInMapCommand, CommandManager.DeleteCommand, CommandManager.SendCommand, CommandManager.LiveCommand, CommandManager.BackupCommand } });
            MainWindow.ToolBar = new ToolBar { Items = { CommandManager.ShowInMapCommand, CommandManager.DeleteCommand, CommandManager.SendCommand, CommandManager.LiveCommand, CommandManager.BackupCommand } };
            MainWindow.Shown += (s, e) => _startBackup = QuickBackup.DoWarningIfneeded();
            MainWindow.Closing += (s, e) => XplorerManager.SaveSettings();
        }
    }
}
