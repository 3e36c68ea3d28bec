using System;
using System.IO;
using Eto.Drawing;
using Eto.Forms;

namespace QvxAppShared
{
    /// <summary>
    /// The program's application: it makes the folders and the main window in <see cref="Run"/> and holds them as
    /// statics for the rest of the program. Its services join here as their classes join the build.
    /// </summary>
    public partial class QvxApp : Application
    {
        #region Statics
        /// <summary>
        /// The program's data folder: $QVX_HOME when set, else Qvx in the XDG data folder
        /// ($XDG_DATA_HOME, or ~/.local/share).
        /// </summary>
        public static string HomeDir { get; private set; }
        public static string DbRoot { get; private set; }
        public static string ImportRoot { get; private set; }
        public static string ExportRoot { get; private set; }
        public static string PackageRoot { get; private set; }
        public static string RoutingRoot { get; private set; }
        public static Form MainWindow { get; private set; }
        /// <summary>The edition in force: the one the licences give, Mhx without licence.</summary>
        public static bhM ActualVersion { get; set; } = new Pe.Mhx();
        public static QvX.User.AccountManager AccountManager { get; private set; }
        public static Settings.QvxSettings Settings { get; private set; }
        /// <summary>LanraVia's settings (AppSettings.json), among them the live trackers' sources (SharedKeys).</summary>
        public static JsonAppSettings AppSettings { get; private set; }
        #endregion Statics


        #region Construction
        public QvxApp(Eto.Platform platform, string[] args) : base(platform)
        {
        }
        #endregion Construction


        #region Implementation

        public override void Run()
        {
            HomeDir = Environment.GetEnvironmentVariable("QVX_HOME");
            if (string.IsNullOrEmpty(HomeDir))
            {
                string data = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
                if (string.IsNullOrEmpty(data))
                {
                    data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share");
                }
                HomeDir = Path.Combine(data, "Qvx");
            }
            DbRoot = Directory.CreateDirectory(Path.Combine(HomeDir, "Db")).FullName;
            ImportRoot = Directory.CreateDirectory(Path.Combine(HomeDir, "Import")).FullName;
            ExportRoot = Directory.CreateDirectory(Path.Combine(HomeDir, "Export")).FullName;
            PackageRoot = Directory.CreateDirectory(Path.Combine(HomeDir, "Packages")).FullName;
            RoutingRoot = Directory.CreateDirectory(Path.Combine(HomeDir, "Routing")).FullName;
            Settings = QvxAppShared.Settings.QvxSettings.Load(HomeDir);
            // The language the settings name; none ("") is the system's.
            if (string.IsNullOrEmpty(Settings.General.Culture))
                LanraVia.Localization.AppResources.Culture = null;
            else
                LanraVia.Localization.LocalizedStrings.SetLanguage(Settings.General.Culture);
            // The coordinates are shown (and the map's grid is laid) in degrees; no setting chooses another system yet.
            LanraVia.Geo.Coordinatesystems.Init(LanraVia.Geo.Units.eCoordinatesystem.DDDDD);
            // The built-in mark styles (no user styles are kept yet).
            LanraVia.Db.Style.DefaultStyles.InitDefaultStyles(null);
            // The offline engine for routes whose profile names the QMR engine (RouteEx.Navi): the router database
            // RouterDbFactory finds for the route, or no engine when there is none.
            LanraVia.PlatformDependant.CreateQmrNavi = QvxAppShared.Navi.RouterDbFactory.CreateNavi;
            // The HERE and Telogis engines are native libraries this program does not have: no engine.
            LanraVia.PlatformDependant.CreateHereNavi = (route, rwps) => new LanraVia.Navi.NaviNone();
            LanraVia.PlatformDependant.CreateTelogisNavi = (route, rwps) => new LanraVia.Navi.NaviNone();

            AccountManager = new QvX.User.AccountManager(AppSettings = new JsonAppSettings(HomeDir), HomeDir);

            StartServices();
            MainWindow = new Form
            {
                Title = "Qvx",
                ClientSize = new Size(1024, 768),
                Menu = new MenuBar(),
            };
            MainWindow.Menu.Items.Add(new ButtonMenuItem(async (s, e) => await Pe.d4K.BFj()) { Text = LanraVia.Localization.AppResources.TextAccount });
            MainWindow.Menu.Items.Add(QvxAppShared.Settings.SettingsPages.CreateMenu(MainWindow.Title));
            MainWindow.Menu.Items.Add(QvxAppShared.Import.ImportExportMenu.CreateMenu());
            MainWindow.Menu.Items.Add(new ButtonMenuItem((s, e) => ShowSearch()) { Text = "Search" });
            HostExplorer();
            HostMap();
            StartLocation();
            Run(MainWindow);
            Settings.Save(HomeDir);
        }
        #endregion Implementation
    }
}
