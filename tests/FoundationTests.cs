/*
 * Tests for coordinate and unit formatting and parsing, geographic calculations, map projections
 * and calibration files, quadkeys, MBTiles metadata, file operations and diagnostic events. xUnit
 * builds a new instance for each test, so the constructor runs before every test. It resets the
 * culture and the static unit setting, so one test that switches units or coordinate systems
 * cannot change the next one. Each instance owns a temporary directory that Dispose deletes with
 * everything the tests wrote into it.
 */
using System.Globalization;
using LanraVia.Db;
using LanraVia.Files;
using LanraVia.Geo;
using LanraVia.Maps.Projection;
using LanraVia.Tiles;
using SQLite;
using Xunit;

// 004 foundations: coordinates and units (J4), geo math (J5), projections (J6), small services (J29).
// One class, because Units and Coordinatesystems keep their settings in statics.
public class FoundationTests : IDisposable
{
    /// <summary>
    /// Each test instance gets its own fresh directory, so the file-size and file-listing checks
    /// see only their own files.
    /// </summary>
    readonly string _dir = Directory.CreateTempSubdirectory("found").FullName;

    public FoundationTests()
    {
        // The expected strings use comma group separators and dot decimals, so the culture is
        // pinned to keep them independent of the machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // J4_UnitsFormatAndParseInMetricAndEnglish switches the static setting to English, so
        // every test starts again from metric.
        Units.Init(Units.eUnits.Metric);
    }

    public void Dispose() => Directory.Delete(_dir, true);

    /// <summary>
    /// Parsed coordinates are compared after rounding, because formatting to minutes, seconds or
    /// whole metres loses digits.
    /// </summary>
    static (double, double) Round(Coordinate c, int digits) => (Math.Round(c.Latitude, digits), Math.Round(c.Longitude, digits));

    [Fact]
    public void J4_CoordinatesFormatAndParseBackInEverySystem()
    {
        var zurich = new Coordinate(47.376887, 8.541694);
        var expected = new Dictionary<Units.eCoordinatesystem, string>
        {
            [Units.eCoordinatesystem.DDMMM] = "N 47° 22.613' E 8° 32.502'",
            [Units.eCoordinatesystem.DDMMSS] = "N 47° 22' 36.8\" E 8° 32' 30.1\"",
            [Units.eCoordinatesystem.UTM] = "32 N 465,403  5,247,149",
            [Units.eCoordinatesystem.CH1903] = "CH 683,303 247,924",
            [Units.eCoordinatesystem.GaussKrueger3] = "GK3 3,465,466 5,248,808",
        };
        foreach (var (cs, text) in expected)
        {
            // Init changes the static system that both ToStringCoo and TryParse use, so each text
            // is parsed in the system that produced it.
            Coordinatesystems.Init(cs);
            Assert.Equal(text, Coordinatesystems.ToStringCoo(zurich));
            // TryParse fills this through the ref parameter.
            Coordinate back = null;
            Assert.True(Coordinatesystems.TryParse(text, ref back));
            Assert.Equal((47.3769, 8.5417), Round(back, 4));
        }

        // Southern hemisphere UTM (proj4 "+south"): Sydney.
        Coordinatesystems.Init(Units.eCoordinatesystem.UTM);
        // This checks the southern-hemisphere form: zone 56 is printed with "S".
        string sydney = Coordinatesystems.ToStringCoo(new Coordinate(-33.8688, 151.2093));
        Assert.Equal("56 S 334,369  6,250,948", sydney);
        Coordinate s = null;
        Assert.True(Coordinatesystems.TryParse(sydney, ref s));
        Assert.Equal((-33.8688, 151.2093), Round(s, 4));
    }

    [Fact]
    public void J4_UnparsableOrOutOfRangeTextGivesAnEmptyCoordinate()
    {
        Coordinatesystems.Init(Units.eCoordinatesystem.DDDDD);
        // The variable starts out valid, so the IsOk check shows that a failed parse overwrites it
        // with an unusable coordinate.
        var coo = new Coordinate(1, 1);
        Assert.False(Coordinatesystems.TryParse("hello", ref coo));
        Assert.False(coo.IsOk);
        // A latitude of 95 is outside ±90, so the parse fails even though the text has the right
        // shape.
        Assert.False(Coordinatesystems.TryParse("95 10", ref coo));
        Assert.False(Coordinatesystems.TryParse("", ref coo));
    }

