/*
 * Reads and writes the per-purpose file-dialog defaults kept in the application settings, keyed by
 * FileDialogPurpose. GetDefault starts from the caller's backup path and replaces it with any
 * saved choice. When that folder does not exist, it falls back to a default filename under the
 * export or import root. SetDefault overwrites the stored entry. The open and save dialogs call
 * GetDefault before they show and SetDefault after OK.
 */
using System;
using System.Collections.Generic;
using LanraVia.Db;
using QvA.Files.SpecialUserAreas;
using System.IO;
using LanraVia.Files;

namespace QvxAppShared.UI.Xplorer.Dialogs
{
   public class FileDialogChoices
     {
        public static FileDialogChoice GetDefault(FileDialogPurpose dialogpurpose, string backup)
          {
          bool found = QvxApp.Settings.Dialogs.FileChoices.TryGetValue(dialogpurpose, out FileDialogChoice choice);
          // The backup is the result for purposes not listed in the switch and whenever nothing is
          // saved; its Filterindex starts at 0.
          var re = new FileDialogChoice {Filename = backup};

          switch (dialogpurpose)
            {
            case FileDialogPurpose.ExportMapPng:
            case FileDialogPurpose.ExportMapJpg:
            case FileDialogPurpose.ExportMapCyterix:
            case FileDialogPurpose.SaveScreenshot:
              // A saved choice replaces the backup entirely, including its filter index.
              if (found)
                 re = choice;
              // Example: a saved path whose folder was deleted falls back to the default export
              // filename under ExportRoot, while keeping the saved filter index.
              if (re.NoValidFile)
                re.Filename = Path.Combine(QvxApp.ExportRoot, Qv2.Constants.DEFAULT_EXPORT_FILENAME);
              else if (re.JustFileNoFolder)
                re.Filename = Path.Combine(QvxApp.ExportRoot, re.Filename);
              break;
            case FileDialogPurpose.ExportGpx:
            case FileDialogPurpose.ExportItn:
            case FileDialogPurpose.ExportKml:
            case FileDialogPurpose.ExportKmz:
            case FileDialogPurpose.ExportCsv:
              if (found)
                 re = choice;
              if (re.NoValidFile)
                re.Filename = Path.Combine(QvxApp.ExportRoot, Qv2.Constants.DEFAULT_TR_RT_WP_FILENAME);
              else if (re.JustFileNoFolder)
                  re.Filename = Path.Combine(QvxApp.ExportRoot, re.Filename);
              break;
            case FileDialogPurpose.ImportMap:
            case FileDialogPurpose.ImportTrRtWp:
            case FileDialogPurpose.ImportDbs:
            case FileDialogPurpose.ImportGpsData:
            case FileDialogPurpose.InstallPackage:
            case FileDialogPurpose.ImportPbf:
            case FileDialogPurpose.ImportWebTilesLocal:
              if (found)
                 re = choice;
              // Import purposes only repair a missing folder; no JustFileNoFolder check is made
              // here.
              if (re.NoValidFile)
                re.Filename = Path.Combine(QvxApp.ImportRoot, Qv2.Constants.DEFAULT_IMPORT_FILENAME).Trim();
              break;
            }

          return re;
          }


        public static void SetDefault(FileDialogPurpose dialogpurpose, string value, int filterindex)
          {
          // Removing first keeps Add from meeting an existing key for this purpose.
          QvxApp.Settings.Dialogs.FileChoices.Remove(dialogpurpose);
          QvxApp.Settings.Dialogs.FileChoices.Add(dialogpurpose, new FileDialogChoice { Filename = value, Filterindex = filterindex });
          }



        /// <summary>
        /// Maps a data type to the import purpose whose filters fit it; any other type gets
        /// ExportMapPng.
        /// </summary>
        public static FileDialogPurpose FromDatatype(eDatatypes dt)
        {
          switch (dt)
          {
            case eDatatypes.Rastermaps: return FileDialogPurpose.ImportMap;
            case eDatatypes.Pois:
            case eDatatypes.Filemarkings:
            case eDatatypes.Tracks: return FileDialogPurpose.ImportTrRtWp;
            case eDatatypes.Userdatabases: return FileDialogPurpose.ImportDbs;
            default: return FileDialogPurpose.ExportMapPng;
          }
        }


    }
}
