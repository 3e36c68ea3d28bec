// Replacement for the Itinero routing library (not served by any registry): snaps coordinates to the road graph and
// finds the cheapest path through stops (Dijkstra over the profile's cost per meter).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Itinero.Attributes;
using Itinero.Exceptions;
using Itinero.LocalGeo;
using Itinero.Profiles;

namespace Itinero
{
    public class Router
    {
        private readonly RouterDb _db;

        public Router(RouterDb db)
        {
            _db = db;
        }

        /// <summary>The nearest point, within radius meters, on an edge the profile can use.</summary>
        public Result<RouterPoint> TryResolve(Profile profile, float latitude, float longitude, float radius)
        {
            FactorAndSpeed[] factors = _db.Factors(profile);
            double kx = Math.Cos(latitude * Math.PI / 180.0) * 111320.0, ky = 111320.0;
            RouterPoint best = null;
            double bestDistance = double.MaxValue;
            foreach (int e in _db.EdgesNear(latitude, longitude, radius))
            {
                if (factors[_db.EdgeTags[e]].Value <= 0) { continue; }
                int a = _db.EdgeFrom[e], b = _db.EdgeTo[e];
                double ax = (_db.Longitudes[a] - longitude) * kx, ay = (_db.Latitudes[a] - latitude) * ky;
                double bx = (_db.Longitudes[b] - longitude) * kx, by = (_db.Latitudes[b] - latitude) * ky;
                double dx = bx - ax, dy = by - ay;
                double length2 = dx * dx + dy * dy;
                double t = length2 > 0 ? Math.Max(0, Math.Min(1, -(ax * dx + ay * dy) / length2)) : 0;
                double px = ax + t * dx, py = ay + t * dy;
                double distance = Math.Sqrt(px * px + py * py);
                if (distance <= radius && distance < bestDistance)
                {
                    bestDistance = distance;
                    // The offset stored here is the fraction 0..1 of the edge from its first
                    // vertex. Itinero's own RouterPoint instead keeps its offset as a ushort
                    // scaled to ushort.MaxValue.
                    best = new RouterPoint((float)(latitude + py / ky), (float)(longitude + px / kx), e, (float)t);
                }
            }
            if (best == null)
            {
                return new Result<RouterPoint>(string.Format(CultureInfo.InvariantCulture,
                    "Could not resolve point at [{0}, {1}]: no road for {2} within {3} m.", latitude, longitude, profile.FullName, radius));
            }
            return new Result<RouterPoint>(best);
        }

        /// <summary>The route through the points in their order; RouteNotFoundException when two of them are not joined.</summary>
        public Route Calculate(Profile profile, RouterPoint[] locations)
        {
            FactorAndSpeed[] factors = _db.Factors(profile);
            List<Coordinate> shape = new List<Coordinate>();
            List<int> vertices = new List<int>();
            List<Route.Meta> metas = new List<Route.Meta>();
            List<Route.Stop> stops = new List<Route.Stop>();
            float distance = 0, time = 0;

            for (int i = 0; i < locations.Length; i++)
            {
                if (i == 0)
                {
                    shape.Add(new Coordinate(locations[0].Latitude, locations[0].Longitude));
                    vertices.Add(-1);
                    metas.Add(new Route.Meta() { Shape = 0, Attributes = _db.TagSets[_db.EdgeTags[locations[0].EdgeId]] });
                }
                else
                {
                    foreach (Step step in Leg(factors, locations[i - 1], locations[i]))
                    {
                        float meters = _db.EdgeMeters[step.Edge] * step.Part;
                        Coordinate last = shape[shape.Count - 1];
                        if (meters <= 0 || (last.Latitude == step.Latitude && last.Longitude == step.Longitude))
                        {
                            if (step.Vertex >= 0) { vertices[vertices.Count - 1] = step.Vertex; }
                            continue;
                        }
                        distance += meters;
                        time += meters * factors[_db.EdgeTags[step.Edge]].SpeedFactor;
                        shape.Add(new Coordinate(step.Latitude, step.Longitude));
                        vertices.Add(step.Vertex);
                        metas.Add(new Route.Meta() { Shape = shape.Count - 1, Attributes = _db.TagSets[_db.EdgeTags[step.Edge]], Distance = distance, Time = time });
                    }
                }
                stops.Add(new Route.Stop() { Shape = shape.Count - 1, Coordinate = shape[shape.Count - 1] });
            }
            if (metas.Count > 1) { metas[0].Attributes = metas[1].Attributes; }

            return new Route()
            {
                Shape = shape.ToArray(),
                ShapeMeta = metas.ToArray(),
                Stops = stops.ToArray(),
                TotalDistance = distance,
                TotalTime = time,
                Profile = profile,
                ShapeVertices = vertices.ToArray()
            };
        }

