// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: a definition message, i.e. the layout of
// the data messages of one local message type.
namespace Dynastream.Fit
{
    public class MesgDefinition
    {
        /// <summary>Three bytes per field: field number, size, base type.</summary>
        internal readonly byte[] FieldDefs;
        /// <summary>Three bytes per developer field: field number, size, developer data index.</summary>
        internal readonly byte[] DevFieldDefs;
        internal readonly bool IsBigEndian;

        internal MesgDefinition(byte localMesgNum, ushort globalMesgNum, bool isBigEndian, byte[] fieldDefs, byte[] devFieldDefs)
        {
            LocalMesgNum = localMesgNum;
            GlobalMesgNum = globalMesgNum;
            IsBigEndian = isBigEndian;
            FieldDefs = fieldDefs;
            DevFieldDefs = devFieldDefs;
        }

        public byte LocalMesgNum { get; }
        public ushort GlobalMesgNum { get; }
        public byte NumFields => (byte)(FieldDefs.Length / 3);
        public byte NumDevFields => (byte)(DevFieldDefs.Length / 3);

        /// <summary>Bytes of one data message of this type, its header byte included.</summary>
        public int GetMesgSize()
        {
            int size = 1;
            for (int i = 1; i < FieldDefs.Length; i += 3) size += FieldDefs[i];
            for (int i = 1; i < DevFieldDefs.Length; i += 3) size += DevFieldDefs[i];
            return size;
        }
    }
}
