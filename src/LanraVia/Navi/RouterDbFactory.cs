/*
 * Keeps static lists of the routing database files found under a routing root and a package root,
 * and imports new files into the routing root. Init must run first to set the roots, file
 * operations and expected qmr version. The refresh methods then rebuild the lists that GetNames,
 * GetFiles and FindFile read. Qmr files are sorted by their first byte into usable, too-new and
 * old lists, and PrepareError turns the last two into the Errors text that the check and delete
 * methods use. Both imports write into the routing root, rescan and raise OnRouterDbsChanged.
 */
namespace LanraVia.Navi
{
    using LanraVia.Files;
    using LanraVia.Geo;
    using LanraVia.Localization;
    using LanraVia.Navi.Profiles;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading.Tasks;

    /// <summary>
    /// All members are static, so one set of lists and settings is shared by every caller in the
    /// process.
    /// </summary>
    public class RouterDbFactory
    {
        /// <summary>
        /// OnRouterDbsChanged.
        /// </summary>
        public static event RouterDbsChangedDelegate OnRouterDbsChanged;

        /// <summary>
        /// Init.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Init(string routingroot, string packageroot, int qmrversion, IFileOperations fileoperations)
        {
            // Every later scan and import reads these fields, so Init has to be called before any
            // of them.
            _routingRoot = routingroot;
            _packageRoot = packageroot;
            _fileOperations = fileoperations;
            _qmrVersion = qmrversion;
        }

        /// <summary>
        /// Refres RoutingFiles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RefresRoutingFiles()
        {
            // The qmr scan and the qgbfs scan each reset and rebuild only their own lists.
            RefreshQmrList();
            RefreshQgbfsList();
        }

