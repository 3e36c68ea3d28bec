// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: one decoded data message.
using System;
using System.Collections.Generic;

namespace Dynastream.Fit
{
    public class Mesg
    {
        internal readonly List<Field> FieldList;
        internal readonly List<DeveloperField> DevFieldList;

        internal Mesg(ushort num, byte localNum)
        {
            Num = num;
            LocalNum = localNum;
            Name = Profile.GetMesgName(num);
            FieldList = new List<Field>();
            DevFieldList = new List<DeveloperField>();
        }

        /// <summary>The same message seen as one of the typed message classes.</summary>
        protected Mesg(Mesg mesg)
        {
            Num = mesg.Num;
            LocalNum = mesg.LocalNum;
            Name = mesg.Name;
            FieldList = mesg.FieldList;
            DevFieldList = mesg.DevFieldList;
        }

        public ushort Num { get; }
        public string Name { get; }
        public byte LocalNum { get; }
        public IEnumerable<Field> Fields => FieldList;
        public IEnumerable<DeveloperField> DeveloperFields => DevFieldList;

        /// <summary>The field with this number, then the developer fields that override it.</summary>
        public IEnumerable<FieldBase> GetOverrideField(byte fieldNum)
        {
            foreach (var f in FieldList)
                if (f.Num == fieldNum) yield return f;
            foreach (var d in DevFieldList)
                if (d.NativeFieldNum == fieldNum) yield return d;
        }

        /// <summary>First value of the field, or null when the message does not have it.</summary>
        internal object GetFieldValue(byte fieldNum, bool raw = false)
        {
            foreach (var f in FieldList)
                if (f.Num == fieldNum) return raw ? f.GetRawValue(0) : f.GetValue(0);
            return null;
        }

        protected T? Get<T>(byte fieldNum, bool raw = false) where T : struct
        {
            var v = GetFieldValue(fieldNum, raw);
            return v == null ? (T?)null : (T)Convert.ChangeType(v, typeof(T));
        }

        protected DateTime GetTime(byte fieldNum)
        {
            var t = Get<uint>(fieldNum);
            return t == null ? null : new DateTime(t.Value);
        }
    }
}
