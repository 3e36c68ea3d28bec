/*
 * Builds the main window's Import/Export menu and runs each item's work when it is clicked. Most
 * items first ask for a file and stop when none is picked. File imports and exports both work on
 * the standard database My data, which each handler fetches anew. The handlers shown here end with
 * a message box that sums up the outcome: a count of marks, or one line per cloud store. The items
 * share no state beyond the static Formats table and the application's statics.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Eto.Forms;
using LanraVia.Db;
using LanraVia.Localization;
using QvX.Management;
using QvxAppShared.Export;
using QvXApi.Shared.Model;
using LanraVia.Live.Cloud;
using QvxCloudShared.Cloud;
using QvxAppShared.UI.Xplorer.Dialogs;

namespace QvxAppShared.Import
{
    /// <summary>
    /// The main window's import and export: a file read into the database "My data" (ImportManager, or gpsbabel for
    /// any GPS file), the marks of "My data" written to a file (DbExportWorker, the format picked by the file
    /// filter), an exported file copied to each cloud store that has a key in the settings (CloudTools), a router
    /// database imported or compiled from OSM data (RouterDbFactory).
    /// </summary>
    public static class ImportExportMenu
    {
        /// <summary>The export formats, each an item of the menu Export, with the save dialog's purpose.</summary>
        static readonly (string name, FileDialogPurpose purpose, MarksExportFormat format)[] Formats =
        {
            ("GPX", FileDialogPurpose.ExportGpx, MarksExportFormat.Gpx), ("Garmin GPX", FileDialogPurpose.ExportGpx, MarksExportFormat.GarminGpx), ("TomTom GPX", FileDialogPurpose.ExportGpx, MarksExportFormat.TomTomGpx),
            ("TomTom ITN", FileDialogPurpose.ExportItn, MarksExportFormat.TomTomItn), ("KML", FileDialogPurpose.ExportKml, MarksExportFormat.Kml), ("KMZ", FileDialogPurpose.ExportKmz, MarksExportFormat.Kml), ("CSV", FileDialogPurpose.ExportCsv, MarksExportFormat.Csv),
        };

        /// <summary>
        /// The menu order is Import, GPSBabel, the Export submenu, Cloud, Router database, then the
        /// extract package item.
        /// </summary>
        public static ButtonMenuItem CreateMenu()
        {
            var menu = new ButtonMenuItem { Text = "Import/Export" };
            Add(menu, "Import", () => ImportFile(false));
            Add(menu, "GPSBabel", () => ImportFile(true));
            var export = new ButtonMenuItem { Text = "Export" };
            // A foreach variable is fresh on each pass, so each lambda captures its own row and
            // each Export entry exports its own format.
            foreach (var f in Formats)
                Add(export, f.name, () => Export(f));
            menu.Items.Add(export);
            Add(menu, "Cloud", CopyToCloud);
            Add(menu, "Router database", ImportRouterDb);
            Add(menu, AppResources.QmrNew, async () => await Navi.RouterDbFactory.OpenExtractPackage());
            return menu;
        }

        /// <summary>
        /// Wraps an action as a clickable item; the click's sender and arguments are dropped.
        /// </summary>
        static void Add(ButtonMenuItem menu, string text, Action action)
        {
            var item = new ButtonMenuItem { Text = text };
            item.Click += (s, e) => action();
            menu.Items.Add(item);
        }

        /// <summary>The standard database "My data" (opened or made at the start).</summary>
        static ViewModel MyData() => QvxApp.DatabaseFactory.StandardDb(DefaultDbs.DbType.MyData);

        /// <summary>
        /// Callers treat a null or empty result as no file chosen.
        /// </summary>
        static string PickFile(FileDialogPurpose purpose, string title) => OpenFileDialogEx.DlgOpenSingle(purpose, title, "", QvxApp.MainWindow);

        static async void ImportFile(bool gpsbabel)
        {
            var file = PickFile(gpsbabel ? FileDialogPurpose.ImportGpsData : FileDialogPurpose.ImportTrRtWp, "Import");
            if (string.IsNullOrEmpty(file))
                return;
            var db = MyData();
            string error;
            int count;
            if (gpsbabel)
            {
                // GPS files go through GpsBabelManager, and its marks are attached to My data and
                // saved one by one.
                var babel = new GpsBabelManager();
                var marks = await babel.Import(file, EnumsConsts.eDatatypes.None);
                foreach (var markex in marks)
                {
                    markex.Viewmodel = db;
                    // The category is filled in before Save, so the stored mark carries one.
                    db.SetDefaultCategorieIfNull(markex.Mark);
                    markex.Save(true);
                }
                (error, count) = (babel.Error, marks.Count);
            }
            else
            {
                // This branch saves nothing itself: ImportManager is given db, and the outcome is
                // read afterwards from its Error and ImportedMarks.
                var manager = new ImportManager(db);
                await manager.Lxb(file, EnumsConsts.eDatatypes.None, null, null);
                (error, count) = (manager.Error, manager.ImportedMarks.Count);
            }
            // A null error counts as success, so 12 marks imported into My data make the text end
            // in "(12 -> My data)". Any error text replaces the whole message and shows in an
            // error box.
            Helper.ShowMessage(error == null ? string.Format(AppResources.ImportSuccessful, Path.GetFileName(file)) + $" ({count} -> {db.Name})" : "Import: " + error,
                error == null ? MessageBoxType.Information : MessageBoxType.Error);
        }

        static void Export((string name, FileDialogPurpose purpose, MarksExportFormat format) format)
        {
            // A cancelled or empty name returns before My data is read.
            var file = SaveFileDialogEx.GuaranteeExtension(SaveFileDialogEx.DlgSaveSingle(format.purpose, "Export " + format.name, "", QvxApp.MainWindow), format.purpose);
            if (string.IsNullOrEmpty(file))
                return;
            var db = MyData();
            var marks = new List<IMarkEx>();
            // Waypoints, routes and tracks are gathered in that order, leaving out marks flagged
            // Deleted, and each is wrapped for db.
            marks.AddRange(db.GetWaypoints(0, null, null).Where(m => !m.Deleted).Select(m => m.NewMarkEx(db)));
            marks.AddRange(db.GetRoutes(0, null, null).Where(m => !m.Deleted).Select(m => m.NewMarkEx(db)));
            marks.AddRange(db.GetTracks(0, null, null).Where(m => !m.Deleted).Select(m => m.NewMarkEx(db)));
            // The window title is passed to the exporter. The count it returns is shown as, for
            // example, "25 -> " followed by the file path.
            int count = DbExportWorker.CreateExporter(format.format).Export(file, marks, QvxApp.MainWindow.Title);
            Helper.ShowMessage($"{count} -> {file}");
        }

        static async void CopyToCloud()
        {
            // The file last exported as GPX is offered first.
            var file = PickFile(FileDialogPurpose.ExportGpx, "Cloud");
            // File.Exists is false for a null or empty path, so this check also catches a
            // cancelled dialog.
            if (!File.Exists(file))
                return;
            var results = new List<string>();
            // Every Providers value is tried in enum order, with one upload awaited at a time.
            foreach (Providers provider in Enum.GetValues(typeof(Providers)))
            {
                var key = QvxApp.Settings.Cloud.GetKey(provider);
                // Providers without a stored key are skipped and add no result line.
                if (string.IsNullOrEmpty(key))
                    continue;
                var cloud = CloudTools.CreateCloudServices(provider, key);
                // The target is the folder /Qvx/ plus the file name, so trip.gpx goes to
                // /Qvx/trip.gpx.
                bool ok = await cloud.Upload(file, "/Qvx/" + Path.GetFileName(file));
                results.Add(provider + ": " + (ok ? "ok" : cloud.Error));
            }
            // An empty list means that no provider had a key.
            Helper.ShowMessage(results.Count == 0 ? "No cloud key in the settings." : string.Join(Environment.NewLine, results));
        }

        static async void ImportRouterDb()
        {
            var file = PickFile(FileDialogPurpose.InstallPackage, "Router database");
            if (string.IsNullOrEmpty(file))
                return;
            string result = null;
            // The progress callback keeps only the latest text. If it is never called, the file
            // name is shown instead.
            await Navi.RouterDbFactory.Import(file, (text, status, percent) => { result = text; return true; });
            Helper.ShowMessage(result ?? Path.GetFileName(file));
        }
    }
}
