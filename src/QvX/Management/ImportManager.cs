using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using LanraVia;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Import;
using LanraVia.Xml;
using Pe;
using QvFit;
using PointsStatistic = LanraVia.Db.Statistic.StatsManager;

namespace QvX.Management
{
    /// <summary>
    /// The program's import of a file: GPX (GpxManager), KML and KMZ (CUL), FIT (FitManager) and CSV (CsvImporter,
    /// columns Name, Lat, Lon, Alt, Datetime, Info as CSVExporter writes them) become marks; the kinds asked for are
    /// kept (ImportedMarks) and, with a database, stored in it.
    /// </summary>
    public class ImportManager
    {
        readonly ViewModel _viewmodel;

        public List<IMarkEx> ImportedMarks { get; private set; } = new List<IMarkEx>();

        public string Error { get; private set; }

        /// <param name="viewmodel">The database the marks are stored in; null: only read.</param>
        public ImportManager(ViewModel viewmodel)
        {
            _viewmodel = viewmodel;
        }

        /// <summary>Imports the file; datatype picks the kinds kept (Waypoint, Route, Track flags; None: all). The
        /// CSV settings give the separators of a CSV file (null: comma and double quote). False with Error set when
        /// the file is missing, its format unknown or unreadable.</summary>
        public async Task<bool> Lxb(string file, EnumsConsts.eDatatypes datatype, CsvImporter.Settings csvsettings, ReportProgressDelegate reportprogress)
        {
            Error = null;
            ImportedMarks = new List<IMarkEx>();
            if (!File.Exists(file))
            {
                Error = "File not found: " + file;
                return false;
            }
            reportprogress?.Invoke(Path.GetFileName(file), eReportStatus.Processing, 0);
            List<IMarkEx> marks;
            try
            {
                var ext = Path.GetExtension(file).ToLowerInvariant();
                switch (ext)
                {
                    case ".gpx":
                        marks = new GpxManager(File.ReadAllText(file)).Marks;
                        break;
                    case ".kml":
                    case ".kmz":
                        var cul = new CUL();
                        await cul.doa(File.OpenRead(file), ext == ".kmz");
                        marks = cul.UST();
                        break;
                    case ".fit":
                        var fit = new FitManager();
                        await fit.ReadFit(file);
                        if (fit.Error != null)
                            throw new InvalidDataException(fit.Error);
                        marks = fit.Marks;
                        break;
                    case ".csv":
                        var columns = new[] { "Name", "Lat", "Lon", "Alt", "Datetime", "Info" }.Select(c => Tuple.Create(c, c)).ToList();
                        var csv = await new CsvImporter(reportprogress, csvsettings ?? new CsvImporter.Settings()).ImportCsv<Waypoint>(file, columns);
                        marks = csv.Select(w => (IMarkEx)new WaypointEx(w)).ToList();
                        break;
                    default:
                        Error = "Unknown format: " + Path.GetFileName(file);
                        reportprogress?.Invoke(Error, eReportStatus.Error, 0);
                        return false;
                }
            }
            catch (Exception ex)
            {
                Error = HelperX.CreateExeptionMessage(ex, false, null);
                reportprogress?.Invoke(Error, eReportStatus.Error, 0);
                return false;
            }
            ImportedMarks = marks.Where(m => datatype == EnumsConsts.eDatatypes.None || (datatype & m.Datatype) != 0).ToList();
            // A track's figures come from its points, a route's from its stations.
            foreach (var markex in ImportedMarks.Where(m => m is TrackEx || m is RouteEx))
            {
                var stations = new Segment();
                (markex as RouteEx)?.RWPs.ForEach(stations.Add);
                PointsStatistic.UpdateTrackStatistic(markex.Mark, markex is RouteEx ? new Segments { stations } : markex.Track);
            }
            if (_viewmodel != null)
            {
                lock (_viewmodel)
                {
                    foreach (var markex in ImportedMarks)
                    {
                        markex.Viewmodel = _viewmodel;
                        _viewmodel.SetDefaultCategorieIfNull(markex.Mark);
                        markex.Save(true);
                    }
                }
            }
            reportprogress?.Invoke(Path.GetFileName(file) + ": " + ImportedMarks.Count, eReportStatus.Success, 100);
            return true;
        }
    }
}
