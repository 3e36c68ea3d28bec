// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: the file_id message.
namespace Dynastream.Fit
{
    public class FileIdMesg : Mesg
    {
        public FileIdMesg(Mesg mesg) : base(mesg) { }

        /// <summary>The FIT file type (4 = activity, 6 = course ...); hides object.GetType as the callers expect.</summary>
        public new byte? GetType() => Get<byte>(0);
        public ushort? GetManufacturer() => Get<ushort>(1);
        public ushort? GetProduct() => Get<ushort>(2);
        public uint? GetSerialNumber() => Get<uint>(3);
        public DateTime GetTimeCreated() => GetTime(4);
        public ushort? GetNumber() => Get<ushort>(5);
    }
}
