using System;
using System.Runtime.InteropServices;

namespace Pe
{
    /// <summary>
    /// Image table: Size pixels in the layout ColorInfo, in unmanaged memory at ImageData with rows
    /// Stride bytes apart, so native readers can fill it. Dispose frees the memory.
    /// </summary>
    public class ImageTable : IDisposable
    {
        public ImageTable(IntSize size, PixelLayout colorInfo)
        {
            Size = size;
            ColorInfo = colorInfo;
            int code = colorInfo.GetCode();
            Stride = size.GetWidth() * (((code & 1) != 0 ? 3 : 1) + ((code & 2) != 0 ? 1 : 0));
            ImageData = Marshal.AllocHGlobal(Stride * size.GetHeight());
        }

        public IntSize Size { get; }

        public PixelLayout ColorInfo { get; }

        public IntPtr ImageData { get; private set; }

        public int Stride { get; }

        public void Dispose()
        {
            if (ImageData != IntPtr.Zero)
            {
                Marshal.FreeHGlobal(ImageData);
                ImageData = IntPtr.Zero;
            }
        }
    }
}
