// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: a developer field of a message, described
// by an earlier field_description message (else undefined, read as bytes).
namespace Dynastream.Fit
{
    public class DeveloperField : FieldBase
    {
        readonly DeveloperFieldDescription _description;

        internal DeveloperField(byte num, byte developerDataIndex, DeveloperFieldDescription description)
        {
            Num = num;
            DeveloperDataIndex = developerDataIndex;
            _description = description;
        }

        public byte DeveloperDataIndex { get; }
        public byte Num { get; }
        public string Name => _description?.Name;
        public string Units => _description?.Units;
        public bool IsDefined => _description != null;
        internal byte? NativeFieldNum => _description?.NativeFieldNum;
    }
}
