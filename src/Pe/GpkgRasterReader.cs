/*
 * Reads a raster tile by tile through NativeRaster calls, in one forward-only pass with no
 * seeking. The constructor stores the path, format, scale, size and alpha flag, then opens the
 * native handle at once. ReadNext checks each destination table against those settings, advances
 * Position and hands the table to native code. Close releases the handle. ReadNext and Close share
 * the syncRoot lock, so a read and a close cannot run on the handle at the same time.
 */
using System;

namespace Pe
{
    public class GpkgRasterReader : SequentialRasterSource
    {
        private object syncRoot;

        private IntPtr handle;

        private string path;

        private bool hasAlpha;

        private TileImageFormat format;

        public string GetPath()
        {
            return path;
        }

        private void SetPath(string value)
        {
            path = value;
        }

        public bool HasAlpha()
        {
            return hasAlpha;
        }

        private void SetHasAlpha(bool value)
        {
            hasAlpha = value;
        }

        public TileImageFormat GetFormat()
        {
            return format;
        }

        private void SetFormat(TileImageFormat value)
        {
            format = value;
        }

        private float scale;

        public float GetScale()
        {
            return scale;
        }

        private void SetScale(float value)
        {
            scale = value;
        }

        private IntSize size;

        public IntSize GetSize()
        {
            return size;
        }

        private void SetSize(IntSize value)
        {
            size = value;
        }

        public GpkgRasterReader(string path, IntSize size, float scale, bool hasAlpha, TileImageFormat format)
        {
            // The lock object must exist before any read, because ReadNext serializes every native
            // call on it.
            syncRoot = new object();
            handle = IntPtr.Zero;
            SetCanSeek(false);
            SetCanRead(true);
            SetPath(path);
            SetHasAlpha(hasAlpha);
            SetFormat(format);
            SetSize(size);
            SetScale(scale);
            Open();
        }

        public override void Open()
        {
            // Returns early while a handle is held, so calling Open again does nothing. A reopen
            // after Close happens only if Close left the handle at zero.
            if (handle != IntPtr.Zero)
            {
                return;
            }
            handle = NativeRaster.Open(GetPath(), (int)GetFormat(), GetScale(), GetSize(), HasAlpha());
            if (handle == IntPtr.Zero)
            {
                throw new Exception($"ReadRaster failed to initialize {GetFormat()} gpkg tile se");
            }
        }

        private long position;

        public override long Position
        {
            get
            {
                return position;
            }
            protected set
            {
                position = value;
            }
        }

        public override long GetPosition()
        {
            return Position;
        }

        protected unsafe override bool ReadNext(ImageTable table)
        {
            lock (syncRoot)
            {
                // With alpha, only a table of colour code 3 passes these checks; without alpha,
                // any code but 3 does.
                if (table.ColorInfo.GetCode() == 3 && !HasAlpha())
                {
                    throw new Exception("non apha reading apha raster");
                }
                if (table.ColorInfo.GetCode() == 1 && HasAlpha())
                {
                    throw new Exception("apha reading non apha raster");
                }
                if (table.ColorInfo.GetCode() != 3 && HasAlpha())
                {
                    throw new Exception("passing a non alpha table to QvXReadRasterFormatRGBAlpha");
                }
                if (!table.Size.Equals(GetSize()))
                {
                    throw new Exception("passing a table of a diferent size than RD.Raster size");
                }
                // Position is counted before the native read, so it also grows for a read that
                // returns false.
                Position++;
                // data is a stack local, so the pointer passed is only valid for the duration of
                // this call.
                NativeImageTable data = ImageTables.ToNative(table);
                return NativeRaster.ReadNext(handle, (IntPtr)(&data));
            }
        }

        public override void Close()
        {
            lock (syncRoot)
            {
                if (handle != IntPtr.Zero)
                {
                    // handle is passed by ref so the native side can update the stored value.
                    NativeRaster.Close(ref handle);
                }
            }
        }
    }
}
