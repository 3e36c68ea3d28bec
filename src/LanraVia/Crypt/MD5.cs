using System.Runtime.CompilerServices;
using System.Text;

namespace LanraVia.Crypt.MD5
{
    /// <summary>MD5 digests of texts.</summary>
    public static class MD5
    {
        /// <summary>MD5 of the UTF-8 bytes of text as 32 hex digits (upper case).</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetHashString(string text)
        {
            return System.Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text ?? "")));
        }
    }
}
