// Services stand-in (stubs/Services): the Tourenfahrer tour database (easyROUTES tours with their GPX download,
// articles, POI groups, tours), the Tourenfahrer partner hotels and the OpenAndroMaps map package list with its
// downloads — answered from data/tourenfahrer.json and data/packages.json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace Services
{
    public partial class ServicesServer
    {
        const string TfApi = "https://www.tourenfahrer.de/motorrad-reisen/tour-datenbank/api/";


        /// <summary>GET /motorrad-reisen/tour-datenbank/api/?key=..&amp;action=header&amp;bbox=W,S,E,N&amp;limit=..[&amp;searchText=..]
        /// [&amp;mytours=true|&amp;cat=..][&amp;username=..&amp;password=..] (easyROUTES XML), action=articles|pois|json&amp;bbox=W,N,E,S
        /// (JSON), action=download&amp;id=..[&amp;token=..] (GPX with route and track).</summary>
        Resp Tourenfahrer(Req r)
        {
            if (string.IsNullOrEmpty(r.Q("key"))) return Resp.Text("missing api key", status: 403);
            string user = r.Q("username"), pw = r.Q("password");
            bool login = user != null && Tours["users"].Any(u => (string)u["username"] == user && (string)u["password"] == pw);
            if (user != null && !login) return Resp.Text("login failed", status: 401);
            string action = r.Q("action");
            if (action == "download") return TfDownload(r);
            var b = (r.Q("bbox") ?? "").Split(',');
            if (b.Length != 4 || !b.All(x => TryD(x, out _))) return Resp.Text("bbox missing", status: 400);
            double west = D(b[0]), east = D(b[2]);
            // easyROUTES sends W,S,E,N; the database actions send W,N,E,S
            double south = action == "header" ? D(b[1]) : D(b[3]), north = action == "header" ? D(b[3]) : D(b[1]);
            bool In(JToken lat, JToken lon) => InBox(TryD((string)lat, out var la) ? la : 0, TryD((string)lon, out var lo) ? lo : 0, south, west, north, east);
            switch (action)
            {
                case "header":
                    var words = Tokens(r.Q("searchText") ?? "");
                    var tracks = Tours["easyroutes"].Where(t => t["points"].Any(p => In(p[0], p[1]))
                        && words.All(w => Norm((string)t["title"] + " " + (string)t["description"]).Contains(w))
                        && (r.Q("mytours") == "true" ? login && (string)t["owner"] == user : r.Q("cat") == null || (string)t["cat"] == r.Q("cat")))
                        .Take(int.TryParse(r.Q("limit"), out var lim) ? lim : 50);
                    return Resp.Text(new XElement("easyroutes", new XElement("tracks", tracks.Select(t =>
                    {
                        int id = (int)t["id"];
                        string status = (string)t["status"], fileId = "https://www.tourenfahrer.de/touren/" + id;
                        string link = status == "package" ? "https://www.tourenfahrer.de/touren-pakete/" + id
                            : status == "free" ? TfApi + "?key=" + r.Q("key") + "&action=download&id=" + id
                            : fileId;   // premium tours are paid content: the stand-in never unlocks them
                        var pts = t["points"];
                        // empty fields are left out (the client turns "&gt;&lt;/" into "&gt;0&lt;/")
                        return new XElement("track", new object[] { new XElement("title", (string)t["title"]), new XElement("approxLength", (string)t["approxLength"]),
                            new XElement("tourMessage", (string)t["tourMessage"]), new XElement("description", (string)t["description"]),
                            new XElement("altitudeDifferenceM", (int)t["altitudeMaxHeightM"] - (int)t["altitudeMinHeightM"]), new XElement("altitudeMinHeightM", (int)t["altitudeMinHeightM"]),
                            new XElement("altitudeMaxHeightM", (int)t["altitudeMaxHeightM"]), new XElement("duration", (string)t["duration"]), new XElement("fileId", fileId),
                            new XElement("tourStatus", status), new XElement("downloadLink", link), new XElement("image", (string)t["image"]),
                            new XElement("startPointLat", F((double)pts[0][0])), new XElement("startPointLon", F((double)pts[0][1])) }.Cast<XElement>().Where(x => x.Value != ""));
                    }))).ToString().Replace("&amp;lt;", "&lt;").Replace("&amp;gt;", "&gt;"), "text/xml; charset=utf-8");
                case "articles":
                    return Resp.Text(new JArray(Tours["articles"].Where(a => In(a["CenterLat"], a["CenterLon"]))).ToString(), "application/json");
                case "pois":
                    return Resp.Text(new JArray(Tours["poigroups"].Select(g => { var c = (JObject)g.DeepClone(); c["pois"] = new JArray(g["pois"].Where(p => In(p["Lat"] ?? p["lat"], p["Lon"] ?? p["lng"]))); return c; })).ToString(), "application/json");
                case "json":
                    return Resp.Text(new JArray(Tours["tours"].Where(t => In(t["center_lat"], t["center_lon"]))).ToString(), "application/json");
            }
            return Resp.Text("unknown action " + action, status: 400);
        }

        /// <summary>A tour as GPX: the route through its points and a track along them every ~500 m with heights.</summary>
        Resp TfDownload(Req r)
        {
            var t = Tours["easyroutes"].FirstOrDefault(x => (string)x["id"] == r.Q("id"));
            if (t == null) return Resp.Text("tour not found", status: 404);
            string status = (string)t["status"];
            if (status == "package") return Resp.Text("tour is part of a package", status: 403);
            if (status == "premium") return Resp.Text("premium tour: not paid", status: 403);
            XNamespace g = "http://www.topografix.com/GPX/1/1";
            var pts = t["points"].Select(p => ((double)p[0], (double)p[1])).ToList();
            var trk = new List<(double lat, double lon)>();
            for (int i = 0; i + 1 < pts.Count; i++)
            {
                int n = Math.Max(1, (int)(Dist(pts[i].Item1, pts[i].Item2, pts[i + 1].Item1, pts[i + 1].Item2) / 500));
                for (int j = 0; j < n; j++) trk.Add((pts[i].Item1 + (pts[i + 1].Item1 - pts[i].Item1) * j / n, pts[i].Item2 + (pts[i + 1].Item2 - pts[i].Item2) * j / n));
            }
            trk.Add(pts.Last());
            var gpx = new XElement(g + "gpx", new XAttribute("version", "1.1"), new XAttribute("creator", "services stand-in"),
                new XElement(g + "rte", new XElement(g + "name", (string)t["title"]),
                    pts.Select((p, i) => new XElement(g + "rtept", new XAttribute("lat", F(p.Item1)), new XAttribute("lon", F(p.Item2)), new XElement(g + "name", i == 0 ? "Start" : i == pts.Count - 1 ? "Ziel" : "WP" + i)))),
                new XElement(g + "trk", new XElement(g + "name", (string)t["title"]), new XElement(g + "trkseg",
                    trk.Select(p => new XElement(g + "trkpt", new XAttribute("lat", F(p.lat)), new XAttribute("lon", F(p.lon)), new XElement(g + "ele", F(Elevation(p.lat, p.lon), "0.0")))))));
            return Resp.Text("<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + gpx, "application/gpx+xml");
        }

        /// <summary>GET /searchjson/?searchFormat=json&amp;bboxLeft=W&amp;bboxRight=E&amp;bboxTop=N&amp;bboxBottom=S — hotels in the box.</summary>
        Resp TourenfahrerHotels(Req r)
        {
            var t0 = DateTime.UtcNow;
            if (!TryD(r.Q("bboxLeft"), out var w) || !TryD(r.Q("bboxRight"), out var e) || !TryD(r.Q("bboxTop"), out var n) || !TryD(r.Q("bboxBottom"), out var s))
                return Resp.Json(new { status = "error", message = "bbox missing" });
            var hits = Tours["hotels"].Where(h => InBox(D((string)h["lat"]), D((string)h["lng"]), s, w, n, e)).ToList();
            return Resp.Json(new { status = "success", time = (DateTime.UtcNow - t0).TotalSeconds, addresses = hits });
        }

        /// <summary>The zip of a package, built from its "files".</summary>
        static byte[] PackageZip(JToken p)
        {
            // The archive holds only the text entries listed under the package's "files", written
            // as UTF-8, not real map data; the SizeMB that PackageList reports is computed from
            // this zip, so it is usually 1.
            var ms = new MemoryStream();
            using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                foreach (JProperty f in p["files"])
                    using (var w = new StreamWriter(zip.CreateEntry(f.Name).Open())) w.Write((string)f.Value);
            return ms.ToArray();
        }

        /// <summary>GET /wp-content/library/oam_maps_download_list.xml — the catalogue of the packages.</summary>
        Resp PackageList(Req r) => Resp.Xml(new XElement("FileList", new XElement("Name", (string)PackageInfo["Name"]), new XElement("Info", (string)PackageInfo["Info"]),
            new XElement("downloads", Packages.Where(p => (bool?)p["hidden"] != true).Select(p => new XElement("download",
                new XElement("MapName", (string)p["MapName"]), new XElement("MapMainCat", (string)p["MapMainCat"]), new XElement("MapSubCat", (string)p["MapSubCat"]),
                new XElement("MapDate", (string)p["MapDate"] + "T00:00:00"), new XElement("SizeMB", (int)Math.Ceiling(PackageZip(p).Length / 1048576.0)),
                new XElement("coverage", (string)p["coverage"]), new XElement("MapLink", "https://download.openandromaps.org" + (string)p["path"]),
                new XElement("NotesCoverage", (string)p["NotesCoverage"]), new XElement("NotesMiscV4", (string)p["NotesMiscV4"]))))));

        /// <summary>GET a package's path (e.g. /maps/world/germany/Bayern.zip, /wp-content/users/maintainer/Elevate2.zip).</summary>
        Resp PackageDownload(Req r) => new Resp { ContentType = "application/zip", Body = PackageZip(Packages.First(p => r.PathIs((string)p["path"]))) };
    }
}
