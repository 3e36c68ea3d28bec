/*
 * Gzips a byte array in memory.
 */
using System.IO;
using System.IO.Compression;
using System.Runtime.CompilerServices;

namespace LanraVia.Crypt.Zip
{
    /// <summary>Compression of byte blobs (gzip).</summary>
    public static class ZipTools
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] Compress(byte[] data)
        {
            using (var ms = new MemoryStream())
            {
                // The gzip stream must be disposed before ToArray so its trailer is written;
                // leaveOpen keeps the memory stream usable then.
                using (var gz = new GZipStream(ms, CompressionLevel.Optimal, true))
                {
                    gz.Write(data, 0, data.Length);
                }
                return ms.ToArray();
            }
        }
    }
}
