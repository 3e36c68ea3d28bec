using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LanraVia.Live.Cloud
{
    /// <summary>Dropbox (API v2): files/upload and files/download on the content host, files/list_folder on the API
    /// host; the parameter is the access token (CloudSettings key).</summary>
    public class DropBoxProvider : CloudHttp, ICloudServices
    {
        public DropBoxProvider(string token) : base(token)
        {
        }

        static string DropboxPath(string path) => string.IsNullOrEmpty(path) || path == "/" ? "" : "/" + path.TrimStart('/');

        public async Task<bool> Upload(string localfile, string remotefile)
        {
            var arg = JsonConvert.SerializeObject(new { path = DropboxPath(remotefile), mode = "overwrite" });
            var content = new ByteArrayContent(File.ReadAllBytes(localfile));
            content.Headers.TryAddWithoutValidation("Content-Type", "application/octet-stream");
            return await Send(HttpMethod.Post, "https://content.dropboxapi.com/2/files/upload", content, r => r.Headers.TryAddWithoutValidation("Dropbox-API-Arg", arg)) != null;
        }

        public async Task<List<string>> List(string remotefolder)
        {
            var body = new StringContent(JsonConvert.SerializeObject(new { path = DropboxPath(remotefolder) }), System.Text.Encoding.UTF8, "application/json");
            var response = await Send(HttpMethod.Post, "https://api.dropboxapi.com/2/files/list_folder", body);
            if (response == null)
                return null;
            var answer = JObject.Parse(await response.Content.ReadAsStringAsync());
            return answer["entries"].Select(e => (string)e["name"]).ToList();
        }

        public async Task<bool> Download(string remotefile, string localfile)
        {
            var arg = JsonConvert.SerializeObject(new { path = DropboxPath(remotefile) });
            var response = await Send(HttpMethod.Post, "https://content.dropboxapi.com/2/files/download", null, r => r.Headers.TryAddWithoutValidation("Dropbox-API-Arg", arg));
            if (response == null)
                return false;
            File.WriteAllBytes(localfile, await response.Content.ReadAsByteArrayAsync());
            return true;
        }
    }
}
