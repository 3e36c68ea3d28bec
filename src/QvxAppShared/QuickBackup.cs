/*
 * Decides from the stored last-backup date whether to offer a backup, and runs one inside a modal
 * dialog. DoWarningIfneeded may call DoManualBackup, whose dialog starts DoBackup once shown,
 * sends progress to its progress control and puts the returned text into a read-only box. DoBackup
 * zips the database files and the home-folder files with the configured extension into a
 * timestamped archive under HomeDir/Backup. It then records the time in the LastBackup setting,
 * which the warning check reads.
 */
using Eto.Drawing;
using Eto.Forms;
using LanraVia;
using LanraVia.Db;
using LanraVia.Files;
using LanraVia.Localization;
using QvxAppShared;
using QvxAppShared.UI;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;

namespace QvxAppShared
{
    /// <summary>
    /// Everything regarding backup.
    /// </summary>
    class QuickBackup
    {
        /// <summary>
        /// Check if backup is needed, and if so, ask and do it
        /// </summary>
        public static async Task DoWarningIfneeded()
        {
            if (QvxApp.Settings.XPlorer.NoBackupWarning)
                return;
            DateTime nextbackup = QvxApp.Settings.XPlorer.LastBackup;
            // A date before 2000, such as the default DateTime.MinValue, is stamped with now
            // without warning, so the first prompt comes only after BackupWarningDays have passed.
            if (nextbackup.Year<2000)
            {
                QvxApp.Settings.XPlorer.LastBackup= DateTime.Now;
                return;
            }
            var passed = DateTime.Now - QvxApp.Settings.XPlorer.LastBackup;
            // With BackupWarningDays of 7, a last backup 8.5 days ago prompts, while exactly 7
            // days does not, because the comparison is strict.
            if (passed.TotalDays>QvxApp.Settings.XPlorer.BackupWarningDays)
            {
                string text = string.Format(QvLoc.Resources.Resources7.r6180, QvxApp.Settings.XPlorer.LastBackup.ToShortDateString());
                if (Helper.AskYesNo(text,null, MessageBoxDefaultButton.Yes))
                {
                    // Passing true makes the dialog close itself once the backup finishes.
                    await DoManualBackup(true);
                }
            }
        }

        /// <summary>
        /// Manual start backup.
        /// </summary>
        public static async Task DoManualBackup(bool autoclose = false)
        {
            DialogEx dialog = null;
            ReportProgressControl progress = new ReportProgressControl(false, false, false);
            TextBoxReadonly txtResults = new TextBoxReadonly();
            TableLayout grid = new TableLayout() { Padding=6, Spacing=new Size(5,5)};
            grid.Rows.Add(progress);
            grid.Rows.Add(txtResults.ToTableRow());
            string header = Res.BackupTasks;
            string body = $"{Res.BackupText}{(autoclose?"\r\n"+Res.BackupAutoClose:"")}";
            dialog = new DialogEx(header, body, grid,Res.RestoreTooltip);
            dialog.AbortButton.Text=AppResources.CloseButton;
            dialog.TakeLocation();
            dialog.Owner = null;
            // The backup starts only after the dialog is on screen, and the button stays disabled
            // until the result text is set.
            dialog.Shown += async (s, e) =>
            {
                dialog.AbortButton.Enabled = false;
                string result = await DoBackup(progress.ReportProgress);
                txtResults.Text = result;
                dialog.AbortButton.Enabled = true;
                if (autoclose)
                    dialog.Close();
            };
            dialog.Closing += async (s, e) =>
            {
            };
            await dialog.ShowModalAsync();
        }

        static async Task<string> DoBackup(LanraVia.ReportProgressDelegate progress)
        {
            string result = "";
            try
            {
                // The zip work runs on a worker thread, so the progress delegate is called from
                // that thread.
                await Task.Run(() =>
                {
                    progress("Reading databases...", eReportStatus.Values, 0);
                    var dbfiles = QvxApp.FileOperations.GetFiles(QvxApp.DbRoot, LanraVia.Extensions.ExtList, false, true);
                    var otherfiles = QvxApp.FileOperations.GetFiles(QvxApp.HomeDir, QvxApp.Settings.CsvExt, false, false);
                    string folder = Path.Combine(QvxApp.HomeDir, "Backup");
                    Helper.EnsureDirectory(folder, "");
                    string fname = "Backup_" + LanraVia.HelperX.NowToString() + ".zip";
                   
                    string backuppath = Path.Combine(folder, fname);
                    int count = 0;
                   
                    // CreateNew throws if an archive with the same timestamped name already
                    // exists, and the catch below reports it.
                    using (Stream zipFileStream = new FileStream(backuppath, FileMode.CreateNew))
                    {
                        using (ZipArchive backupZip = new ZipArchive(zipFileStream, ZipArchiveMode.Update))
                        {
                            foreach (var file in dbfiles)
                            {
                                // The percentage uses integer division, so with 4 databases it
                                // reports 0, 25, 50 and 75, and an empty list never divides.
                                progress("Removing db connection: " + file.Name, eReportStatus.Values, count++ * 100 / dbfiles.Count);
                                var template = QvxApp.DatabaseFactory.AllDbs.FirstOrDefault(a=>a.Path.EqualCaseInvariant(file.LocalPathFile));
                                // An open database whose path matches, compared
                                // case-insensitively, is closed before its file is copied.
                                template?.Close();
                                // Database files go into an archive folder named after the
                                // database extension, and the other files go to the root.
                                backupZip.CreateEntryFromFile(file.LocalPathFile, Path.Combine(LanraVia.WellKnownExtensions.DatabaseExtension, Path.GetFileName(file.LocalPathFile)));
                            }
                            progress("Add database entries", eReportStatus.Values, 99);
                            foreach (var file in otherfiles)//x.csv
                            {
                                backupZip.CreateEntryFromFile(file.LocalPathFile, Path.GetFileName(file.LocalPathFile));
                            }

                            // The entry names, followed by the archive path, form the text shown
                            // in the dialog.
                            foreach (ZipArchiveEntry ent in backupZip.Entries)
                            {
                                HelperX.AddLine(ref result, ent.FullName);
                            }

                            HelperX.AddLine(ref result, "created " + backuppath);
                        }
                    }
                    progress("", eReportStatus.Finished, 0);
                    // The setting is updated only when no exception occurs, so a failed backup
                    // leaves the warning pending.
                    QvxApp.Settings.XPlorer.LastBackup = DateTime.Now;
                });
            }
            catch (Exception ec)
            {
                // On failure the entry list is replaced by the exception message, which is also
                // shown in a message box.
                result=HelperX.CreateExeptionMessage(ec);
                Helper.ShowMessage(result);
            }
            return result;
        }
    }
}
