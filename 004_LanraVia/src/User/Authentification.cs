namespace LanraVia.User
{
    /// <summary>A user's login to the shop, kept as one base64 text.</summary>
    public class Authentification
    {
        public string UserPassword64 { get; set; }
    }
}
