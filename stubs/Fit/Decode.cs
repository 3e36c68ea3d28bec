// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: reads a FIT file, i.e. the 12- or 14-byte
// header, definition and data messages (normal and compressed-time-stamp headers, little or big endian, developer
// fields), and checks the CRC-16 of header and file.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Dynastream.Fit
{
    public class Decode
    {
        public event EventHandler<MesgEventArgs> MesgEvent;
        public event EventHandler<MesgDefinitionEventArgs> MesgDefinitionEvent;
        public event EventHandler<DeveloperFieldDescriptionEventArgs> DeveloperFieldDescriptionEvent;

        /// <summary>Set by CheckIntegrity when the header's data size is 0 or runs past the end of the file.</summary>
        public bool InvalidDataSize { get; private set; }

        /// <summary>Header length 12 or 14 and the ".FIT" signature.</summary>
        public bool IsFIT(Stream stream)
        {
            var h = ReadHeader(stream);
            return h != null && (h[0] == 12 || h[0] == 14) && Encoding.ASCII.GetString(h, 8, 4) == ".FIT";
        }

        /// <summary>Header CRC (when a 14-byte header has one) and the CRC of header and data.</summary>
        public bool CheckIntegrity(Stream stream)
        {
            InvalidDataSize = false;
            if (!IsFIT(stream)) return false;
            var h = ReadHeader(stream);
            long end = h[0] + (long)BinaryPrimitives.ReadUInt32LittleEndian(h.AsSpan(4));
            if (end == h[0] || end + 2 > stream.Length)
            {
                InvalidDataSize = true;
                return false;
            }
            if (h[0] == 14 && (h[12] | h[13]) != 0 && Crc(h, 12) != BinaryPrimitives.ReadUInt16LittleEndian(h.AsSpan(12)))
                return false;
            var all = new byte[end + 2];
            stream.Position = 0;
            stream.ReadExactly(all);
            return Crc(all, all.Length) == 0;
        }

        /// <summary>
        /// Read returns nothing in this stub, unlike the FIT SDK, whose Read overloads return a
        /// bool. Here the only failure signal is a FitException.
        /// </summary>
        public void Read(Stream stream)
        {
            Read(stream, DecodeMode.Normal);
        }

        /// <summary>Raises the events for every message up to the header's data size (or to the end of the file when
        /// that size is 0 or too large). Throws FitException on data it cannot read.</summary>
        public void Read(Stream stream, DecodeMode mode)
        {
            if (mode == DecodeMode.Normal && !IsFIT(stream)) throw new FitException("Not a FIT file");
            var h = ReadHeader(stream) ?? throw new FitException("FIT file too short");
            int headerSize = h[0] == 12 ? 12 : 14;
            long end = headerSize + (long)BinaryPrimitives.ReadUInt32LittleEndian(h.AsSpan(4));
            if (end == headerSize || end > stream.Length)
            {
                // No usable data size: read to the end of the file, less its CRC if the last two bytes are one.
                var all = new byte[stream.Length];
                stream.Position = 0;
                stream.ReadExactly(all);
                end = all.Length >= headerSize + 2 && Crc(all, all.Length) == 0 ? all.Length - 2 : all.Length;
            }
            stream.Position = headerSize;

            var defs = new MesgDefinition[16];
            var apps = new Dictionary<byte, DeveloperFieldDescription>();
            var descriptions = new Dictionary<int, DeveloperFieldDescription>();
            uint lastTime = 0;
            while (stream.Position < end)
            {
                long at = stream.Position;
                int header = stream.ReadByte();
                if ((header & 0xC0) == 0x40)
                {
                    var def = ReadDefinition(stream, header);
                    defs[def.LocalMesgNum] = def;
                    MesgDefinitionEvent?.Invoke(this, new MesgDefinitionEventArgs(def));
                    continue;
                }
                bool compressed = (header & 0x80) != 0;
                int local = compressed ? (header >> 5) & 3 : header & 0x0F;
                var d = defs[local] ?? throw new FitException($"FIT data message of undefined local type {local} at byte {at}");
                var mesg = ReadData(stream, d, descriptions);
                if (compressed)
                {
                    uint offset = (uint)header & 0x1F;
                    uint time = (lastTime & ~0x1Fu) + offset;
                    if (offset < (lastTime & 0x1F)) time += 0x20;
                    var f = new Field(253, 0x86, "Timestamp", 1, 0);
                    f.Values.Add(time);
                    mesg.FieldList.Add(f);
                }
                if (mesg.GetFieldValue(253) is uint t) lastTime = t;

                if (mesg.Num == MesgNum.DeveloperDataId)
                {
                    var bytes = new List<byte>();
                    foreach (var f in mesg.FieldList)
                        if (f.Num == 1)
                            foreach (var v in f.Values) bytes.Add(Convert.ToByte(v));
                    apps[Convert.ToByte(mesg.GetFieldValue(3) ?? 0)] = new DeveloperFieldDescription
                    {
                        ApplicationId = bytes.Count == 16 ? new Guid(bytes.ToArray()) : (Guid?)null,
                        ApplicationVersion = mesg.GetFieldValue(4) as uint?
                    };
                }
                else if (mesg.Num == MesgNum.FieldDescription)
                {
                    var desc = new DeveloperFieldDescription
                    {
                        DeveloperDataIndex = Convert.ToByte(mesg.GetFieldValue(0) ?? 0),
                        FieldDefinitionNumber = Convert.ToByte(mesg.GetFieldValue(1) ?? 0),
                        BaseType = Convert.ToByte(mesg.GetFieldValue(2) ?? 0x0D),
                        Name = Text(mesg.GetFieldValue(3)),
                        Units = Text(mesg.GetFieldValue(8)),
                        NativeFieldNum = mesg.GetFieldValue(15) is object n ? Convert.ToByte(n) : (byte?)null
                    };
                    if (apps.TryGetValue(desc.DeveloperDataIndex, out var app))
                    {
                        desc.ApplicationId = app.ApplicationId;
                        desc.ApplicationVersion = app.ApplicationVersion;
                    }
                    descriptions[desc.DeveloperDataIndex << 8 | desc.FieldDefinitionNumber] = desc;
                    DeveloperFieldDescriptionEvent?.Invoke(this, new DeveloperFieldDescriptionEventArgs(desc));
                }
                MesgEvent?.Invoke(this, new MesgEventArgs(mesg));
            }
        }

        static MesgDefinition ReadDefinition(Stream stream, int header)
        {
            var b = Take(stream, 5);
            bool big = b[1] == 1;
            ushort global = big ? BinaryPrimitives.ReadUInt16BigEndian(b.AsSpan(2)) : BinaryPrimitives.ReadUInt16LittleEndian(b.AsSpan(2));
            var fields = Take(stream, 3 * b[4]);
            var devFields = (header & 0x20) != 0 ? Take(stream, 3 * Take(stream, 1)[0]) : Array.Empty<byte>();
            return new MesgDefinition((byte)(header & 0x0F), global, big, fields, devFields);
        }

        static Mesg ReadData(Stream stream, MesgDefinition d, Dictionary<int, DeveloperFieldDescription> descriptions)
        {
            var mesg = new Mesg(d.GlobalMesgNum, d.LocalMesgNum);
            var fd = d.FieldDefs;
            for (int i = 0; i < fd.Length; i += 3)
            {
                byte type = fd[i + 2];
                // A size that is no multiple of the type's size is read as bytes.
                if (fd[i + 1] % FieldBase.TypeSize(type) != 0) type = 0x0D;
                var pf = Profile.GetField(d.GlobalMesgNum, fd[i]);
                var field = pf == null ? new Field(fd[i], type, "unknown", 1, 0)
                                       : new Field(fd[i], type, pf.GetName(), pf.Scale, pf.Offset);
                field.ReadValues(Take(stream, fd[i + 1]), type, d.IsBigEndian);
                if (field.GetNumValues() > 0) mesg.FieldList.Add(field);
            }
            var dd = d.DevFieldDefs;
            for (int i = 0; i < dd.Length; i += 3)
            {
                descriptions.TryGetValue(dd[i + 2] << 8 | dd[i], out var desc);
                byte type = desc == null || dd[i + 1] % FieldBase.TypeSize(desc.BaseType) != 0 ? (byte)0x0D : desc.BaseType;
                var field = new DeveloperField(dd[i], dd[i + 2], desc);
                field.ReadValues(Take(stream, dd[i + 1]), type, d.IsBigEndian);
                if (field.GetNumValues() > 0) mesg.DevFieldList.Add(field);
            }
            return mesg;
        }

        static string Text(object value) => value is byte[] b ? Encoding.UTF8.GetString(b) : null;

        static byte[] Take(Stream stream, int count)
        {
            var b = new byte[count];
            if (stream.ReadAtLeast(b, count, false) < count) throw new FitException("FIT file ends inside a message");
            return b;
        }

        /// <summary>The first 14 bytes (12 for a short file), or null when there are fewer than 12.</summary>
        static byte[] ReadHeader(Stream stream)
        {
            stream.Position = 0;
            var h = new byte[14];
            int n = stream.ReadAtLeast(h, 14, false);
            return n < 12 ? null : h;
        }

        /// <summary>CRC-16 (polynomial 0xA001, reflected, start 0) of the first count bytes.</summary>
        static ushort Crc(byte[] bytes, int count)
        {
            ushort crc = 0;
            for (int i = 0; i < count; i++)
            {
                crc ^= bytes[i];
                for (int k = 0; k < 8; k++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }
    }
}
