/*
 * Exposes libtiff to managed code as static methods that take the raw TIFF* handle, most of them
 * forwarding one native call and turning C int status codes into bool where a wrapper does so. A
 * handle comes from Open, is passed unchanged through the directory, field, strip, tile and
 * scanline calls, and ends with Close. No state is kept on the managed side beyond the constant
 * library name. Native strings returned by libtiff go through PtrToStringUtf8, which copies them
 * into managed memory. SetField for double and float values builds a va_list by hand for
 * TIFFVSetField, except on Linux Arm64.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace LibTiffNet
{
	/// <summary>
	/// Static P/Invoke facade over libtiff. Every method takes the raw TIFF* handle returned by
	/// Open; the caller owns it and must pass it to Close exactly once.
	/// </summary>
	public class LibTIFF
	{
		/// <summary>
		/// Bare library name so the runtime resolves the platform-specific file (libtiff.dll,
		/// libtiff.so, libtiff.dylib) at first call.
		/// </summary>
		const String LIBTIFFDLL = "libtiff";
		/// <summary>
		/// TIFFClose releases libtiff's state for the handle, and the same IntPtr must not reach
		/// any other method afterwards.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFClose")]
		static extern void TIFFClose(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFFlush")]
		static extern Int32 TIFFFlush(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFFlushData")]
		static extern Int32 TIFFFlushData(IntPtr tif);
		/// <summary>
		/// Several managed overloads bind to the one C varargs TIFFGetField; the out type chosen
		/// must match the size libtiff writes for that tag, or adjacent memory is read or
		/// overwritten.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFGetField")]
		static extern Int32 TIFFGetField(IntPtr tif, Int32 tag, out IntPtr val);
		/// <summary>
		/// Use the short and ushort overloads only for 16-bit tags, the Int32 and UInt32 overloads
		/// for 32-bit tags, and float or double only where libtiff stores that width.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFGetField")]
		static extern Int32 TIFFGetField(IntPtr tif, Int32 tag, out short val);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFGetField")]
		static extern Int32 TIFFGetField(IntPtr tif, Int32 tag, out Int32 val);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFGetField")]
		static extern Int32 TIFFGetField(IntPtr tif, Int32 tag, out ushort val);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFGetField")]
		static extern Int32 TIFFGetField(IntPtr tif, Int32 tag, out UInt32 val);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFGetField")]
		static extern Int32 TIFFGetField(IntPtr tif, Int32 tag, out float val);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFGetField")]
		static extern Int32 TIFFGetField(IntPtr tif, Int32 tag, out double val);

		/// <summary>
		/// Buffers from _malloc belong to libtiff's allocator and must be released with _free, not
		/// Marshal.FreeHGlobal.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "_TIFFmalloc")]
		static extern IntPtr _TIFFmalloc(Int32 size);
		/// <summary>
		/// The returned pointer replaces the old one, so keep the old pointer until the result has
		/// been checked against IntPtr.Zero.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "_TIFFrealloc")]
		static extern IntPtr _TIFFrealloc(IntPtr buffer, Int32 size);
		[DllImport(LIBTIFFDLL, EntryPoint = "_TIFFfree")]
		static extern void _TIFFfree(IntPtr buffer);
		/// <summary>
		/// Only the low 8 bits of c are stored in each byte, as with C memset, so c = 0x1FF fills
		/// the buffer with 0xFF.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "_TIFFmemset")]
		static extern void _TIFFmemset(IntPtr s, Int32 c, Int32 n);
		[DllImport(LIBTIFFDLL, EntryPoint = "_TIFFmemcpy")]
		static extern void _TIFFmemcpy(IntPtr dest, IntPtr src, Int32 n);
		/// <summary>
		/// Only the sign of the result is meaningful: negative, zero or positive, as with C memcmp.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "_TIFFmemcmp")]
		static extern Int32 _TIFFmemcmp(IntPtr s1, IntPtr s2, Int32 n);

		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFCurrentRow")]
		static extern UInt32 TIFFCurrentRow(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFCurrentStrip")]
		static extern UInt32 TIFFCurrentStrip(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFCurrentTile")]
		static extern UInt32 TIFFCurrentTile(IntPtr tif);
		/// <summary>
		/// Directory indices start at 0, so the first page of a file reports 0.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFCurrentDirectory")]
		static extern ushort TIFFCurrentDirectory(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFLastDirectory")]
		static extern Int32 TIFFLastDirectory(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFFileno")]
		static extern Int32 TIFFFileno(IntPtr tif);
		/// <summary>
		/// Returns a pointer into libtiff's own storage, which FileName copies without freeing it.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFFileName")]
		static extern IntPtr TIFFFileName(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFGetMode")]
		static extern Int32 TIFFGetMode(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFIsTiled")]
		static extern Int32 TIFFIsTiled(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFIsByteSwapped")]
		static extern Int32 TIFFIsByteSwapped(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFIsUpSampled")]
		static extern Int32 TIFFIsUpSampled(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFIsMSB2LSB")]
		static extern Int32 TIFFIsMSB2LSB(IntPtr tif);

		/// <summary>
		/// Returns a pointer to a static native string, decoded by GetVersion through
		/// PtrToStringUtf8 rather than marshalled directly, so the runtime never tries to free it.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFGetVersion")]
        public static extern IntPtr TIFFGetVersion();
        /// <summary>
        /// Reads a NUL-terminated native string as UTF-8. A null pointer or an empty string both
        /// give "", never null.
        /// </summary>
        private static string PtrToStringUtf8(IntPtr ptr)
        {
            // Checked before any ReadByte, which would otherwise read from address 0.
            if (ptr == IntPtr.Zero)
                return "";

            // len counts bytes, not characters: "é" encoded as UTF-8 counts as 2.
            int len = 0;
            // Scans byte by byte for the terminator; the pointer must reference a terminated
            // string or this runs past the buffer.
            while (Marshal.ReadByte(ptr, len) != 0)
                len++;

            if (len == 0)
                return "";

            // Copying to a managed array first lets the decoder see whole multi-byte sequences;
            // invalid bytes become U+FFFD under the default UTF8 encoding.
            byte[] bytes = new byte[len];
            Marshal.Copy(ptr, bytes, 0, len);
            return Encoding.UTF8.GetString(bytes, 0, len);
        }

		/// <summary>
		/// With no CharSet set, both strings are marshalled as ANSI: the system code page on
		/// Windows and UTF-8 on Unix-like systems.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFOpen")]
		static extern IntPtr TIFFOpen(String filename, String mode);
		/// <summary>
		/// Advances to the next directory and returns 0 when none remains, which ReadDirectory
		/// reports as false.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFReadDirectory")]
		static extern Int32 TIFFReadDirectory(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFReadRawStrip")]
		static extern Int32 TIFFReadRawStrip(IntPtr tif, UInt32 strip, IntPtr buf, Int32 size);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFReadRawTile")]
		static extern Int32 TIFFReadRawTile(IntPtr tif, UInt32 tile, IntPtr buf, Int32 size);
		/// <summary>
		/// buf must hold at least ScanlineSize bytes.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFReadScanline")]
		static extern Int32 TIFFReadScanline(IntPtr tif, IntPtr buf, UInt32 row, ushort sample);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFReadTile")]
		static extern Int32 TIFFReadTile(IntPtr tif, IntPtr buf, UInt32 x, UInt32 y, UInt32 z, ushort sample);
        /// <summary>
        /// x and y name a pixel inside the tile wanted, and the buffer must hold one 32-bit RGBA
        /// value per pixel of a full tile.
        /// </summary>
        [DllImport(LIBTIFFDLL, EntryPoint = "TIFFReadRGBATile")]
        static extern Int32 TIFFReadRGBATile(IntPtr tif, UInt32 x, UInt32 y, IntPtr sample);

		/// <summary>
		/// dirnum is a 0-based index, limited to 65535 by ushort.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFSetDirectory")]
		static extern Int32 TIFFSetDirectory(IntPtr tif, ushort dirnum);
		/// <summary>
		/// diroff is a byte offset in the file, not a directory index.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFSetSubDirectory")]
		static extern Int32 TIFFSetSubDirectory(IntPtr tif, UInt32 diroff);
		/// <summary>
		/// The setter overloads share the varargs entry point like the getters; the value type must
		/// match what libtiff expects for the tag.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFSetField")]
		static extern Int32 TIFFSetField(IntPtr tif, Int32 tag, String val);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFSetField")]
		static extern Int32 TIFFSetField(IntPtr tif, Int32 tag, short val);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFSetField")]
		static extern Int32 TIFFSetField(IntPtr tif, Int32 tag, Int32 val);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFSetField")]
		static extern Int32 TIFFSetField(IntPtr tif, Int32 tag, ushort val);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFSetField")]
		static extern Int32 TIFFSetField(IntPtr tif, Int32 tag, UInt32 val);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFSetField")]
		static extern Int32 TIFFSetField(IntPtr tif, Int32 tag, float val);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFSetField")]
		static extern Int32 TIFFSetField(IntPtr tif, Int32 tag, double val);
		/// <summary>
		/// Receives the va_list that SetField(double) builds, passed as a raw pointer.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFVSetField")]
		static extern Int32 TIFFVSetField(IntPtr tif, Int32 tag, IntPtr ap);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFRasterScanlineSize")]
		static extern Int32 TIFFRasterScanlineSize(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFScanlineSize")]
		static extern Int32 TIFFScanlineSize(IntPtr tif);
		/// <summary>
		/// An estimate of 0 asks libtiff to choose the row count itself.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFDefaultStripSize")]
		static extern UInt32 TIFFDefaultStripSize(IntPtr tif, UInt32 estimate);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFStripSize")]
		static extern Int32 TIFFStripSize(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFVStripSize")]
		static extern Int32 TIFFVStripSize(IntPtr tif, UInt32 nrows);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFRawStripSize")]
		static extern Int32 TIFFRawStripSize(IntPtr tif, UInt32 strip);
		/// <summary>
		/// The strip holding a row is row divided by rows per strip. With 16 rows per strip, row
		/// 100 is in strip 100 / 16 = 6.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFComputeStrip")]
		static extern UInt32 TIFFComputeStrip(IntPtr tif, UInt32 row, ushort sample);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFNumberOfStrips")]
		static extern UInt32 TIFFNumberOfStrips(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFDefaultTileSize")]
		static extern void TIFFDefaultTileSize(IntPtr tif, out UInt32 tw, out UInt32 th);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFTileSize")]
		static extern Int32 TIFFTileSize(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFTileRowSize")]
		static extern Int32 TIFFTileRowSize(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFVTileSize")]
		static extern Int32 TIFFVTileSize(IntPtr tif, UInt32 nrows);
		/// <summary>
		/// For a contiguous 2D image 1024 pixels wide in 256x256 tiles there are 4 tiles per row,
		/// so pixel (600, 300) gives (300 / 256) * 4 + 600 / 256 = 4 + 2 = tile 6.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFComputeTile")]
		static extern UInt32 TIFFComputeTile(IntPtr tif, UInt32 x, UInt32 y, UInt32 z, ushort sample);
		/// <summary>
		/// Returns nonzero when the coordinates lie inside the image, and 0 when they are out of
		/// range.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFCheckTile")]
		static extern Int32 TIFFCheckTile(IntPtr tif, UInt32 x, UInt32 y, UInt32 z, ushort sample);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFNumberOfTiles")]
		static extern UInt32 TIFFNumberOfTiles(IntPtr tif);

		/// <summary>
		/// Writes the current directory and starts a new, empty one, so later SetField calls
		/// describe the next page.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFWriteDirectory")]
		static extern Int32 TIFFWriteDirectory(IntPtr tif);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFRewriteDirectory")]
		static extern Int32 TIFFRewriteDirectory(IntPtr tif);
		/// <summary>
		/// Writes the directory as it stands so far while keeping it open for more data.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFCheckpointDirectory")]
		static extern Int32 TIFFCheckpointDirectory(IntPtr tif);
		/// <summary>
		/// buf is written as already-encoded bytes, with size bytes taken from it.
		/// </summary>
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFWriteRawStrip")]
		static extern Int32 TIFFWriteRawStrip(IntPtr tif, UInt32 strip, IntPtr buf, Int32 size);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFWriteRawTile")]
		static extern Int32 TIFFWriteRawTile(IntPtr tif, UInt32 tile, IntPtr buf, Int32 size);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFWriteScanline")]
		static extern Int32 TIFFWriteScanline(IntPtr tif, IntPtr buf, UInt32 row, ushort sample);
		[DllImport(LIBTIFFDLL, EntryPoint = "TIFFWriteTile")]
		static extern Int32 TIFFWriteTile(IntPtr tif, IntPtr buf, UInt32 x, UInt32 y, UInt32 z, ushort sample);

		/// <summary>
		/// The handle passes straight through, so the caller must check it against IntPtr.Zero
		/// before calling.
		/// </summary>
		public static void Close(IntPtr tif)
		{
			TIFFClose(tif);
		}
		public static bool Flush(IntPtr tif)
		{
			// libtiff reports success as nonzero, which is mapped to true.
			return (TIFFFlush(tif) != 0);
		}
		public static bool FlushData(IntPtr tif)
		{
			return (TIFFFlushData(tif) != 0);
		}

		/// <summary>
		/// Only a return of exactly 1 counts as success; when false, val holds whatever the native
		/// call left and should not be used.
		/// </summary>
		public static bool GetField(IntPtr tif, Int32 tag, out string val)
		{
			// The tag is fetched as a char* through the IntPtr overload. On failure val is set to
			// null; on success it is a managed copy, so it stays usable after the directory
			// changes or the handle closes.
			bool ok = (TIFFGetField(tif, tag, out IntPtr ptr) == 1);
			val = ok ? PtrToStringUtf8(ptr) : null;   // libtiff's own buffer: read, never freed
			return ok;
		}
		public static bool GetField(IntPtr tif, Int32 tag, out short val)
		{
			return (TIFFGetField(tif, tag, out val) == 1);
		}
		public static bool GetField(IntPtr tif, Int32 tag, out Int32 val)
		{
			return (TIFFGetField(tif, tag, out val) == 1);
		}
		public static bool GetField(IntPtr tif, Int32 tag, out ushort val)
		{
			return (TIFFGetField(tif, tag, out val) == 1);
		}
		public static bool GetField(IntPtr tif, Int32 tag, out UInt32 val)
		{
			return (TIFFGetField(tif, tag, out val) == 1);
		}
		public static bool GetField(IntPtr tif, Int32 tag, out float val)
		{
			return (TIFFGetField(tif, tag, out val) == 1);
		}
		public static bool GetField(IntPtr tif, Int32 tag, out double val)
		{
			return (TIFFGetField(tif, tag, out val) == 1);
		}

		/// <summary>
		/// Returns IntPtr.Zero when the allocation fails.
		/// </summary>
		public static IntPtr _malloc(Int32 size)
		{
			return _TIFFmalloc(size);
		}
		public static IntPtr _realloc(IntPtr buffer, Int32 size)
		{
			return _TIFFrealloc(buffer, size);
		}
		public static void _free(IntPtr buffer)
		{
			_TIFFfree(buffer);
		}
		public static void _memset(IntPtr s, Int32 c, Int32 n)
		{
			_TIFFmemset(s, c, n);
		}
		public static void _memcpy(IntPtr dest, IntPtr src, Int32 n)
		{
			_TIFFmemcpy(dest, src, n);
		}
		public static Int32 _memcmp(IntPtr s1, IntPtr s2, Int32 n)
		{
			return _TIFFmemcmp(s1, s2, n);
		}

		public static UInt32 CurrentRow(IntPtr tif)
		{
			return TIFFCurrentRow(tif);
		}
		public static UInt32 CurrentStrip(IntPtr tif)
		{
			return TIFFCurrentStrip(tif);
		}
		public static UInt32 CurrentTile(IntPtr tif)
		{
			return TIFFCurrentTile(tif);
		}
		public static ushort CurrentDirectory(IntPtr tif)
		{
			return TIFFCurrentDirectory(tif);
		}
		public static Int32 Fileno(IntPtr tif)
		{
			return TIFFFileno(tif);
		}
		/// <summary>
		/// Returns "" when libtiff has no name, because PtrToStringUtf8 maps a null pointer to "".
		/// </summary>
		public static string FileName(IntPtr tif)
		{
			return PtrToStringUtf8(TIFFFileName(tif));
		}
		public static Int32 GetMode(IntPtr tif)
		{
			return TIFFGetMode(tif);
		}
		/// <summary>
		/// Each of these predicates maps any nonzero native result to true.
		/// </summary>
		public static bool IsTiled(IntPtr tif)
		{
			return (TIFFIsTiled(tif) != 0);
		}
		public static bool IsByteSwapped(IntPtr tif)
		{
			return (TIFFIsByteSwapped(tif) != 0);
		}
		public static bool IsUpSampled(IntPtr tif)
		{
			return (TIFFIsUpSampled(tif) != 0);
		}
		public static bool IsMSB2LSB(IntPtr tif)
		{
			return (TIFFIsMSB2LSB(tif) != 0);
		}

        public static string GetVersion()
        {
            // The native string is decoded again on each call, so cache the result if it is needed
            // often.
            IntPtr ptr = TIFFGetVersion();
            return PtrToStringUtf8(ptr);
        }

		/// <summary>
		/// Returns IntPtr.Zero when the file cannot be opened; callers must check before passing
		/// the handle on.
		/// </summary>
		public static IntPtr Open(String filename, String mode)
		{
			return TIFFOpen(filename, mode);
		}
		public static bool ReadDirectory(IntPtr tif)
		{
			// Because it returns false once no directory remains, do { ... } while
			// (ReadDirectory(tif)) visits each directory in file order.
			return (TIFFReadDirectory(tif) != 0);
		}
		public static Int32 ReadRawStrip(IntPtr tif, UInt32 strip, IntPtr buf, Int32 size)
		{
			// Returns the number of bytes read, or -1 on error.
			return TIFFReadRawStrip(tif, strip, buf, size);
		}
		public static Int32 ReadRawTile(IntPtr tif, UInt32 tile, IntPtr buf, Int32 size)
		{
			return TIFFReadRawTile(tif, tile, buf, size);
		}
		/// <summary>
		/// This overload always reads sample plane 0. Success means any return other than -1,
		/// unlike the writers, which require exactly 1.
		/// </summary>
		public static bool ReadScanline(IntPtr tif, IntPtr buf, UInt32 row)
		{
			// Rows count from 0 within the current directory.
			return TIFFReadScanline(tif, buf, row, 0) != -1;
		}
		public static bool ReadScanline(IntPtr tif, IntPtr buf, UInt32 row, ushort sample)
		{
			// sample picks a plane only when samples are stored separately; for contiguous data it
			// is 0.
			return TIFFReadScanline(tif, buf, row, sample) != -1;
		}
		public static Int32 ReadTile(IntPtr tif, IntPtr buf, UInt32 x, UInt32 y, UInt32 z, ushort sample)
		{
			// Returns the number of bytes decoded, or -1 on error.
			return TIFFReadTile(tif, buf, x, y, z, sample);
		}
		/// <summary>
		/// x and y are cast to UInt32 without a check, so a negative value becomes a large unsigned
		/// coordinate.
		/// </summary>
		public static Int32 ReadTileRGBA(IntPtr tif, Int32 x, Int32 y, IntPtr sample)
		{
			// For example, x = -1 reaches libtiff as 4294967295.
			return TIFFReadRGBATile(tif, (UInt32)x, (UInt32)y, sample);
		}

		public static bool SetDirectory(IntPtr tif, ushort dirnum)
		{
			// Index 0 selects the first directory.
			return (TIFFSetDirectory(tif, dirnum) == 1);
		}
		public static bool SetSubDirectory(IntPtr tif, UInt32 diroff)
		{
			return (TIFFSetSubDirectory(tif, diroff) == 1);
		}
		public static bool SetField(IntPtr tif, Int32 tag, String val)
		{
			// The marshalled copy of val is allocated for this call and released when it returns.
			return (TIFFSetField(tif, tag, val) == 1);
		}
		public static bool SetField(IntPtr tif, Int32 tag, short val)
		{
			return (TIFFSetField(tif, tag, val) == 1);
		}
		public static bool SetField(IntPtr tif, Int32 tag, Int32 val)
		{
			return (TIFFSetField(tif, tag, val) == 1);
		}
		public static bool SetField(IntPtr tif, Int32 tag, ushort val)
		{
			return (TIFFSetField(tif, tag, val) == 1);
		}
		public static bool SetField(IntPtr tif, Int32 tag, UInt32 val)
		{
			return (TIFFSetField(tif, tag, val) == 1);
		}
		public static bool SetField(IntPtr tif, Int32 tag, float val)
		{
			// Widening keeps the float's binary value, so 0.1f arrives as 0.100000001490116...,
			// not 0.1.
			return SetField(tif, tag, (double)val);   // C passes a variadic float as double
		}
		public static unsafe bool SetField(IntPtr tif, Int32 tag, double val)
		{
			// Linux Arm64 passes a variadic double as any other; x64 System V needs al (the count of vector registers),
			// which P/Invoke does not set, so TIFFVSetField gets a va_list with the registers used up (gp_offset 48,
			// fp_offset 176) and the double in memory; where va_list is a plain pointer (Windows, macOS Arm64) it points to it.
			if (RuntimeInformation.ProcessArchitecture == Architecture.Arm64 && OperatingSystem.IsLinux())
				return (TIFFSetField(tif, tag, val) == 1);
			// The three longs follow the System V va_list layout: gp_offset in the low 32 bits of
			// the first long with fp_offset in its high 32 bits, then overflow_arg_area pointing
			// at val, then reg_save_area left at 0 because no register slots remain. Both pointers
			// are valid only while this method runs.
			long* ap = stackalloc long[] { 48 | (176L << 32), (long)&val, 0 };
			// True only for x64 on a system other than Windows; other platforms take the pointer
			// to val itself as the va_list.
			bool sysv = RuntimeInformation.ProcessArchitecture == Architecture.X64 && !OperatingSystem.IsWindows();
			return (TIFFVSetField(tif, tag, sysv ? (IntPtr)ap : (IntPtr)(&val)) == 1);
		}

		/// <summary>
		/// Covers one decoded scanline with all samples packed, which can differ from ScanlineSize
		/// when samples are stored as separate planes.
		/// </summary>
		public static Int32 RasterScanlineSize(IntPtr tif)
		{
			return TIFFRasterScanlineSize(tif);
		}
		public static Int32 ScanlineSize(IntPtr tif)
		{
			// The buffer size ReadScanline and WriteScanline need for one row.
			return TIFFScanlineSize(tif);
		}
		public static UInt32 DefaultStripSize(IntPtr tif, UInt32 estimate)
		{
			return TIFFDefaultStripSize(tif, estimate);
		}
		public static Int32 StripSize(IntPtr tif)
		{
			// The decoded size of a full strip of RowsPerStrip rows.
			return TIFFStripSize(tif);
		}
		public static Int32 VStripSize(IntPtr tif, UInt32 nrows)
		{
			// Sizes a partial strip: with 100 rows and 16 rows per strip, the last strip has 4
			// rows, so pass nrows = 4.
			return TIFFVStripSize(tif, nrows);
		}
		public static Int32 RawStripSize(IntPtr tif, UInt32 strip)
		{
			// Gives the stored byte count of one strip, which sizes the buffer for ReadRawStrip.
			return TIFFRawStripSize(tif, strip);
		}
		public static UInt32 ComputeStrip(IntPtr tif, UInt32 row, ushort sample)
		{
			return TIFFComputeStrip(tif, row, sample);
		}
		public static UInt32 NumberOfStrips(IntPtr tif)
		{
			// Rounds up: 100 rows at 16 rows per strip gives 7 strips per plane.
			return TIFFNumberOfStrips(tif);
		}
		public static void DefaultTileSize(IntPtr tif, out UInt32 tw, out UInt32 th)
		{
			TIFFDefaultTileSize(tif, out tw, out th);
		}
		public static Int32 TileSize(IntPtr tif)
		{
			// The decoded size of one full tile, which is the buffer size ReadTile and WriteTile
			// need.
			return TIFFTileSize(tif);
		}
		public static Int32 TileRowSize(IntPtr tif)
		{
			// The byte count of one row inside a tile, not of a full image row.
			return TIFFTileRowSize(tif);
		}
		public static Int32 VTileSize(IntPtr tif, UInt32 nrows)
		{
			return TIFFVTileSize(tif, nrows);
		}
		public static UInt32 ComputeTile(IntPtr tif, UInt32 x, UInt32 y, UInt32 z, ushort sample)
		{
			return TIFFComputeTile(tif, x, y, z, sample);
		}
		public static bool CheckTile(IntPtr tif, UInt32 x, UInt32 y, UInt32 z, ushort sample)
		{
			return (TIFFCheckTile(tif, x, y, z, sample) != 0);
		}
		public static UInt32 NumberOfTiles(IntPtr tif)
		{
			// Rounds up on each axis: a 1024x768 image in 256x256 tiles has 4 * 3 = 12 tiles.
			return TIFFNumberOfTiles(tif);
		}

		public static bool WriteDirectory(IntPtr tif)
		{
			// Returns true only when libtiff reports exactly 1.
			return (TIFFWriteDirectory(tif) == 1);
		}
		public static bool RewriteDirectory(IntPtr tif)
		{
			return (TIFFRewriteDirectory(tif) == 1);
		}
		public static bool CheckpointDirectory(IntPtr tif)
		{
			return (TIFFCheckpointDirectory(tif) == 1);
		}
		public static Int32 WriteRawStrip(IntPtr tif, UInt32 strip, IntPtr buf, Int32 size)
		{
			// Returns the number of bytes written, or -1 on error.
			return TIFFWriteRawStrip(tif, strip, buf, size);
		}
		public static Int32 WriteRawTile(IntPtr tif, UInt32 tile, IntPtr buf, Int32 size)
		{
			return TIFFWriteRawTile(tif, tile, buf, size);
		}
		/// <summary>
		/// This overload always writes sample plane 0. Success requires a return of exactly 1.
		/// </summary>
		public static bool WriteScanline(IntPtr tif, IntPtr buf, UInt32 row)
		{
			// Rows count from 0 within the directory being written.
			return TIFFWriteScanline(tif, buf, row, 0) == 1;
		}
		public static bool WriteScanline(IntPtr tif, IntPtr buf, UInt32 row, ushort sample)
		{
			return TIFFWriteScanline(tif, buf, row, sample) == 1;
		}
		public static Int32 WriteTile(IntPtr tif, IntPtr buf, UInt32 x, UInt32 y, UInt32 z, ushort sample)
		{
			// Returns the number of bytes written, or -1 on error.
			return TIFFWriteTile(tif, buf, x, y, z, sample);
		}
	}
}
