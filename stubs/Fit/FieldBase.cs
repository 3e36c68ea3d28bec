// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: the values of one field of a message,
// read from the file's bytes by base type and byte order, with the profile's scale and offset.
using System;
using System.Collections.Generic;

namespace Dynastream.Fit
{
    public abstract class FieldBase
    {
        internal readonly List<object> Values = new List<object>();
        internal double Scale = 1;
        internal double Offset;

        public int GetNumValues() => Values.Count;

        public object GetRawValue(int index) => Values[index];

        public object GetValue() => GetValue(0);

        /// <summary>Scaled fields give a float (raw / scale - offset), all others the raw value.</summary>
        public object GetValue(int index)
        {
            var raw = Values[index];
            if ((Scale == 1 && Offset == 0) || raw is byte[]) return raw;
            return (float)(Convert.ToDouble(raw) / Scale - Offset);
        }

        /// <summary>Bytes of one value of a base type (the low 5 bits of the base-type byte).</summary>
        internal static int TypeSize(byte baseType)
        {
            switch (baseType & 0x1F)
            {
                case 3: case 4: case 11: return 2;
                case 5: case 6: case 8: case 12: return 4;
                case 9: case 14: case 15: case 16: return 8;
                default: return 1;
            }
        }

        /// <summary>Reads the values of the field; values holding the base type's "invalid" pattern are left out.
        /// A string is one value: its bytes up to the first 0.</summary>
        internal void ReadValues(byte[] bytes, byte baseType, bool bigEndian)
        {
            int t = baseType & 0x1F;
            if (t == 7)
            {
                int len = Array.IndexOf(bytes, (byte)0);
                if (len < 0) len = bytes.Length;
                if (len > 0) Values.Add(bytes.AsSpan(0, len).ToArray());
                return;
            }
            // A byte array is invalid only as a whole.
            if (t == 13 && Array.TrueForAll(bytes, x => x == 0xFF)) return;
            int size = TypeSize(baseType);
            for (int pos = 0; pos + size <= bytes.Length; pos += size)
            {
                var b = bytes.AsSpan(pos, size).ToArray();
                if (bigEndian == BitConverter.IsLittleEndian) Array.Reverse(b);
                if (t == 13 || !IsInvalid(t, b)) Values.Add(ToValue(t, b));
            }
        }

        // b is in the machine's (little-endian) order here.
        static bool IsInvalid(int t, byte[] b)
        {
            bool zeroInvalid = t == 10 || t == 11 || t == 12 || t == 16;
            bool signed = t == 1 || t == 3 || t == 5 || t == 14;
            for (int i = 0; i < b.Length; i++)
            {
                byte invalid = zeroInvalid ? (byte)0 : (signed && i == b.Length - 1 ? (byte)0x7F : (byte)0xFF);
                if (b[i] != invalid) return false;
            }
            return true;
        }

        static object ToValue(int t, byte[] b)
        {
            switch (t)
            {
                case 1: return (sbyte)b[0];
                case 3: return BitConverter.ToInt16(b, 0);
                case 4: case 11: return BitConverter.ToUInt16(b, 0);
                case 5: return BitConverter.ToInt32(b, 0);
                case 6: case 12: return BitConverter.ToUInt32(b, 0);
                case 8: return BitConverter.ToSingle(b, 0);
                case 9: return BitConverter.ToDouble(b, 0);
                case 14: return BitConverter.ToInt64(b, 0);
                case 15: case 16: return BitConverter.ToUInt64(b, 0);
                default: return b[0];
            }
        }
    }
}
