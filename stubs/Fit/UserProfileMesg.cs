// Replaces the Garmin FIT SDK (Dynastream.Fit), which no registry serves: the user_profile message.
namespace Dynastream.Fit
{
    public class UserProfileMesg : Mesg
    {
        public UserProfileMesg(Mesg mesg) : base(mesg) { }

        /// <summary>Throws ArgumentNullException when the message has no friendly name.</summary>
        public string GetFriendlyNameAsString() => System.Text.Encoding.UTF8.GetString((byte[])GetFieldValue(0));
        public byte? GetGender() => Get<byte>(1);
        public byte? GetAge() => Get<byte>(2);
        /// <summary>kg</summary>
        public float? GetWeight() => Get<float>(4);
    }
}
