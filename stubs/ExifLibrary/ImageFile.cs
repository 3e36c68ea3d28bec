// Replacement for ExifLibrary (ExifLibrary.Net), which no registry serves: ImageFile, with only the members that
// src/LanraVia/Exif/ExifFile.cs calls. Reads the Exif APP1 segment of a JPEG (TIFF header, IFD0, Exif, GPS and
// interoperability IFDs, IFD1 with its thumbnail) and writes it back as a new little-endian TIFF block, leaving every
// other segment and the image data as they were.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ExifLibrary
{
    public enum ImageFileFormat
    {
        Unknown,
        JPEG
    }

    public sealed class ImageFile
    {
        private const int Ifd0 = 0, ExifIfd = 1, GpsIfd = 2, InteropIfd = 3, Ifd1 = 4;
        private const ushort ExifPointer = 0x8769, GpsPointer = 0x8825, InteropPointer = 0xA005, ThumbOffset = 0x0201, ThumbLength = 0x0202;
        private static readonly byte[] ExifId = Encoding.ASCII.GetBytes("Exif\0\0");

        /// <summary>The file as read.</summary>
        private byte[] jpeg;

        /// <summary>The segments before the scan data, as (start, end) in jpeg.</summary>
        private readonly List<(int Start, int End)> segments = new List<(int, int)>();

        /// <summary>Where the scan data starts (the SOS marker).</summary>
        private int scan;

        /// <summary>Index in segments of the Exif APP1 segment, -1 when there is none.</summary>
        private int exifSegment = -1;

        private byte[] thumbnail;

        private ImageFile()
        {
        }

        public ImageFileFormat Format { get; private set; }

        public ExifPropertyCollection Properties { get; } = new ExifPropertyCollection();

        /// <summary>Reads the file; anything other than a JPEG gives Format Unknown and no properties.</summary>
        public static ImageFile FromFile(string file)
        {
            ImageFile image = new ImageFile { jpeg = File.ReadAllBytes(file) };
            byte[] b = image.jpeg;
            if (b.Length < 4 || b[0] != 0xFF || b[1] != 0xD8)
            {
                // Only a JPEG is recognised here, and any other file comes back with Format
                // Unknown and empty Properties; ExifLibrary itself also reads TIFF and PNG files
                // and throws NotValidImageFileException for a file it cannot identify.
                return image;
            }
            int pos = 2;
            while (pos + 4 <= b.Length && b[pos] == 0xFF)
            {
                byte marker = b[pos + 1];
                if (marker == 0xDA || marker == 0xD9)
                {
                    break;
                }
                int end = pos + 2 + (b[pos + 2] << 8 | b[pos + 3]);
                if (marker == 0xE1 && image.exifSegment < 0 && b.Skip(pos + 4).Take(6).SequenceEqual(ExifId))
                {
                    image.exifSegment = image.segments.Count;
                    image.ReadTiff(new ArraySegment<byte>(b, pos + 10, end - pos - 10).ToArray());
                }
                image.segments.Add((pos, end));
                pos = end;
            }
            image.scan = pos;
            image.Format = ImageFileFormat.JPEG;
            return image;
        }

        /// <summary>Writes the image with the current properties to file (which may be the file it was read from).</summary>
        public void Save(string file)
        {
            byte[] tiff = WriteTiff();
            int length = 2 + ExifId.Length + tiff.Length;
            if (length > 0xFFFF)
            {
                throw new InvalidOperationException("Exif data too large for one APP1 segment");
            }
            byte[] app1 = new byte[] { 0xFF, 0xE1, (byte)(length >> 8), (byte)length }.Concat(ExifId).Concat(tiff).ToArray();
            using (MemoryStream m = new MemoryStream())
            {
                m.Write(jpeg, 0, 2);
                // Without an Exif segment the new one goes right after SOI, or after a JFIF APP0, which must come first.
                int insertAt = exifSegment >= 0 ? -1 : (segments.Count > 0 && jpeg[segments[0].Start + 1] == 0xE0 ? 1 : 0);
                for (int i = 0; i <= segments.Count; i++)
                {
                    if (i == insertAt || i == exifSegment)
                    {
                        m.Write(app1, 0, app1.Length);
                    }
                    if (i < segments.Count && i != exifSegment)
                    {
                        m.Write(jpeg, segments[i].Start, segments[i].End - segments[i].Start);
                    }
                }
                m.Write(jpeg, scan, jpeg.Length - scan);
                File.WriteAllBytes(file, m.ToArray());
            }
        }

        // ---------------------------------------------------------------- TIFF reading

        /// <summary>Bytes per value of a TIFF type, 0 for an unknown type.</summary>
        private static int TypeSize(ushort type)
        {
            switch (type)
            {
                case 1: case 2: case 6: case 7: return 1;
                case 3: case 8: return 2;
                case 4: case 9: case 11: case 13: return 4;
                case 5: case 10: case 12: return 8;
                default: return 0;
            }
        }

        private void ReadTiff(byte[] t)
        {
            bool le = t[0] == (byte)'I';
            uint U32(long o) => le ? BitConverter.ToUInt32(t, (int)o) : (uint)(t[o] << 24 | t[o + 1] << 16 | t[o + 2] << 8 | t[o + 3]);
            ushort U16(long o) => le ? BitConverter.ToUInt16(t, (int)o) : (ushort)(t[o] << 8 | t[o + 1]);

            // Reads one IFD into Properties, following the pointers to the IFDs below it; returns the next IFD's offset.
            uint ReadIfd(uint offset, int ifd)
            {
                if (offset == 0 || offset + 2 > t.Length)
                {
                    return 0;
                }
                int n = U16(offset);
                uint thumbOffset = 0;
                for (int i = 0; i < n; i++)
                {
                    long e = offset + 2 + 12 * i;
                    if (e + 12 > t.Length)
                    {
                        return 0;
                    }
                    ushort tag = U16(e), type = U16(e + 2);
                    uint count = U32(e + 4);
                    int unit = TypeSize(type);
                    long size = (long)count * unit;
                    long at = size <= 4 ? e + 8 : U32(e + 8);
                    if (unit == 0 || at + size > t.Length)
                    {
                        continue;
                    }
                    if (ifd == Ifd0 && tag == ExifPointer)
                    {
                        ReadIfd(U32(e + 8), ExifIfd);
                    }
                    else if (ifd == Ifd0 && tag == GpsPointer)
                    {
                        ReadIfd(U32(e + 8), GpsIfd);
                    }
                    else if (ifd == ExifIfd && tag == InteropPointer)
                    {
                        ReadIfd(U32(e + 8), InteropIfd);
                    }
                    else if (ifd == Ifd1 && tag == ThumbOffset)
                    {
                        thumbOffset = U32(e + 8);
                    }
                    else
                    {
                        byte[] data = new byte[size];
                        Array.Copy(t, at, data, 0, size);
                        if (!le)
                        {
                            // Each number is turned round; a rational is two numbers of 4 bytes.
                            for (int k = 0, u = type == 5 || type == 10 ? 4 : unit; u > 1 && k < size; k += u)
                            {
                                Array.Reverse(data, k, u);
                            }
                        }
                        ExifTag key = (ExifTag)(ifd << 16 | tag);
                        Properties.Add(ExifProperty.Create(key, type, count, data));
                        if (ifd == Ifd1 && tag == ThumbLength)
                        {
                            long length = type == 3 ? BitConverter.ToUInt16(data, 0) : BitConverter.ToUInt32(data, 0);
                            if (thumbOffset > 0 && thumbOffset + length <= t.Length)
                            {
                                thumbnail = new ArraySegment<byte>(t, (int)thumbOffset, (int)length).ToArray();
                            }
                        }
                    }
                }
                return offset + 2 + 12 * (uint)n + 4 <= t.Length ? U32(offset + 2 + 12 * n) : 0;
            }

            ReadIfd(ReadIfd(U32(4), Ifd0), Ifd1);
        }

        // ---------------------------------------------------------------- TIFF writing

        private sealed class Entry
        {
            public ushort Tag;
            public ushort Type;
            public uint Count;
            public byte[] Data;
        }

        private byte[] WriteTiff()
        {
            List<Entry>[] ifds = Enumerable.Range(0, 5).Select(_ => new List<Entry>()).ToArray();
            foreach (ExifProperty p in Properties)
            {
                ifds[(int)p.Tag >> 16].Add(new Entry { Tag = (ushort)p.Tag, Type = p.Type, Count = p.Count, Data = p.Data });
            }
            Entry Pointer(int ifd, ushort tag)
            {
                Entry e = new Entry { Tag = tag, Type = ExifProperty.Long, Count = 1, Data = new byte[4] };
                ifds[ifd].Add(e);
                return e;
            }
            Entry interop = ifds[InteropIfd].Count > 0 ? Pointer(ExifIfd, InteropPointer) : null;
            Entry exif = ifds[ExifIfd].Count > 0 ? Pointer(Ifd0, ExifPointer) : null;
            Entry gps = ifds[GpsIfd].Count > 0 ? Pointer(Ifd0, GpsPointer) : null;
            Entry thumb = thumbnail != null ? Pointer(Ifd1, ThumbOffset) : null;

            // Offsets: header, IFD0, Exif, interoperability, GPS, IFD1, thumbnail.
            int[] order = { Ifd0, ExifIfd, InteropIfd, GpsIfd, Ifd1 };
            int[] start = new int[5];
            int offset = 8;
            foreach (int ifd in order.Where(i => i == Ifd0 || ifds[i].Count > 0))
            {
                start[ifd] = offset;
                offset += 2 + 12 * ifds[ifd].Count + 4 + ifds[ifd].Where(e => e.Data.Length > 4).Sum(e => (e.Data.Length + 1) & ~1);
            }
            void Set(Entry e, int value)
            {
                if (e != null)
                {
                    BitConverter.GetBytes((uint)value).CopyTo(e.Data, 0);
                }
            }
            Set(interop, start[InteropIfd]);
            Set(exif, start[ExifIfd]);
            Set(gps, start[GpsIfd]);
            Set(thumb, offset);

            using (MemoryStream m = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(m))
            {
                w.Write(new byte[] { (byte)'I', (byte)'I', 42, 0 });
                w.Write(8u);
                foreach (int ifd in order.Where(i => i == Ifd0 || ifds[i].Count > 0))
                {
                    List<Entry> entries = ifds[ifd].OrderBy(e => e.Tag).ToList();
                    int data = start[ifd] + 2 + 12 * entries.Count + 4;
                    w.Write((ushort)entries.Count);
                    foreach (Entry e in entries)
                    {
                        w.Write(e.Tag);
                        w.Write(e.Type);
                        w.Write(e.Count);
                        if (e.Data.Length > 4)
                        {
                            w.Write((uint)data);
                            data += (e.Data.Length + 1) & ~1;
                        }
                        else
                        {
                            w.Write(e.Data);
                            w.Write(new byte[4 - e.Data.Length]);
                        }
                    }
                    w.Write(ifd == Ifd0 && ifds[Ifd1].Count > 0 ? (uint)start[Ifd1] : 0u);
                    foreach (Entry e in entries.Where(e => e.Data.Length > 4))
                    {
                        w.Write(e.Data);
                        if ((e.Data.Length & 1) == 1)
                        {
                            w.Write((byte)0);
                        }
                    }
                }
                if (thumbnail != null)
                {
                    w.Write(thumbnail);
                }
                w.Flush();
                return m.ToArray();
            }
        }
    }
}
