// Services stand-in (stubs/Services): the data files (data/*.json, osm.xml, elevation.asc) and the shared geo and text
// helpers the service handlers compute their answers with.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace Services
{
    public partial class ServicesServer
    {
        public class Place
        {
            public long id, osm_id, population;
            public string osm_type, @class, type, kind, name, house_number, road, suburb, city, county, state, postcode, country, country_code, wikidata, description, tz;
            public double lat, lon, importance, rank;
            public bool feature;
            public string CityKind => kind == "town" || kind == "village" ? kind : "city";
            public string DisplayName => string.Join(", ", new[] { name == city ? null : name, Join(" ", road, house_number), suburb, city, county, state, postcode, country }.Where(s => !string.IsNullOrEmpty(s)));
            public string Text => Norm(string.Join(" ", name, road, house_number, suburb, city, county, state, postcode, country, type, @class));
        }

        public class OsmElement
        {
            public string Type; public long Id; public double Lat, Lon;
            public Dictionary<string, string> Tags = new Dictionary<string, string>();
            public List<OsmElement> Nodes = new List<OsmElement>();
            public string Tag(string k) => Tags.TryGetValue(k, out var v) ? v : null;
            public (double lat, double lon) Center => Type == "node" ? (Lat, Lon) :
                ((Nodes.Min(n => n.Lat) + Nodes.Max(n => n.Lat)) / 2, (Nodes.Min(n => n.Lon) + Nodes.Max(n => n.Lon)) / 2);
            public double DistanceTo(double lat, double lon) => Type == "node" ? Dist(lat, lon, Lat, Lon) :
                Enumerable.Range(0, Math.Max(1, Nodes.Count - 1)).Min(i => SegDist(lat, lon, Nodes[i], Nodes[Math.Min(i + 1, Nodes.Count - 1)]));
            public bool InBox(double s, double w, double n, double e) => (Type == "node" ? new[] { this } : Nodes.AsEnumerable()).Any(p => p.Lat >= s && p.Lat <= n && p.Lon >= w && p.Lon <= e);
        }

        public List<Place> Places;
        public JArray IpRanges, Stations, Packages;
        public JObject Trackers, Tours, W3w, PackageInfo, TimeZones;
        public List<OsmElement> Osm;
        double[,] _elev; double _elevX, _elevY, _elevCell;

        void LoadData()
        {
            JObject J(string f) => JObject.Parse(File.ReadAllText(Path.Combine(DataDir, f)));
            var places = J("places.json");
            Places = places["places"].ToObject<List<Place>>();
            IpRanges = (JArray)places["ipranges"];
            TimeZones = (JObject)places["timezones"];
            Stations = (JArray)J("weather.json")["stations"];
            Trackers = J("trackers.json");
            Tours = J("tourenfahrer.json");
            W3w = J("what3words.json");
            PackageInfo = J("packages.json");
            Packages = (JArray)PackageInfo["downloads"];

            var osm = XElement.Load(Path.Combine(DataDir, "osm.xml"));
            var byId = new Dictionary<long, OsmElement>();
            Osm = new List<OsmElement>();
            foreach (var x in osm.Elements())
            {
                var el = new OsmElement { Type = x.Name.LocalName, Id = (long)x.Attribute("id") };
                if (el.Type == "node") { el.Lat = (double)x.Attribute("lat"); el.Lon = (double)x.Attribute("lon"); byId[el.Id] = el; }
                foreach (var nd in x.Elements("nd")) el.Nodes.Add(byId[(long)nd.Attribute("ref")]);
                foreach (var t in x.Elements("tag")) el.Tags[(string)t.Attribute("k")] = (string)t.Attribute("v");
                Osm.Add(el);
            }

            var lines = File.ReadAllLines(Path.Combine(DataDir, "elevation.asc")).Where(l => !l.StartsWith("#")).ToList();
            var hdr = lines.Take(6).ToDictionary(l => l.Split(' ')[0].ToLowerInvariant(), l => D(l.Split(' ', StringSplitOptions.RemoveEmptyEntries)[1]));
            int nc = (int)hdr["ncols"], nr = (int)hdr["nrows"];
            _elev = new double[nr, nc];
            for (int r = 0; r < nr; r++)
            {
                var v = lines[6 + r].Split(' ', StringSplitOptions.RemoveEmptyEntries);
                for (int c = 0; c < nc; c++) _elev[nr - 1 - r, c] = D(v[c]); // row 0 = south
            }
            _elevX = hdr["xllcorner"]; _elevY = hdr["yllcorner"]; _elevCell = hdr["cellsize"];
        }

        /// <summary>Height in metres at a point, bilinear between the grid nodes; 0 outside the grid.</summary>
        public double Elevation(double lat, double lon)
        {
            double fy = (lat - _elevY) / _elevCell, fx = (lon - _elevX) / _elevCell;
            int nr = _elev.GetLength(0), nc = _elev.GetLength(1);
            if (fy < 0 || fx < 0 || fy > nr - 1 || fx > nc - 1) return 0;
            int y0 = Math.Min((int)fy, nr - 2), x0 = Math.Min((int)fx, nc - 2);
            double ty = fy - y0, tx = fx - x0;
            return (_elev[y0, x0] * (1 - tx) + _elev[y0, x0 + 1] * tx) * (1 - ty) + (_elev[y0 + 1, x0] * (1 - tx) + _elev[y0 + 1, x0 + 1] * tx) * ty;
        }

        // ---------------------------------------------------------------- geo
        public static double Dist(double lat1, double lon1, double lat2, double lon2)
        {
            double r = Math.PI / 180, dlat = (lat2 - lat1) * r, dlon = (lon2 - lon1) * r;
            double a = Math.Sin(dlat / 2) * Math.Sin(dlat / 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Sin(dlon / 2) * Math.Sin(dlon / 2);
            return 6371000 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        public static double Bearing(double lat1, double lon1, double lat2, double lon2)
        {
            double r = Math.PI / 180, y = Math.Sin((lon2 - lon1) * r) * Math.Cos(lat2 * r);
            double x = Math.Cos(lat1 * r) * Math.Sin(lat2 * r) - Math.Sin(lat1 * r) * Math.Cos(lat2 * r) * Math.Cos((lon2 - lon1) * r);
            return (Math.Atan2(y, x) / r + 360) % 360;
        }

        /// <summary>Distance from a point to the segment a-b (local flat projection, good for short segments).</summary>
        public static double SegDist(double lat, double lon, OsmElement a, OsmElement b)
        {
            double k = Math.Cos(lat * Math.PI / 180);
            double ax = (a.Lon - lon) * k, ay = a.Lat - lat, bx = (b.Lon - lon) * k, by = b.Lat - lat;
            double dx = bx - ax, dy = by - ay, l2 = dx * dx + dy * dy;
            double t = l2 == 0 ? 0 : Math.Clamp(-(ax * dx + ay * dy) / l2, 0, 1);
            double px = ax + t * dx, py = ay + t * dy;
            return Math.Sqrt(px * px + py * py) * 111195;
        }

        /// <summary>Box around a circle: south, west, north, east.</summary>
        public static (double s, double w, double n, double e) Box(double lat, double lon, double radius)
        {
            double dlat = radius / 111195, dlon = radius / (111195 * Math.Cos(lat * Math.PI / 180));
            return (lat - dlat, lon - dlon, lat + dlat, lon + dlon);
        }

        public static bool InBox(double lat, double lon, double s, double w, double n, double e) => lat >= Math.Min(s, n) && lat <= Math.Max(s, n) && lon >= Math.Min(w, e) && lon <= Math.Max(w, e);

        public Place NearestPlace(double lat, double lon, double maxMeter, Func<Place, bool> filter = null) =>
            Places.Where(p => filter == null || filter(p)).Select(p => (p, d: Dist(lat, lon, p.lat, p.lon))).Where(x => x.d <= maxMeter).OrderBy(x => x.d).Select(x => x.p).FirstOrDefault();

        /// <summary>The settlement (city/town) a point belongs to: the nearest one.</summary>
        public Place Settlement(double lat, double lon, double maxMeter = 60000) => NearestPlace(lat, lon, maxMeter, p => p.kind == "city" || p.kind == "town" || p.kind == "village");

        public IEnumerable<OsmElement> Roads => Osm.Where(e => e.Type == "way" && e.Tag("highway") != null);

        // ---------------------------------------------------------------- text and numbers
        public static string Norm(string s)
        {
            if (s == null) return "";
            var d = s.ToLowerInvariant().Replace("ß", "ss").Normalize(NormalizationForm.FormD);
            return new string(d.Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray());
        }

        public static string[] Tokens(string q) => Norm(q).Split(new[] { ' ', ',', '+', ';' }, StringSplitOptions.RemoveEmptyEntries);

        /// <summary>Places whose name or address hold every word of the query, most important first.</summary>
        public IEnumerable<Place> FindPlaces(string q)
        {
            var t = Tokens(q ?? "");
            if (t.Length == 0) return Enumerable.Empty<Place>();
            return Places.Where(p => t.All(w => p.Text.Contains(w))).OrderByDescending(p => t.All(w => Norm(p.name).Contains(w))).ThenByDescending(p => p.importance);
        }

        public static string Join(string sep, params string[] parts) => string.Join(sep, parts.Where(p => !string.IsNullOrEmpty(p)));
        public static double D(string s) => double.Parse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
        public static bool TryD(string s, out double d) => double.TryParse(s?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        public static string F(double d, string fmt = "0.#######") => d.ToString(fmt, CultureInfo.InvariantCulture);

        /// <summary>"lat,lon" (or "lon,lat" when lonFirst) to a pair, null if it does not parse.</summary>
        public static (double lat, double lon)? LatLon(string s, bool lonFirst = false)
        {
            var p = (s ?? "").Split(',');
            if (p.Length != 2 || !TryD(p[0], out var a) || !TryD(p[1], out var b)) return null;
            return lonFirst ? (b, a) : (a, b);
        }

        public static string CountryEn(string code) => code == "de" ? "Germany" : code == "at" ? "Austria" : code == "ch" ? "Switzerland" : code?.ToUpperInvariant();

        /// <summary>Offset of a time zone from UTC at a moment, in hours (data file's standard offset if the system
        /// has no zone data).</summary>
        public double TzOffset(string tz, DateTime utc, out double raw)
        {
            raw = TimeZones[tz] is JToken t ? (double)t : 0;
            try { var z = TimeZoneInfo.FindSystemTimeZoneById(tz); raw = z.BaseUtcOffset.TotalHours; return z.GetUtcOffset(utc).TotalHours; }
            catch (Exception) { return raw; }
        }

        /// <summary>Google's encoded polyline (also used by OSRM and GraphHopper), precision 1e5 or 1e6.</summary>
        public static string EncodePolyline(IEnumerable<(double lat, double lon)> pts, double factor = 1e5)
        {
            var sb = new StringBuilder();
            long plat = 0, plon = 0;
            void Enc(long v) { v = v < 0 ? ~(v << 1) : v << 1; while (v >= 0x20) { sb.Append((char)((0x20 | (v & 0x1f)) + 63)); v >>= 5; } sb.Append((char)(v + 63)); }
            foreach (var p in pts)
            {
                long la = (long)Math.Round(p.lat * factor), lo = (long)Math.Round(p.lon * factor);
                Enc(la - plat); Enc(lo - plon); plat = la; plon = lo;
            }
            return sb.ToString();
        }
    }
}
