/*
 * Checks that the map-source readers turn files on disk into map descriptions. The inputs are a
 * calibration XML beside a SQLite tile database, a SQLite database in MBTiles layout, a plain
 * image, a binary-serialised calibration beside an image, and KAL text files of name=number=value
 * lines. Each test builds its inputs inside a temp folder owned by the class instance and deleted
 * in Dispose. It then calls SqliteMapManager or CalConverter and compares name, area, calibration
 * mode and calibration points with values worked out from those inputs.
 */
using LanraVia;
using LanraVia.Db;
using LanraVia.Maps.Projection;
using Qv7.Declares;
using SQLite;
using SylaNor.Maps.Source.Cal;
using SylaNor.Maps.Source.Sqlite;
using Xunit;

// J54: calibrated raster maps (Qv7 BIN, BRU/KAL, none) and map sources kept in SQLite files (OruxMaps with its
// calibration, MBTiles), told apart by their tables.
public class MapSourceTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own folder and same-named
    /// files never clash between tests.
    /// </summary>
    readonly string _dir = Directory.CreateTempSubdirectory("mapsrc").FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    /// <summary>
    /// Progress callback for GetMapInfo that ignores every report and returns true.
    /// </summary>
    static readonly ReportProgressDelegate NoReport = (text, status, value) => true;

    /// <summary>
    /// The name may hold a subfolder, as in "Alps/OruxMapsImages.db", so the parent folder is
    /// created first. The statements run in order on one connection, and that connection is closed
    /// before the path is returned so the code under test can open the file itself.
    /// </summary>
    string MakeDb(string name, params string[] sql)
    {
        var path = Path.Combine(_dir, name);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        using (var db = new SQLiteConnection(path))
            foreach (var s in sql)
                db.Execute(s);
        return path;
    }

    [Fact]
    public void J54_OruxMapsCalibrationIsImported()
    {
        // Only the two tables are needed here: the name, bounds and calibration are read from the
        // XML file written beside it in the same folder.
        var db = MakeDb("Alps/OruxMapsImages.db", "CREATE TABLE android_metadata (locale TEXT)",
            "CREATE TABLE tiles (x int, y int, z int, image blob)");
        const string ns = "http://oruxtracker.com/app/res/calibration";
        // The calibration nests a level-12 layer inside the outer element. The checks below rely
        // on the inner values: 1024x1024 pixels spanning longitude 7..8 and latitude 46..47, with
        // its corner points listed in the order TL, BR, TR, BL.
        File.WriteAllText(Path.Combine(_dir, "Alps", "Alps.otrk2.xml"), $"""
            <?xml version="1.0" encoding="UTF-8"?>
            <OruxTracker xmlns="{ns}" versionCode="2.1"><MapCalibration layers="true" layerLevel="0"><MapName><![CDATA[Alps]]></MapName>
            <OruxTracker versionCode="2.1"><MapCalibration layers="false" layerLevel="12"><MapName>L12</MapName>
             <MapChunks xMax="2" yMax="2" datum="WGS84" projection="Mercator" img_height="512" img_width="512" file_name="Alps"/>
             <MapDimensions height="1024" width="1024"/><MapBounds minLat="46.0" maxLat="47.0" minLon="7.0" maxLon="8.0"/>
             <CalibrationPoints><CalibrationPoint corner="TL" lon="7.0" lat="47.0"/><CalibrationPoint corner="BR" lon="8.0" lat="46.0"/>
             <CalibrationPoint corner="TR" lon="8.0" lat="47.0"/><CalibrationPoint corner="BL" lon="7.0" lat="46.0"/></CalibrationPoints>
            </MapCalibration></OruxTracker></MapCalibration></OruxTracker>
            """);

        var map = SqliteMapManager.GetMapInfo(db, NoReport);

        Assert.Equal("Alps", map.Name);
        Assert.Equal((47.0, 46.0, 7.0, 8.0), (map.AreaNorth, map.AreaSouth, map.AreaWest, map.AreaEast));
        Assert.Equal(CalMode.Proj4, map.Calibration.CalMode);
        // Index 1 is the second point in file order, BR. It maps pixel (1024, 1024), the map's
        // full width and height, to longitude 8 (GeoPoint.X) and latitude 46 (GeoPoint.Y).
        var br = map.Calibration.CalibrationPoints[1];
        Assert.Equal((1024.0, 1024.0, 8.0, 46.0), (br.MapPoint.X, br.MapPoint.Y, br.GeoPoint.X, br.GeoPoint.Y));
    }

    [Fact]
    public void J54_MbtilesTileIsReadWithItsRowFlipped()
    {
        // Four bytes of tile data, compared only for equality after the read.
        var png = new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' };
        // A metadata table with name and bounds, plus a tiles table in
        // zoom_level/tile_column/tile_row layout.
        var path = MakeDb("world.mbtiles", "CREATE TABLE metadata (name text, value text)",
            "INSERT INTO metadata VALUES ('name', 'World'), ('bounds', '-180,-85,180,85')",
            "CREATE TABLE tiles (zoom_level integer, tile_column integer, tile_row integer, tile_data blob)");
        // A second connection is used because MakeDb has already closed its own; the ? parameter
        // binds the byte array as the blob.
        using (var db = new SQLiteConnection(path))
            db.Execute("INSERT INTO tiles VALUES (2, 1, 3, ?)", png); // TMS row 3 of zoom 2 is XYZ row 0

        Assert.Equal("World", SqliteMapManager.GetMapInfo(path, NoReport).Name);
        // OpenFile takes a MapItem whose Url is the file path; for this table layout it returns
        // the raster tile reader checked next.
        var tiles = SqliteMapManager.OpenFile(new MapItem { Url = path });
        Assert.IsType<MapboxRasterTileReader>(tiles);
        // Zoom 2 has 2^2 = 4 rows, so XYZ row y is stored as TMS row 3 - y. Asking for row 0
        // therefore finds the stored row 3, while asking for row 3 looks up TMS row 0, which is
        // empty, and gives null.
        Assert.Equal(png, tiles.GetTile(2, 1, 0));
        Assert.Null(tiles.GetTile(2, 1, 3));
        Assert.True(SqliteMapManager.IsSqliteFile(path));
    }

    /// <summary>
    /// The file only has to exist: its single byte is not a valid image, and the conversions below
    /// work from the path and any calibration beside it.
    /// </summary>
    string MakeFile(string name)
    {
        var path = Path.Combine(_dir, name);
        File.WriteAllBytes(path, new byte[] { 1 });
        return path;
    }

    [Fact]
    public void J54_ImageWithoutCalibrationIsAMapNotCalibrated()
    {
        var png = MakeFile("plain.png");
        // With nothing beside the image to calibrate it, Convert still returns a map named after
        // the file without its extension and pointing at the path.
        var map = CalConverter.Convert(png);
        Assert.Equal(("plain", png, false), (map.Name, map.Url, map.Calibration.IsCalibrated));
    }

    [Fact]
    public void J54_Qv7BinCalibrationIsReadInAnyCase()
    {
        var jpg = MakeFile("map.jpg");
        // The second calibration point is left at its defaults; Assert.Single below shows it does
        // not come through into the map.
        var ci = new Qv7.Declares.CalibrationInfo
        {
            Name = "Bin", proj_mode = "Ruler", scale_map = 25000, header = new sMarkHeader { info = "i" },
            area = new clsAreaGeo { North = 47, South = 46, West = 7, East = 8 }, mapdatum = new Qv7.Declares.GeoDatum { name = "WGS 84" },
            c = new[] { new CalibrationPoint { lon = 7, lat = 47, x = 10, y = 20 }, new CalibrationPoint() },
        };
#pragma warning disable SYSLIB0011
        // The calibration is found by the image path plus ".bin". BinaryFormatter is marked
        // obsolete, which is why the warning is switched off around this block.
        using (var f = File.Create(jpg + ".bin"))
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(f, ci);
#pragma warning restore SYSLIB0011

        var map = CalConverter.Convert(jpg);

        // Header info becomes Info, scale_map becomes Scale, and proj_mode "Ruler" gives
        // CalMode.Ruler.
        Assert.Equal(("Bin", "i", 25000, 47.0, "WGS 84"), (map.Name, map.Info, map.Scale, map.AreaNorth, map.Calibration.Datum.Name));
        Assert.Equal(CalMode.Ruler, map.Calibration.CalMode);
        var p = Assert.Single(map.Calibration.CalibrationPoints);
        Assert.Equal((7.0, 47.0, 10.0, 20.0), (p.GeoPoint.X, p.GeoPoint.Y, p.MapPoint.X, p.MapPoint.Y));
    }

    [Fact]
    public void J54_KalCalibrationIsRead_CustomIsARuler_ProjKeepsItsProjString()
    {
        // The marker in info_caption turns into a line break in Info, and the CalMode value
        // "Custom" is read as a ruler.
        var lines = new List<string> { "name=6=Topo", "info_caption=7=a<$0D>b", "scale_map=3=50000", "LatLonDatum=6=WGS 84",
            "CalMode=6=Custom", "MapArea.North=5=47", "MapArea.West=5=7", "MapArea.South=5=46", "MapArea.East=5=8" };
        // Each of nine points gets all four keys. Points 1 and 2 get the values 10 and 20, and the
        // rest get zeros; only the two non-zero points come through, giving the count of 2
        // asserted below.
        for (int i = 1; i <= 9; i++)
            foreach (var key in new[] { "map_x", "map_y", "lat", "lon" })
                lines.Add($"CalPoint{i}.{key}=4={(i <= 2 ? i * 10 : 0)}");
        var kal = Path.Combine(_dir, "topo.kal");
        File.WriteAllLines(kal, lines);

        var map = CalConverter.Convert(kal);

        Assert.Equal(("Topo", "a" + Environment.NewLine + "b", 50000, 8.0), (map.Name, map.Info, map.Scale, map.AreaEast));
        Assert.Equal((CalMode.Ruler, 2), (map.Calibration.CalMode, map.Calibration.CalibrationPoints.Count));

        // A projected map: its proj string, read as ANSI text, keeps its "+" signs.
        var utm = Path.Combine(_dir, "utm.kal");
        // Changing the mode to Proj gives UsingCustomProjection, and the appended CustomProjLookup
        // line must come back with its "+" signs intact.
        File.WriteAllLines(utm, lines.Select(l => l.Replace("Custom", "Proj")).Append("CustomProjLookup=6=+proj=utm +zone=32 +ellps=WGS84"));
        var calibration = CalConverter.Convert(utm).Calibration;
        Assert.Equal((CalMode.UsingCustomProjection, "+proj=utm +zone=32 +ellps=WGS84"), (calibration.CalMode, calibration.ProjParams));

        // A grid map calibrated at its four corners (points 1, 3, 7 and 9): each point keeps its number.
        var grid = Path.Combine(_dir, "grid.kal");
        // Point i lies at column (i-1)%3 and row (i-1)/3 of a 3x3 layout, 100 pixels apart. Point
        // 7 lands at (0, 200) and point 9 at (200, 200); these become indexes 2 and 3 once the
        // all-zero points 2, 4, 5, 6 and 8 are left out.
        File.WriteAllLines(grid, lines.Where(l => !l.StartsWith("CalPoint")).Select(l => l.Replace("Custom", "Grid")).Append("MAPGridSystem=6=UTM")
            .Concat(new[] { 1, 3, 7, 9 }.SelectMany(i => new[] { $"CalPoint{i}.map_x=4={(i - 1) % 3 * 100}", $"CalPoint{i}.map_y=4={(i - 1) / 3 * 100}",
                $"CalPoint{i}.lon=4={400000 + (i - 1) % 3 * 1000}", $"CalPoint{i}.lat=4={5200000 - (i - 1) / 3 * 1000}" }))
            .Concat(new[] { 2, 4, 5, 6, 8 }.SelectMany(i => new[] { "map_x", "map_y", "lat", "lon" }.Select(key => $"CalPoint{i}.{key}=4=0"))));
        var corners = CalConverter.Convert(grid).Calibration.CalibrationPoints;
        Assert.Equal(4, corners.Count);
        Assert.Equal((0.0, 200.0, 200.0, 200.0), (corners[2].MapPoint.X, corners[2].MapPoint.Y, corners[3].MapPoint.X, corners[3].MapPoint.Y));
    }
}
