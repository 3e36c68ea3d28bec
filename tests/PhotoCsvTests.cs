using System.Globalization;
using LanraVia.Db;
using LanraVia.Exif;
using LanraVia.Geo;
using LanraVia.Import;
using SkiaSharp;
using Xunit;

// J27 (a photo's GPS position) and J28 (CSV import).
public class PhotoCsvTests : IDisposable
{
    readonly string _dir = Directory.CreateTempSubdirectory("photo").FullName;

    public void Dispose() => Directory.Delete(_dir, true);

    [Fact]
    public void J27_WriteGpsPositionIntoJpegAndReadItBack()
    {
        var jpg = Path.Combine(_dir, "Opera.jpg");
        using (var bmp = new SKBitmap(16, 16))
        {
            bmp.Erase(SKColors.CornflowerBlue);
            using var data = SKImage.FromBitmap(bmp).Encode(SKEncodedImageFormat.Jpeg, 80);
            File.WriteAllBytes(jpg, data.ToArray());
        }

        // the (route) point holds the photo as link and the position to write into it
        Assert.False(new ExifFile(jpg).TryCreateWp(out _));   // no GPS data yet
        var mark = new RouteWaypoint { Name = "Opera", Links = Links.Create("Opera", jpg), Coordinate = new Coordinate(-33.85678, 151.21530, 58) };
        Assert.True(ExifFile.TrySaveCoordinate(mark));
        Assert.False(ExifFile.TrySaveCoordinate(mark));        // already there: the file is not written again

        Assert.True(new ExifFile(jpg).TryCreateWp(out var wpex));
        var wp = (Waypoint)wpex.Mark;
        Assert.Equal((-33.85678, 151.2153, 58.0, "Opera"), (Math.Round(wp.Lat, 5), Math.Round(wp.Lon, 5), Math.Round(wp.Alt), wp.Name));
        Assert.Contains("GPSLatitude", wp.Info);

        File.WriteAllText(Path.Combine(_dir, "no.jpg"), "not a jpeg");
        Assert.False(new ExifFile(Path.Combine(_dir, "no.jpg")).Ok);
    }

    [Fact]
    public async Task J28_ImportCsvOfWaypoints()
    {
        var csv = Path.Combine(_dir, "pois.csv");
        File.WriteAllLines(csv, new[] { "Name;Breite;Laenge;Zeit;Notiz", "\"Hütte; oben\";47,42;10,98;2026-07-01 10:30;x", "Tal;47.3;11.1;kein Datum;y" });
        var map = new List<Tuple<string, string>> { Tuple.Create("Name", "Name"), Tuple.Create("Breite", "Lat"), Tuple.Create("Laenge", "Lon"), Tuple.Create("Zeit", "Datetime"), Tuple.Create("Fehlt", "Info") };
        var importer = new CsvImporter(null, new CsvImporter.Settings { FieldSep = ';' });
        var wps = await importer.ImportCsv<Waypoint>(csv, map);
        Assert.Equal(new[] { ("Hütte; oben", 47.42, 10.98), ("Tal", 47.3, 11.1) }, wps.Select(w => (w.Name, w.Lat, w.Lon)));
        Assert.Equal(new DateTime(2026, 7, 1, 10, 30, 0), wps[0].Datetime);
        Assert.Equal(default, wps[1].Datetime);          // an unreadable date leaves the default

        // a row with fewer fields than the mapped columns stops the import with an error
        File.AppendAllLines(csv, new[] { "Kurz;47.1" });
        await Assert.ThrowsAsync<ArgumentOutOfRangeException>(() => importer.ImportCsv<Waypoint>(csv, map));
    }
}