    [Fact]
    public void J4_UnitsFormatAndParseInMetricAndEnglish()
    {
        // 12345 m is printed as 12.3km, and 3725 s (1 h 2 min 5 s) is printed as 1h2m without the
        // seconds.
        Assert.Equal("12.3km 800m 50km/h 1,234m 1h2m", string.Join(" ", Units.ToStringDist(12345), Units.ToStringDist(800, false, true),
            Units.ToStringSpeed(50), Units.ToStringAlt(1234), Units.ToStringDuration(3725)));
        Units.Init(Units.eUnits.English);
        // 12345 m / 1609.344 = 7.67 mi, 50 km/h gives about 31.07 mp/h, and 1234 m / 0.3048 =
        // 4048.6, which rounds to 4,049 ft.
        Assert.Equal("7.67mi 31mp/h 4,049ft", string.Join(" ", Units.ToStringDist(12345), Units.ToStringSpeed(50), Units.ToStringAlt(1234)));
        // 1000 ft × 0.3048 = 304.8 m.
        Assert.Equal(304.8, Units.ParseAlt("1000 ft"), 6);
        // A comma is taken as the decimal separator here, even under the invariant culture.
        Assert.Equal(1.5, Units.StringToDouble("1,5"));
    }

    [Fact]
    public void J5_DistanceAreaClipReduceEncode()
    {
        // Great-circle distance between the two points, checked in km to one decimal.
        Assert.Equal(504.1, Math.Round(Calculations.CalcDistanceMeter(new Coordinate(52.52, 13.405), new Coordinate(48.1351, 11.582)) / 1000, 1));
        var area = new LocationArea(48, 8, 46, 9);
        // This matches one degree of longitude at the middle latitude of 47°: 111.2 km × cos 47° ≈
        // 75.8 km.
        Assert.Equal(75.8, Math.Round(area.WidthInMeter / 1000, 1));
        Assert.True(area.IsPointIn(new Coordinate(47, 8.5)));
        Assert.False(area.IsPointIn(new Coordinate(49, 8.5)));
        // One degree square at the equator: about 111.3 km each side.
        Assert.InRange(Clipping.CalcAreaKm2(new Segment(new Coordinate(0, 0), new Coordinate(0, 1), new Coordinate(1, 1), new Coordinate(1, 0))), 12380, 12400);

        // A track that enters and leaves the box is cut at its edges.
        var track = new Segment(new Coordinate(47.0, 7.5), new Coordinate(47.5, 8.5), new Coordinate(47.0, 9.5));
        // From (47, 7.5) to (47.5, 8.5), longitude 8 lies halfway along the first leg, so the cut
        // falls at latitude 47.25. The second leg is cut the same way at longitude 9.
        var clipped = Clipping.ClipSegmentsAtTile(new Segments { track }, area);
        Assert.Equal(new[] { (47.25, 8.0), (47.5, 8.5), (47.25, 9.0) }, clipped.Single().Select(p => (Math.Round(p.Lat, 4), Math.Round(p.Lon, 4))));

        // A straight line with one spike keeps its ends and the spike.
        var line = new Segment(Enumerable.Range(0, 11).Select(i => new Coordinate(47 + (i == 5 ? 0.01 : 0), 8 + i * 0.01)).ToArray());
        // The two neighbours of the spike are kept as well. For example, the chord from 8.0 to the
        // spike passes 8.04 at latitude 47.008, which is 0.008 away and far above the 0.001
        // tolerance.
        Assert.Equal(new[] { 8.0, 8.04, 8.05, 8.06, 8.1 }, DouglasPeuckerSegment.Reduce(line, 0.001, out _).Select(p => Math.Round(p.Lon, 4)));

        // Google's own polyline example, and many tiny steps that must not be lost to rounding.
        Assert.Equal("_p~iF~ps|U_ulLnnqC_mqNvxq`@", GooglePoly.EncodeSegment(new Segment(new Coordinate(38.5, -120.2), new Coordinate(40.7, -120.95), new Coordinate(43.252, -126.453))));
        // Each step of 0.000004° is 0.4 units of the format's 1e-5 precision. If every step were
        // rounded on its own, each would become 0 and the last point would decode as 0.
        var tiny = new Segment(Enumerable.Range(0, 11).Select(i => new Coordinate(i * 0.000004, 0)).ToArray());
        Assert.Equal(0.00004, GooglePoly.DecodePolyline(GooglePoly.EncodeSegment(tiny)).Last().Lat, 6);
    }

