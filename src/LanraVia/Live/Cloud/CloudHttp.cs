using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace LanraVia.Live.Cloud
{
    /// <summary>The HTTP part shared by the Dropbox and OneDrive clients: a signed request (bearer token) through
    /// HelperWeb's host setting; a failed answer leaves its status and text in Error.</summary>
    public abstract class CloudHttp
    {
        static readonly HttpClient _client = new HttpClient();

        protected readonly string _token;

        public string Error { get; protected set; }

        protected CloudHttp(string token)
        {
            _token = token;
        }

        protected async Task<HttpResponseMessage> Send(HttpMethod method, string url, HttpContent content, Action<HttpRequestMessage> headers = null)
        {
            Error = null;
            try
            {
                var request = new HttpRequestMessage(method, HelperWeb.RedirectUrl(new Uri(url))) { Content = content };
                request.Headers.TryAddWithoutValidation("Authorization", "Bearer " + _token);
                headers?.Invoke(request);
                var response = await _client.SendAsync(request);
                if (response.IsSuccessStatusCode)
                    return response;
                Error = (int)response.StatusCode + " " + await response.Content.ReadAsStringAsync();
            }
            catch (Exception ex)
            {
                Error = ex.Message;
            }
            return null;
        }
    }
}
