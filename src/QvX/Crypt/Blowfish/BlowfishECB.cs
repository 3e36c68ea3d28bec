using System;
using System.Text;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Parameters;

namespace QvX.Crypt.Blowfish
{
    /// <summary>
    /// Blowfish in ECB mode with a text key (its UTF-8 bytes), on BouncyCastle's Blowfish engine. A text is
    /// encrypted as its UTF-8 bytes padded with zero bytes to whole 8-byte blocks; decrypting drops the padding.
    /// </summary>
    public static class BlowfishECB
    {
        public static byte[] EncryptQuick(string key, string text)
        {
            byte[] plain = Encoding.UTF8.GetBytes(text);
            byte[] data = new byte[(plain.Length + 7) / 8 * 8];
            Array.Copy(plain, data, plain.Length);
            return Crypt(key, data, true);
        }

        public static string DecryptQuickToString(string key, byte[] data)
        {
            if (data.Length % 8 != 0)
                throw new ArgumentException("Blowfish: data is not whole 8-byte blocks");
            return Encoding.UTF8.GetString(Crypt(key, data, false)).TrimEnd('\0');
        }

        static byte[] Crypt(string key, byte[] data, bool encrypt)
        {
            var engine = new BlowfishEngine();
            engine.Init(encrypt, new KeyParameter(Encoding.UTF8.GetBytes(key)));
            byte[] result = new byte[data.Length];
            for (int i = 0; i < data.Length; i += 8)
            {
                engine.ProcessBlock(data, i, result, i);
            }
            return result;
        }
    }
}
