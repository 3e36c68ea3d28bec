/*
 * Chooses an export destination object for a requested marks export format. The short overload
 * wraps the format in parameters with a default progress callback and passes them to the full
 * overload, which maps each format to its exporter.
 */
using SharpKml.Engine;
using SharpKml.Dom;
using LanraVia;
using LanraVia.Db;
using QvX.Export;
using QvXApi.Shared.Model;
using QvxAppShared.UI;
namespace QvxAppShared.Export
{
    /// <summary>
    /// Transforms a database into a export file in the destination format
    /// </summary>
    public class DbExportWorker
	{
		public static IDbExportDestination CreateExporter(MarksExportFormat format)
		{
            // Only Format is set on the parameters and no selection is passed; progress goes to a
            // new ReportProgressControl built with three false flags.
            return DbExportWorker.CreateExporter(new MarksExportParameter
            {
                Format = format
            }, new ReportProgressControl(false, false, false).ReportProgress
            );
		}

        public static IDbExportDestination CreateExporter(MarksExportParameter parameter, ReportProgressDelegate ReportControlProgress, Selection searchIdList = null)
        {
            // Kml and OpenOcet both produce a KMLExporter, and only the Csv exporter receives
            // searchIdList, so a selection has no effect on other formats.
            if (parameter.Format == MarksExportFormat.Gpx)
                return new GpxExporter(parameter,ReportControlProgress);
            else if (parameter.Format == MarksExportFormat.GarminGpx)
                return new GarminGpxExporter(parameter, ReportControlProgress);
            else if (parameter.Format == MarksExportFormat.TomTomGpx)
                return new TomTomGpxEporter(parameter, ReportControlProgress);
            else if (parameter.Format == MarksExportFormat.TomTomItn)
                return new TomTomItnExporter(parameter, ReportControlProgress);
            else if (parameter.Format == MarksExportFormat.Kml || parameter.Format == MarksExportFormat.OpenOcet)
                return new KMLExporter(parameter, ReportControlProgress);
            else if (parameter.Format == MarksExportFormat.Csv)
                return new CSVExporter(parameter, ReportControlProgress, searchIdList);

            // Any format not matched above yields null, so callers must check the result before
            // using it.
            return null;
        }
    }
}