        /// <summary>
        /// GetNames.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetNames(OptionFlags engine)
        {
            // The stored list itself is returned, not a copy, so a caller that changes it changes
            // what later calls see; other engines get a fresh empty list.
            switch (engine)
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
        /// GetFiles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<string> GetFiles(OptionFlags engine)
        {
            // Entries line up by index with GetNames for the same engine, because names are added
            // or projected in the same order as files.
            switch (engine)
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
        /// RefreshQgbfsList.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RefreshQgbfsList()
        {
            _qgbfsFiles = new List<string>();
            _qgbfsNames = new List<string>();

            // Searches all subdirectories of the routing root; each name is the file name without
            // its extension, so "sub/city.ext" gives "city".
            _qgbfsFiles = Directory.GetFiles(_routingRoot, "*." + RouterDbProviderTelogisCse.Extension, SearchOption.AllDirectories).ToList();
            _qgbfsNames = _qgbfsFiles.Select(f => Path.GetFileNameWithoutExtension(f)).ToList();
        }

        /// <summary>
        /// Gets next Qmr files from configured qmr folders.
        /// Also collects older and higher version qmrs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RefreshQmrList()
        {
            // Everything is reset first so the lists and Errors describe only this scan.
            Errors = string.Empty;
            _qmrFiles = new List<string>();
            _qmrNames = new List<string>();
            _oldQmrs = new List<Tuple<string, long, int>>();
            _tooNewQmrs = new List<Tuple<string, int>>();

            // Both roots are searched recursively, and package files come after routing files in
            // the combined order.
            var routingfiles = Directory.GetFiles(_routingRoot, "*." + RouterDbProviderQmr.Extension, SearchOption.AllDirectories).ToList();
            var packagefiles = Directory.GetFiles(_packageRoot, "*." + RouterDbProviderQmr.Extension, SearchOption.AllDirectories).ToList();
            routingfiles.AddRange(packagefiles);

            var qmrfiles = new List<string>();
            foreach (var routingfile in routingfiles)
            {
                // if file is small, then is is a reference file, with more names inside.
                if (_fileOperations.GetSize(routingfile) < 1000)
                {
                    var files = File.ReadAllLines(routingfile);
                    foreach (var file in files)
                    {
                        if (!string.IsNullOrEmpty(file) && File.Exists(file))
                        {
                            qmrfiles.Add(file);
                        }
                    }
                }
                else
                {
                    qmrfiles.Add(routingfile);
                }
            }
               
            // The first byte of each file is compared with the expected version, so with version 5
            // a byte of 5 is usable, 7 is too new and 3 is old; an empty file reads -1 and counts
            // as old.
            qmrfiles.ForEach(file =>
                               {
                                   try
                                   {
                                       using (var stream = new FileStream(file, FileMode.Open, System.IO.FileAccess.Read, FileShare.Read))
                                       {
                                           var v = stream.ReadByte();
                                           if (v == _qmrVersion)
                                           {
                                               // The same path can arrive both directly and through
                                               // a reference file, and it is added only once.
                                               if (!_qmrFiles.Contains(file))
                                               {
                                                   _qmrFiles.Add(file);
                                                   _qmrNames.Add(Path.GetFileNameWithoutExtension(file));
                                               }
                                           }
                                           else if (v > _qmrVersion)
                                           {
                                               _tooNewQmrs.Add(new Tuple<string, int>(file, v));
                                           }
                                           else
                                           {
                                               // The file length is kept so CheckDeleteOldQmr can
                                               // report how much space deleting would free.
                                               _oldQmrs.Add(new Tuple<string, long, int>(file, stream.Length, v));
                                           }
                                       }
                                   }
                                   catch (Exception)
                                   {
                                   }
                               });
            // Must run after the sorting above, since it reads the too-new and old lists.
            PrepareError();
        }

        /// <summary>
        /// After PrepareError this holds the separator even when both parts are empty.
        /// </summary>
        public static string Errors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// Determines whether [is router database] [the specified file].
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsRouterDb(string file)
        {
            // The decision rests only on the content check for the Routing subtype, not on the
            // file extension.
            if (Filetypes.MatchContent(file, Subtype.Routing))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Impobrt a routing qmr or qgbfs file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<bool> Import(string file, ReportProgressDelegate reportprogress)
        {
            // The importer is chosen by extension, ignoring case; any other file returns false
            // without touching disk.
            if (file.EndsWithCaseInvariant(RouterDbProviderQmr.Extension))
            {
                return await ImportQmr(file, reportprogress);
            }
            else if (file.EndsWithCaseInvariant(RouterDbProviderTelogisCse.Extension))
            {
                return await ImportTelogis(file, reportprogress);
            }

            return false;
        }

        /// <summary>
        /// Impobrt a routing qgbfs file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static async Task<bool> ImportTelogis(string file, ReportProgressDelegate reportprogress)
        {
            // The source is a list file, so each non-empty line is combined with the source's
            // folder, making "/d/x" with line "part1" become "/d/part1"; a rooted line keeps its
            // own path.
            string cuedir = Path.GetDirectoryName(file);
            string qgbfsfile = Path.GetFileName(file);

            var ls = new List<string>();
            var lines = File.ReadAllLines(file);
            foreach (var line in lines)
            {
                if (!string.IsNullOrEmpty(line))
                {
                    ls.Add(Path.Combine(cuedir, line));
                }
            }

            var newfile = Path.Combine(_routingRoot, qgbfsfile);
            // The rewritten list goes into the routing root under the source's file name,
            // replacing any file already there.
            File.WriteAllLines(newfile, ls);

            // Here the progress callback may be null, unlike in ImportQmr.
            reportprogress?.Invoke(string.Format(AppResources.ImportSuccessful, Path.GetFileName(newfile)), eReportStatus.Info);

            // The list is rebuilt before the event fires, so listeners already see the new file.
            RefreshQgbfsList();
            OnRouterDbsChanged?.Invoke();
            return true;
        }

        /// <summary>
        /// Impobrt a routing qmr file.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static async Task<bool> ImportQmr(string qmrfile, ReportProgressDelegate reportprogress)
        {
            try
            {
                // The copy and rescan run on a worker thread, and the progress callback is called
                // from there; an exception is rethrown at the await.
                await Task.Run(() => {
                    reportprogress.Invoke(string.Format(AppResources.Importing, Path.GetFileName(qmrfile)), eReportStatus.Busy);
                    var file = Path.Combine(_routingRoot, Path.GetFileName(qmrfile));
                    _fileOperations.CopyFile(qmrfile, file);

                    RefreshQmrList();

                    reportprogress.Invoke(string.Format(AppResources.ImportSuccessful, Path.GetFileName(qmrfile)), eReportStatus.Info);
                });

                // The event is raised only when the copy and rescan succeed; on failure the
                // exception text is reported and false is returned.
                OnRouterDbsChanged?.Invoke();
                return true;
            }
            catch (Exception ex)
            {
                reportprogress.Invoke(HelperX.CreateExeptionMessage(ex), eReportStatus.Info);
            }

            return false;
        }

        /// <summary>
        /// Tries to find router db file by matching full path, else matching file name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FindFile(string routerdbfile, OptionFlags engine, string defaultrouterdbfile)
        {
            // A null or empty list triggers one full refresh of both file types before the search.
            List<string> routerdbfiles = GetFiles(engine);
            if (routerdbfiles == null || routerdbfiles.Count == 0)
            {
                RefresRoutingFiles();
                routerdbfiles = GetFiles(engine);
            }

            // Only file names are compared, ignoring case, so the same name in two folders matches
            // whichever comes first in list order; Find yields null when nothing matches.
            Func<string, string> find = (path) =>
            {
                if (!string.IsNullOrEmpty(path))
                {
                    var file = Path.GetFileName(path);
                    return routerdbfiles.Find(f => Path.GetFileName(f).EqualCaseInvariant(file));
                }
                return string.Empty;
            };

            // Fallback order is the requested file, then the default, then the first known file;
            // with no files at all the result is null.
            string r = find(routerdbfile);
            if (string.IsNullOrEmpty(r))
            {
                r = find(defaultrouterdbfile);
            }
            if (string.IsNullOrEmpty(r))
            {
                r = routerdbfiles.FirstOrDefault();
            }
            return r;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PrepareError()
        {
            _newError = "";
            if (_tooNewQmrs.Count > 0)
            {
                // Each too-new file appears as its name plus the version byte, such as "city v=7",
                // joined with commas.
                var sb = _tooNewQmrs.Select(f => Path.GetFileNameWithoutExtension(f.Item1) + " v=" + f.Item2.ToString());
                var names = string.Join(", ", sb);
                _newError = string.Format(AppResources.ErrrorRouterDbVersionUpdateApp, names);
            }

            _oldError = "";
            if (_oldQmrs.Count > 0)
            {
                var sb = _oldQmrs.Select(f => Path.GetFileNameWithoutExtension(f.Item1) + " v=" + f.Item3.ToString());
                var names = string.Join(", ", sb);
                // The old-file message also carries the expected version, so the user sees both
                // numbers.
                _oldError = string.Format(AppResources.ErrrorRouterDbVersionUpdateQmr, names, _qmrVersion);
            }

            Errors = string.Join("\n\n", _newError, _oldError);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckDeleteOldQmr(out string message1)
        {
            // With no old files there is nothing to offer, so the message is empty and false is
            // returned.
            if (_oldQmrs.Count == 0)
            {
                message1 = string.Empty;
                return false;
            }

            // The sizes are byte lengths recorded at scan time, summed and formatted for the
            // delete prompt.
            var size = _oldQmrs.Sum(f => f.Item2);
            message1 = _oldError + "\n\n" + string.Format(AppResources.RouterDbAskDeleteOld, Units.FormatSizeMem(size));
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void DeleteOldQmr(out string message2)
        {
            if (_oldQmrs.Count == 0)
            {
                message2 = string.Empty;
                return;
            }

            try
            {
                // Deleting stops at the first failure, whose message is returned; the rescan below
                // runs either way and rebuilds the lists from disk.
                foreach (var item in _oldQmrs)
                {
                    File.Delete(item.Item1);
                }
                message2 = string.Empty;
            }
            catch (Exception ex)
            {
                message2 = ex.Message;
            }

            RefreshQmrList();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckIsThereAnyQmr(out string message3)
        {
            // The too-new message is always returned; the install hint is added, with false, only
            // when no usable qmr was found.
            message3 = _newError;
            if (_qmrFiles.Count == 0)
            {
                HelperX.AddToString(ref message3, "\n\n", AppResources.RouterDbNoInstalledHint);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Usable qmr paths and names, kept in matching order.
        /// </summary>
        private static List<string> _qmrFiles;
        private static List<string> _qmrNames;

        private static List<string> _qgbfsFiles;
        private static List<string> _qgbfsNames;
        /// <summary>
        /// Each entry holds the path, the file length and the version byte read.
        /// </summary>
        private static List<Tuple<string, long, int>> _oldQmrs;
        /// <summary>
        /// Each entry holds the path and the version byte read.
        /// </summary>
        private static List<Tuple<string, int>> _tooNewQmrs;
        private static string _routingRoot;
        private static string _packageRoot;
        private static IFileOperations _fileOperations;
        private static int _qmrVersion;

        /// <summary>
        /// These two parts are kept after PrepareError so CheckDeleteOldQmr and CheckIsThereAnyQmr
        /// can reuse them without a rescan.
        /// </summary>
        private static string _oldError;
        private static string _newError;
    }
}
