using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace LanraVia
{
    /// <summary>
    /// Downloads from the online services the program uses (search portals, trackers, elevation, weather ...).
    /// </summary>
    public static class HelperWeb
    {
        /// <summary>
        /// The one setting that sends every request for an online service's host to a server on this machine.
        /// Null or empty (the default): each request goes to the host the code names. Set, e.g. to
        /// "http://127.0.0.1:8080", every request URL's scheme, host and port are replaced by it, path and query kept.
        /// Starts from the environment variable QVX_SERVICE_HOST.
        /// </summary>
        public static string ServiceHost { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = Environment.GetEnvironmentVariable("QVX_SERVICE_HOST");

        public enum eWhat { text, xml, image }

        /// <summary>Result of a download: IsOk, or ErrorMessage; the answer as text, bytes and (for eWhat.xml) XML.</summary>
        public class DownloadResult
        {
            public bool IsOk { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
            public string ErrorMessage { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
            public string ResultAsString { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
            public byte[] ResultAsBytes { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
            public XElement ResultAsXml { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        }

        static readonly HttpClient _client = new HttpClient(new HttpClientHandler { AutomaticDecompression = System.Net.DecompressionMethods.All });

        /// <summary>The URL a request really goes to: the same URL, or with ServiceHost's scheme, host and port.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Uri RedirectUrl(Uri url)
        {
            if (string.IsNullOrEmpty(ServiceHost)) return url;
            var host = new Uri(ServiceHost);
            return new UriBuilder(url) { Scheme = host.Scheme, Host = host.Host, Port = host.Port }.Uri;
        }

        /// <summary>GET url; credentials, if given, is "user:password" for basic authentication.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Task<DownloadResult> DownloadAsyncResult(string url, eWhat what = eWhat.text, string credentials = null)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            if (!string.IsNullOrEmpty(credentials))
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials)));
            return Send(request, what);
        }

        /// <summary>POST postdata with the given content type to url.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Task<DownloadResult> DownloadAsyncPost(string url, string postdata, string contenttype)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new StringContent(postdata ?? "", Encoding.UTF8) };
            request.Content.Headers.ContentType = new MediaTypeHeaderValue(contenttype);
            return Send(request, eWhat.text);
        }

        /// <summary>POST body to url and hand the answer to action; true when the request succeeded.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<bool> DownloadAsyncJsonPost(string url, Action<DownloadResult> action, string body, string contenttype)
        {
            var result = await DownloadAsyncPost(url, body, contenttype);
            action?.Invoke(result);
            return result.IsOk;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static async Task<DownloadResult> Send(HttpRequestMessage request, eWhat what)
        {
            var result = new DownloadResult();
            try
            {
                request.RequestUri = RedirectUrl(request.RequestUri);
                using (var response = await _client.SendAsync(request))
                {
                    result.ResultAsBytes = await response.Content.ReadAsByteArrayAsync();
                    if (what != eWhat.image)
                        result.ResultAsString = Encoding.UTF8.GetString(result.ResultAsBytes);
                    if (!response.IsSuccessStatusCode)
                    {
                        result.ErrorMessage = $"{(int)response.StatusCode} {response.ReasonPhrase}";
                        return result;
                    }
                    if (what == eWhat.xml)
                        result.ResultAsXml = XDocument.Parse(result.ResultAsString).Root;
                    result.IsOk = true;
                }
            }
            catch (Exception ex)
            {
                result.ErrorMessage = ex.Message;
            }
            return result;
        }
    }
}
