using System;
using System.Runtime.InteropServices;

namespace Pe
{
    /// <summary>
    /// An image table as the native raster reader takes it (by pointer): pixel memory, size, row
    /// stride and the PixelLayout layout code. The field order is the native side's.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct NativeImageTable
    {
        public IntPtr Data;

        public int Width;

        public int Height;

        public int Stride;

        public int ColorInfo;
    }
}