        /// <summary>One piece of a path: the point reached, over which edge and which part of it.</summary>
        private struct Step
        {
            public float Latitude, Longitude;
            public int Vertex, Edge;
            public float Part;
        }

        private float Cost(FactorAndSpeed[] factors, int edge, bool forward, float part)
        {
            FactorAndSpeed f = factors[_db.EdgeTags[edge]];
            return f.CanGo(forward) ? f.Value * _db.EdgeMeters[edge] * part : float.PositiveInfinity;
        }

        private IEnumerable<Step> Leg(FactorAndSpeed[] factors, RouterPoint from, RouterPoint to)
        {
            int ea = from.EdgeId, eb = to.EdgeId;
            float best = float.PositiveInfinity;
            int bestVertex = -1;
            if (ea == eb)
            {
                best = Cost(factors, ea, to.Offset >= from.Offset, Math.Abs(to.Offset - from.Offset));
            }

            // Costs of the vertices, the edge each was reached over, and what is left from a vertex to the target.
            Dictionary<int, float> cost = new Dictionary<int, float>();
            Dictionary<int, int> parent = new Dictionary<int, int>();
            Dictionary<int, float> toTarget = new Dictionary<int, float>();
            PriorityQueue<int, float> queue = new PriorityQueue<int, float>();
            void Seed(int vertex, float c)
            {
                float old;
                if (!float.IsInfinity(c) && (!cost.TryGetValue(vertex, out old) || c < old))
                {
                    cost[vertex] = c;
                    parent[vertex] = -1;
                    queue.Enqueue(vertex, c);
                }
            }
            Seed(_db.EdgeTo[ea], Cost(factors, ea, true, 1 - from.Offset));
            Seed(_db.EdgeFrom[ea], Cost(factors, ea, false, from.Offset));
            float rest = Cost(factors, eb, true, to.Offset);
            if (!float.IsInfinity(rest)) { toTarget[_db.EdgeFrom[eb]] = rest; }
            rest = Cost(factors, eb, false, 1 - to.Offset);
            float other;
            if (!float.IsInfinity(rest) && (!toTarget.TryGetValue(_db.EdgeTo[eb], out other) || rest < other)) { toTarget[_db.EdgeTo[eb]] = rest; }

            int v;
            float c0;
            while (queue.TryDequeue(out v, out c0))
            {
                if (c0 > cost[v]) { continue; }
                if (c0 >= best) { break; }
                float last;
                if (toTarget.TryGetValue(v, out last) && c0 + last < best)
                {
                    best = c0 + last;
                    bestVertex = v;
                }
                foreach (int e in _db.EdgesAt(v))
                {
                    bool forward = _db.EdgeFrom[e] == v;
                    int n = forward ? _db.EdgeTo[e] : _db.EdgeFrom[e];
                    float c = c0 + Cost(factors, e, forward, 1);
                    float old;
                    if (!float.IsInfinity(c) && (!cost.TryGetValue(n, out old) || c < old))
                    {
                        cost[n] = c;
                        parent[n] = e;
                        queue.Enqueue(n, c);
                    }
                }
            }
            if (float.IsInfinity(best))
            {
                throw new RouteNotFoundException("No route found from " + from + " to " + to + ".");
            }

            List<Step> steps = new List<Step>();
            if (bestVertex < 0)
            {
                steps.Add(new Step() { Latitude = to.Latitude, Longitude = to.Longitude, Vertex = -1, Edge = eb, Part = Math.Abs(to.Offset - from.Offset) });
                return steps;
            }
            // Back from the last vertex to the seed vertex, then the pieces of the start and target edges.
            for (int vertex = bestVertex; ; )
            {
                int e = parent[vertex];
                int previous = e < 0 ? -1 : (_db.EdgeTo[e] == vertex ? _db.EdgeFrom[e] : _db.EdgeTo[e]);
                float part = e < 0 ? (vertex == _db.EdgeTo[ea] ? 1 - from.Offset : from.Offset) : 1;
                steps.Add(new Step() { Latitude = _db.Latitudes[vertex], Longitude = _db.Longitudes[vertex], Vertex = vertex, Edge = e < 0 ? ea : e, Part = part });
                if (e < 0) { break; }
                vertex = previous;
            }
            steps.Reverse();
            steps.Add(new Step() { Latitude = to.Latitude, Longitude = to.Longitude, Vertex = -1, Edge = eb, Part = bestVertex == _db.EdgeFrom[eb] ? to.Offset : 1 - to.Offset });
            return steps;
        }
    }
}
