// Replacement for the Itinero routing library (not served by any registry): builds the road graph from OSM data read
// with OsmSharp.
using System.Collections.Generic;
using System.Linq;
using Itinero.Attributes;
using Itinero.Profiles;
using OsmSharp;

namespace Itinero.IO.Osm
{
    public static class RouterDbExtensions
    {
        /// <summary>
        /// Adds the ways that at least one of the vehicles can use, with the tags the vehicles read, and the vehicles.
        /// All sources are read before the ways are joined, so a way may use nodes of another source. allCore and
        /// processRestrictions are taken as given: every node of a used way is a vertex, and turn restrictions are
        /// not read.
        /// </summary>
        public static void LoadOsmData(this RouterDb db, IEnumerable<OsmGeo>[] sources, bool allCore, bool processRestrictions, params Vehicle[] vehicles)
        {
            foreach (Vehicle v in vehicles) { db.AddVehicle(v); }
            HashSet<string> meta = new HashSet<string>(vehicles.SelectMany(v => v.MetaWhiteList));

            Dictionary<long, (float, float)> nodes = new Dictionary<long, (float, float)>();
            List<(long[], int)> ways = new List<(long[], int)>();
            foreach (IEnumerable<OsmGeo> source in sources)
            {
                foreach (OsmGeo osmGeo in source)
                {
                    if (osmGeo is Node node && node.Id.HasValue && node.Latitude.HasValue && node.Longitude.HasValue)
                    {
                        nodes[node.Id.Value] = ((float)node.Latitude.Value, (float)node.Longitude.Value);
                    }
                    else if (osmGeo is Way way && way.Nodes != null && way.Nodes.Length > 1 && way.Tags != null)
                    {
                        AttributeCollection tags = new AttributeCollection();
                        foreach (OsmSharp.Tags.Tag t in way.Tags) { tags.AddOrReplace(t.Key, t.Value); }
                        Whitelist whitelist = new Whitelist();
                        bool used = false;
                        foreach (Vehicle v in vehicles)
                        {
                            used |= v.AddToWhiteList(tags, whitelist);
                        }
                        if (!used) { continue; }
                        AttributeCollection kept = new AttributeCollection();
                        foreach (Attribute a in tags.Where(a => whitelist.Contains(a.Key) || meta.Contains(a.Key)))
                        {
                            kept.AddOrReplace(a.Key, a.Value);
                        }
                        ways.Add((way.Nodes, db.AddTagSet(kept)));
                    }
                }
            }

            Dictionary<long, int> vertices = new Dictionary<long, int>();
            foreach ((long[] wayNodes, int tagSet) in ways)
            {
                int previous = -1;
                foreach (long id in wayNodes)
                {
                    (float, float) location;
                    if (!nodes.TryGetValue(id, out location))
                    {
                        // A node outside the extract ends the piece of way before it.
                        previous = -1;
                        continue;
                    }
                    int vertex;
                    if (!vertices.TryGetValue(id, out vertex))
                    {
                        vertex = db.AddVertex(location.Item1, location.Item2);
                        vertices.Add(id, vertex);
                    }
                    if (previous >= 0 && previous != vertex) { db.AddEdge(previous, vertex, tagSet); }
                    previous = vertex;
                }
            }
        }
    }
}
