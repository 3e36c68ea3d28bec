// Services stand-in (stubs/Services): geocoding, POI, weather, elevation and IP services — Nominatim, Overpass,
// what3words, OpenWeatherMap, Wikidata SPARQL, Google geocoding/places, GeoNames, Bing elevation/locations, ipinfo,
// freegeoip and the icons they link to. Each answer is computed from the request over the data files.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace Services
{
    public partial class ServicesServer
    {
        static string Ts => DateTime.UtcNow.ToString("ddd, dd MMM yy HH:mm:ss +0000", CultureInfo.InvariantCulture);

        // ---------------------------------------------------------------- Nominatim
        /// <summary>GET /search?q=..&amp;format=xml&amp;limit=..[&amp;viewbox=W,N,E,S&amp;bounded=1][&amp;exclude_place_ids=..]</summary>
        Resp NominatimSearch(Req r)
        {
            var q = r.Q("q");
            if (string.IsNullOrWhiteSpace(q)) return Resp.Xml(new XElement("error", new XElement("code", 400), new XElement("message", "Nothing to search for.")), 400);
            int limit = Math.Clamp(int.TryParse(r.Q("limit"), out var l) ? l : 10, 1, 50);
            var exclude = (r.Q("exclude_place_ids") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries).ToHashSet();
            var hits = FindPlaces(q).Where(p => !exclude.Contains(p.id.ToString()));
            var vb = (r.Q("viewbox") ?? "").Split(',');
            bool bounded = r.Q("bounded") == "1" && vb.Length == 4;
            if (bounded) hits = hits.Where(p => InBox(p.lat, p.lon, D(vb[1]), D(vb[0]), D(vb[3]), D(vb[2])));
            var list = hits.Take(limit).ToList();
            var ids = string.Join(",", exclude.Concat(list.Select(p => p.id.ToString())));
            var more = "https://nominatim.openstreetmap.org/search?q=" + Uri.EscapeDataString(q) + "&format=xml&limit=" + limit +
                (r.Q("viewbox") != null ? "&viewbox=" + r.Q("viewbox") : "") + (r.Q("bounded") != null ? "&bounded=" + r.Q("bounded") : "") + "&exclude_place_ids=" + ids;
            return Resp.Xml(new XElement("searchresults", new XAttribute("timestamp", Ts), new XAttribute("querystring", q),
                new XAttribute("exclude_place_ids", ids), new XAttribute("more_url", more),
                list.Select(p => new XElement("place", new XAttribute("place_id", p.id), new XAttribute("osm_type", p.osm_type), new XAttribute("osm_id", p.osm_id),
                    new XAttribute("place_rank", p.rank), new XAttribute("lat", F(p.lat)), new XAttribute("lon", F(p.lon)),
                    new XAttribute("display_name", p.DisplayName), new XAttribute("class", p.@class), new XAttribute("type", p.type),
                    new XAttribute("importance", F(p.importance)), NominatimIcon(p)))));
        }

        static XAttribute NominatimIcon(Place p) => p.@class == "boundary" ? null :
            new XAttribute("icon", "https://nominatim.openstreetmap.org/ui/mapicons/" + p.@class + "_" + p.type + ".p.20.png");

        /// <summary>GET /reverse?format=xml&amp;lat=..&amp;lon=..&amp;zoom=..&amp;addressdetails=1&amp;extratags=1 — the
        /// object at the zoom's detail (18 building, 16 road, 10 city, 8 county, 5 state, 3 country; default 18).</summary>
        Resp NominatimReverse(Req r)
        {
            if (!TryD(r.Q("lat"), out var lat) || !TryD(r.Q("lon"), out var lon))
                return Resp.Xml(new XElement("reversegeocode", new XElement("error", "Parameter 'lat' or 'lon' missing or invalid.")), 400);
            int zoom = int.TryParse(r.Q("zoom"), out var z) ? z : 18;
            var town = Settlement(lat, lon);
            if (town == null) return Resp.Xml(new XElement("reversegeocode", new XAttribute("timestamp", Ts), new XElement("error", "Unable to geocode")));
            var road = zoom >= 16 ? Roads.Select(w => (w, d: w.DistanceTo(lat, lon))).Where(x => x.d < 300).OrderBy(x => x.d).Select(x => x.w).FirstOrDefault() : null;
            var building = zoom >= 18 ? NearestPlace(lat, lon, 60, p => p.kind == "building") : null;
            var parts = new List<XElement>();
            void Add(string n, string v) { if (!string.IsNullOrEmpty(v)) parts.Add(new XElement(n, v)); }
            if (building != null) { Add(building.@class, building.name); Add("house_number", building.house_number); Add("road", building.road); Add("suburb", building.suburb); }
            else if (road != null) Add("road", road.Tag("name") ?? road.Tag("ref"));
            if (zoom >= 10) Add(town.CityKind, town.city);
            if (zoom >= 8) Add("county", town.county);
            if (zoom >= 5) Add("state", town.state);
            if (zoom >= 10) Add("postcode", (building ?? town).postcode);
            Add("country", town.country); Add("country_code", town.country_code);
            var display = string.Join(", ", parts.Where(p => p.Name != "country_code").Select(p => p.Value));
            string otype = building?.osm_type ?? (road != null ? "way" : town.osm_type);
            long oid = building?.osm_id ?? road?.Id ?? town.osm_id;
            double rlat = building?.lat ?? road?.Center.lat ?? town.lat, rlon = building?.lon ?? road?.Center.lon ?? town.lon;
            var extra = road != null && building == null ? road.Tags.Where(t => t.Key != "name" && t.Key != "highway").Select(t => new XElement("tag", new XAttribute("key", t.Key), new XAttribute("value", t.Value))) : null;
            return Resp.Xml(new XElement("reversegeocode", new XAttribute("timestamp", Ts), new XAttribute("querystring", r.RawQuery),
                new XElement("result", new XAttribute("place_id", building?.id ?? town.id), new XAttribute("osm_type", otype), new XAttribute("osm_id", oid),
                    new XAttribute("ref", building?.name ?? road?.Tag("name") ?? road?.Tag("ref") ?? town.name), new XAttribute("lat", F(rlat)), new XAttribute("lon", F(rlon)), display),
                r.Q("addressdetails") == "0" ? null : new XElement("addressparts", parts),
                r.Q("extratags") == "1" ? new XElement("extratags", extra) : null));
        }

        // ---------------------------------------------------------------- Overpass
        /// <summary>GET /api/interpreter?data=(way[k=v](around:r,lat,lon);node..;relation..;);out center[ tags][ N];
        /// — a small Overpass QL reader: union of statements with tag filters ([k], [k=v], [k~'re',i], [~'kre'~'vre'])
        /// and an around or (S,W,N,E) area, output nodes then ways with their centre.</summary>
        Resp Overpass(Req r)
        {
            var data = (r.Q("data") ?? "").Trim();
            var m = Regex.Match(data, @"^\((.*)\)\s*;\s*out\s*([^;]*);?\s*$", RegexOptions.Singleline);
            if (!m.Success) return Resp.Text("Error: line 1: parse error: expected '(' ... ');out ...;' in: " + data, status: 400);
            var outp = m.Groups[2].Value.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int limit = outp.Select(t => int.TryParse(t, out var n) ? n : 0).FirstOrDefault(n => n > 0);
            bool tagsOnly = outp.Contains("tags");
            var found = new List<OsmElement>();
            foreach (var stmt in SplitTop(m.Groups[1].Value, ';').Where(s => s.Trim().Length > 0))
            {
                var sm = Regex.Match(stmt.Trim(), @"^(node|way|relation|nwr)((?:\[[^\]]*\])*)\(([^)]*)\)$");
                if (!sm.Success) return Resp.Text("Error: line 1: parse error: unknown statement: " + stmt, status: 400);
                var filters = Regex.Matches(sm.Groups[2].Value, @"\[([^\]]*)\]").Select(x => OverpassFilter(x.Groups[1].Value)).ToList();
                if (filters.Any(f => f == null)) return Resp.Text("Error: line 1: parse error: bad filter in: " + stmt, status: 400);
                var area = sm.Groups[3].Value;
                Func<OsmElement, bool> where;
                if (area.StartsWith("around:"))
                {
                    var a = area.Substring(7).Split(',').Select(D).ToArray();
                    where = e => e.DistanceTo(a[1], a[2]) <= a[0];
                }
                else
                {
                    var b = area.Split(',').Select(D).ToArray();
                    if (b.Length != 4) return Resp.Text("Error: line 1: parse error: bad area: " + area, status: 400);
                    where = e => e.InBox(b[0], b[1], b[2], b[3]);
                }
                string t = sm.Groups[1].Value;
                // Elements without tags are left out even for a statement with no filters, whereas
                // Overpass also returns untagged nodes, such as the vertices of ways, for a bare
                // node(around:...) query.
                found.AddRange(Osm.Where(e => (t == "nwr" || e.Type == t) && e.Tags.Count > 0 && filters.All(f => f(e)) && where(e)));
            }
            var order = new[] { "node", "way", "relation" };
            var res = found.Distinct().OrderBy(e => Array.IndexOf(order, e.Type)).ThenBy(e => e.Id).ToList();
            if (limit > 0) res = res.Take(limit).ToList();
            return Resp.Xml(new XElement("osm", new XAttribute("version", "0.6"), new XAttribute("generator", "Overpass API (services stand-in)"),
                new XElement("note", "The data included in this document is from the services stand-in's small OSM extract."),
                res.Select(e => new XElement(e.Type, new XAttribute("id", e.Id),
                    e.Type == "node" && !tagsOnly ? new object[] { new XAttribute("lat", F(e.Lat)), new XAttribute("lon", F(e.Lon)) } : null,
                    e.Type != "node" && outp.Contains("center") ? new XElement("center", new XAttribute("lat", F(e.Center.lat)), new XAttribute("lon", F(e.Center.lon))) : null,
                    e.Tags.Select(kv => new XElement("tag", new XAttribute("k", kv.Key), new XAttribute("v", kv.Value)))))));
        }

        static IEnumerable<string> SplitTop(string s, char sep)
        {
            int depth = 0; char quote = '\0'; var cur = new StringBuilder();
            foreach (var c in s)
            {
                if (quote != '\0') { if (c == quote) quote = '\0'; }
                else if (c == '\'' || c == '"') quote = c;
                else if (c == '[' || c == '(') depth++;
                else if (c == ']' || c == ')') depth--;
                else if (c == sep && depth == 0) { yield return cur.ToString(); cur.Clear(); continue; }
                cur.Append(c);
            }
            yield return cur.ToString();
        }

        static Func<OsmElement, bool> OverpassFilter(string f)
        {
            string U(string v) => v.Length >= 2 && (v[0] == '\'' || v[0] == '"') && v[^1] == v[0] ? v.Substring(1, v.Length - 2) : v;
            var m = Regex.Match(f, @"^~\s*('[^']*'|""[^""]*"")\s*~\s*('[^']*'|""[^""]*"")\s*(,\s*i)?$");
            if (m.Success)
            {
                var o = m.Groups[3].Success ? RegexOptions.IgnoreCase : RegexOptions.None;
                var kr = new Regex(U(m.Groups[1].Value), o); var vr = new Regex(U(m.Groups[2].Value), o);
                return e => e.Tags.Any(t => kr.IsMatch(t.Key) && vr.IsMatch(t.Value));
            }
            m = Regex.Match(f, @"^\s*('[^']*'|""[^""]*""|[\w:]+)\s*(?:(!=|=|!~|~)\s*('[^']*'|""[^""]*""|[^,\]]*))?\s*(,\s*i)?\s*$");
            if (!m.Success) return null;
            string k = U(m.Groups[1].Value), op = m.Groups[2].Value, v = U(m.Groups[3].Value);
            var re = op.EndsWith("~") ? new Regex(v, m.Groups[4].Success ? RegexOptions.IgnoreCase : RegexOptions.None) : null;
            return op switch
            {
                "" => e => e.Tags.ContainsKey(k),
                "=" => e => e.Tag(k) == v,
                "!=" => e => e.Tag(k) != v,
                "~" => e => e.Tag(k) is string x && re.IsMatch(x),
                _ => e => !(e.Tag(k) is string x && re.IsMatch(x)),
            };
        }

        // ---------------------------------------------------------------- what3words (v2)
        string[] _w3wWords;
        /// <summary>
        /// Unlike what3words, whose squares are 3 m wide, the grid here has 2^18 rows over 180
        /// degrees of latitude and 2^19 columns over 360 degrees of longitude, so each cell is
        /// about 0.00069 degrees on a side, roughly 76 m from north to south.
        /// </summary>
        const long W3wRows = 1L << 18, W3wCols = 1L << 19;

        /// <summary>
        /// Unlike the dictionary words of what3words, each word here is a consonant, vowel,
        /// consonant, vowel string made from the letter lists in W3w, so c consonants and v vowels
        /// give c·v·c·v words, and a cell index is written as three digits in that base.
        /// </summary>
        string[] W3wWords => _w3wWords ??= (from c1 in (string)W3w["consonants"] from v1 in (string)W3w["vowels"] from c2 in (string)W3w["consonants"] from v2 in (string)W3w["vowels"] select $"{c1}{v1}{c2}{v2}").ToArray();

        string W3wEncode(double lat, double lon)
        {
            long row = Math.Min(W3wRows - 1, (long)((lat + 90) / 180 * W3wRows)), col = Math.Min(W3wCols - 1, (long)((lon + 180) / 360 * W3wCols));
            long i = row * W3wCols + col, n = W3wWords.Length;
            return W3wWords[i / n / n] + "." + W3wWords[i / n % n] + "." + W3wWords[i % n];
        }

        (double lat, double lon)? W3wDecode(string words)
        {
            var p = (words ?? "").ToLowerInvariant().Split('.');
            if (p.Length != 3) return null;
            var idx = p.Select(w => Array.IndexOf(W3wWords, w)).ToArray();
            if (idx.Any(i => i < 0)) return null;
            long n = W3wWords.Length, c = (idx[0] * n + idx[1]) * n + idx[2];
            if (c >= W3wRows * W3wCols) return null;
            return (((c / W3wCols) + 0.5) / W3wRows * 180 - 90, ((c % W3wCols) + 0.5) / W3wCols * 360 - 180);
        }

        /// <summary>GET /v2/forward?addr=a.b.c, /v2/reverse?coords=lat,lng, /v2/standardblend-ml?addr=a.b.c (suggestions for
        /// a possibly mistyped address, ranked by edit distance); key=..&amp;lang=..&amp;format=json.</summary>
        Resp What3Words(Req r)
        {
            object Err(int code, string msg) => new { status = new { code, message = msg }, thanks = "Thanks from the services stand-in" };
            if (string.IsNullOrEmpty(r.Q("key"))) return Resp.Json(Err(2, "Authentication failed; missing or invalid key"), 401);
            string lang = r.Q("lang") ?? "en";
            object Item(string words, (double lat, double lon) g) => new
            {
                crs = new { type = "link", properties = new { href = "http://spatialreference.org/ref/epsg/4326/ogcwkt/", type = "ogcwkt" } },
                words, bounds = new { southwest = new { lng = g.lon - 180.0 / W3wCols, lat = g.lat - 90.0 / W3wRows }, northeast = new { lng = g.lon + 180.0 / W3wCols, lat = g.lat + 90.0 / W3wRows } },
                geometry = new { lng = g.lon, lat = g.lat }, language = lang, map = "https://w3w.co/" + words,
                status = new { status = 200, reason = "OK" }, thanks = "Thanks from the services stand-in"
            };
            if (r.PathIs("/v2/reverse"))
            {
                var c = LatLon(r.Q("coords"));
                if (c == null || Math.Abs(c.Value.lat) > 90 || Math.Abs(c.Value.lon) > 180) return Resp.Json(Err(300, "Invalid or missing coords"));
                var w = W3wEncode(c.Value.lat, c.Value.lon);
                return Resp.Json(Item(w, W3wDecode(w).Value));
            }
            var addr = (r.Q("addr") ?? "").Trim().ToLowerInvariant();
            if (addr.Length == 0) return Resp.Json(Err(300, "Missing addr parameter"));
            if (r.PathIs("/v2/forward"))
            {
                var g = W3wDecode(addr);
                return g == null ? Resp.Json(Err(300, "Invalid or non-existent 3 word address")) : Resp.Json(Item(addr, g.Value));
            }
            var parts = addr.Split('.');
            if (parts.Length != 3) return Resp.Json(new { blends = new object[0], status = new { status = 200, reason = "OK" } });
            var cands = parts.Select(p => W3wWords.Contains(p) ? new List<(string w, int d)> { (p, 0) } :
                W3wWords.Select(w => (w, d: w.StartsWith(p) ? 1 : Levenshtein(p, w))).Where(x => x.d <= 2).OrderBy(x => x.d).ThenBy(x => x.w).Take(3).ToList()).ToList();
            var combos = (from a in cands[0] from b in cands[1] from c in cands[2] select (w: a.w + "." + b.w + "." + c.w, d: a.d + b.d + c.d))
                .Select(x => (x.w, x.d, g: W3wDecode(x.w))).Where(x => x.g != null).OrderBy(x => x.d).ThenBy(x => x.w).Take(3).ToList();
            return Resp.Json(new
            {
                input = addr, language = lang,
                blends = combos.Select((x, i) => { var pl = NearestPlace(x.g.Value.lat, x.g.Value.lon, 100000); return new { country = pl?.country_code ?? "", words = x.w, rank = i + 1, language = lang, geometry = new { lng = x.g.Value.lon, lat = x.g.Value.lat }, place = pl?.name ?? "" }; }),
                status = new { status = 200, reason = "OK" }, thanks = "Thanks from the services stand-in"
            });
        }

        static int Levenshtein(string a, string b)
        {
            var d = new int[a.Length + 1, b.Length + 1];
            for (int i = 0; i <= a.Length; i++) d[i, 0] = i;
            for (int j = 0; j <= b.Length; j++) d[0, j] = j;
            for (int i = 1; i <= a.Length; i++)
                for (int j = 1; j <= b.Length; j++)
                    d[i, j] = Math.Min(Math.Min(d[i - 1, j] + 1, d[i, j - 1] + 1), d[i - 1, j - 1] + (a[i - 1] == b[j - 1] ? 0 : 1));
            return d[a.Length, b.Length];
        }

        // ---------------------------------------------------------------- OpenWeatherMap
        /// <summary>GET /data/2.5/weather?lat=..&amp;lon=..&amp;APPID=..&amp;units=metric — the readings of the nearest station.</summary>
        Resp OpenWeather(Req r)
        {
            if (string.IsNullOrEmpty(r.Q("APPID") ?? r.Q("appid"))) return Resp.Json(new { cod = 401, message = "Invalid API key. Please see https://openweathermap.org/faq#error401 for more info." }, 401);
            if (!TryD(r.Q("lat"), out var lat) || !TryD(r.Q("lon"), out var lon)) return Resp.Json(new { cod = "400", message = "Nothing to geocode" }, 400);
            var st = Stations.OrderBy(s => Dist(lat, lon, (double)s["lat"], (double)s["lon"])).First();
            double t = (double)st["temp"];
            t = r.Q("units") == "metric" ? t : r.Q("units") == "imperial" ? t * 9 / 5 + 32 : t + 273.15;
            string main = (string)st["main"];
            // Each condition gets one fixed code here, so Clouds is always 803 and Rain always
            // 500, while OpenWeatherMap picks among the codes of a group, such as 801 to 804 for
            // clouds, by the actual conditions.
            int id = main switch { "Clear" => 800, "Clouds" => 803, "Snow" => 600, "Rain" => 500, "Mist" => 701, _ => 804 };
            var pl = NearestPlace(lat, lon, 300000);
            // feels_like is taken here as the temperature less half the station's wind value,
            // which is a rule of this code and not how OpenWeatherMap works out its felt
            // temperature.
            return Resp.Json(new
            {
                coord = new { lon, lat },
                weather = new[] { new { id, main, description = (string)st["description"], icon = (string)st["icon"] } },
                @base = "stations",
                main = new { temp = Math.Round(t, 2), feels_like = Math.Round(t - (double)st["wind"] / 2, 2), pressure = (int)st["pressure"], humidity = (int)st["humidity"] },
                wind = new { speed = (double)st["wind"], deg = (int)st["deg"] },
                dt = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds(),
                sys = new { country = pl?.country_code?.ToUpperInvariant() ?? "" },
                id = (int)st["id"], name = (string)st["name"], cod = 200
            });
        }

        // ---------------------------------------------------------------- Wikidata SPARQL
        /// <summary>GET /sparql?format=json&amp;query=SELECT .. wikibase:box (cornerWest 'Point(W S)', cornerEast 'Point(E N)')
        /// .. wikibase:language 'de,..' .. [wd:Q618123] .. LIMIT n — places with a Wikidata item in the box (only
        /// geographical features when the query asks for instances of Q618123).</summary>
        Resp Wikidata(Req r)
        {
            var q = r.Q("query") ?? "";
            var pt = @"'Point\(\s*([-\d.]+)\s+([-\d.]+)\s*\)'";
            var w = Regex.Match(q, "cornerWest\\s*" + pt); var e = Regex.Match(q, "cornerEast\\s*" + pt);
            // Only queries with a wikibase:box are answered, and any other SPARQL, which the
            // Wikidata endpoint would run, gets this 400 text.
            if (!w.Success || !e.Success) return Resp.Text("MalformedQueryException: the stand-in answers wikibase:box queries with cornerWest and cornerEast", status: 400);
            double west = D(w.Groups[1].Value), south = D(w.Groups[2].Value), east = D(e.Groups[1].Value), north = D(e.Groups[2].Value);
            // Only the first language code is kept, so 'de,en' gives just 'de', and every label
            // below is the place's own name tagged with that code (en if none). Wikidata's label
            // service instead falls back through the listed languages to each item's real label.
            var lang = Regex.Match(q, @"wikibase:language\s*'(\w+)").Groups[1].Value;
            int limit = Regex.Match(q, @"LIMIT\s+(\d+)", RegexOptions.IgnoreCase) is var lm && lm.Success ? int.Parse(lm.Groups[1].Value) : int.MaxValue;
            bool featuresOnly = q.Contains("wd:Q618123");
            var hits = Places.Where(p => p.wikidata != null && (!featuresOnly || p.feature) && InBox(p.lat, p.lon, south, west, north, east)).Take(limit);
            object Lit(string v) => new Dictionary<string, string> { ["xml:lang"] = lang == "" ? "en" : lang, ["type"] = "literal", ["value"] = v };
            return Resp.Text(JObject.FromObject(new
            {
                head = new { vars = new[] { "place", "placeLabel", "placeDescription", "location" } },
                results = new
                {
                    bindings = hits.Select(p => new
                    {
                        place = new { type = "uri", value = "http://www.wikidata.org/entity/" + p.wikidata },
                        location = new { datatype = "http://www.opengis.net/ont/geosparql#wktLiteral", type = "literal", value = "Point(" + F(p.lon) + " " + F(p.lat) + ")" },
                        placeLabel = Lit(p.name), placeDescription = Lit(p.description)
                    })
                }
            }).ToString(), "application/sparql-results+json; charset=utf-8");
        }

        // ---------------------------------------------------------------- Google geocoding and places
        object GoogleResult(Place p) => new
        {
            formatted_address = p.DisplayName, name = p.name, vicinity = Join(", ", Join(" ", p.road, p.house_number), p.city),
            geometry = new { location = new { lat = p.lat, lng = p.lon }, location_type = p.kind == "building" ? "ROOFTOP" : "APPROXIMATE" },
            place_id = "standin-place-" + p.id, types = new[] { p.kind == "city" || p.kind == "town" ? "locality" : p.type, "political" },
            address_components = new[] { (p.city, "locality"), (p.county, "administrative_area_level_2"), (p.state, "administrative_area_level_1"), (p.country, "country"), (p.postcode, "postal_code") }
                .Where(x => !string.IsNullOrEmpty(x.Item1)).Select(x => new { long_name = x.Item1, short_name = x.Item2 == "country" ? p.country_code.ToUpperInvariant() : x.Item1, types = new[] { x.Item2 } })
        };

        object GoogleResult(OsmElement e)
        {
            var town = Settlement(e.Center.lat, e.Center.lon);
            var kind = e.Tag("amenity") ?? e.Tag("tourism") ?? e.Tag("shop") ?? e.Tag("leisure") ?? "point_of_interest";
            return new
            {
                name = e.Tag("name"), vicinity = town?.city ?? "", formatted_address = Join(", ", e.Tag("name"), town?.city, town?.country),
                geometry = new { location = new { lat = e.Center.lat, lng = e.Center.lon } },
                icon = "https://maps.gstatic.com/mapfiles/place_api/icons/v1/png_71/" + kind + "-71.png",
                rating = TryD(e.Tag("stars"), out var s) ? s : 0, types = new[] { kind, "point_of_interest", "establishment" },
                place_id = "standin-osm-" + e.Type + e.Id, permanently_closed = false
            };
        }

        static Resp GoogleStatus(string status, string msg = null) => Resp.Json(new { error_message = msg, results = new object[0], status });

        /// <summary>GET /maps/api/geocode/json?address=..|latlng=lat,lng&amp;key=..</summary>
        Resp GoogleGeocode(Req r)
        {
            if (string.IsNullOrEmpty(r.Q("key"))) return GoogleStatus("REQUEST_DENIED", "You must use an API key to authenticate each request to Google Maps Platform APIs.");
            List<Place> hits;
            if (r.Q("latlng") != null)
            {
                var c = LatLon(r.Q("latlng"));
                if (c == null) return GoogleStatus("INVALID_REQUEST", "Invalid request. Invalid 'latlng' parameter.");
                hits = Places.Where(p => Dist(c.Value.lat, c.Value.lon, p.lat, p.lon) < 50000).OrderBy(p => Dist(c.Value.lat, c.Value.lon, p.lat, p.lon)).Take(5).ToList();
            }
            else if (!string.IsNullOrWhiteSpace(r.Q("address"))) hits = FindPlaces(r.Q("address")).ToList();
            else return GoogleStatus("INVALID_REQUEST", "Invalid request. Missing the 'address', 'components', 'latlng' or 'place_id' parameter.");
            return hits.Count == 0 ? GoogleStatus("ZERO_RESULTS") : Resp.Json(new { results = hits.Select(GoogleResult), status = "OK" });
        }

        /// <summary>GET /maps/api/place/textsearch/json?query=..[&amp;location=lat,lng&amp;radius=m] and
        /// /maps/api/place/nearbysearch/json?location=lat,lng&amp;radius=m[&amp;keyword=..][&amp;type=..]&amp;key=..</summary>
        Resp GooglePlaces(Req r)
        {
            if (string.IsNullOrEmpty(r.Q("key"))) return GoogleStatus("REQUEST_DENIED", "You must use an API key to authenticate each request to Google Maps Platform APIs.");
            var loc = LatLon(r.Q("location"));
            double radius = TryD(r.Q("radius"), out var rr) ? rr : 0;
            bool nearby = r.PathIs("/maps/api/place/nearbysearch/json");
            if (nearby && (loc == null || radius <= 0)) return GoogleStatus("INVALID_REQUEST", "Invalid request. Missing the 'location' or 'radius' parameter.");
            var words = Tokens(nearby ? r.Q("keyword") ?? "" : r.Q("query") ?? "");
            if (!nearby && words.Length == 0) return GoogleStatus("INVALID_REQUEST", "Invalid request. Missing the 'query' parameter.");
            string type = r.Q("type");
            var pois = Osm.Where(e => e.Tag("name") != null && e.Tag("highway") == null
                && words.All(w => Norm(string.Join(" ", e.Tags.Values)).Contains(w) || Norm(Settlement(e.Center.lat, e.Center.lon)?.city).Contains(w))
                && (type == null || e.Tags.Values.Contains(type))
                && (loc == null || radius <= 0 || Dist(loc.Value.lat, loc.Value.lon, e.Center.lat, e.Center.lon) <= radius)).ToList();
            if (loc != null) pois = pois.OrderBy(e => Dist(loc.Value.lat, loc.Value.lon, e.Center.lat, e.Center.lon)).ToList();
            var res = pois.Take(20).Select(GoogleResult).ToList();
            if (!nearby) res.AddRange(FindPlaces(r.Q("query")).Where(p => loc == null || radius <= 0 || Dist(loc.Value.lat, loc.Value.lon, p.lat, p.lon) <= radius).Take(20 - res.Count).Select(GoogleResult));
            return res.Count == 0 ? GoogleStatus("ZERO_RESULTS") : Resp.Json(new { html_attributions = new object[0], results = res, status = "OK" });
        }

        // ---------------------------------------------------------------- GeoNames
        /// <summary>GET /searchJSON?q=..&amp;maxRows=..&amp;username=.., /findNearbyPlaceNameJSON?lat=..&amp;lng=..[&amp;radius=km],
        /// /timezoneJSON?lat=..&amp;lng=.. (the zone of the nearest place).</summary>
        Resp GeoNames(Req r)
        {
            if (string.IsNullOrEmpty(r.Q("username")))
                return Resp.Json(new { status = new { message = "Please add a username to each call in order for geonames to be able to identify the calling application and count the credits usage.", value = 10 } });
            object G(Place p, double? dist = null) => new
            {
                geonameId = p.id, name = p.name, toponymName = p.name, lat = F(p.lat), lng = F(p.lon), countryCode = p.country_code.ToUpperInvariant(),
                countryName = CountryEn(p.country_code), adminName1 = p.state, fcl = p.kind == "city" || p.kind == "town" ? "P" : p.@class == "natural" ? (p.type == "peak" ? "T" : "H") : "S",
                fcode = p.kind == "city" ? "PPLA" : p.kind == "town" ? "PPL" : p.type.ToUpperInvariant(), population = p.population, distance = dist == null ? null : F(dist.Value / 1000, "0.00000")
            };
            if (r.PathIs("/searchJSON"))
            {
                var hits = FindPlaces(r.Q("q") ?? r.Q("name") ?? r.Q("name_equals")).ToList();
                int max = int.TryParse(r.Q("maxRows"), out var m) ? m : 100;
                return Resp.Json(new { totalResultsCount = hits.Count, geonames = hits.Take(max).Select(p => G(p)) });
            }
            if (!TryD(r.Q("lat"), out var lat) || !TryD(r.Q("lng"), out var lng)) return Resp.Json(new { status = new { message = "missing parameter lat or lng", value = 14 } });
            if (r.PathIs("/findNearbyPlaceNameJSON"))
            {
                double km = TryD(r.Q("radius"), out var k) ? k : 20;
                var near = Places.Where(p => p.kind == "city" || p.kind == "town").Select(p => (p, d: Dist(lat, lng, p.lat, p.lon))).Where(x => x.d <= km * 1000).OrderBy(x => x.d);
                return Resp.Json(new { geonames = near.Take(int.TryParse(r.Q("maxRows"), out var mr) ? mr : 1).Select(x => G(x.p, x.d)) });
            }
            var pl = NearestPlace(lat, lng, 300000);
            if (pl == null) return Resp.Json(new { status = new { message = "no timezone information found for lat/lng", value = 15 } });
            var now = DateTime.UtcNow;
            double gmt = TzOffset(pl.tz, now, out var raw);
            return Resp.Json(new
            {
                time = now.AddHours(gmt).ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture), countryCode = pl.country_code.ToUpperInvariant(), countryName = CountryEn(pl.country_code),
                timezoneId = pl.tz, rawOffset = raw, dstOffset = TzOffset(pl.tz, new DateTime(now.Year, 7, 1, 0, 0, 0, DateTimeKind.Utc), out _), gmtOffset = TzOffset(pl.tz, new DateTime(now.Year, 1, 1, 0, 0, 0, DateTimeKind.Utc), out _), lat, lng
            });
        }

        // ---------------------------------------------------------------- Bing Maps REST
        static Resp BingError(int code, string desc, string detail) => Resp.Json(new
        {
            authenticationResultCode = code == 401 ? "InvalidCredentials" : "ValidCredentials", brandLogoUri = "http://dev.virtualearth.net/Branding/logo_powered_by.png",
            copyright = "services stand-in", errorDetails = new[] { detail }, resourceSets = new object[0], statusCode = code, statusDescription = desc, traceId = Guid.NewGuid().ToString("N")
        }, code);

        static Resp BingOk(IEnumerable<object> resources) => Resp.Json(new
        {
            authenticationResultCode = "ValidCredentials", brandLogoUri = "http://dev.virtualearth.net/Branding/logo_powered_by.png", copyright = "services stand-in",
            resourceSets = new[] { new { estimatedTotal = resources.Count(), resources } }, statusCode = 200, statusDescription = "OK", traceId = Guid.NewGuid().ToString("N")
        });

        /// <summary>GET /REST/v1/Elevation/List?points=lat,lon,lat,lon..&amp;key=.. or POST with the body "points=..": one
        /// height per point from the elevation grid, in request order.</summary>
        Resp BingElevation(Req r)
        {
            if (string.IsNullOrEmpty(r.Q("key"))) return BingError(401, "Unauthorized", "Access was denied. You may have entered your credentials incorrectly, or you might not have access to the requested resource or operation.");
            var pts = r.Q("points");
            if (pts == null && r.Body.TrimStart().StartsWith("points=")) pts = r.Body.Trim().Substring(7);
            var v = (pts ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries);
            if (v.Length == 0 || v.Length % 2 != 0 || !v.All(x => TryD(x, out _))) return BingError(400, "Bad Request", "One or more parameters are not valid. points: the number of latitudes and longitudes must be equal and not zero.");
            var el = Enumerable.Range(0, v.Length / 2).Select(i => (int)Math.Round(Elevation(D(v[2 * i]), D(v[2 * i + 1])))).ToArray();
            return BingOk(new[] { new { __type = "ElevationData:http://schemas.microsoft.com/search/local/ws/rest/v1", elevations = el, zoomLevel = 14 } });
        }

        /// <summary>GET /REST/v1/Locations/lat,lon?includeEntityTypes=..&amp;c=de|en&amp;key=.. — the address (country,
        /// state, county) of the nearest place; no resource when nothing is near.</summary>
        Resp BingLocations(Req r)
        {
            if (string.IsNullOrEmpty(r.Q("key"))) return BingError(401, "Unauthorized", "Access was denied. You may have entered your credentials incorrectly, or you might not have access to the requested resource or operation.");
            var c = LatLon(r.Path.Substring("/REST/v1/Locations/".Length));
            if (c == null) return BingError(400, "Bad Request", "One or more parameters are not valid. point: must be 'latitude,longitude'.");
            var p = Settlement(c.Value.lat, c.Value.lon);
            if (p == null) return BingOk(new object[0]);
            bool de = (r.Q("c") ?? "en").StartsWith("de");
            string country = de ? p.country : CountryEn(p.country_code);
            var types = (r.Q("includeEntityTypes") ?? "Address").Split(',');
            string entity = types.Contains("PopulatedPlace") || types.Contains("Address") ? "PopulatedPlace" : !string.IsNullOrEmpty(p.county) && types.Contains("AdminDivision2") ? "AdminDivision2" : types.Contains("AdminDivision1") ? "AdminDivision1" : "CountryRegion";
            var address = new { adminDistrict = p.state, adminDistrict2 = p.county, countryRegion = country, formattedAddress = Join(", ", entity == "PopulatedPlace" ? p.city : null, p.county, p.state, country), locality = entity == "PopulatedPlace" ? p.city : null };
            // The bounding box is always 0.1 degrees on each side of the place, with confidence
            // High and method Rooftop whatever the entity, whereas Bing sizes the box to the
            // matched entity and rates each match.
            return BingOk(new[] { new { __type = "Location:http://schemas.microsoft.com/search/local/ws/rest/v1", bbox = new[] { p.lat - 0.1, p.lon - 0.1, p.lat + 0.1, p.lon + 0.1 },
                name = address.formattedAddress, point = new { type = "Point", coordinates = new[] { p.lat, p.lon } }, address, confidence = "High", entityType = entity,
                geocodePoints = new[] { new { type = "Point", coordinates = new[] { p.lat, p.lon }, calculationMethod = "Rooftop", usageTypes = new[] { "Display" } } }, matchCodes = new[] { "Good" } } });
        }

        // ---------------------------------------------------------------- IP services
        /// <summary>GET /ip (ipinfo.io): the caller's address.</summary>
        Resp IpInfo(Req r) => Resp.Text(r.Remote.MapToIPv4() + "\n");

        /// <summary>GET /json/&lt;ip&gt; (freegeoip): location of an address from the data's address ranges; empty fields for
        /// addresses in no range, 404 for text that is no address.</summary>
        Resp FreeGeoIp(Req r)
        {
            var s = r.Path.Length > 6 ? r.Path.Substring(6) : r.Remote.MapToIPv4().ToString();
            if (!IPAddress.TryParse(s, out var ip) || ip.GetAddressBytes().Length != 4) return Resp.Text("404 page not found\n", status: 404);
            uint U(IPAddress a) => BitConverter.ToUInt32(a.GetAddressBytes().Reverse().ToArray(), 0);
            var range = IpRanges.FirstOrDefault(x => U(IPAddress.Parse((string)x["from"])) <= U(ip) && U(ip) <= U(IPAddress.Parse((string)x["to"])));
            var p = range == null ? null : Places.First(x => x.id == (long)range["place"]);
            return Resp.Json(new
            {
                ip = s, country_code = p?.country_code.ToUpperInvariant() ?? "", country_name = p == null ? "" : CountryEn(p.country_code), region_code = "", region_name = p?.state ?? "",
                city = p?.city ?? "", zip_code = p?.postcode ?? "", time_zone = p?.tz ?? "", latitude = p?.lat ?? 0, longitude = p?.lon ?? 0, metro_code = 0
            });
        }

        // ---------------------------------------------------------------- icons
        /// <summary>GET any *.png (Nominatim map icons, OpenWeatherMap icons, Google place icons): a 20x20 PNG whose colour
        /// is worked out from the file name.</summary>
        Resp Icon(Req r)
        {
            // The icon is a made-up 20 by 20 square with a black border around one colour hashed
            // from the file name, not the image the named service serves, so any two requests for
            // the same name give the same colour.
            int h = Path.GetFileNameWithoutExtension(r.Path).Aggregate(17, (a, c) => a * 31 + c);
            byte R = (byte)(h & 0xff), G = (byte)((h >> 8) & 0xff), B = (byte)((h >> 16) & 0xff);
            const int n = 20;
            var raw = new MemoryStream();
            for (int y = 0; y < n; y++) { raw.WriteByte(0); for (int x = 0; x < n; x++) { bool edge = x == 0 || y == 0 || x == n - 1 || y == n - 1; raw.Write(edge ? new byte[] { 0, 0, 0, 255 } : new byte[] { R, G, B, 255 }); } }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            void Chunk(string type, byte[] data)
            {
                var t = Encoding.ASCII.GetBytes(type);
                png.Write(BitConverter.GetBytes(data.Length).Reverse().ToArray());
                png.Write(t); png.Write(data);
                png.Write(BitConverter.GetBytes(Crc32(t.Concat(data).ToArray())).Reverse().ToArray());
            }
            Chunk("IHDR", BitConverter.GetBytes(n).Reverse().Concat(BitConverter.GetBytes(n).Reverse()).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            Chunk("IDAT", z.ToArray());
            Chunk("IEND", new byte[0]);
            return new Resp { ContentType = "image/png", Body = png.ToArray() };
        }

        static uint Crc32(byte[] data)
        {
            uint c = 0xffffffff;
            foreach (var b in data) { c ^= b; for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xedb88320 ^ (c >> 1) : c >> 1; }
            return ~c;
        }
    }
}
