/*
 * Keeps process-wide lists of routing database files for two engine profiles, imports new ones,
 * picks one to open, and offers a dialog that compiles new QMR databases from chosen source files.
 * RefreshQmrs and RefreshQgbfs rebuild the static lists by scanning RoutingRoot (and PackageRoot
 * for .qmr). RouterDbNames and RouterDbFiles hand those lists out by profile flag,
 * FindSupportedRouterDb picks from them, and CreateNavi opens its result. Imports write into
 * RoutingRoot, rescan, then raise OnRouterDbsChanged. The lists stay null until the first refresh,
 * and only FindSupportedRouterDb triggers one by itself.
 */
using Eto.Drawing;
using Eto.Forms;
using LanraVia;
using LanraVia.Db;
using LanraVia.Files;
using LanraVia.Geo;
using LanraVia.Localization;
using LanraVia.Navi;
using LanraVia.Navi.Profiles;
using QvxAppShared.UI;
using QvxAppShared.UI.Controls;
using QvxAppShared.UI.Xplorer.Dialogs;
using QvxItinero;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using static LanraVia.Files.Filetypes;

namespace QvxAppShared.Navi
{   
    public class RouterDbFactory
    {
        #region Properties

        /// <summary>
        /// Backing field for OnRouterDbsChanged; the import methods invoke it directly after a
        /// rescan, and only when it is not null.
        /// </summary>
        private static RouterDbsChangedDelegate _onroutedbschanged;
        /// <summary>
        /// Framework calls this function when routed databases change.
        /// </summary>
        public static event RouterDbsChangedDelegate OnRouterDbsChanged
        {
            // Lock-free subscribe: if another thread replaced the field between the read and
            // CompareExchange, the returned value differs from prev and the loop retries with it,
            // so no concurrent subscription is lost.
            add
            {
                RouterDbsChangedDelegate @new, prev;
                RouterDbsChangedDelegate orig = _onroutedbschanged;
                do
                {
                    prev = orig;
                    @new = (RouterDbsChangedDelegate)System.Delegate.Combine(prev, value);
                    orig = System.Threading.Interlocked.CompareExchange(ref _onroutedbschanged, @new, prev);
                }
                while (orig != prev);
            }
            // Same retry loop as add; removing the last handler leaves the field null, which the
            // null checks before raising rely on.
            remove
            {
                RouterDbsChangedDelegate @return, prev;
                RouterDbsChangedDelegate orig = _onroutedbschanged;
                do
                {
                    prev = orig;
                    @return = (RouterDbsChangedDelegate)System.Delegate.Remove(prev, value);
                    orig = System.Threading.Interlocked.CompareExchange(ref _onroutedbschanged, @return, prev);
                }
                while (orig != prev);
            }
        }

        /// <summary>
        /// Maps routerdb-filenames to routerdb-names. (monav)
        /// </summary>
        private static List<string> _qmrFiles, _qmrNames;

        /// <summary>
        /// Maps routerdb-filenames to routerdb-names. (bbike)
        /// </summary>
        private static List<string> _qgbfsFiles, _qgbfsNames;
       
        #endregion Properties

        #region Methods

        /// <summary>
        /// Need to call this, whenever routerdatabases were changed from xplorer by a user
        /// or after component extraction or after source file importing which might be MonoTouch only features.
        /// </summary>
        public static void RouterDbsChanged()
        {                       
            // Refresh routerdb list.
            RefreshQmrs();
            RefreshQgbfs();
        }

        /// <summary>
        /// Use to obtain names of all routerdbs for a particular backend profile/navi.
        /// </summary>
        /// <param name="flagProfile"></param>
        /// <returns></returns>
        public static List<string> RouterDbNames(OptionFlags flagProfile)
        {
            // Returns the shared static list itself, so callers see later refreshes only if they
            // fetch again, and changes they make alter it; the result is null before any refresh,
            // and any other flag gets a new empty list.
            switch (flagProfile)
            {
                case OptionFlags.EngineOnroadQMR:
                    return _qmrNames;
                case OptionFlags.EngineOnroadTelogis:
                    return _qgbfsNames;
                default:
                    return new List<string>();
            }
        }

