// Services stand-in (stubs/Services): the online routing engines — Google Directions, GraphHopper, Bing Routes and
// OSRM — in their documented request and answer forms. One router serves them all: shortest or fastest path
// (Dijkstra) over the roads of data/osm.xml, with straight links from each given point to its nearest road node.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Services
{
    public partial class ServicesServer
    {
        public class Step { public string Name, Ref, Type, Modifier; public int From, To; public double Distance, Duration, BearingBefore, BearingAfter; }
        public class Leg { public List<Step> Steps = new List<Step>(); public int From, To; public double Distance, Duration; }
        public class RouteResult { public List<(double lat, double lon)> Points = new List<(double, double)>(); public List<Leg> Legs = new List<Leg>(); public List<int> Order; public double Distance => Legs.Sum(l => l.Distance); public double Duration => Legs.Sum(l => l.Duration); }

        static double Speed(string highway, string mode) => mode == "foot" ? (highway == "motorway" || highway == "trunk" ? 0 : 5)
            : mode == "bike" ? (highway == "motorway" || highway == "trunk" ? 0 : highway == "track" ? 12 : 18)
            : highway switch { "motorway" => 120, "trunk" => 90, "primary" => 80, "secondary" => 70, "tertiary" => 60, "residential" => 30, "track" => 0, _ => 40 };

        /// <summary>Route through the points in the given order (or, with optimize, the inner points in nearest-next
        /// order); null and an error text when a point is far from every road or two points are not connected.</summary>
        public RouteResult Route(List<(double lat, double lon)> wps, string mode, bool shortest, bool optimize, out string error, out int badPoint)
        {
            error = null; badPoint = -1;
            var edges = new Dictionary<OsmElement, List<(OsmElement to, OsmElement way, double m, double s)>>();
            foreach (var w in Roads)
            {
                double v = Speed(w.Tag("highway"), mode);
                if (v <= 0) continue;
                for (int i = 0; i + 1 < w.Nodes.Count; i++)
                {
                    var a = w.Nodes[i]; var b = w.Nodes[i + 1]; double m = Dist(a.Lat, a.Lon, b.Lat, b.Lon);
                    foreach (var (x, y) in new[] { (a, b), (b, a) })
                    {
                        if (!edges.TryGetValue(x, out var l)) edges[x] = l = new List<(OsmElement, OsmElement, double, double)>();
                        l.Add((y, w, m, m / (v / 3.6)));
                    }
                }
            }
            var order = Enumerable.Range(0, wps.Count).ToList();
            if (optimize && wps.Count > 3)
            {
                var rest = order.Skip(1).Take(wps.Count - 2).ToList(); order = new List<int> { 0 };
                // Optimize chooses, from the last chosen point, the nearest remaining inner point
                // by straight-line distance, one point at a time. Google's optimize:true and the
                // other engines reorder stopovers to cut the total trip, so their order can differ
                // from this greedy one.
                while (rest.Count > 0) { var last = wps[order.Last()]; var nx = rest.OrderBy(i => Dist(last.lat, last.lon, wps[i].lat, wps[i].lon)).First(); order.Add(nx); rest.Remove(nx); }
                order.Add(wps.Count - 1);
            }
            var snap = new List<OsmElement>();
            foreach (var i in order)
            {
                // Each point snaps to the nearest road node, not to the nearest spot on a road
                // segment as the real engines do. More than 5000 m from every node counts as not
                // found, and the gap is then bridged by a straight link at a fixed speed.
                var n = edges.Keys.OrderBy(k => Dist(wps[i].lat, wps[i].lon, k.Lat, k.Lon)).FirstOrDefault();
                if (n == null || Dist(wps[i].lat, wps[i].lon, n.Lat, n.Lon) > 5000) { error = "Cannot find point " + i + ": " + F(wps[i].lat) + "," + F(wps[i].lon); badPoint = i; return null; }
                snap.Add(n);
            }
            double linkSpeed = mode == "foot" ? 5 / 3.6 : mode == "bike" ? 12 / 3.6 : 20 / 3.6;
            var res = new RouteResult { Order = order };
            for (int k = 0; k + 1 < order.Count; k++)
            {
                // Dijkstra from snap[k] to snap[k+1], weight = metres (shortest) or seconds (fastest)
                var dist = new Dictionary<OsmElement, double> { [snap[k]] = 0 };
                var prev = new Dictionary<OsmElement, (OsmElement from, OsmElement way, double m, double s)>();
                var queue = new PriorityQueue<OsmElement, double>(); queue.Enqueue(snap[k], 0);
                while (queue.TryDequeue(out var u, out var du))
                {
                    if (du > dist[u]) continue;
                    if (u == snap[k + 1]) break;
                    foreach (var e in edges[u])
                    {
                        double nd = du + (shortest ? e.m : e.s);
                        if (!dist.TryGetValue(e.to, out var old) || nd < old) { dist[e.to] = nd; prev[e.to] = (u, e.way, e.m, e.s); queue.Enqueue(e.to, nd); }
                    }
                }
                if (!dist.ContainsKey(snap[k + 1])) { error = "Connection between locations not found"; return null; }
                var path = new List<(OsmElement node, OsmElement way, double m, double s)>();
                for (var n = snap[k + 1]; n != snap[k]; n = prev[n].from) path.Insert(0, (n, prev[n].way, prev[n].m, prev[n].s));
                // points of the leg: given point, snapped node, road nodes, given point
                var a = wps[order[k]]; var b = wps[order[k + 1]];
                var pts = new List<(double lat, double lon, OsmElement way, double m, double s)> { (a.lat, a.lon, null, 0, 0) };
                double la = Dist(a.lat, a.lon, snap[k].Lat, snap[k].Lon);
                if (la > 1) pts.Add((snap[k].Lat, snap[k].Lon, null, la, la / linkSpeed));
                pts.AddRange(path.Select(p => (p.node.Lat, p.node.Lon, p.way, p.m, p.s)));
                double lb = Dist(b.lat, b.lon, snap[k + 1].Lat, snap[k + 1].Lon);
                if (lb > 1 || pts.Count == 1) pts.Add((b.lat, b.lon, null, lb, lb / linkSpeed));
                var leg = new Leg { From = res.Points.Count > 0 ? res.Points.Count - 1 : 0 };
                if (res.Points.Count > 0) pts.RemoveAt(0);
                int baseIdx = res.Points.Count > 0 ? res.Points.Count - 1 : 0;
                if (res.Points.Count == 0) { res.Points.Add((a.lat, a.lon)); pts.RemoveAt(0); }
                // steps: a new one each time the road changes
                Step cur = null; OsmElement curWay = null;
                for (int i = 0; i < pts.Count; i++)
                {
                    var p = pts[i]; int idx = res.Points.Count; res.Points.Add((p.lat, p.lon));
                    var way = p.way;
                    if (cur == null || (way != null && way != curWay && Label(way) != Label(curWay)))
                    {
                        var prevPt = res.Points[idx - 1];
                        double bAfter = Bearing(prevPt.lat, prevPt.lon, p.lat, p.lon);
                        double bBefore = cur == null ? 0 : Bearing(res.Points[idx - 2].lat, res.Points[idx - 2].lon, prevPt.lat, prevPt.lon);
                        cur = new Step { Name = way?.Tag("name") ?? "", Ref = way?.Tag("ref") ?? "", Type = cur == null ? "depart" : "turn", From = idx - 1, BearingBefore = bBefore, BearingAfter = bAfter,
                            Modifier = cur == null ? "" : Turn(bAfter - bBefore) };
                        leg.Steps.Add(cur);
                        if (way != null) curWay = way;
                    }
                    cur.To = idx; cur.Distance += p.m; cur.Duration += p.s;
                    if (curWay == null && way != null) { curWay = way; cur.Name = way.Tag("name") ?? ""; cur.Ref = way.Tag("ref") ?? ""; }
                }
                var end = res.Points.Last();
                leg.Steps.Add(new Step { Type = k + 2 == order.Count ? "arrive" : "waypoint", Name = cur?.Name ?? "", Ref = cur?.Ref ?? "", From = res.Points.Count - 1, To = res.Points.Count - 1, Modifier = "", BearingBefore = cur?.BearingAfter ?? 0 });
                leg.From = baseIdx; leg.To = res.Points.Count - 1;
                leg.Distance = leg.Steps.Sum(s => s.Distance); leg.Duration = leg.Steps.Sum(s => s.Duration);
                res.Legs.Add(leg);
            }
            return res;
        }

        static string Label(OsmElement w) => w == null ? null : w.Tag("name") ?? w.Tag("ref");

        static string Turn(double delta)
        {
            delta = (delta + 540) % 360 - 180;
            double a = Math.Abs(delta); string side = delta < 0 ? "left" : "right";
            return a < 20 ? "straight" : a < 60 ? "slight " + side : a < 135 ? side : a < 170 ? "sharp " + side : "uturn";
        }

        static string StepText(Step s, string lang = "en")
        {
            string road = string.IsNullOrEmpty(s.Name) ? s.Ref ?? "" : Join(" ", s.Name, string.IsNullOrEmpty(s.Ref) ? null : "(" + s.Ref + ")");
            return s.Type switch
            {
                "depart" => "Head " + Compass(s.BearingAfter) + (road == "" ? "" : " on " + road),
                "arrive" => "Arrive at destination",
                "waypoint" => "Arrive at waypoint",
                _ => (s.Modifier == "straight" ? "Continue" : "Turn " + s.Modifier) + (road == "" ? "" : " onto " + road),
            };
        }

        static string Compass(double b) => new[] { "north", "northeast", "east", "southeast", "south", "southwest", "west", "northwest" }[(int)Math.Round(b / 45) % 8];

        List<(double lat, double lon)> GeocodePoints(IEnumerable<string> items, bool lonFirst = false) =>
            items.Select(s => LatLon(s, lonFirst) ?? FindPlaces(s).Select(p => ((double, double)?)(p.lat, p.lon)).FirstOrDefault()).Select(x => x ?? (double.NaN, double.NaN)).ToList();

        // ---------------------------------------------------------------- Google Directions
        /// <summary>GET /maps/api/directions/json?origin=lat,lng|text&amp;destination=..&amp;waypoints=[optimize:true|]a|b&amp;mode=driving|walking|bicycling&amp;key=..</summary>
        Resp GoogleDirections(Req r)
        {
            if (string.IsNullOrEmpty(r.Q("key"))) return Resp.Json(new { error_message = "You must use an API key to authenticate each request to Google Maps Platform APIs.", routes = new object[0], status = "REQUEST_DENIED" });
            if (r.Q("origin") == null || r.Q("destination") == null) return Resp.Json(new { error_message = "Invalid request. Missing the 'origin' or 'destination' parameter.", routes = new object[0], status = "INVALID_REQUEST" });
            var wp = (r.Q("waypoints") ?? "").Split('|', StringSplitOptions.RemoveEmptyEntries).ToList();
            bool optimize = wp.Count > 0 && wp[0] == "optimize:true"; if (optimize) wp.RemoveAt(0);
            // The via: prefix is dropped but the point still becomes a stopover with its own leg.
            // In Google Directions a via: waypoint only shapes the path and adds no leg.
            var pts = GeocodePoints(new[] { r.Q("origin") }.Concat(wp.Select(w => w.Replace("via:", ""))).Concat(new[] { r.Q("destination") }));
            if (pts.Any(p => double.IsNaN(p.lat))) return Resp.Json(new { geocoded_waypoints = pts.Select(p => new { geocoder_status = double.IsNaN(p.lat) ? "ZERO_RESULTS" : "OK" }), routes = new object[0], status = "NOT_FOUND" });
            string mode = r.Q("mode") switch { "walking" => "foot", "bicycling" => "bike", _ => "car" };
            var rt = Route(pts, mode, false, optimize, out var err, out _);
            if (rt == null) return Resp.Json(new { routes = new object[0], status = "ZERO_RESULTS" });
            object Loc((double lat, double lon) p) => new { lat = p.lat, lng = p.lon };
            // Durations are always written as whole minutes, such as 65 mins. Google writes 1 min
            // in the singular and splits longer times into hours and minutes.
            object Val(double v, bool time) => new { text = time ? Math.Round(v / 60) + " mins" : F(v / 1000, "0.0") + " km", value = (long)Math.Round(v) };
            // html_instructions carries the plain text from StepText, whereas Google's holds HTML
            // markup such as bold tags around road names. The route is also always the fastest
            // one, since Route is called with shortest false.
            return Resp.Json(new
            {
                geocoded_waypoints = pts.Select(p => new { geocoder_status = "OK", types = new[] { "street_address" } }),
                routes = new[] { new {
                    bounds = new { northeast = new { lat = rt.Points.Max(p => p.lat), lng = rt.Points.Max(p => p.lon) }, southwest = new { lat = rt.Points.Min(p => p.lat), lng = rt.Points.Min(p => p.lon) } },
                    copyrights = "Map data services stand-in", summary = rt.Legs[0].Steps.Select(s => s.Ref).FirstOrDefault(s => s != "") ?? "",
                    legs = rt.Legs.Select(l => new {
                        distance = Val(l.Distance, false), duration = Val(l.Duration, true), start_location = Loc(rt.Points[l.From]), end_location = Loc(rt.Points[l.To]),
                        steps = l.Steps.Where(s => s.Type != "arrive" && s.Type != "waypoint").Select(s => new {
                            distance = Val(s.Distance, false), duration = Val(s.Duration, true), start_location = Loc(rt.Points[s.From]), end_location = Loc(rt.Points[s.To]),
                            html_instructions = StepText(s), maneuver = s.Type == "depart" || s.Modifier == "straight" ? null : "turn-" + s.Modifier.Replace(' ', '-'),
                            polyline = new { points = EncodePolyline(rt.Points.Skip(s.From).Take(s.To - s.From + 1)) }, travel_mode = r.Q("mode")?.ToUpperInvariant() ?? "DRIVING" }) }),
                    overview_polyline = new { points = EncodePolyline(rt.Points) }, warnings = new string[0],
                    waypoint_order = rt.Order.Skip(1).Take(rt.Order.Count - 2).Select(i => i - 1) } },
                status = "OK"
            });
        }

        // ---------------------------------------------------------------- GraphHopper
        /// <summary>GET /api/1/route?point=lat,lon&amp;point=..&amp;vehicle|profile=car|foot|bike[&amp;weighting=shortest][&amp;optimize=true]
        /// [&amp;points_encoded=false][&amp;instructions=false]&amp;key=..</summary>
        Resp Graphhopper(Req r)
        {
            if (string.IsNullOrEmpty(r.Q("key"))) return Resp.Json(new { message = "Wrong credentials. Register and get a valid API key at https://www.graphhopper.com/developers/" }, 401);
            var pts = r.QAll("point").Select(p => LatLon(p)).ToList();
            if (pts.Count < 2 || pts.Any(p => p == null)) return Resp.Json(new { message = "At least 2 points have to be specified, but was:" + pts.Count }, 400);
            string v = (r.Q("profile") ?? r.Q("vehicle") ?? "car").ToLowerInvariant();
            string mode = v.StartsWith("foot") || v == "hike" ? "foot" : v.Contains("bike") ? "bike" : "car";
            var rt = Route(pts.Select(p => p.Value).ToList(), mode, r.Q("weighting") == "shortest", r.Q("optimize") == "true", out var err, out _);
            if (rt == null) return Resp.Json(new { message = err, hints = new[] { new { message = err, details = "com.graphhopper.util.exceptions.ConnectionNotFoundException" } } }, 400);
            bool enc = r.Q("points_encoded") != "false";
            object Pts(IEnumerable<(double lat, double lon)> p) => enc ? (object)EncodePolyline(p) : new { type = "LineString", coordinates = p.Select(x => new[] { x.lon, x.lat }) };
            int Sign(Step s) => s.Type == "arrive" ? 4 : s.Type == "waypoint" ? 5 : s.Type == "depart" ? 0 : s.Modifier switch { "straight" => 0, "slight left" => -1, "left" => -2, "sharp left" => -3, "slight right" => 1, "right" => 2, "sharp right" => 3, _ => -98 };
            var steps = rt.Legs.SelectMany((l, i) => l.Steps.Where(s => s.Type != "arrive" || i == rt.Legs.Count - 1)).ToList();
            return Resp.Json(new
            {
                hints = new { }, info = new { copyrights = new[] { "GraphHopper", "OpenStreetMap contributors", "services stand-in" }, took = 1 },
                paths = new[] { new {
                    // took is fixed at 1 instead of the milliseconds GraphHopper measures. weight
                    // is simply the duration in seconds.
                    distance = Math.Round(rt.Distance, 3), weight = Math.Round(rt.Duration, 3), time = (long)(rt.Duration * 1000), transfers = 0, points_encoded = enc,
                    bbox = new[] { rt.Points.Min(p => p.lon), rt.Points.Min(p => p.lat), rt.Points.Max(p => p.lon), rt.Points.Max(p => p.lat) },
                    points = Pts(rt.Points),
                    instructions = r.Q("instructions") == "false" ? null : steps.Select(s => new { distance = Math.Round(s.Distance, 3), heading = Math.Round(s.BearingAfter, 2), sign = Sign(s), interval = new[] { s.From, s.To }, text = StepText(s), time = (long)(s.Duration * 1000), street_name = s.Name }),
                    ascend = 0.0, descend = 0.0,
                    snapped_waypoints = Pts(rt.Legs.Select(l => rt.Points[l.From]).Append(rt.Points.Last())),
                    points_order = rt.Order } }
            });
        }

        // ---------------------------------------------------------------- Bing Routes
        /// <summary>GET /REST/v1/Routes/Driving|Walking?wp.0=lat,lon&amp;wp.1=..[&amp;optimize=distance|time]&amp;routePathOutput=Points&amp;key=..</summary>
        Resp BingRoutes(Req r)
        {
            if (string.IsNullOrEmpty(r.Q("key"))) return BingError(401, "Unauthorized", "Access was denied. You may have entered your credentials incorrectly, or you might not have access to the requested resource or operation.");
            var items = Enumerable.Range(0, 25).Select(i => r.Q("wp." + i) ?? r.Q("vwp." + i)).TakeWhile(x => x != null).ToList();
            var pts = GeocodePoints(items);
            if (pts.Count < 2 || pts.Any(p => double.IsNaN(p.lat))) return BingError(400, "Bad Request", "One or more parameters are not valid. wp: at least two waypoints that can be found are needed.");
            string m = r.Path.Substring("/REST/v1/Routes/".Length).ToLowerInvariant();
            var rt = Route(pts, m == "walking" ? "foot" : m == "bicycling" ? "bike" : "car", r.Q("optimize") == "distance", false, out var err, out _);
            if (rt == null) return BingError(404, "Not Found", "No route was found for the waypoints provided.");
            return BingOk(new[] { new {
                // travelDurationTraffic repeats travelDuration because no traffic is modelled,
                // while Bing estimates it with traffic. maneuverType uses only six values here,
                // DepartStart, ArriveFinish, ArriveIntermediate, RoadNameChange, TurnLeft and
                // TurnRight, out of Bing's longer list.
                __type = "Route:http://schemas.microsoft.com/search/local/ws/rest/v1", bbox = new[] { rt.Points.Min(p => p.lat), rt.Points.Min(p => p.lon), rt.Points.Max(p => p.lat), rt.Points.Max(p => p.lon) },
                distanceUnit = "Kilometer", durationUnit = "Second", travelDistance = Math.Round(rt.Distance / 1000, 3), travelDuration = Math.Round(rt.Duration), travelDurationTraffic = Math.Round(rt.Duration), travelMode = m == "walking" ? "Walking" : "Driving",
                routeLegs = rt.Legs.Select(l => new {
                    actualStart = new { type = "Point", coordinates = new[] { rt.Points[l.From].lat, rt.Points[l.From].lon } }, actualEnd = new { type = "Point", coordinates = new[] { rt.Points[l.To].lat, rt.Points[l.To].lon } },
                    travelDistance = Math.Round(l.Distance / 1000, 3), travelDuration = Math.Round(l.Duration),
                    itineraryItems = l.Steps.Select(s => new {
                        compassDirection = Compass(s.BearingAfter), instruction = new { maneuverType = s.Type == "depart" ? "DepartStart" : s.Type == "arrive" ? "ArriveFinish" : s.Type == "waypoint" ? "ArriveIntermediate" : s.Modifier == "straight" ? "RoadNameChange" : s.Modifier.Contains("left") ? "TurnLeft" : "TurnRight", text = StepText(s) },
                        maneuverPoint = new { type = "Point", coordinates = new[] { rt.Points[s.From].lat, rt.Points[s.From].lon } }, travelDistance = Math.Round(s.Distance / 1000, 3), travelDuration = Math.Round(s.Duration),
                        details = new[] { new { names = new[] { s.Name }, roadType = "Street", startPathIndices = new[] { s.From }, endPathIndices = new[] { s.To } } } }) }),
                routePath = r.Q("routePathOutput") == "Points" ? new { line = new { type = "LineString", coordinates = rt.Points.Select(p => new[] { p.lat, p.lon }) } } : null } });
        }

        // ---------------------------------------------------------------- OSRM
        /// <summary>GET /route/v1/&lt;profile&gt;/lon,lat;lon,lat[.json]?overview=full|simplified|false&amp;geometries=polyline|polyline6|geojson&amp;steps=true</summary>
        Resp Osrm(Req r)
        {
            var p = r.Path.Substring("/route/v1/".Length).Split('/', 2);
            if (p.Length != 2) return Resp.Json(new { code = "InvalidUrl", message = "URL string malformed close to position " + r.Path.Length }, 400);
            var coords = p[1].Replace(".json", "").Split(';').Select(c => LatLon(c, true)).ToList();
            if (coords.Count < 2 || coords.Any(c => c == null)) return Resp.Json(new { code = "InvalidQuery", message = "Query string malformed close to position 0" }, 400);
            string mode = p[0].StartsWith("foot") || p[0].StartsWith("walk") ? "foot" : p[0].StartsWith("bi") ? "bike" : "car";
            var rt = Route(coords.Select(c => c.Value).ToList(), mode, false, false, out var err, out var bad);
            if (rt == null) return Resp.Json(bad >= 0 ? new { code = "NoSegment", message = "Could not find a matching segment for coordinate " + bad } : new { code = "NoRoute", message = "Impossible route between points" }, 400);
            string geo = r.Q("geometries") ?? "polyline";
            object G(IEnumerable<(double lat, double lon)> pts) => geo == "geojson" ? new { type = "LineString", coordinates = pts.Select(x => new[] { x.lon, x.lat }) } : (object)EncodePolyline(pts, geo == "polyline6" ? 1e6 : 1e5);
            double[] L((double lat, double lon) x) => new[] { Math.Round(x.lon, 6), Math.Round(x.lat, 6) };
            var route = new Dictionary<string, object>
            {
                ["legs"] = rt.Legs.Select(l => new
                {
                    steps = r.Q("steps") == "true" ? l.Steps.Select(s => new
                    {
                        geometry = G(rt.Points.Skip(s.From).Take(s.To - s.From + 1)), maneuver = new { bearing_after = (int)s.BearingAfter, bearing_before = (int)s.BearingBefore, location = L(rt.Points[s.From]), type = s.Type == "waypoint" ? "arrive" : s.Type, modifier = s.Type == "turn" ? s.Modifier : null },
                        mode = mode == "car" ? "driving" : mode == "foot" ? "walking" : "cycling", driving_side = "right", name = s.Name, @ref = s.Ref, weight = Math.Round(s.Duration, 1), duration = Math.Round(s.Duration, 1), distance = Math.Round(s.Distance, 1)
                    }) : null,
                    summary = string.Join(", ", l.Steps.Select(s => s.Name).Where(n => n != "").Distinct().Take(2)), weight = Math.Round(l.Duration, 1), duration = Math.Round(l.Duration, 1), distance = Math.Round(l.Distance, 1)
                }),
                ["weight_name"] = "routability", ["weight"] = Math.Round(rt.Duration, 1), ["duration"] = Math.Round(rt.Duration, 1), ["distance"] = Math.Round(rt.Distance, 1),
            };
            // A simplified overview here keeps only the first and last points and the points where
            // a leg or step starts. OSRM instead simplifies the line geometrically.
            if (r.Q("overview") != "false") route["geometry"] = G(r.Q("overview") == "full" ? rt.Points : rt.Points.Where((x, i) => i == 0 || i == rt.Points.Count - 1 || rt.Legs.Any(l => l.From == i) || rt.Legs.SelectMany(l => l.Steps).Any(s => s.From == i)));
            // Each waypoint echoes the given coordinate, with distance 0 and empty hint and name.
            // OSRM reports the snapped location on the road, the distance to it, and the road
            // name.
            return Resp.Json(new
            {
                code = "Ok", routes = new[] { route },
                waypoints = coords.Select((c, i) => new { hint = "", distance = 0.0, name = "", location = L(c.Value) })
            });
        }
    }
}
