// Replacement for ExifLibrary (ExifLibrary.Net), which no registry serves: the tags, properties and fractions that
// src/LanraVia/Exif/ExifFile.cs calls. A property keeps its raw TIFF entry (type, count, little-endian bytes), so
// ImageFile writes back every entry it read; the subclasses decode the values ExifFile reads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ExifLibrary
{
    /// <summary>A tag with its directory: (directory &lt;&lt; 16) | TIFF tag id, directory 0 = IFD0, 1 = Exif IFD,
    /// 2 = GPS IFD, 3 = interoperability IFD, 4 = IFD1 (thumbnail). Tags not named here keep their number.</summary>
    public enum ExifTag
    {
        DateTimeOriginal = 0x19003,
        GPSLatitudeRef = 0x20001,
        GPSLatitude = 0x20002,
        GPSLongitudeRef = 0x20003,
        GPSLongitude = 0x20004,
        GPSAltitude = 0x20006,
        GPSTimeStamp = 0x20007,
        GPSImgDirection = 0x20011,
        GPSDateStamp = 0x2001D
    }

    public static class MathEx
    {
        /// <summary>An unsigned TIFF RATIONAL.</summary>
        public struct UFraction32
        {
            public UFraction32(uint numerator, uint denominator)
            {
                Numerator = numerator;
                Denominator = denominator;
            }

            public uint Numerator { get; }

            public uint Denominator { get; }

            /// <summary>value as a fraction over 10000 (less where that would overflow), reduced.</summary>
            internal static UFraction32 From(float value)
            {
                uint den = 10000;
                while (den > 1 && value * (double)den > uint.MaxValue)
                {
                    den /= 10;
                }
                uint num = (uint)Math.Round(value * (double)den);
                uint a = num, b = den;
                while (b != 0)
                {
                    (a, b) = (b, a % b);
                }
                return a > 1 ? new UFraction32(num / a, den / a) : new UFraction32(num, den);
            }

            public static explicit operator double(UFraction32 f) => (double)f.Numerator / f.Denominator;

            public static explicit operator float(UFraction32 f) => (float)((double)f.Numerator / f.Denominator);

            public override string ToString() => Numerator + "/" + Denominator;
        }
    }

    /// <summary>One TIFF entry. Value is decoded by type: ASCII as string, SHORT as ushort[], LONG as uint[], RATIONAL as
    /// UFraction32[], anything else as its bytes.</summary>
    public class ExifProperty
    {
        internal const ushort Ascii = 2, Short = 3, Long = 4, Rational = 5;

        internal ExifProperty(ExifTag tag, ushort type, uint count, byte[] data)
        {
            Tag = tag;
            Type = type;
            Count = count;
            Data = data;
        }

        public ExifTag Tag { get; }

        internal ushort Type { get; }

        internal uint Count { get; }

        /// <summary>The value bytes, little-endian.</summary>
        internal byte[] Data { get; }

        public string Name => Enum.IsDefined(typeof(ExifTag), Tag) ? Tag.ToString() : "0x" + ((int)Tag & 0xFFFF).ToString("X4");

        public object Value => GetValue();

        protected virtual object GetValue()
        {
            switch (Type)
            {
                case Ascii:
                    return Encoding.ASCII.GetString(Data).TrimEnd('\0');
                case Short:
                    return Enumerable.Range(0, (int)Count).Select(i => BitConverter.ToUInt16(Data, i * 2)).ToArray();
                case Long:
                    return Enumerable.Range(0, (int)Count).Select(i => BitConverter.ToUInt32(Data, i * 4)).ToArray();
                case Rational:
                    return Enumerable.Range(0, (int)Count).Select(i => Fraction(Data, i)).ToArray();
                default:
                    return Data;
            }
        }

        internal static MathEx.UFraction32 Fraction(byte[] data, int i)
        {
            return new MathEx.UFraction32(BitConverter.ToUInt32(data, i * 8), BitConverter.ToUInt32(data, i * 8 + 4));
        }

        internal static byte[] Bytes(MathEx.UFraction32[] values)
        {
            return values.SelectMany(f => BitConverter.GetBytes(f.Numerator).Concat(BitConverter.GetBytes(f.Denominator))).ToArray();
        }

        /// <summary>The property for a TIFF entry read from a file.</summary>
        internal static ExifProperty Create(ExifTag tag, ushort type, uint count, byte[] data)
        {
            if (type == Rational && count == 1)
            {
                return new ExifURational(tag, type, count, data);
            }
            if (type == Ascii && (tag == ExifTag.GPSLatitudeRef || tag == ExifTag.GPSLongitudeRef) && count > 0)
            {
                return new ExifRef(tag, type, count, data);
            }
            if (type == Ascii && (tag == ExifTag.DateTimeOriginal || tag == ExifTag.GPSDateStamp) && ExifDateTime.TryParse(data, out DateTime time))
            {
                return new ExifDateTime(tag, type, count, data, time);
            }
            return new ExifProperty(tag, type, count, data);
        }

        public override string ToString()
        {
            object v = GetValue();
            if (v is string s)
            {
                return s;
            }
            if (v is byte[] b && b.Length > 16)
            {
                return "(" + b.Length + " bytes)";
            }
            return string.Join(" ", ((IEnumerable)v).Cast<object>());
        }
    }

    /// <summary>A single RATIONAL (e.g. GPSAltitude).</summary>
    public class ExifURational : ExifProperty
    {
        internal ExifURational(ExifTag tag, ushort type, uint count, byte[] data) : base(tag, type, count, data)
        {
        }

        internal ExifURational(ExifTag tag, float value) : this(tag, Rational, 1, Bytes(new[] { MathEx.UFraction32.From(value) }))
        {
        }

        public new MathEx.UFraction32 Value => Fraction(Data, 0);

        protected override object GetValue() => Value;

        public float ToFloat() => (float)Value;

        public override string ToString() => ToFloat().ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>An ASCII date and time "yyyy:MM:dd HH:mm:ss", or a date "yyyy:MM:dd" (GPSDateStamp).</summary>
    public class ExifDateTime : ExifProperty
    {
        private static readonly string[] Formats = { "yyyy:MM:dd HH:mm:ss", "yyyy:MM:dd" };

        internal ExifDateTime(ExifTag tag, ushort type, uint count, byte[] data, DateTime value) : base(tag, type, count, data)
        {
            Value = value;
        }

        public new DateTime Value { get; }

        protected override object GetValue() => Value;

        internal static bool TryParse(byte[] data, out DateTime value)
        {
            return DateTime.TryParseExact(Encoding.ASCII.GetString(data).TrimEnd('\0').Trim(), Formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
        }

        public override string ToString() => Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
    }

    /// <summary>A one-letter GPS reference (N/S, E/W); Value is that letter as a byte.</summary>
    internal sealed class ExifRef : ExifProperty
    {
        internal ExifRef(ExifTag tag, ushort type, uint count, byte[] data) : base(tag, type, count, data)
        {
        }

        internal ExifRef(ExifTag tag, byte value) : this(tag, Ascii, 2, new byte[] { value, 0 })
        {
        }

        protected override object GetValue() => Data[0];

        public override string ToString() => ((char)Data[0]).ToString();
    }

    /// <summary>The properties of an image; the Add overloads make the GPS entries ExifFile writes.</summary>
    public sealed class ExifPropertyCollection : IEnumerable<ExifProperty>
    {
        private readonly List<ExifProperty> items = new List<ExifProperty>();

        internal void Add(ExifProperty property)
        {
            items.Add(property);
        }

        /// <summary>A single RATIONAL.</summary>
        public void Add(ExifTag tag, float value)
        {
            items.Add(new ExifURational(tag, value));
        }

        /// <summary>Three RATIONALs: degrees, minutes, seconds (or hours, minutes, seconds).</summary>
        public void Add(ExifTag tag, float d, float m, float s)
        {
            items.Add(new ExifProperty(tag, ExifProperty.Rational, 3, ExifProperty.Bytes(new[] { MathEx.UFraction32.From(d), MathEx.UFraction32.From(m), MathEx.UFraction32.From(s) })));
        }

        /// <summary>A one-letter reference such as 'N' or 'W', stored as ASCII.</summary>
        public void Add(ExifTag tag, byte value)
        {
            items.Add(new ExifRef(tag, value));
        }

        public bool Remove(ExifProperty property)
        {
            return items.Remove(property);
        }

        public IEnumerator<ExifProperty> GetEnumerator() => items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => items.GetEnumerator();
    }
}
