/*
 * Fetches this machine's public address and an address's country code over HTTP, and checks
 * whether a string is a dotted IPv4 address. On failure, both lookups return error text in place
 * of a result rather than throwing.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace LanraVia
{
    public class HelperIP
    {
        /// <summary>
        /// Holds the decoded geolocation JSON reply; IpToLocation returns only its country_code.
        /// </summary>
        public class IpToLocationAnswer
        {
            public string ip { get; set; }
            public string country_code { get; set; }
            public string country_name { get; set; }
            public string region_code { get; set; }
            public string region_name { get; set; }
            public string city { get; set; }
            public string zip_code{ get; set; }
            public string time_zone{ get; set; }
            public decimal latitude { get; set; }
            public decimal longitude { get; set; }
            public int metro_code { get; set; }
        }

        async static public Task<string> MyPublicIp()
        {
            try
            {
                var dls = await HelperWeb.DownloadAsyncResult("https://ipinfo.io/ip", HelperWeb.eWhat.text);
                if (dls.IsOk)
                    return HelperX.Filter_digit(dls.ResultAsString);
                // The caller gets the error message back as the returned string, so it is
                // indistinguishable by type from an address.
                return dls.ErrorMessage;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public static bool IsValidIp(string strIP)
        {
            string[] ip = strIP.Split('.');
            // Exactly four dot-separated parts are required, so "1.2.3" and "1.2.3.4.5" both fail.
            if (ip.Count() != 4)
            {
                return false;
            }
            else
            {
                foreach (string octet in ip)
                {
                    byte bv;
                    if (!byte.TryParse(octet, out bv))
                        return false;
                }
                return true;
            }
        }

        async public static Task<string> IpToLocation(string ip)
        {
            try
            {
                var dls = await HelperWeb.DownloadAsyncResult("http://freegeoip.net/json/" + ip, HelperWeb.eWhat.text);
                if (dls.IsOk)
                {
                    IpToLocationAnswer q = HelperX.DeserialiseJsonString<IpToLocationAnswer>(dls.ResultAsString);

                    var city = q.city;
                    return q.country_code;

                }
                // A failed download yields "--", while an exception yields its message.
                return "--";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
