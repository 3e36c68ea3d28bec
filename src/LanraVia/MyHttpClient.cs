using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Threading;

namespace LanraVia
{
  public class MyHttpClient
  {
    public delegate HttpClient CreateHttpClientDelegate(bool autodecompress);
    static CreateHttpClientDelegate _clientCreateFunc = DefaultCreateHttpClientFunc;

    static HttpClient _client;
    static HttpClient _clientShort;

    [MethodImpl(MethodImplOptions.NoInlining)] public static void InitNative(CreateHttpClientDelegate nativecreateclientfunc)
    {
      _clientCreateFunc = nativecreateclientfunc;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] public static void WebException(Exception ex)
    {
    }

    /// <summary>
    /// One shared client for all callers without authorization; a caller with authorization gets a
    /// client of its own, so no other caller's request carries it or drops it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static HttpClient GetInstance(AuthenticationHeaderValue authorisation = null)
    {
      if (authorisation != null)
      {
        var own = CreateClient();
        own.DefaultRequestHeaders.Authorization = authorisation;
        return own;
      }

      if (_client == null)
      {
        _client = CreateClient();
      }

      // Clear removes every default request header, User-Agent included, so the one set in
      // CreateClient is copied first and added back afterwards.
      var userAgent = new ProductInfoHeaderValue[_client.DefaultRequestHeaders.UserAgent.Count];
      _client.DefaultRequestHeaders.UserAgent.CopyTo(userAgent, 0);
      _client.DefaultRequestHeaders.Clear();
      foreach (var product in userAgent)
        _client.DefaultRequestHeaders.UserAgent.Add(product);
      _client.DefaultRequestHeaders.Authorization = authorisation;

      return _client;
    }

    /// <summary>
    /// Separate shared client so the 20 second limit does not cut off long requests on the main
    /// client; its headers are never cleared here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] public static HttpClient GetInstanceShortTimeout()
    {
      if (_clientShort == null)
      {
        _clientShort = CreateClient();
        // Timeout must be set before the first request is sent; HttpClient throws if it is changed
        // afterwards.
        _clientShort.Timeout = TimeSpan.FromSeconds(20);
      }

      return _clientShort;
    }

    /// <summary>
    /// Picks the User-Agent by host app first, then by platform, so a LanraVia host is never
    /// reported as QV even on WindowsQv7.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] static HttpClient CreateClient()
    {
      // Passes false for autodecompress; the default factory enables gzip and deflate regardless
      // of this flag.
      var client = _clientCreateFunc(false);
      client.DefaultRequestHeaders.UserAgent.Clear();
      if (PlatformDependant.IsLanraVia)
        client.DefaultRequestHeaders.UserAgent.Add(new ProductInfoHeaderValue("LANRAVIA", "1.0.0"));
      else if (PlatformDependant.IsQv7)
        client.DefaultRequestHeaders.UserAgent.Add(new ProductInfoHeaderValue("QV", "7.3.0"));
      else
        client.DefaultRequestHeaders.UserAgent.Add(new ProductInfoHeaderValue("QVM", "3.0.0"));

      return client;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] static HttpClient DefaultCreateHttpClientFunc(bool autodecompress)
    {
      var handler = new HttpClientHandler()
      {
        AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip,
      };
      
      return new HttpClient(new RedirectHandler { InnerHandler = handler });
    }

    /// <summary>Sends each request to HelperWeb's service host setting (HelperWeb.RedirectUrl).</summary>
    class RedirectHandler : DelegatingHandler
    {
      protected override System.Threading.Tasks.Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
      {
        request.RequestUri = HelperWeb.RedirectUrl(request.RequestUri);
        return base.SendAsync(request, cancellationToken);
      }
    }
  }
}