        /// <summary>
        /// Use to obtain files of all routerdbs for a particular backend profile/navi.
        /// </summary>
        /// <param name="flagProfile"></param>
        /// <returns></returns>
        public static List<string> RouterDbFiles(OptionFlags flagProfile)
        {
            // Same mapping as RouterDbNames, with full paths instead of names; the two lists of a
            // profile are filled in the same order, so index i matches in both.
            switch (flagProfile)
            {
                case OptionFlags.EngineOnroadQMR:
                    return _qmrFiles;
                case OptionFlags.EngineOnroadTelogis:
                    return _qgbfsFiles;
                default:
                    return new List<string>();
            }
        }

        /// <summary>
        /// Takes every .qgbfs under RoutingRoot, subfolders included, with no content check; names
        /// are file names without extension, so equal names in different folders both appear.
        /// </summary>
        private static void RefreshQgbfs()
        {
            _qgbfsFiles = new List<string>();
            _qgbfsNames = new List<string>();

            _qgbfsFiles = Directory.GetFiles(QvxApp.RoutingRoot, "*.qgbfs", SearchOption.AllDirectories).ToList();
            _qgbfsNames = _qgbfsFiles.Select((f) => Path.GetFileNameWithoutExtension(f)).ToList();
        }

        /// <summary>
        /// Rebuilds the QMR lists: gathers .qmr paths, expands collection files into the paths they
        /// list, then keeps each file whose first byte is 9, skipping duplicate paths.
        /// </summary>
        private static void RefreshQmrs()
        {
            _qmrFiles = new List<string>();
            _qmrNames = new List<string>();

            var routingfiles = Directory.GetFiles(QvxApp.RoutingRoot, "*.qmr", SearchOption.AllDirectories).ToList();
            var packagefiles = Directory.GetFiles(QvxApp.PackageRoot, "*.qmr", SearchOption.AllDirectories).ToList();
            // Routing files come first, so on equal paths or names the RoutingRoot entry precedes
            // the PackageRoot one.
            routingfiles.AddRange(packagefiles);

            // Resolve files in case of collections.
            var files = new List<string>();
            foreach (string f in routingfiles)
            {
                // Files under 1000 bytes are read as collections: plain text with one path per
                // line. Larger files are treated as databases themselves.
                if (QvxApp.FileOperations.GetSize(f) < 1000)
                {
                    // Blank lines and paths that do not exist are dropped; relative lines resolve
                    // against the process's current directory, not the collection's folder.
                    foreach (string fi in File.ReadAllLines(f))
                        if (!string.IsNullOrEmpty(fi) && File.Exists(fi))
                            files.Add(fi);
                }
                else files.Add(f);
            }

            // Add resolved routerdb-files.
            string str = "";
            foreach (string f in files)
            {
                try
                {
                    // Any file that cannot be opened or read is skipped silently by the empty
                    // catch below, leaving the rest of the list intact.
                    using (var fs = new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        // ReadByte returns -1 for an empty file, which fails the check below, so
                        // empty files are skipped.
                        int i = fs.ReadByte();
                        if (i == 9)
                        {
                            // Contains compares exact strings, so the same file reached by two
                            // differently written paths is added twice.
                            if (!_qmrFiles.Contains(f))
                            {
                                _qmrFiles.Add(f);
                                _qmrNames.Add(Path.GetFileNameWithoutExtension(f));
                            }
                        }
                        else
                            HelperX.AddLine(ref str, f + "-" + i);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public static bool MatchNavigationFile(string file)
        {
            return MatchContent(file, Subtype.Routing);
        }

        public static async Task<bool> Import(string file, ReportProgressDelegate reportprogress)
        {
            // Chooses by extension alone; a .zip is handled as a text collection, not opened as an
            // archive.
            if (file.EndsWithCaseInvariant(".qmr"))
                return await ImportQmrFile(file, reportprogress);
            else if(file.EndsWithCaseInvariant(".zip"))
                return await ImportQmrZipedFiles(file, reportprogress);

            // Other extensions return false without calling reportprogress.
            return false;
        }

        /// <summary>
        /// Reads the given file as lines of .qmr names relative to its own folder and writes them
        /// as a collection into RoutingRoot, which RefreshQmrs then expands.
        /// </summary>
        private static async Task<bool> ImportQmrZipedFiles(string file, ReportProgressDelegate reportprogress)
        {
            string dir = Path.GetDirectoryName(file);
            string filename = Path.GetFileName(file);

            var list = new List<string>();
            var qmrfiles = File.ReadAllLines(file);
            foreach (var qmrfile in qmrfiles)
            {
                // Path.Combine keeps a line unchanged when it is already rooted, so absolute
                // entries survive as written.
                if (!string.IsNullOrEmpty(qmrfile))
                    list.Add(Path.Combine(dir, qmrfile));
            }
            // An existing collection with the same name in RoutingRoot is overwritten. It is stored as .qmr, the
            // files RefreshQmrs reads.
            string qmrCollection = Path.Combine(QvxApp.RoutingRoot, Path.ChangeExtension(filename, ".qmr"));
            File.WriteAllLines(qmrCollection, list);

            // Reports success even if listed files are missing; RefreshQmrs drops those entries
            // later without error.
            reportprogress?.Invoke(string.Format(AppResources.ImportSuccessful, Path.GetFileName(qmrCollection)), eReportStatus.Success, 0);
            RefreshQmrs();

            if (_onroutedbschanged != null)
                _onroutedbschanged();
            return true;
        }

        /// <summary>
        /// Copies one database into RoutingRoot on a worker thread; reportprogress must be non-null
        /// here, as it is invoked without a check.
        /// </summary>
        private static async Task<bool> ImportQmrFile(string qmrfile, ReportProgressDelegate reportprogress)
        {

            try
            {
                await Task.Run(() =>
                {
                    reportprogress(string.Format(AppResources.Importing, Path.GetFileName(qmrfile)), eReportStatus.Processing, 0);
                    string qmrcopy = Path.Combine(QvxApp.RoutingRoot, Path.GetFileName(qmrfile));
                    // An empty or null result from CopyFile counts as failure; the exception
                    // thrown is caught below and turned into an Error report and a false result.
                    if (string.IsNullOrEmpty(QvxApp.FileOperations.CopyFile(qmrfile, qmrcopy, false, true)))
                        throw new FileNotFoundException(AppResources.MessageFileNotFound + Environment.NewLine + qmrfile, qmrfile);
                    RefreshQmrs();
                    reportprogress(string.Format(AppResources.ImportSuccessful, Path.GetFileName(qmrfile)), eReportStatus.Success, 0);
                });
                
                // Raised after the awaited Task.Run, back in the caller's context, and only when
                // the copy and rescan succeeded.
                if (_onroutedbschanged != null)
                    _onroutedbschanged();
            }
            catch (Exception ex)
            {
                reportprogress(HelperX.CreateExeptionMessage(ex, false, null), eReportStatus.Error, 0);
                return false;
            }
            return true;
        }
     
        /// <summary>
        /// Returns first existing routerdb for given profile-options and filename.
        /// </summary>
        /// <param name="file">Optial file, must be located inside routerdb directory.</param>
        /// <param name="flagOption"></param>
        /// <returns>Null, if no routerdb exists in filesystem.</returns>
        public static string FindSupportedRouterDb(string file, OptionFlags flagOption)
        {
            // A null or empty list triggers a rescan of both profiles before searching, so callers
            // need not refresh first.
            var routerdbfiles = RouterDbFiles(flagOption);
            if (routerdbfiles == null || routerdbfiles.Count == 0)
            {
                RouterDbsChanged();
                routerdbfiles = RouterDbFiles(flagOption);
            }
            // Matches by file name only, ignoring folder and case: input "D:\maps\Alps.qmr" finds
            // "…/routing/alps.qmr". Empty input gives String.Empty; no match gives null.
            Func<string, string> search = (f) =>
            {
                if (!string.IsNullOrEmpty(f))
                {
                    string filename = Path.GetFileName(f);
                    return routerdbfiles.Find(a => Path.GetFileName(a).EqualCaseInvariant(filename));
                }
                return String.Empty;
            };
           
            // Order of preference: the requested file, then the RouterDb from settings, then the
            // first listed file; FirstOrDefault gives null when nothing is listed.
            string result = search(file);
            if (string.IsNullOrEmpty(result))
                result = search(QvxApp.Settings.Navi.RouterDb);
            if (string.IsNullOrEmpty(result))
                result = routerdbfiles.FirstOrDefault();
            return result;
        }

        public static INavi CreateNavi(string str, Route route, List<RouteWaypoint> ls)
        {
            // This function manages actual instantion of QMR/QGBFS backend. Files are 
            // also checked to be existend. If not, fallback is only the NaviNone.
            
            // Check accessibility of native RouterDb-file.
            var file = FindSupportedRouterDb(route?.Profile?.RouterDb, OptionFlags.EngineOnroadQMR);
            // File.Exists returns false for null, so a missing database falls back to NaviNone
            // instead of throwing.
            if (!File.Exists(file))
                return new NaviNone();

            if (route != null && ls != null)
                return new NaviItinero(file, route, ls);                               
            else return new NaviItinero(file);
        }

        public static async Task OpenExtractPackage()
        {
            var txtResults = new TextBoxReadonly();
            CheckBox chkDriving = null, chkOverland = null, chkBicycle = null, chkWalking = null, chkContract = null, chkJoin = null;
            ButtonWithProgress start = null;

            // A null result means the dialog was cancelled; nothing is built then.
            var files = OpenFileDialogEx.Show(QvxAppShared.UI.Xplorer.Dialogs.FileDialogPurpose.ImportPbf, AppResources.QmrSelectPbf, "", QvxApp.MainWindow);
            if (files == null)
                return;

            // Total input size in bytes drives both estimates below.
            var infilessize = files.Sum((f) => new FileInfo(f).Length);            

            // Recomputes the estimate from the check boxes and must run only after all of them and
            // start exist. Example: 600,000,000 bytes, contracted, car and bicycle checked: amount
            // 2, size 600e6*2*2/2 = 1.2e9 bytes, time 600e6*8*2/2/600000 = 8000 s.
            Action checkparameter = () =>
            {
                int multiStrong = chkContract.Checked.Value ? 2 : 1;
                int multiContract = chkContract.Checked.Value ? 8 : 1;
                int amount = (chkDriving.Checked.Value ? 1 : 0) + (chkOverland.Checked.Value ? 1 : 0) + (chkBicycle.Checked.Value ? 1 : 0) + (chkWalking.Checked.Value ? 1 : 0);
                // Start stays disabled while no vehicle type is checked, since amount is then
                // zero.
                start.Enabled = amount != 0;

                long sizeFinal = (long)(infilessize * multiStrong * amount / 2.0f);
                TimeSpan estimeTimeFactor = TimeSpan.FromSeconds(infilessize * multiContract * amount / 2.0f / 600000f);
                txtResults.Text = string.Format(AppResources.QmrEstimations, files.Count, (infilessize).FormatSizeMem(), estimeTimeFactor.ToStringDuration(), (sizeFinal).FormatSizeMem());
            };
            
            var profile = new Profile(OptionFlags.EngineOnroadQMR | OptionFlags.VehicleCar);   
            // NaviOptions must split into at least five parts; indices 2, 3 and 4 label car,
            // walking and bicycle.
            string[] optionnames = AppResources.NaviOptions.Split('|');
            chkDriving = new CheckBox { Text = optionnames[2], Checked = profile.HasFlag(OptionFlags.VehicleCar) };
            // Not added to the layout below, so it stays unchecked and reaches CompileQmrMulti as
            // false.
            chkOverland = new CheckBox { Text = optionnames[2] + " (DEPRECATED)", Checked = false, ToolTip = "Scrap with paved roads." };
            chkBicycle = new CheckBox { Text = optionnames[4], Checked = profile.HasFlag(OptionFlags.VehicleBicycle) };
            chkWalking = new CheckBox { Text = optionnames[3], Checked = profile.HasFlag(OptionFlags.VehicleWalking) };
            chkContract = new CheckBox { Text = AppResources.QmrParameterContracted, Checked = true };
            // Merging is only offered for more than one input; it has no handler because it does
            // not change the estimate.
            chkJoin = new CheckBox { Text = AppResources.QmrMergePbfs, Checked = false, Enabled = files.Count > 1 };
            // Disabled while checked, so contraction is always requested and the contracted
            // multipliers always apply.
            chkContract.Enabled = false;

            chkDriving.CheckedChanged += (s, e) => checkparameter();
            chkOverland.CheckedChanged += (s, e) => checkparameter();
            chkBicycle.CheckedChanged += (s, e) => checkparameter();
            chkWalking.CheckedChanged += (s, e) => checkparameter();
            chkContract.CheckedChanged += (s, e) => checkparameter();

            start = new ButtonWithProgress("Start", 0, false, true);
            start.Padding = new Padding(0, 6);            

            // Fills the estimate and sets start's state before the dialog opens, since the
            // handlers fire only on later changes.
            checkparameter();

            var layout = new TableLayout
            {                
                Padding = 6,
                Spacing =  new Size(5, 5)
            };
            layout.Rows.Add(chkDriving);
            layout.Rows.Add(chkBicycle);
            layout.Rows.Add(chkWalking);
            layout.Rows.Add(chkContract);
            layout.Rows.Add(chkJoin);
            layout.Rows.Add(start);
            layout.Rows.Add(txtResults.ToTableRow());            

            var dialog = new FormEx(AppResources.QmrNew, AppResources.QmrHint, layout, "Navi", null, true, true)
            {
                Minimizable = true, ShowInTaskbar = true,                
                Size = new Size(650, 400),
            };

            // Disables start for the run so a second compile cannot begin, then appends the tool's
            // result and elapsed time to the text box.
            Action importaction = async () =>
            {
                var start_time = DateTime.Now;
                start.Enabled = false;

                var path = QvxApp.RoutingRoot;
                string result = await QvxItinero.QmrTools.CompileQmrMulti(files, path, chkDriving.Checked.Value, chkOverland.Checked.Value, chkWalking.Checked.Value, chkBicycle.Checked.Value, chkContract.Checked.Value, chkJoin.Checked.Value, start.ReportProgress);

                txtResults.Text += System.Environment.NewLine + result;

                // Only the QMR lists are rescanned here; new files are written to RoutingRoot,
                // which RefreshQmrs covers.
                RefreshQmrs();
                start.ReportProgress("", eReportStatus.Done, 0);
                start.Enabled = true;

                var totaltime = DateTime.Now - start_time;
                txtResults.Text += $"\r\n\r\n\r\n Total {totaltime.ToStringDuration()}";
                dialog.Show();
            };

            start.Click += (s, e) => importaction();
            // Sends Loadend to the button's progress whenever the dialog closes, whether or not a
            // compile ran.
            dialog.Closing += (s, e) => start.ReportProgress("", eReportStatus.Loadend, 0);
            // Set before Show, so this size replaces the one given in the initializer.
            dialog.Size = new Size(450, 550);
            dialog.Show();
        }
        #endregion
    }
}
