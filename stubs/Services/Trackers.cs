// Services stand-in (stubs/Services): live trackers — Globalstar SPOT feeds, Garmin inReach MapShare KML and the
// tracking gateway's text feed — answered from data/trackers.json, each filtered by the request's time window.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace Services
{
    public partial class ServicesServer
    {
        DateTime When(JToken pos) => StartedUtc.AddMinutes(-(double)pos["ago"]);
        static long Unix(DateTime utc) => new DateTimeOffset(utc, TimeSpan.Zero).ToUnixTimeSeconds();

        /// <summary>GET /spot-main-web/consumer/rest-api/2.0/public/feed/&lt;GLID&gt;/latest.xml (newest message of each
        /// messenger) or /message.xml?startDate=yyyy-MM-ddTHH:mm:ss-0000&amp;endDate=.. (messages in the window, oldest first).</summary>
        Resp Spot(Req r)
        {
            var p = r.Path.Substring("/spot-main-web/consumer/rest-api/2.0/public/feed/".Length).Split('/');
            XElement Error(string code, string text, string desc) => new XElement("response", new XElement("errors", new XElement("error", new XElement("code", code), new XElement("text", text), new XElement("description", desc))));
            var feed = Trackers["spot"].FirstOrDefault(f => (string)f["glid"] == p[0]);
            if (feed == null || p.Length != 2) return Resp.Xml(Error("E-0160", "Feed Not Found", "Feed with Id: " + p[0] + " not found."));
            var msgs = feed["messages"].Select(m => (m, t: When(m))).ToList();
            if (p[1].Equals("latest.xml", StringComparison.OrdinalIgnoreCase))
                msgs = msgs.GroupBy(x => (string)x.m["messenger"]).Select(g => g.OrderBy(x => x.t).Last()).ToList();
            else if (p[1].Equals("message.xml", StringComparison.OrdinalIgnoreCase))
            {
                DateTime T(string s, DateTime dflt) => s == null ? dflt : DateTime.ParseExact(s.Replace("-0000", "").Replace("+0000", ""), "s", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal);
                DateTime from = T(r.Q("startDate"), DateTime.UtcNow.AddDays(-7)), to = T(r.Q("endDate"), DateTime.UtcNow);
                msgs = msgs.Where(x => x.t >= from && x.t <= to).ToList();
            }
            else return Resp.Xml(Error("E-0160", "Feed Not Found", "Unknown feed resource " + p[1] + "."));
            if (msgs.Count == 0) return Resp.Xml(Error("E-0195", "No Messages to display", "No displayable messages found for feed: " + p[0]));
            msgs = msgs.OrderBy(x => x.t).Take(50).ToList();
            return Resp.Xml(new XElement("response", new XElement("feedMessageResponse",
                new XElement("count", msgs.Count),
                new XElement("feed", new XElement("id", p[0]), new XElement("name", (string)feed["name"]), new XElement("description", (string)feed["description"]),
                    new XElement("status", "ACTIVE"), new XElement("usage", 0), new XElement("daysRange", 7), new XElement("detailedMessageShown", "true")),
                new XElement("totalCount", msgs.Count), new XElement("activityCount", 0),
                new XElement("messages", msgs.Select(x => new XElement("message", new XAttribute("clientUnixTime", "0"),
                    new XElement("id", (int)x.m["id"]), new XElement("messengerId", (string)x.m["messenger"]), new XElement("messengerName", (string)feed["messengers"][(string)x.m["messenger"]]),
                    new XElement("unixTime", Unix(x.t)), new XElement("messageType", (string)x.m["type"]), new XElement("latitude", F((double)x.m["lat"])), new XElement("longitude", F((double)x.m["lon"])),
                    new XElement("modelId", "SPOT3"), new XElement("showCustomMsg", "Y"), new XElement("dateTime", x.t.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture) + "+0000"),
                    new XElement("batteryState", (string)x.m["battery"]), new XElement("hidden", 0), new XElement("altitude", (int)x.m["alt"]),
                    x.m["content"] != null ? new XElement("messageContent", (string)x.m["content"]) : null))))));
        }

        /// <summary>GET /feed/share/&lt;MapShare id&gt;[?d1=yyyy-MM-ddTHH:mm:ssZ[&amp;d2=..]] with basic auth when the share has a
        /// password: KML with one placemark per position (the newest only when no d1 is given) and a track line.</summary>
        Resp InReach(Req r)
        {
            var id = r.Path.Substring("/feed/share/".Length).Trim('/');
            var share = Trackers["inreach"].FirstOrDefault(s => string.Equals((string)s["share"], id, StringComparison.OrdinalIgnoreCase));
            XNamespace k = "http://www.opengis.net/kml/2.2";
            if (share == null) return Resp.Xml(new XElement(k + "kml", new XElement(k + "Document", new XElement(k + "name", "KML Export " + DateTime.UtcNow.ToString("R")))));
            var pw = (string)share["password"];
            if (!string.IsNullOrEmpty(pw))
            {
                var auth = r.H("Authorization") ?? "";
                string given = null;
                try { if (auth.StartsWith("Basic ")) given = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':', 2).Last(); } catch (FormatException) { }
                if (given != pw) { var resp = Resp.Text("Unauthorized", status: 401); resp.Headers["WWW-Authenticate"] = "Basic realm=\"MapShare\""; return resp; }
            }
            DateTime? D1(string n) => r.Q(n) == null ? (DateTime?)null : DateTime.Parse(r.Q(n), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
            var pos = share["positions"].Select(x => (x, t: When(x))).OrderBy(x => x.t).ToList();
            if (D1("d1") is DateTime d1) pos = pos.Where(x => x.t >= d1 && (D1("d2") == null || x.t <= D1("d2"))).ToList();
            else pos = pos.Skip(Math.Max(0, pos.Count - 1)).ToList();
            string name = (string)share["name"];
            XElement Data(string n, object v) => new XElement(k + "Data", new XAttribute("name", n), new XElement(k + "value", v));
            var inv = CultureInfo.InvariantCulture;
            var marks = pos.Select((x, i) => new XElement(k + "Placemark", new XElement(k + "name", name), new XElement(k + "visibility", 1),
                new XElement(k + "TimeStamp", new XElement(k + "when", x.t.ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", inv))),
                new XElement(k + "ExtendedData", Data("Id", 100000 + i), Data("Time UTC", x.t.ToString("M/d/yyyy h:mm:ss tt", inv)), Data("Time", x.t.ToString("M/d/yyyy h:mm:ss tt", inv)),
                    Data("Name", name), Data("Map Display Name", (string)share["display"]), Data("Device Type", (string)share["device"]), Data("IMEI", (string)share["imei"]),
                    Data("Incident Id", ""), Data("Latitude", F((double)x.x["lat"], "0.000000")), Data("Longitude", F((double)x.x["lon"], "0.000000")),
                    Data("Elevation", F((double)x.x["alt"], "0.00") + " m from MSL"), Data("Velocity", F((double)x.x["speed"], "0.0") + " km/h"), Data("Course", F((double)x.x["course"], "0.00") + " ° True"),
                    Data("Valid GPS Fix", "True"), Data("In Emergency", (bool?)x.x["emergency"] == true ? "True" : "False"), Data("Text", (string)x.x["text"]), Data("Event", (string)x.x["event"])),
                new XElement(k + "Point", new XElement(k + "coordinates", F((double)x.x["lon"]) + "," + F((double)x.x["lat"]) + "," + F((double)x.x["alt"])))));
            var line = pos.Count > 0 ? new XElement(k + "Placemark", new XElement(k + "name", name),
                new XElement(k + "LineString", new XElement(k + "coordinates", string.Join(" ", pos.Select(x => F((double)x.x["lon"]) + "," + F((double)x.x["lat"]) + "," + F((double)x.x["alt"])))))) : null;
            return Resp.Xml(new XElement(k + "kml", new XElement(k + "Document", new XElement(k + "name", "KML Export " + DateTime.UtcNow.ToString("R")),
                new XElement(k + "Folder", new XElement(k + "name", name), marks, line))), 200);
        }

        /// <summary>GET /receive.php?username=..&amp;password=&lt;md5 of password, lower hex&gt;&amp;starttime=&lt;OLE date&gt;: one line per
        /// position since starttime, "n;OLE date;device;imei=..&amp;RMC=$GPRMC,..".</summary>
        Resp TrackingGateway(Req r)
        {
            var user = Trackers["gateway"].FirstOrDefault(u => (string)u["user"] == r.Q("username"));
            string md5 = user == null ? null : Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes((string)user["password"]))).ToLowerInvariant();
            if (user == null || !string.Equals(md5, r.Q("password"), StringComparison.OrdinalIgnoreCase)) return Resp.Text("ERROR;login failed\n", status: 403);
            if (!TryD(r.Q("starttime"), out var start)) return Resp.Text("ERROR;starttime missing\n", status: 400);
            var from = DateTime.FromOADate(start);
            var lines = new List<(DateTime t, string line)>();
            foreach (var dev in user["devices"])
                foreach (var p in dev["positions"])
                {
                    var t = When(p);
                    if (t < from) continue;
                    lines.Add((t, $"{F(t.ToOADate(), "0.00000000")};{(string)dev["name"]};imei={(string)dev["imei"]}&RMC={Rmc(t, (double)p["lat"], (double)p["lon"], (double)p["speed"], (double)p["course"])}"));
                }
            return Resp.Text(string.Join("\n", lines.OrderBy(x => x.t).Select((x, i) => (i + 1) + ";" + x.line)) + "\n");
        }

        // ---------------------------------------------------------------- Azure mobile table (live location share)
        readonly Dictionary<string, Dictionary<string, JObject>> _tables = new Dictionary<string, Dictionary<string, JObject>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The location share's table store (Azure Mobile Services REST form): POST /tables/&lt;t&gt; (insert),
        /// PATCH|GET|DELETE /tables/&lt;t&gt;/&lt;id&gt;, GET /tables/&lt;t&gt;[?$filter=(Id eq 'a') or (Id eq 'b')]. Records are kept in
        /// memory with their system times (__createdAt, __updatedAt, __version).</summary>
        Resp AzureTable(Req r)
        {
            var p = r.Path.Substring("/tables/".Length).Split('/', 2);
            var err = Resp.Json(new { error = "The item does not exist" }, 404);
            lock (_tables)
            {
                if (!_tables.TryGetValue(p[0], out var table)) _tables[p[0]] = table = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);
                string Key(JObject o) => (string)(o.Properties().FirstOrDefault(x => x.Name.Equals("id", StringComparison.OrdinalIgnoreCase))?.Value);
                void Stamp(JObject o, bool created)
                {
                    var now = DateTime.UtcNow;
                    if (created) o["__createdAt"] = now;
                    o["__updatedAt"] = now;
                    o["__version"] = Convert.ToBase64String(BitConverter.GetBytes(now.Ticks));
                }
                if (p.Length == 1 && r.Method == "POST")
                {
                    var o = JObject.Parse(r.Body);
                    var id = Key(o);
                    if (string.IsNullOrEmpty(id)) o["id"] = id = Guid.NewGuid().ToString();
                    if (table.ContainsKey(id)) return Resp.Json(new { error = "Could not insert the item because an item with that id already exists." }, 409);
                    Stamp(o, true); table[id] = o;
                    return Resp.Json(o, 201);
                }
                if (p.Length == 2)
                {
                    if (!table.TryGetValue(p[1], out var o)) return err;
                    if (r.Method == "GET") return Resp.Json(o);
                    if (r.Method == "DELETE") { table.Remove(p[1]); return Resp.Json(o); }
                    if (r.Method == "PATCH") { o.Merge(JObject.Parse(r.Body)); Stamp(o, false); return Resp.Json(o); }
                }
                if (p.Length == 1 && r.Method == "GET")
                {
                    // $filter: "eq" comparisons joined by "and", groups joined by "or"
                    var groups = (r.Q("$filter") ?? "").Split(" or ", StringSplitOptions.RemoveEmptyEntries).Select(g => g.Split(" and ").Select(c =>
                    {
                        var m = System.Text.RegularExpressions.Regex.Match(c.Trim().Trim('(', ')'), @"^(\w+)\s+eq\s+'(.*)'$");
                        return m.Success ? (f: m.Groups[1].Value, v: m.Groups[2].Value) : (f: null, v: null);
                    }).ToList()).ToList();
                    if (groups.Any(g => g.Any(c => c.f == null))) return Resp.Json(new { error = "The stand-in's $filter knows only \"field eq 'value'\" joined by and/or." }, 400);
                    var hits = table.Values.Where(o => groups.Count == 0 || groups.Any(g => g.All(c => string.Equals((string)o.Properties().FirstOrDefault(x => x.Name.Equals(c.f, StringComparison.OrdinalIgnoreCase))?.Value, c.v))));
                    return Resp.Json(new JArray(hits));
                }
            }
            return Resp.Json(new { error = "Method not allowed" }, 405);
        }

        /// <summary>An NMEA $GPRMC sentence with checksum (speed in km/h turned into knots).</summary>
        static string Rmc(DateTime t, double lat, double lon, double kmh, double course)
        {
            string Dm(double v, int degDigits) { v = Math.Abs(v); int d = (int)v; return d.ToString(new string('0', degDigits)) + ((v - d) * 60).ToString("00.0000", CultureInfo.InvariantCulture); }
            var body = $"GPRMC,{t:HHmmss}.00,A,{Dm(lat, 2)},{(lat < 0 ? "S" : "N")},{Dm(lon, 3)},{(lon < 0 ? "W" : "E")},{F(kmh / 1.852, "0.0")},{F(course, "0.0")},{t:ddMMyy},,,A";
            return "$" + body + "*" + body.Aggregate(0, (a, c) => a ^ c).ToString("X2");
        }
    }
}