    [Fact]
    public void J5_SegmentBlobKeepsPositionTimeAltitudeAndSurface()
    {
        var seg = new Segment(new Coordinate(47.1, 8.2, 450), new Coordinate(47.2, 8.3, 460));
        seg[1].TotalSeconds = 60;
        ((Trackpoint)seg[1]).Surface = "gravel";
        byte[] blob = seg.ToBlob();
        // The size is one byte plus 16 bytes for each of the two points.
        Assert.Equal(1 + 2 * 16, blob.Length);
        var back = new Segment(blob);
        // Position is compared after rounding; altitude, time and surface must come back exactly.
        Assert.Equal((47.2, 8.3, 460.0, 60.0, "gravel"), (Math.Round(back[1].Lat, 5), Math.Round(back[1].Lon, 5), back[1].Alt, back[1].TotalSeconds, ((Trackpoint)back[1]).Surface));
    }

    [Fact]
    public void J6_WebMercatorWorldfileAndPrj()
    {
        // With zoom 3 the world is 2³ = 8 tiles wide, so x = (8.54 + 180) / 360 × 8 ≈ 4.18978 tile
        // units.
        var wm = new WebMercator(3);
        wm.LatLon2XY(47.37, 8.54, out double x, out double y);
        Assert.Equal((4.18978, 2.80171), (Math.Round(x, 5), Math.Round(y, 5)));
        Assert.Equal((47.37, 8.54), Round(wm.XY2LatLon(x, y), 6));

        // The six world-file lines are x pixel size, two rotation terms, negative y pixel size,
        // and the x and y of the upper-left pixel. They are written back with seven decimals.
        var wf = new Worldfile("10.0\n0\n0\n-10.0\n600005\n200005\n");
        Assert.Equal("10.0000000\n0.0000000\n0.0000000\n-10.0000000\n600005.0000000\n200005.0000000\n", wf.GetContentToWrite());
        // With only five lines the world file is invalid.
        Assert.False(new Worldfile("10\n0\n0\n-10\n600005\n").IsValid);
        // A three-letter extension keeps its first and last letters and adds "w". The four-letter
        // case just gets a "w" appended, and the expected path is kept as given.
        Assert.Equal(Path.Combine("/maps", "a.jgw"), Worldfile.ComputeFilename("/maps/a.jpg"));
        Assert.Equal("/maps/a.jpegw", Worldfile.ComputeFilename("/maps/a.jpeg"));

        string map = Path.Combine(_dir, "map.png");
        // The .prj is found next to the map by its base name.
        File.WriteAllText(Path.ChangeExtension(map, ".prj"), "PROJCS[\"test\",GEOGCS[\"GCS\",DATUM[\"D_WGS84\",SPHEROID[\"WGS84\",6378137,298.257223563]]," +
            "PRIMEM[\"Greenwich\",0],UNIT[\"Degree\",0.0174532925199433]],PROJECTION[\"Lambert_Conformal_Conic\"],PARAMETER[\"standard_parallel_1\",45]," +
            "PARAMETER[\"standard_parallel_2\",50],PARAMETER[\"latitude_of_origin\",47],PARAMETER[\"central_meridian\",10],PARAMETER[\"false_easting\",500000]," +
            "PARAMETER[\"false_northing\",0],UNIT[\"Meter\",1]]");
        var item = new MapItem { Url = map };
        PrjReader.ApplyProjFromPrjFile(item);
        Assert.Equal(CalMode.Proj4, item.Calibration.CalMode);
        // latitude_of_origin, the two standard parallels, central_meridian and the false easting
        // and northing become lat_0, lat_1 and lat_2, lon_0, x_0 and y_0.
        Assert.Equal("+proj=lcc +lat_0=47 +lat_1=45 +lat_2=50 +lon_0=10 +x_0=500000 +y_0=0 +units=m +ellps=WGS84 +no_defs", item.Calibration.ProjParams);

        // A projection the reader does not know leaves the calibration alone.
        File.WriteAllText(Path.ChangeExtension(map, ".prj"), "PROJCS[\"t\",PROJECTION[\"Transverse_Mercator\"]]");
        var other = new MapItem { Url = map };
        PrjReader.ApplyProjFromPrjFile(other);
        // Calibration exists, but ProjParams stays unset.
        Assert.Null(other.Calibration.ProjParams);
    }

