// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: a field of a message, named after the
// profile (or "unknown").
namespace Dynastream.Fit
{
    public class Field : FieldBase
    {
        readonly string _name;

        internal Field(byte num, byte type, string name, double scale, double offset)
        {
            Num = num;
            Type = type;
            _name = name;
            Scale = scale;
            Offset = offset;
        }

        public byte Num { get; }
        /// <summary>The base-type byte, e.g. Fit.SInt32.</summary>
        public byte Type { get; }

        public string GetName() => _name;
    }
}
