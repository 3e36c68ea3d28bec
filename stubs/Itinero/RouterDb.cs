// Replacement for the Itinero routing library (not served by any registry): the road graph of a .qmr package.
// Vertices are the OSM nodes of the ways some vehicle can use; an edge is the straight piece of a way between two
// consecutive nodes and points at the way's whitelisted tags. The vehicles travel along as their Lua text, so a read
// file routes with the same rules it was built with.
//
// File format (little endian, strings as BinaryWriter writes them):
//   byte 9 (the version, read by the callers)
//   int vehicles,   each: string lua
//   int contracted, each: string profile name
//   int tag sets,   each: int count, count x (string key, string value)
//   int vertices,   each: float latitude, float longitude
//   int edges,      each: int from, int to, float meters, int tag set
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Itinero.Attributes;
using Attribute = Itinero.Attributes.Attribute;
using Itinero.Profiles;

namespace Itinero
{
    public class RouterDb
    {
        internal const byte Version = 9;
        private const double CellDegrees = 0.01;

        internal readonly List<Vehicle> Vehicles = new List<Vehicle>();
        private readonly HashSet<string> _contracted = new HashSet<string>();
        internal readonly List<AttributeCollection> TagSets = new List<AttributeCollection>();
        private readonly Dictionary<string, int> _tagSetIds = new Dictionary<string, int>();
        internal readonly List<float> Latitudes = new List<float>();
        internal readonly List<float> Longitudes = new List<float>();
        internal readonly List<int> EdgeFrom = new List<int>();
        internal readonly List<int> EdgeTo = new List<int>();
        internal readonly List<float> EdgeMeters = new List<float>();
        internal readonly List<int> EdgeTags = new List<int>();

        private readonly object _lock = new object();
        private int[] _adjacencyStart, _adjacency;
        private Dictionary<long, List<int>> _cells;
        private readonly Dictionary<Profile, FactorAndSpeed[]> _factors = new Dictionary<Profile, FactorAndSpeed[]>();

        /// <summary>Edges here are the pieces between consecutive OSM nodes, so no edge needs splitting at
        /// maxEdgeDistance.</summary>
        public RouterDb(float maxEdgeDistance = 5000)
        {
        }

        public IEnumerable<Vehicle> GetSupportedVehicles()
        {
            return Vehicles;
        }

        public IEnumerable<Profile> GetSupportedProfiles()
        {
            return Vehicles.SelectMany(v => new[] { v.Fastest(), v.Shortest() });
        }

        public IEnumerable<string> GetContractedProfiles()
        {
            return _contracted;
        }

        /// <summary>Marks the profile as prepared for fast routing; the search is the same either way.</summary>
        public void AddContracted(Profile profile, bool forceEdgeBased = false)
        {
            if (!GetSupportedProfiles().Any(p => p.FullName == profile.FullName))
            {
                throw new ArgumentException("Profile " + profile.FullName + " is not supported by this RouterDb.");
            }
            // This stub only stores the profile's name and ignores forceEdgeBased. Itinero itself
            // builds and stores a contracted graph for the profile here, and makes it edge-based
            // when forceEdgeBased is true.
            _contracted.Add(profile.FullName);
        }

        internal void AddVehicle(Vehicle vehicle)
        {
            if (!Vehicles.Any(v => v.Name == vehicle.Name)) { Vehicles.Add(vehicle); }
        }

        internal int AddTagSet(AttributeCollection tags)
        {
            string key = tags.ToString();
            int id;
            if (!_tagSetIds.TryGetValue(key, out id))
            {
                id = TagSets.Count;
                TagSets.Add(tags);
                _tagSetIds.Add(key, id);
                lock (_lock) { _factors.Clear(); }
            }
            return id;
        }

        internal int AddVertex(float latitude, float longitude)
        {
            Latitudes.Add(latitude);
            Longitudes.Add(longitude);
            return Latitudes.Count - 1;
        }

        internal void AddEdge(int from, int to, int tagSet)
        {
            EdgeFrom.Add(from);
            EdgeTo.Add(to);
            EdgeMeters.Add(LocalGeo.Coordinate.DistanceInMeter(Latitudes[from], Longitudes[from], Latitudes[to], Longitudes[to]));
            EdgeTags.Add(tagSet);
            _adjacency = null;
            _cells = null;
        }

        public void Serialize(Stream stream)
        {
            using (BinaryWriter w = new BinaryWriter(stream, Encoding.UTF8, true))
            {
                w.Write(Version);
                w.Write(Vehicles.Count);
                foreach (Vehicle v in Vehicles) { w.Write(v.Lua); }
                w.Write(_contracted.Count);
                foreach (string c in _contracted) { w.Write(c); }
                w.Write(TagSets.Count);
                foreach (AttributeCollection tags in TagSets)
                {
                    w.Write(tags.Count);
                    foreach (Attribute a in tags)
                    {
                        w.Write(a.Key);
                        w.Write(a.Value);
                    }
                }
                w.Write(Latitudes.Count);
                for (int i = 0; i < Latitudes.Count; i++)
                {
                    w.Write(Latitudes[i]);
                    w.Write(Longitudes[i]);
                }
                w.Write(EdgeFrom.Count);
                for (int i = 0; i < EdgeFrom.Count; i++)
                {
                    w.Write(EdgeFrom[i]);
                    w.Write(EdgeTo[i]);
                    w.Write(EdgeMeters[i]);
                    w.Write(EdgeTags[i]);
                }
            }
        }

