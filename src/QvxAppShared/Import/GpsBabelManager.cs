/*
 * Converts a file to KML with an external GPSBabel executable and imports that KML as marks.
 * Import locates the executable, runs it with the input format taken from the file extension, then
 * passes the temporary KML to ImportManager. Error and Result keep the messages of the last call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using QvLoc.Resources;
using LanraVia;
using LanraVia.Db;
using QvX.Globals;
using QvX.Management;
using Qv = QvX.Globals.Vars;

namespace QvxAppShared.Import {
    internal class GpsBabelManager {
        public string Error {
            get;
            private set;
        }

        public string Result {
            get;
            private set;
        }

        /// <summary>
        /// Returns an empty list when the executable is missing or conversion fails. Example:
        /// "trip.GPX" gives input format "gpx".
        /// </summary>
        public async Task<List<IMarkEx>> Import(string file, EnumsConsts.eDatatypes datatype) {
            var list = new List<IMarkEx>();
            if (!GetExecutable(out var fullPath)) {
                return list;
            }
            var str = Path.GetTempFileName() + ".kml";
            var argument = "-i " + Path.GetExtension(file).TrimStart('.').ToLowerInvariant() + " -f \"" + file + "\" -o kml -F \"" + str + "\"";
            // A nonzero exit code is accepted when stderr reports an output-writing problem, but
            // the KML file must still exist.
            if ((Helper.RunProgram(fullPath, out var sout, out var error, argument, true, true) != 0 && !error.ContainsCaseInvariant("Problem writing output file")) || !File.Exists(str)) {
                Error = error;
                return list;
            }
            Result = sout;
            var importManager = new ImportManager(null);
            if (await importManager.Lxb(str, datatype, null, null)) {
                list = importManager.ImportedMarks;
            }
            else {
                Error = importManager.Error;
            }
            // Delete failures are ignored so they never discard the imported marks.
            try {
                File.Delete(str);
            }
            catch (Exception) {
            }
            return list;
        }

        /// <summary>
        /// When the file is absent, offers to open the gpsbabel URL and returns false.
        /// </summary>
        private bool GetExecutable(out string fullPath) {
            fullPath = QvConst.gpsbabelos;
            if (File.Exists(fullPath)) {
                return true;
            }
            if (Helper.AskOkCancel(Resources7.gpsbabelinfo1, null, Eto.Forms.MessageBoxDefaultButton.OK)) {
                Helper.OpenUrl(QvConst.gpsbabel);
            }
            return false;
        }

        public GpsBabelManager() {
            Qv.Init();
        }
    }
}
