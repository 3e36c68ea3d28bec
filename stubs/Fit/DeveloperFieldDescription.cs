// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: what a field_description message (with the
// developer_data_id message of its application) says about one developer field.
namespace Dynastream.Fit
{
    public class DeveloperFieldDescription
    {
        public System.Guid? ApplicationId { get; internal set; }
        public uint? ApplicationVersion { get; internal set; }
        public byte FieldDefinitionNumber { get; internal set; }
        internal byte DeveloperDataIndex;
        internal byte BaseType;
        internal string Name;
        internal string Units;
        /// <summary>The native field this developer field overrides, if any.</summary>
        internal byte? NativeFieldNum;
    }
}
