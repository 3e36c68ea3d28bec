/*
 * Stores chd data in an encrypted file in the given folder and reads it back. JuP posts the
 * serialised data through Uhb.oG0 and writes the non-empty response to the file, encrypted with
 * Blowfish under the fixed key. Xuw decrypts the file into three parts: data encrypted with
 * Blowfish, a data key encrypted with RSA, and the RSA key as XML. It unwraps the data key with
 * RSA and then decrypts the data into a chd.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Newtonsoft.Json;
using LanraVia;
using QvX.Crypt.Blowfish;

namespace Pe
{
	public class qhT
	{
		private string filePath;

		private string key;

		public qhT(string folder)
		{
			this.key = mQO.HI3u(139484);
			this.filePath = Path.Combine(folder, mQO.HI3u(139542));
		}

		public chd Xuw()
		{
			try {
				if (File.Exists(filePath)) {
					byte[] fileBytes = File.ReadAllBytes(filePath);
					List<string> parts = JsonConvert.DeserializeObject<List<string>>(BlowfishECB.DecryptQuickToString(key, fileBytes));
					string encryptedData = parts[0];
					string encryptedKey = parts[1];
					string rsaKeyXml = parts[2];
					RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
					rsa.FromXmlString(rsaKeyXml);
					byte[] encryptedKeyBytes = Convert.FromBase64String(encryptedKey);
					// Passing true selects OAEP padding for the RSA decryption.
					string dataKey = rsa.Decrypt(encryptedKeyBytes, true).ToStringByteArray();
					byte[] encryptedDataBytes = Convert.FromBase64String(encryptedData);
					return HelperX.DeserialiseJsonString<chd>(BlowfishECB.DecryptQuickToString(dataKey, encryptedDataBytes));
				}
				// A missing file gives null rather than an exception.
				return null;
			} catch (System.Exception) {
				throw;
			}
		}

		public async Task<bool> JuP(chd personaldata)
		{
			try {
				string json = HelperX.SerialiseJsonString(personaldata);
				string response = await Uhb.oG0(mQO.HI3u(168614), json);
				if (string.IsNullOrEmpty(response)){
					return false;
				}
				byte[] fileBytes = BlowfishECB.EncryptQuick(key, response);
				File.WriteAllBytes(filePath, fileBytes);
				// The file is read back at once, so a response that cannot be decrypted or parsed
				// throws here instead of returning true.
				Xuw();
				return true;
			} catch (System.Exception) {
				throw;
			}
		}
	}
}
