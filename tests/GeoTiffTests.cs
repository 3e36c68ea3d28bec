/*
 * Writes a small 8-bit grayscale TIFF through the LibTIFF bindings and reads its tags and
 * scanlines back. It then checks GeoLibTIFF.GetGeoInfos on a copy given GeoTIFF keys by the
 * external geotifcp tool, and on the plain file that has none. WriteTiff is shared by all three
 * tests, and each test writes into its own temporary directory.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;
using GeoLibTiffNet;
using LibTiffNet;
using Xunit;

public class GeoTiffTests
{
    /// <summary>
    /// The same size is passed to GetGeoInfos, which needs it to place the lower-right corner.
    /// </summary>
    const int Width = 10, Height = 5;

    static string WriteTiff(string dir)
    {
        string path = Path.Combine(dir, "plain.tif");
        // A zero handle means the file could not be opened.
        IntPtr tif = LibTIFF.Open(path, "w");
        Assert.NotEqual(IntPtr.Zero, tif);
        LibTIFF.SetField(tif, 256, Width);   // ImageWidth
        LibTIFF.SetField(tif, 257, Height);  // ImageLength
        LibTIFF.SetField(tif, 258, 8);       // BitsPerSample
        LibTIFF.SetField(tif, 277, 1);       // SamplesPerPixel
        LibTIFF.SetField(tif, 262, 1);       // Photometric: min is black
        LibTIFF.SetField(tif, 284, 1);       // PlanarConfig: contiguous
        // One strip holds the whole image.
        LibTIFF.SetField(tif, 278, Height);  // RowsPerStrip
        LibTIFF.SetField(tif, 305, "Qvx");   // Software
        LibTIFF.SetField(tif, 282, 72.5);    // XResolution, a double through the variadic call
        // One row is Width bytes at 8 bits and one sample per pixel.
        IntPtr buf = Marshal.AllocHGlobal(Width);
        for (uint row = 0; row < Height; row++)
        {
            for (int x = 0; x < Width; x++)
                Marshal.WriteByte(buf, x, (byte)(row * 10 + x));
            Assert.True(LibTIFF.WriteScanline(tif, buf, row));
        }
        Marshal.FreeHGlobal(buf);
        LibTIFF.Close(tif);
        return path;
    }

    [Fact]
    public void LibTiffWritesAndReadsScanlines()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        string path = WriteTiff(dir);

        IntPtr tif = LibTIFF.Open(path, "r");
        Assert.True(LibTIFF.GetField(tif, 256, out int w));
        Assert.True(LibTIFF.GetField(tif, 257, out int h));
        Assert.Equal((Width, Height), (w, h));
        Assert.True(LibTIFF.GetField(tif, 305, out string software));
        // The resolution written as a double comes back as a float, hence the comparison with
        // 72.5f.
        Assert.True(LibTIFF.GetField(tif, 282, out float xres));
        Assert.Equal(("Qvx", path, 72.5f), (software, LibTIFF.FileName(tif), xres));   // libtiff's own strings, not freed by .NET
        Assert.Equal(Width, LibTIFF.ScanlineSize(tif));
        IntPtr buf = Marshal.AllocHGlobal(Width);
        Assert.True(LibTIFF.ReadScanline(tif, buf, 3));
        // Row 3, column 7 holds 3 × 10 + 7 = 37.
        Assert.Equal(37, Marshal.ReadByte(buf, 7));
        Marshal.FreeHGlobal(buf);
        LibTIFF.Close(tif);
        Assert.StartsWith("LIBTIFF", LibTIFF.GetVersion());
    }

    [Fact]
    public void GetGeoInfosReadsCornersAndProj4()
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        string plain = WriteTiff(dir);
        string meta = Path.Combine(dir, "geo.txt");
        // Raster point (0, 0) is tied to longitude 11, latitude 48, with pixels 0.1° wide and 0.2°
        // high.
        File.WriteAllText(meta, """
            Geotiff_Information:
               Version: 1
               Key_Revision: 1.0
               Tagged_Information:
                  ModelTiepointTag (2,3):
                     0 0 0
                     11 48 0
                  ModelPixelScaleTag (1,3):
                     0.1 0.2 0
                  End_Of_Tags.
               Keyed_Information:
                  GTModelTypeGeoKey (Short,1): ModelTypeGeographic
                  GTRasterTypeGeoKey (Short,1): RasterPixelIsArea
                  GeographicTypeGeoKey (Short,1): GCS_WGS_84
                  End_Of_Keys.
               End_Of_Geotiff.
            """);
        string geo = Path.Combine(dir, "geo.tif");
        // This needs geotifcp on the PATH; with -g it copies the plain TIFF and adds the listed
        // tags and keys.
        var p = Process.Start("geotifcp", new[] { "-g", meta, plain, geo });
        p.WaitForExit();
        Assert.Equal(0, p.ExitCode);

        Assert.True(GeoLibTIFF.GetGeoInfos(geo, Width, Height, out string proj4, out var cal, out bool islatlon,
            out int pcs, out int gcs, out int datum, out int ellps));
        Assert.True(islatlon);
        Assert.Equal(4326, gcs);
        Assert.StartsWith("+proj=latlong +ellps=WGS84", proj4);
        Assert.Equal(new List<double> { 0, 0, 11, 48 }, cal[0]);
        // The lower-right corner (10, 5) maps to 11 + 10 × 0.1 = 12 and 48 − 5 × 0.2 = 47.
        Assert.Equal(new List<double> { Width, Height, 12, 47 }, cal[3].Select(v => Math.Round(v, 6)).ToList());
    }

    [Fact]
    public void GetGeoInfosRefusesAFileWithoutGeoKeys()
    {
        string plain = WriteTiff(Directory.CreateTempSubdirectory().FullName);
        // Without geo keys the call fails and leaves an empty calibration list rather than null.
        Assert.False(GeoLibTIFF.GetGeoInfos(plain, Width, Height, out _, out var cal, out _, out _, out _, out _, out _));
        Assert.Empty(cal);
    }
}