    [Fact]
    public void J29_QuadkeyMbtilesMetadataAndFileOperations()
    {
        // Each digit is an x bit plus twice a y bit, from the top level down. With x = 3 (011) and
        // y = 5 (101) this gives 0+2=2, 1+0=1, 1+2=3, so the key is "213".
        Assert.Equal("213", BingTiles.TileXYToQuadKey(3, 5, 3));
        BingTiles.QuadKeyToTileXY("213", out int tx, out int ty, out int level);
        Assert.Equal((3, 5, 3), (tx, ty, level));
        // Quadkey digits only run from 0 to 3.
        Assert.Throws<ArgumentException>(() => BingTiles.QuadKeyToTileXY("214", out _, out _, out _));

        using (var db = new SQLiteConnection(Path.Combine(_dir, "t.mbtiles")))
        {
            db.Execute(MapBoxMeta.CreateTableCommand);
            db.Execute(MapBoxMeta.CreateIndexCommand);
            db.Execute("INSERT INTO metadata (name, value) VALUES (?, ?)", "format", "png");
            // The created table or index rejects a second row with the same name.
            Assert.Throws<SQLiteException>(() => db.Execute("INSERT INTO metadata (name, value) VALUES (?, ?)", "format", "jpg"));
            var meta = db.Query<MapBoxMeta>("SELECT name, value FROM metadata").Single();
            Assert.Equal(("format", "png"), (meta.name, meta.value));
        }

        var files = new BasicFileOperations();
        string a = Path.Combine(_dir, "a.txt"), b = Path.Combine(_dir, "b.txt");
        File.WriteAllText(a, "12345");
        // The first copy returns the destination path; the second, with the third argument true
        // and b already present, returns an empty string.
        Assert.Equal(b, files.CopyFile(a, b, false, false));
        Assert.Equal(string.Empty, files.CopyFile(a, b, true, false));
        // Overwriting from a missing source keeps the destination.
        Assert.Equal(string.Empty, files.CopyFile(Path.Combine(_dir, "none.txt"), b, false, true));
        Assert.True(files.FileExists(b));
        Assert.True(files.FileExists(a));
        files.SetReadonly(b, true);
        Assert.True(files.GetFileProperties(b).ReadOnly);
        files.SetReadonly(b, false);
        Assert.Equal(new[] { "a.txt", "b.txt" }, files.GetFiles(_dir, "*.txt", true, false).Select(f => f.Name).Order());
        Assert.Empty(files.GetFiles(Path.Combine(_dir, "none"), "*", false, false));
        Assert.False(files.GetFileProperties(Path.Combine(_dir, "none.txt")).Exists);
        // a.txt and b.txt hold 5 bytes each, so with the database file removed the directory
        // totals 10 bytes.
        Assert.Equal(10, files.GetSize(_dir) - new FileInfo(Path.Combine(_dir, "t.mbtiles")).Length);

        var ev = new LanraVia.Diagnose.Event("gps", "no fix", LanraVia.Diagnose.EventType.Error) { DateTime = new DateTime(2020, 5, 1, 12, 30, 0) };
        // The date is printed as yyyyMMdd_HHmmss, followed by the source, the type, two spaces and
        // the message.
        Assert.Equal("20200501_123000 gps Error  no fix", ev.ToStringFull());
    }
}
