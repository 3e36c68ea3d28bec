/*
 * Checks that GpkgRasterReader reads a tile from a GeoPackage built on the fly. The GeoPackage is
 * a SQLite file whose gpkg_contents row names the tiles table "map", which holds one 2x2 PNG tile.
 * TileReader fixes the tile size at 2x2 and the format at PNG, takes the alpha flag from the test,
 * and makes ReadNext callable. A read decodes the tile into the ImageTable's unmanaged buffer. A
 * second read reports that no tiles are left. Each test closes its readers before deleting the
 * file.
 */
using System.Runtime.InteropServices;
using Pe;
using SkiaSharp;
using SQLite;
using Xunit;

// J46: reading the tiles of a GeoPackage tile set into an image table (GpkgRasterReader).
public class PeGpkgRasterTests
{
    class TileReader : GpkgRasterReader
    {
        public TileReader(string path, bool alpha) : base(path, new IntSize(2, 2), 1f, alpha, TileImageFormat.Png) { }
        public bool Read(ImageTable table) => ReadNext(table);
    }

    // A GeoPackage with one 2x2 PNG tile: opaque red, transparent, opaque green, opaque blue.
    static string MakeGpkg()
    {
        // A new Guid per file keeps every run's database apart in the shared temp folder.
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".gpkg");
        using var bmp = new SKBitmap(new SKImageInfo(2, 2, SKColorType.Rgba8888, SKAlphaType.Unpremul));
        bmp.SetPixel(0, 0, new SKColor(255, 0, 0, 255));
        bmp.SetPixel(1, 0, new SKColor(0, 0, 0, 0));
        bmp.SetPixel(0, 1, new SKColor(0, 255, 0, 255));
        bmp.SetPixel(1, 1, new SKColor(0, 0, 255, 255));
        // PNG is lossless, so the decoded pixels equal the set colours byte for byte, which the
        // exact comparison below relies on.
        byte[] png = bmp.Encode(SKEncodedImageFormat.Png, 100).ToArray();
        using var db = new SQLiteConnection(path);
        db.Execute("CREATE TABLE gpkg_contents (table_name TEXT NOT NULL PRIMARY KEY, data_type TEXT NOT NULL, identifier TEXT UNIQUE, srs_id INTEGER)");
        // The UNIQUE triple allows one tile per zoom, column and row.
        db.Execute("CREATE TABLE map (id INTEGER PRIMARY KEY AUTOINCREMENT, zoom_level INTEGER NOT NULL, tile_column INTEGER NOT NULL, tile_row INTEGER NOT NULL, tile_data BLOB NOT NULL, UNIQUE (zoom_level, tile_column, tile_row))");
        db.Execute("INSERT INTO gpkg_contents (table_name, data_type, identifier, srs_id) VALUES (?, ?, ?, ?)", "map", "tiles", "map", 3857);
        db.Execute("INSERT INTO map (zoom_level, tile_column, tile_row, tile_data) VALUES (?, ?, ?, ?)", 0, 0, 0, png);
        return path;
    }

    [Fact]
    public void ReadsTheTileIntoTheTable()
    {
        string path = MakeGpkg();
        var reader = new TileReader(path, true);
        using var table = new ImageTable(new IntSize(2, 2), new PixelLayout(3));
        Assert.True(reader.Read(table));
        var px = new byte[16];
        Marshal.Copy(table.ImageData, px, 0, 16);
        // Pixels come row by row, four bytes each in R, G, B, A order: (0,0) red 255,0,0,255, then
        // (1,0) all zero, then (0,1) green, then (1,1) blue. The 16 bytes match 2x2 pixels times 4
        // bytes for PixelLayout(3).
        Assert.Equal(new byte[] { 255, 0, 0, 255, 0, 0, 0, 0, 0, 255, 0, 255, 0, 0, 255, 255 }, px);
        // The table holds one tile, so the second read returns false.
        Assert.False(reader.Read(table));
        Assert.Equal(2, reader.GetPosition());
        reader.Close();
        File.Delete(path);
    }

    [Fact]
    public void RefusesFilesWithoutTilesAndWrongTables()
    {
        string path = MakeGpkg();
        using (var db = new SQLiteConnection(path)) db.Execute("DELETE FROM gpkg_contents");
        // xUnit's Assert.Throws matches the exact type, so the reader must throw System.Exception
        // itself, not a subclass. Here the cause is that gpkg_contents names no tiles table;
        // below, it is that the file is gone.
        Assert.Throws<Exception>(() => new TileReader(path, true));
        File.Delete(path);
        Assert.Throws<Exception>(() => new TileReader(path, true));

        path = MakeGpkg();
        var alpha = new TileReader(path, true);
        var plain = new TileReader(path, false);
        using var rgba = new ImageTable(new IntSize(2, 2), new PixelLayout(3));
        using var rgb = new ImageTable(new IntSize(2, 2), new PixelLayout(1));
        using var grey = new ImageTable(new IntSize(2, 2), new PixelLayout(0));
        using var big = new ImageTable(new IntSize(4, 4), new PixelLayout(3));
        // A reader built without alpha refuses the four-byte table.
        Assert.Throws<Exception>(() => plain.Read(rgba));
        Assert.Throws<Exception>(() => alpha.Read(rgb));
        Assert.Throws<Exception>(() => alpha.Read(grey));
        // The table size must equal the 2x2 tile size; a 4x4 table is refused.
        Assert.Throws<Exception>(() => alpha.Read(big));
        alpha.Close();
        plain.Close();
        File.Delete(path);
    }
}
