/*
 * Writes the marks to KML through CUL and reports progress around that call: Processing at 0
 * before it and Success at 100 after it, each under the file's name without its folder.
 */
using System.Collections.Generic;
using System.IO;
using LanraVia;
using LanraVia.Db;
using Pe;
using QvXApi.Shared.Model;

namespace QvX.Export
{
    /// <summary>KML, or KMZ when the file name ends with .kmz: written by CUL.Export.</summary>
    public class KMLExporter : IDbExportDestination
    {
        readonly MarksExportParameter _parameter;
        readonly ReportProgressDelegate _progress;

        public KMLExporter(MarksExportParameter parameter, ReportProgressDelegate progress)
        {
            _parameter = parameter;
            _progress = progress;
        }

        public int Export(string filename, List<IMarkEx> marks, string creator)
        {
            _progress?.Invoke(Path.GetFileName(filename), eReportStatus.Processing, 0);
            // If CUL's export throws, the Success report is skipped and the exception reaches the
            // caller.
            int count = new CUL().Export(filename, marks, creator);
            _progress?.Invoke(Path.GetFileName(filename), eReportStatus.Success, 100);
            return count;
        }
    }
}
