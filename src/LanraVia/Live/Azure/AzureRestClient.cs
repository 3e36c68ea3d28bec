using System;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using LanraVia.Geo;

namespace LanraVia.Live.Azure
{
    /// <summary>Client of the location-share table (Azure Mobile Apps REST: /tables/LocationRecordFull): writes my
    /// position into my record (LocationRecordFull, id = my share uid). Requests go through HelperWeb.ServiceHost.</summary>
    public class AzureRestClient
    {
        const string TableUrl = "https://location-share.azurewebsites.net/tables/LocationRecordFull";
        static readonly HttpClient _client = new HttpClient();

        /// <summary>Stores the position and message in the record uid (updates it, creates it when there is none yet);
        /// a failed request is tried again up to retries times. False without a uid or when the table refused.</summary>
        public async Task<bool> ShareMyLocation(string uid, Coordinate location, int retries, string message)
        {
            if (string.IsNullOrEmpty(uid) || location == null)
                return false;
            var record = new LocationRecordFull { Id = uid, Message = message, Location = HelperAzure.LocationToString(location) };
            for (int attempt = 0; attempt <= retries; attempt++)
            {
                try
                {
                    var update = await Send(new HttpMethod("PATCH"), TableUrl + "/" + Uri.EscapeDataString(uid), "{\"Message\":" + Newtonsoft.Json.JsonConvert.ToString(message) + ",\"Location\":" + Newtonsoft.Json.JsonConvert.ToString(record.Location) + "}");
                    if (update == HttpStatusCode.NotFound)
                        update = await Send(HttpMethod.Post, TableUrl, HelperX.SerialiseJsonString(new { id = uid, record.Message, record.Location }));
                    if ((int)update >= 200 && (int)update < 300)
                        return true;
                }
                catch (HttpRequestException)
                {
                }
            }
            return false;
        }

        static async Task<HttpStatusCode> Send(HttpMethod method, string url, string json)
        {
            var request = new HttpRequestMessage(method, HelperWeb.RedirectUrl(new Uri(url))) { Content = new StringContent(json, Encoding.UTF8, "application/json") };
            request.Headers.Add("ZUMO-API-VERSION", "2.0.0");
            using (var response = await _client.SendAsync(request))
                return response.StatusCode;
        }
    }
}
