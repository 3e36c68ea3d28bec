using System.Globalization;
using System.IO.Compression;
using System.Xml.Linq;
using LanraVia;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Xml;
using QvX.Export;
using QvX.Management;
using QvxAppShared.Export;
using QvxAppShared.Import;
using QvXApi.Shared.Model;
using SQLite;
using Xunit;

// J39 (gpsbabel import), J40 (the exporters), J41 (KML/KMZ out and in again), ImportManager's error paths.
[Collection("Services")]
public class ImportExportTests : IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test writes into a folder of its own and
    /// file names such as t.gpx do not collide.
    /// </summary>
    readonly string _dir = Directory.CreateTempSubdirectory("io").FullName;
    /// <summary>
    /// Started with port 0 and reached only through BaseUrl, which the constructor hands to
    /// HelperWeb.
    /// </summary>
    readonly Services.ServicesServer _server = Services.ServicesServer.Start(0);

    public ImportExportTests()
    {
        // With the invariant culture the numbers exporters write and importers parse use a point
        // for decimals, e.g. 47.5 and not 47,5, whatever the machine's culture.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Icons named by a web address are fetched through HelperWeb: here from the stand-in.
        HelperWeb.ServiceHost = _server.BaseUrl;
    }

    public void Dispose()
    {
        HelperWeb.ServiceHost = null;
        _server.Stop();
    }

    static List<IMarkEx> Marks()
    {
        var wp = new WaypointEx(new Waypoint { Name = "Hut", Info = "dry", Lat = 47.5, Lon = 11.25, Alt = 1200, Color1 = HelperX.Argb2Color(255, 0, 128, 255) });
        // no profile, as a GPX <rte> imported
        var route = new RouteEx(new Route { Name = "Tour", Color1 = HelperX.Argb2Color(255, 255, 0, 0) });
        route.RWPs.Add(new RouteWaypoint { Name = "Start", Lat = 47.1, Lon = 11.1 });
        route.RWPs.Add(new RouteWaypoint { Name = "Goal", Lat = 47.2, Lon = 11.3 });
        var segment = new Segment { new Trackpoint { Lat = 47.3, Lon = 11.4, Alt = 10 }, new Trackpoint { Lat = 47.31, Lon = 11.41, Alt = 20 } };
        var track = new TrackEx(new Track { Name = "Walk", Color1 = HelperX.Argb2Color(255, 0, 0, 255), Size1 = 300 }) { Track = new Segments { segment } };
        return new List<IMarkEx> { wp, route, track };
    }

    /// <summary>
    /// The progress callback always returns true, and the call must report more than zero marks
    /// written, so an exporter that writes nothing fails here instead of in a later read-back.
    /// </summary>
    string Export(MarksExportFormat format, string name)
    {
        var file = Path.Combine(_dir, name);
        var exporter = DbExportWorker.CreateExporter(new MarksExportParameter { Format = format }, (t, s, p) => true);
        Assert.True(exporter.Export(file, Marks(), "test") > 0);
        return file;
    }

    [Fact]
    public void J40_EachFormatWritesWaypointRouteAndTrack()
    {
        foreach (var format in new[] { MarksExportFormat.Gpx, MarksExportFormat.GarminGpx, MarksExportFormat.TomTomGpx })
        {
            var marks = new GpxManager(File.ReadAllText(Export(format, format + ".gpx"))).Marks;
            Assert.Equal("Hut", Assert.IsType<WaypointEx>(marks[0]).Mark.Name);
            Assert.Equal(2, marks.OfType<TrackEx>().Single(t => t.Mark.Name == "Walk").Track[0].Count);
            // TomTom GPX has no route here: the route "Tour" comes back as a track, while the
            // other two formats keep it as a route with both points.
            if (format == MarksExportFormat.TomTomGpx)
                Assert.Contains(marks.OfType<TrackEx>(), t => t.Mark.Name == "Tour");
            else
                Assert.Equal(new[] { "Start", "Goal" }, marks.OfType<RouteEx>().Single().RWPs.Select(r => r.Name));
        }
        var garmin = XDocument.Load(Path.Combine(_dir, "GarminGpx.gpx")).Descendants().ToList();
        Assert.Equal(new[] { "Red", "Blue" }, garmin.Where(e => e.Name.LocalName == "DisplayColor").Select(e => e.Value));
        Assert.Contains(garmin, e => e.Name.LocalName == "sym");

        var itn = File.ReadAllLines(Export(MarksExportFormat.TomTomItn, "t.itn"));
        // Each line is longitude and latitude times 100000, then the name and a number, e.g. Start
        // at 11.1 and 47.1 gives 1110000|4710000. The route points come first and the waypoint
        // last.
        Assert.Equal(new[] { "1110000|4710000|Start|4|", "1130000|4720000|Goal|0|", "1125000|4750000|Hut|2|" }, itn);

        var csv = Export(MarksExportFormat.Csv, "t.csv");
        var manager = new ImportManager(null);
        Assert.True(manager.Lxb(csv, EnumsConsts.eDatatypes.None, null, null).Result);
        // CSV gives one row per route point and per track point, so Tour and Walk each appear
        // twice; index 4 is the second track point, at 11.41.
        Assert.Equal(new[] { "Hut", "Tour", "Tour", "Walk", "Walk" }, manager.ImportedMarks.Select(m => m.Mark.Name));
        Assert.Equal(11.41, ((Waypoint)manager.ImportedMarks[4].Mark).Lon, 6);
        // A format number the factory does not know gives null instead of an exporter.
        Assert.Null(DbExportWorker.CreateExporter(new MarksExportParameter { Format = (MarksExportFormat)99 }, null));
    }

    [Fact]
    public void J41_KmlAndKmzExportImportAgainWithStyles()
    {
        foreach (var name in new[] { "t.kml", "t.KMZ" })
        {
            var file = Export(MarksExportFormat.Kml, name);
            // The upper-case extension still yields a zip with doc.kml inside, so the extension
            // check does not depend on case.
            if (name.EndsWith(".KMZ"))
                using (var zip = ZipFile.OpenRead(file))
                    Assert.NotNull(zip.GetEntry("doc.kml"));
            var manager = new ImportManager(null);
            Assert.True(manager.Lxb(file, EnumsConsts.eDatatypes.None, null, null).Result, manager.Error);
            var marks = manager.ImportedMarks;
            // CUL sorts by name: Goal, Hut, Start (points), Tour, Walk (lines).
            Assert.Equal(new[] { "Goal", "Hut", "Start", "Tour", "Walk" }, marks.Select(m => m.Mark.Name));
            var hut = (Waypoint)marks[1].Mark;
            Assert.Equal((47.5, 11.25, 1200.0, "dry"), (hut.Lat, hut.Lon, hut.Alt, hut.Info));
            // The icon named by a web address is fetched and kept as base64 PNG.
            Assert.Equal(("iVBORw0KGgo", 1), (hut.Symbol.Substring(0, 11), hut.Flagstyle));
            var walk = (TrackEx)marks[4];
            Assert.Equal(HelperX.Argb2Color(255, 0, 0, 255), ((Track)walk.Mark).Color1);
            Assert.Equal(2, ((Track)walk.Mark).Flagstyle);
            Assert.Equal(11.41, walk.Track[0][1].Lon, 6);
        }
    }

    [Fact]
    public void J39_GpxConvertedByGpsbabelAndImported()
    {
        var gpx = Path.Combine(_dir, "in.gpx");
        File.WriteAllText(gpx, "<gpx version=\"1.1\" creator=\"t\" xmlns=\"http://www.topografix.com/GPX/1/1\"><wpt lat=\"48.1\" lon=\"11.5\"><name>A</name></wpt>" +
            "<trk><name>T</name><trkseg><trkpt lat=\"48.1\" lon=\"11.5\"/><trkpt lat=\"48.2\" lon=\"11.6\"/></trkseg></trk></gpx>");
        var babel = new GpsBabelManager();
        // The flags ask for waypoints and tracks, the two kinds this GPX holds: one waypoint and
        // one track of two points.
        var marks = babel.Import(gpx, EnumsConsts.eDatatypes.Waypoint | EnumsConsts.eDatatypes.Track).Result;
        Assert.Null(babel.Error);
        Assert.Contains(marks, m => m is WaypointEx && m.Mark.Name == "A" && ((Waypoint)m.Mark).Lat == 48.1);
        Assert.Equal(11.6, marks.OfType<TrackEx>().Single().Track[0][1].Lon, 6);

        File.WriteAllText(Path.Combine(_dir, "bad.gpx"), "no gpx");
        // A file gpsbabel cannot convert gives an empty list, not null, and the reason is left in
        // Error.
        Assert.Empty(babel.Import(Path.Combine(_dir, "bad.gpx"), EnumsConsts.eDatatypes.None).Result);
        Assert.NotNull(babel.Error);
    }

    [Fact]
    public void ImportRefusesMissingFilesUnknownFormatsAndStoresIntoADatabase()
    {
        // With no database the manager only collects ImportedMarks; the missing-file and
        // unknown-extension checks fail before any reading.
        var manager = new ImportManager(null);
        Assert.False(manager.Lxb(Path.Combine(_dir, "none.gpx"), EnumsConsts.eDatatypes.None, null, null).Result);
        Assert.StartsWith("File not found", manager.Error);
        var txt = Path.Combine(_dir, "a.txt");
        File.WriteAllText(txt, "x");
        Assert.False(manager.Lxb(txt, EnumsConsts.eDatatypes.None, null, null).Result);
        Assert.StartsWith("Unknown format", manager.Error);

        var gpx = Export(MarksExportFormat.Gpx, "db.gpx");
        var path = Path.Combine(_dir, "import.qvmdb");
        using var db = new ViewModel(new SQLiteConnectionEx(path, false), path, "import", EnumsConsts.eDatatypes.All);
        var stored = new ImportManager(db);
        // Only tracks are asked for, so of the exported waypoint, route and track only Walk is
        // stored.
        Assert.True(stored.Lxb(gpx, EnumsConsts.eDatatypes.Track, null, null).Result);
        Assert.Equal("Walk", Assert.Single(stored.ImportedMarks).Mark.Name);
        Assert.Equal("Walk", db.GetTrack(1).Name);
        Assert.Equal(2, db.GetTrackPoints(db.GetTrack(1)).Count());
        // From (47.3, 11.4) to (47.31, 11.41) is about 1112 m north and 755 m east, about 1343 m
        // in all.
        Assert.Equal((2, 1343.0), (db.GetTrack(1).CountPoints, Math.Round(db.GetTrack(1).LengthMeters)));
    }
}

