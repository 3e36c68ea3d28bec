using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace LanraVia.Live.Cloud
{
    /// <summary>OneDrive (Microsoft Graph, the signed-in user's drive): PUT/GET root:/path:/content, the children of
    /// root or root:/folder:; the parameter is the access token (CloudSettings key).</summary>
    public class OneDriveProvider : CloudHttp, ICloudServices
    {
        const string Drive = "https://graph.microsoft.com/v1.0/me/drive/";

        public OneDriveProvider(string token) : base(token)
        {
        }

        static string Item(string path) => "root:/" + string.Join("/", path.Trim('/').Split('/').Select(Uri.EscapeDataString)) + ":";

        public async Task<bool> Upload(string localfile, string remotefile)
        {
            var content = new ByteArrayContent(File.ReadAllBytes(localfile));
            content.Headers.TryAddWithoutValidation("Content-Type", "application/octet-stream");
            return await Send(HttpMethod.Put, Drive + Item(remotefile) + "/content", content) != null;
        }

        public async Task<List<string>> List(string remotefolder)
        {
            var folder = string.IsNullOrEmpty(remotefolder?.Trim('/')) ? "root" : Item(remotefolder);
            var response = await Send(HttpMethod.Get, Drive + folder + "/children", null);
            if (response == null)
                return null;
            var answer = JObject.Parse(await response.Content.ReadAsStringAsync());
            return answer["value"].Select(e => (string)e["name"]).ToList();
        }

        public async Task<bool> Download(string remotefile, string localfile)
        {
            var response = await Send(HttpMethod.Get, Drive + Item(remotefile) + "/content", null);
            if (response == null)
                return false;
            File.WriteAllBytes(localfile, await response.Content.ReadAsByteArrayAsync());
            return true;
        }
    }
}
