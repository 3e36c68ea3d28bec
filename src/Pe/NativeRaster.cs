using System;
using Stubs.Raster;

namespace Pe
{
    /// <summary>
    /// The program's calls into its native raster reader (open a GeoPackage tile set, read the next
    /// tile into an image table, close). The native library is not served; its replacement is
    /// stubs/Raster/QvXRaster.cs, which takes the size as width and height.
    /// </summary>
    internal static class NativeRaster
    {
        internal static IntPtr Open(string path, int format, float scale, IntSize size, bool alpha)
        {
            return QvXRaster.Open(path, format, scale, size.GetWidth(), size.GetHeight(), alpha);
        }

        internal static bool ReadNext(IntPtr handle, IntPtr table)
        {
            return QvXRaster.Read(handle, table);
        }

        internal static void Close(ref IntPtr handle)
        {
            QvXRaster.Close(ref handle);
        }
    }
}