// The main window's Import/Export menu: Export writes the marks of "My data" to the file the save dialog gives (at a
// first start export.gpx in the export folder); Import reads the file remembered for its purpose.
[Collection("Program")]
public class ImportExportMenuTests
{
    [Fact]
    public void ExportFromTheMainWindowWritesAGpxFileAndImportReadsTheRememberedFile()
    {
        var home = ProgramStart.NewHome();
        ProgramStart.Run(home);
        // Saved before the clicks so that "My data" has one mark to export.
        QvxAppShared.QvxApp.DatabaseFactory.StandardDb(DefaultDbs.DbType.MyData).SaveMark(new Waypoint { IdCat = 1, Name = "Hut", Lat = 47.5, Lon = 11.25 });
        var export = Path.Combine(home, "Export", "export.gpx");
        // The path remembered for ImportTrRtWp is the file the export writes, so the Import click
        // reads back what Export just wrote.
        File.WriteAllText(Path.Combine(home, "Settings.json"), "{\"Dialogs\":{\"FileChoices\":{\"ImportTrRtWp\":{\"Filename\":\"" + export + "\"}}}}");
        ProgramStart.Run(home, "Import/Export,Export,GPX,Import");
        var wpt = XDocument.Load(export).Root.Elements().Single();
        Assert.Equal(("wpt", "Hut"), (wpt.Name.LocalName, wpt.Elements().Single(e => e.Name.LocalName == "name").Value));
        // Two waypoints named Hut: the one saved above and its copy brought in by the import.
        Assert.Equal(2, QvxAppShared.QvxApp.DatabaseFactory.StandardDb(DefaultDbs.DbType.MyData).GetWaypoints(0, null, null).Count(w => w.Name == "Hut"));
        // A remembered file that is gone: the open dialog cancels, as a real one returns only files that exist.
        File.WriteAllText(Path.Combine(home, "Settings.json"), "{\"Dialogs\":{\"FileChoices\":{\"ImportPbf\":{\"Filename\":\"" + Path.Combine(home, "gone.osm.pbf") + "\"}}}}");
        Assert.DoesNotContain("window: New routing file", ProgramStart.Run(home, "Import/Export,New routing file"));
    }
}
