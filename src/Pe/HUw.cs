using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace Pe
{
    /// <summary>
    /// The identity of this device that the licence service registers it under (LicenseServerClient.FindDevice,
    /// CreateDevice): a fingerprint, the system and the language.
    /// </summary>
    public class HUw
    {
        /// <summary>The identifiers the service finds the device by.</summary>
        public IEnumerable<string> KsK()
        {
            return new List<string> { Psm() };
        }

        /// <summary>The fingerprint: a SHA-256 of the system's machine id (else the machine name).</summary>
        public string Psm()
        {
            string id = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
            return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(id)));
        }

        public string csW()
        {
            return RuntimeInformation.OSDescription;
        }

        public string ns8()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }
    }
}
