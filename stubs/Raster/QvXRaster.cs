// Replacement for the program's native raster library (the reader behind Pe.NativeRaster, "QvXReadRasterFormat..."), which no
// registry serves. It opens the tile table of a GeoPackage (SQLite, read with sqlite-net), decodes one tile after the
// other with SkiaSharp, draws it scaled into an image of the opened size, and writes it into the caller's image table.
using System;
using System.Runtime.InteropServices;
using SkiaSharp;
using SQLite;

namespace Stubs.Raster
{
    /// <summary>
    /// The caller's image table as the native reader gets it by pointer (field order of Pe.NativeImageTable). Layout bits: 1 colour
    /// (RGB, else grey), 2 alpha.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RasterTable
    {
        public IntPtr Data;
        public int Width;
        public int Height;
        public int Stride;
        public int Layout;
    }

    public static class QvXRaster
    {
        // Tile encodings in the order of the program's format enum (Pe.TileImageFormat).
        static readonly SKEncodedImageFormat[] Formats = { SKEncodedImageFormat.Png, SKEncodedImageFormat.Jpeg, SKEncodedImageFormat.Webp };

        sealed class TileSet
        {
            public SQLiteConnection Db;
            public string Table;
            public SKEncodedImageFormat Format;
            public float Scale;
            public int Width;
            public int Height;
            public bool Alpha;
            public int Next;
        }

        /// <summary>
        /// Opens the first tile table of a GeoPackage for reading tiles of the given format into images of width x
        /// height. Returns IntPtr.Zero when the file, its tile table or the format cannot be opened.
        /// </summary>
        public static IntPtr Open(string path, int format, float scale, int width, int height, bool alpha)
        {
            if (format < 0 || format >= Formats.Length || width <= 0 || height <= 0)
                return IntPtr.Zero;
            SQLiteConnection db = null;
            try
            {
                db = new SQLiteConnection(path, SQLiteOpenFlags.ReadOnly);
                string table = db.ExecuteScalar<string>("SELECT table_name FROM gpkg_contents WHERE data_type = ? ORDER BY table_name LIMIT 1", "tiles");
                if (table == null)
                {
                    db.Dispose();
                    return IntPtr.Zero;
                }
                var set = new TileSet { Db = db, Table = table, Format = Formats[format], Scale = scale, Width = width, Height = height, Alpha = alpha };
                return GCHandle.ToIntPtr(GCHandle.Alloc(set));
            }
            catch (SQLiteException)
            {
                db?.Dispose();
                return IntPtr.Zero;
            }
        }

        /// <summary>
        /// Reads the next tile (by zoom level, row, column) into the table. False when the tile set has no more tiles,
        /// or the tile is not in the opened format or cannot be decoded. The table must be of the opened size.
        /// </summary>
        public static bool Read(IntPtr handle, IntPtr table)
        {
            var set = (TileSet)GCHandle.FromIntPtr(handle).Target;
            RasterTable dst = Marshal.PtrToStructure<RasterTable>(table);
            string quoted = "\"" + set.Table.Replace("\"", "\"\"") + "\"";
            byte[] data = set.Db.ExecuteScalar<byte[]>("SELECT tile_data FROM " + quoted + " ORDER BY zoom_level, tile_row, tile_column LIMIT 1 OFFSET ?", set.Next);
            set.Next++;
            if (data == null)
                return false;
            using var encoded = SKData.CreateCopy(data);
            using var codec = SKCodec.Create(encoded);
            if (codec == null || codec.EncodedFormat != set.Format)
                return false;
            using var tile = SKBitmap.Decode(codec);
            if (tile == null)
                return false;
            using var image = new SKBitmap(new SKImageInfo(set.Width, set.Height, SKColorType.Rgba8888, SKAlphaType.Premul));
            using (var canvas = new SKCanvas(image))
            {
                // Without alpha the tile is laid on black, so every pixel comes out opaque.
                canvas.Clear(set.Alpha ? SKColors.Transparent : SKColors.Black);
                canvas.Scale(set.Scale);
                using var tileImage = SKImage.FromBitmap(tile);
                canvas.DrawImage(tileImage, 0, 0, new SKSamplingOptions(SKFilterMode.Linear));
            }
            var rgba = new byte[set.Width * set.Height * 4];
            GCHandle pin = GCHandle.Alloc(rgba, GCHandleType.Pinned);
            try
            {
                image.PeekPixels().ReadPixels(new SKImageInfo(set.Width, set.Height, SKColorType.Rgba8888, SKAlphaType.Unpremul), pin.AddrOfPinnedObject(), set.Width * 4);
            }
            finally
            {
                pin.Free();
            }
            bool colour = (dst.Layout & 1) != 0, alpha = (dst.Layout & 2) != 0;
            int size = (colour ? 3 : 1) + (alpha ? 1 : 0);
            var row = new byte[set.Width * size];
            for (int y = 0; y < set.Height; y++)
            {
                for (int x = 0; x < set.Width; x++)
                {
                    int s = (y * set.Width + x) * 4, d = x * size;
                    if (colour)
                    {
                        row[d++] = rgba[s];
                        row[d++] = rgba[s + 1];
                        row[d++] = rgba[s + 2];
                    }
                    else
                        row[d++] = (byte)Math.Round(0.299 * rgba[s] + 0.587 * rgba[s + 1] + 0.114 * rgba[s + 2]);
                    if (alpha)
                        row[d] = rgba[s + 3];
                }
                Marshal.Copy(row, 0, dst.Data + y * dst.Stride, row.Length);
            }
            return true;
        }

        /// <summary>Closes the tile set and clears the handle.</summary>
        public static void Close(ref IntPtr handle)
        {
            GCHandle h = GCHandle.FromIntPtr(handle);
            ((TileSet)h.Target).Db.Dispose();
            h.Free();
            handle = IntPtr.Zero;
        }
    }
}
