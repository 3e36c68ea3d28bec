// Services stand-in (stubs/Services): one small local HTTP/1.1 server on 127.0.0.1 that answers the requests of the
// online services the program calls (search portals, Overpass, weather, trackers, elevation, country and IP lookups,
// map package lists, routing engines, cloud stores) from the data files in data/, computing each answer from the
// request. Every licence request is refused. The program reaches it through HelperWeb's host setting, which replaces
// scheme, host and port of each request URL with this server's base address, so requests are routed by path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Services
{
    public partial class ServicesServer
    {
        TcpListener _listener;
        CancellationTokenSource _cts = new CancellationTokenSource();
        List<(Func<Req, bool> match, Func<Req, Resp> handle)> _routes;
        bool _ownCloudDir;

        public string BaseUrl { get; private set; }
        public int Port { get; private set; }
        public string DataDir { get; private set; }
        /// <summary>Folder under which the cloud stores keep their files (one sub folder per store).</summary>
        public string CloudDir { get; private set; }
        /// <summary>Time the tracker positions are counted back from ("ago" minutes in trackers.json).</summary>
        public DateTime StartedUtc { get; private set; }

        public static ServicesServer Start(int port, string dataDir = null, string cloudDir = null)
        {
            var s = new ServicesServer();
            s.DataDir = dataDir ?? Path.Combine(AppContext.BaseDirectory, "data");
            s._ownCloudDir = cloudDir == null;
            s.CloudDir = cloudDir ?? Path.Combine(Path.GetTempPath(), "services-standin-cloud-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(s.CloudDir);
            s.StartedUtc = DateTime.UtcNow;
            s.LoadData();
            s._routes = s.Routes();
            s._listener = new TcpListener(IPAddress.Loopback, port);
            s._listener.Start();
            s.Port = ((IPEndPoint)s._listener.LocalEndpoint).Port;
            s.BaseUrl = "http://127.0.0.1:" + s.Port;
            Task.Run(s.AcceptLoop);
            return s;
        }

        public void Stop()
        {
            _cts.Cancel();
            _listener.Stop();
            if (_ownCloudDir) try { Directory.Delete(CloudDir, true); } catch (IOException) { }
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 0;
            var s = Start(port, args.Length > 1 ? args[1] : null, args.Length > 2 ? args[2] : null);
            Console.WriteLine("Services stand-in listening on " + s.BaseUrl + " (data " + s.DataDir + ", cloud " + s.CloudDir + ")");
            var done = new ManualResetEventSlim();
            Console.CancelKeyPress += (o, e) => { e.Cancel = true; done.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (o, e) => done.Set();
            done.Wait();
            s.Stop();
        }

        // ---------------------------------------------------------------- HTTP
        public class Req
        {
            public string Method, Path, RawQuery, Body;
            public byte[] BodyBytes;
            public IPAddress Remote;
            public Dictionary<string, List<string>> Query = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            public string Q(string name) => Query.TryGetValue(name, out var l) ? l[0] : null;
            public List<string> QAll(string name) => Query.TryGetValue(name, out var l) ? l : new List<string>();
            public string H(string name) => Headers.TryGetValue(name, out var v) ? v : null;
            public bool PathIs(string p) => string.Equals(Path.TrimEnd('/'), p.TrimEnd('/'), StringComparison.OrdinalIgnoreCase);
            public bool PathStarts(string p) => Path.StartsWith(p, StringComparison.OrdinalIgnoreCase);
        }

        public class Resp
        {
            public int Status = 200;
            public string ContentType = "text/plain; charset=utf-8";
            public byte[] Body;
            public Dictionary<string, string> Headers = new Dictionary<string, string>();
            public static Resp Text(string s, string type = "text/plain; charset=utf-8", int status = 200) => new Resp { Status = status, ContentType = type, Body = Encoding.UTF8.GetBytes(s) };
            public static Resp Json(object o, int status = 200) => Text(Newtonsoft.Json.JsonConvert.SerializeObject(o), "application/json; charset=utf-8", status);
            public static Resp Xml(System.Xml.Linq.XElement x, int status = 200) => Text("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + x.ToString(), "text/xml; charset=utf-8", status);
        }

        static void ParseQuery(string raw, Dictionary<string, List<string>> into)
        {
            if (string.IsNullOrEmpty(raw)) return;
            foreach (var part in raw.Split('&'))
            {
                if (part.Length == 0) continue;
                int i = part.IndexOf('=');
                string k = Unesc(i < 0 ? part : part.Substring(0, i)), v = i < 0 ? "" : Unesc(part.Substring(i + 1));
                if (!into.TryGetValue(k, out var l)) into[k] = l = new List<string>();
                l.Add(v);
            }
        }

        static string Unesc(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

        async Task AcceptLoop()
        {
            while (!_cts.IsCancellationRequested)
            {
                TcpClient c;
                try { c = await _listener.AcceptTcpClientAsync(_cts.Token); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(c));
            }
        }

        async Task Serve(TcpClient client)
        {
            using (client)
            using (var stream = client.GetStream())
            {
                try
                {
                    var req = await ReadRequest(stream);
                    if (req == null) return;
                    req.Remote = ((IPEndPoint)client.Client.RemoteEndPoint).Address;
                    Resp resp;
                    try
                    {
                        var route = _routes.FirstOrDefault(r => r.match(req));
                        resp = route.handle != null ? route.handle(req) : NotFound(req);
                    }
                    catch (Exception ex) { resp = Resp.Text("services stand-in: " + ex.Message, status: 500); }
                    var head = new StringBuilder();
                    head.Append("HTTP/1.1 ").Append(resp.Status).Append(' ').Append(Reason(resp.Status)).Append("\r\n");
                    head.Append("Content-Type: ").Append(resp.ContentType).Append("\r\n");
                    head.Append("Content-Length: ").Append(resp.Body?.Length ?? 0).Append("\r\n");
                    foreach (var h in resp.Headers) head.Append(h.Key).Append(": ").Append(h.Value).Append("\r\n");
                    head.Append("Connection: close\r\n\r\n");
                    var hb = Encoding.ASCII.GetBytes(head.ToString());
                    await stream.WriteAsync(hb, 0, hb.Length);
                    if (resp.Body != null && req.Method != "HEAD") await stream.WriteAsync(resp.Body, 0, resp.Body.Length);
                    await stream.FlushAsync();
                }
                catch (Exception) { }
            }
        }

        static string Reason(int s) => s switch { 200 => "OK", 201 => "Created", 400 => "Bad Request", 401 => "Unauthorized", 403 => "Forbidden", 404 => "Not Found", 405 => "Method Not Allowed", 409 => "Conflict", 500 => "Internal Server Error", _ => "Status" };

        /// <summary>Buffered reading of lines and byte counts from the connection.</summary>
        class Reader
        {
            readonly NetworkStream _s; readonly byte[] _buf = new byte[16384]; int _pos, _len;
            public Reader(NetworkStream s) { _s = s; }
            async Task<bool> Fill() { _pos = 0; _len = await _s.ReadAsync(_buf, 0, _buf.Length); return _len > 0; }
            public async Task<string> Line()
            {
                var sb = new StringBuilder();
                while (true)
                {
                    if (_pos >= _len && !await Fill()) return sb.Length > 0 ? sb.ToString() : null;
                    char c = (char)_buf[_pos++];
                    if (c == '\n') return sb.ToString().TrimEnd('\r');
                    sb.Append(c);
                }
            }
            public async Task Bytes(long n, Stream into)
            {
                while (n > 0)
                {
                    if (_pos >= _len && !await Fill()) return;
                    int k = (int)Math.Min(n, _len - _pos);
                    into.Write(_buf, _pos, k); _pos += k; n -= k;
                }
            }
        }

        static async Task<Req> ReadRequest(NetworkStream stream)
        {
            var rd = new Reader(stream);
            var first = (await rd.Line())?.Split(' ');
            if (first == null || first.Length < 2) return null;
            var req = new Req { Method = first[0].ToUpperInvariant() };
            var target = first[1];
            if (target.StartsWith("http://") || target.StartsWith("https://")) target = new Uri(target).PathAndQuery;
            int q = target.IndexOf('?');
            req.Path = Uri.UnescapeDataString(q < 0 ? target : target.Substring(0, q));
            req.RawQuery = q < 0 ? "" : target.Substring(q + 1);
            ParseQuery(req.RawQuery, req.Query);
            for (var l = await rd.Line(); !string.IsNullOrEmpty(l); l = await rd.Line())
            {
                int i = l.IndexOf(':');
                if (i > 0) req.Headers[l.Substring(0, i).Trim()] = l.Substring(i + 1).Trim();
            }
            if (string.Equals(req.H("Expect"), "100-continue", StringComparison.OrdinalIgnoreCase))
            {
                var cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                await stream.WriteAsync(cont, 0, cont.Length);
            }
            var body = new MemoryStream();
            if (req.H("Transfer-Encoding")?.IndexOf("chunked", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                for (var size = await rd.Line(); !string.IsNullOrEmpty(size); size = await rd.Line())
                {
                    int n = int.Parse(size.Split(';')[0].Trim(), NumberStyles.HexNumber);
                    if (n == 0) { while (!string.IsNullOrEmpty(await rd.Line())) { } break; }
                    await rd.Bytes(n, body);
                    await rd.Line();
                }
            }
            else await rd.Bytes(long.TryParse(req.H("Content-Length"), out var cl) ? cl : 0, body);
            req.BodyBytes = body.ToArray();
            req.Body = Encoding.UTF8.GetString(req.BodyBytes);
            if ((req.H("Content-Type") ?? "").StartsWith("application/x-www-form-urlencoded", StringComparison.OrdinalIgnoreCase))
                ParseQuery(req.Body, req.Query);
            return req;
        }

        // ---------------------------------------------------------------- routes (path -> service)
        /// <summary>A route of a service read with GET only; other methods fall through (a POST then reaches the licence refusal).</summary>
        static Func<Req, bool> G(Func<Req, bool> f) => r => (r.Method == "GET" || r.Method == "HEAD") && f(r);

        List<(Func<Req, bool>, Func<Req, Resp>)> Routes() => new List<(Func<Req, bool>, Func<Req, Resp>)>
        {
            (G(r => r.PathIs("/search")), NominatimSearch),
            (G(r => r.PathIs("/reverse")), NominatimReverse),
            (G(r => r.PathIs("/api/interpreter")), Overpass),
            (G(r => r.PathIs("/v2/forward") || r.PathIs("/v2/reverse") || r.PathIs("/v2/standardblend-ml")), What3Words),
            (G(r => r.PathIs("/data/2.5/weather")), OpenWeather),
            (G(r => r.PathIs("/motorrad-reisen/tour-datenbank/api")), Tourenfahrer),
            (G(r => r.Path.Equals("/searchjson/", StringComparison.OrdinalIgnoreCase) || r.Q("searchFormat") != null && r.PathIs("/searchjson")), TourenfahrerHotels),
            (r => r.PathIs("/sparql"), Wikidata),
            (G(r => r.PathIs("/maps/api/geocode/json")), GoogleGeocode),
            (G(r => r.PathIs("/maps/api/place/textsearch/json") || r.PathIs("/maps/api/place/nearbysearch/json")), GooglePlaces),
            (G(r => r.PathIs("/maps/api/directions/json")), GoogleDirections),
            (G(r => r.PathStarts("/spot-main-web/consumer/rest-api/2.0/public/feed/")), Spot),
            (G(r => r.PathStarts("/feed/share/")), InReach),
            (G(r => r.PathIs("/receive.php")), TrackingGateway),
            (r => r.PathStarts("/tables/"), AzureTable),
            (r => r.PathIs("/REST/v1/Elevation/List"), BingElevation),
            (G(r => r.PathStarts("/REST/v1/Locations/")), BingLocations),
            (G(r => r.PathStarts("/REST/v1/Routes/")), BingRoutes),
            (G(r => r.PathIs("/ip")), IpInfo),
            (G(r => r.PathStarts("/json/") || r.PathIs("/json")), FreeGeoIp),
            (G(r => r.PathIs("/searchJSON") || r.PathIs("/findNearbyPlaceNameJSON") || r.PathIs("/timezoneJSON")), GeoNames),
            (G(r => r.PathIs("/wp-content/library/oam_maps_download_list.xml")), PackageList),
            (G(r => Packages.Any(p => r.PathIs((string)p["path"]))), PackageDownload),
            (G(r => r.PathIs("/api/1/route")), Graphhopper),
            (G(r => r.PathStarts("/route/v1/")), Osrm),
            (r => r.PathStarts("/2/files/"), Dropbox),
            (r => r.PathStarts("/v1.0/me/drive/") || r.PathStarts("/v1.0/drive/"), OneDrive),
            (G(r => r.Path.EndsWith(".png", StringComparison.OrdinalIgnoreCase)), Icon),
            (r => r.PathIs("/pdxml") || r.Method == "POST", Licence),
        };

        static Resp NotFound(Req r) => Resp.Text("services stand-in: no service answers " + r.Method + " " + r.Path, status: 404);

        /// <summary>Licence, activation and device registration requests (LicenseServerClient posts a form to the
        /// licence service; its URL is a hidden string, so every POST no other service claims lands here): always
        /// refused, in the form the client reads as a refusal (a body holding "&lt;response&gt;").</summary>
        Resp Licence(Req r) => Resp.Text("<response><error>refused</error><text>The licence service stand-in refuses every licence, activation and registration request (" +
            System.Security.SecurityElement.Escape(r.Q("query") ?? r.Path) + ").</text></response>", "text/xml; charset=utf-8");
    }
}