        public static RouterDb Deserialize(Stream stream)
        {
            return Deserialize(stream, null);
        }

        /// <summary>Reads the whole graph whatever the profile says.</summary>
        public static RouterDb Deserialize(Stream stream, RouterDbProfile profile)
        {
            RouterDb db = new RouterDb();
            using (BinaryReader r = new BinaryReader(stream, Encoding.UTF8, true))
            {
                int version = stream.ReadByte();
                if (version != Version)
                {
                    throw new InvalidDataException("Cannot read RouterDb version " + version + ", expected " + Version + ".");
                }
                for (int i = r.ReadInt32(); i > 0; i--) { db.Vehicles.Add(new DynamicVehicle(r.ReadString())); }
                for (int i = r.ReadInt32(); i > 0; i--) { db._contracted.Add(r.ReadString()); }
                for (int i = r.ReadInt32(); i > 0; i--)
                {
                    AttributeCollection tags = new AttributeCollection();
                    for (int n = r.ReadInt32(); n > 0; n--) { tags.AddOrReplace(r.ReadString(), r.ReadString()); }
                    db.TagSets.Add(tags);
                }
                for (int i = r.ReadInt32(); i > 0; i--)
                {
                    db.Latitudes.Add(r.ReadSingle());
                    db.Longitudes.Add(r.ReadSingle());
                }
                for (int i = r.ReadInt32(); i > 0; i--)
                {
                    db.EdgeFrom.Add(r.ReadInt32());
                    db.EdgeTo.Add(r.ReadInt32());
                    db.EdgeMeters.Add(r.ReadSingle());
                    db.EdgeTags.Add(r.ReadInt32());
                }
            }
            return db;
        }

        /// <summary>What the profile makes of each tag set, worked out once per profile.</summary>
        internal FactorAndSpeed[] Factors(Profile profile)
        {
            lock (_lock)
            {
                FactorAndSpeed[] f;
                if (!_factors.TryGetValue(profile, out f))
                {
                    f = TagSets.Select(t => profile.FactorAndSpeed(t)).ToArray();
                    _factors.Add(profile, f);
                }
                return f;
            }
        }

        /// <summary>The edges at a vertex.</summary>
        internal IEnumerable<int> EdgesAt(int vertex)
        {
            BuildAdjacency();
            for (int i = _adjacencyStart[vertex]; i < _adjacencyStart[vertex + 1]; i++) { yield return _adjacency[i]; }
        }

        private void BuildAdjacency()
        {
            lock (_lock)
            {
                if (_adjacency != null) { return; }
                int[] start = new int[Latitudes.Count + 1];
                for (int e = 0; e < EdgeFrom.Count; e++)
                {
                    start[EdgeFrom[e] + 1]++;
                    start[EdgeTo[e] + 1]++;
                }
                for (int v = 0; v < Latitudes.Count; v++) { start[v + 1] += start[v]; }
                int[] fill = (int[])start.Clone();
                int[] adjacency = new int[EdgeFrom.Count * 2];
                for (int e = 0; e < EdgeFrom.Count; e++)
                {
                    adjacency[fill[EdgeFrom[e]]++] = e;
                    adjacency[fill[EdgeTo[e]]++] = e;
                }
                _adjacencyStart = start;
                _adjacency = adjacency;
            }
        }

        /// <summary>The edges whose box touches the box of radius meters around the point.</summary>
        internal IEnumerable<int> EdgesNear(float latitude, float longitude, float radius)
        {
            BuildCells();
            double dlat = radius / 111320.0;
            double dlon = radius / (111320.0 * Math.Max(0.01, Math.Cos(latitude * Math.PI / 180.0)));
            HashSet<int> seen = new HashSet<int>();
            for (long y = Cell(latitude - dlat); y <= Cell(latitude + dlat); y++)
            {
                for (long x = Cell(longitude - dlon); x <= Cell(longitude + dlon); x++)
                {
                    List<int> edges;
                    if (_cells.TryGetValue(y * 100000 + x, out edges))
                    {
                        foreach (int e in edges)
                        {
                            if (seen.Add(e)) { yield return e; }
                        }
                    }
                }
            }
        }

        private static long Cell(double degrees)
        {
            return (long)Math.Floor(degrees / CellDegrees);
        }

        private void BuildCells()
        {
            lock (_lock)
            {
                if (_cells != null) { return; }
                Dictionary<long, List<int>> cells = new Dictionary<long, List<int>>();
                for (int e = 0; e < EdgeFrom.Count; e++)
                {
                    int a = EdgeFrom[e], b = EdgeTo[e];
                    for (long y = Cell(Math.Min(Latitudes[a], Latitudes[b])); y <= Cell(Math.Max(Latitudes[a], Latitudes[b])); y++)
                    {
                        for (long x = Cell(Math.Min(Longitudes[a], Longitudes[b])); x <= Cell(Math.Max(Longitudes[a], Longitudes[b])); x++)
                        {
                            List<int> list;
                            if (!cells.TryGetValue(y * 100000 + x, out list)) { cells.Add(y * 100000 + x, list = new List<int>()); }
                            list.Add(e);
                        }
                    }
                }
                _cells = cells;
            }
        }
    }
}
