using System.Threading.Tasks;

namespace Pe
{
    /// <summary>
    /// Web commands of the licence service that answer with a text (qhT's licence file).
    /// </summary>
    internal static class Uhb
    {
        internal static Task<string> oG0(string command, string json)
        {
            return LicenseServerClient.QueryRaw(command, json);
        }
    }
}
