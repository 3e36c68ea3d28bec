/*
 * Parses GPX with LINQ to XML and builds the program's marks from it. The constructor walks the
 * direct children of the gpx root. Children and Text look elements up by their local name, and
 * Read turns the attributes and child texts of one point into values that it hands to a setter for
 * a waypoint, route point or track point.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using LanraVia.Db;
using LanraVia.Geo;

namespace LanraVia.Xml
{
    /// <summary>
    /// Reads GPX text (1.0 or 1.1): each waypoint becomes a WaypointEx, each route a RouteEx with its route points, each
    /// track a TrackEx with one segment per track segment, in the order of the file. Throws when the text is no GPX.
    /// </summary>
    public class GpxManager
    {
        public List<IMarkEx> Marks { get; } = new List<IMarkEx>();

        public GpxManager(string gpxdata)
        {
            var root = XDocument.Parse(gpxdata).Root;
            // Only the root's local name is checked, so any GPX namespace is accepted.
            if (root == null || root.Name.LocalName != "gpx")
                throw new FormatException("no gpx");
            // Children other than wpt, rte and trk, such as metadata, are skipped.
            foreach (var e in root.Elements())
            {
                if (e.Name.LocalName == "wpt")
                {
                    var wp = new Waypoint();
                    Read(e, (lat, lon, ele, time, name, desc) => { wp.Lat = lat; wp.Lon = lon; wp.Alt = ele; wp.Datetime = time; wp.Name = name; wp.Info = desc; });
                    Marks.Add(new WaypointEx(wp));
                }
                else if (e.Name.LocalName == "rte")
                {
                    var route = new RouteEx(new Route { Name = Text(e, "name"), Info = Text(e, "desc") });
                    foreach (var p in Children(e, "rtept"))
                    {
                        var rwp = new RouteWaypoint();
                        Read(p, (lat, lon, ele, time, name, desc) => { rwp.Lat = lat; rwp.Lon = lon; rwp.Alt = ele; rwp.Datetime = time; rwp.Name = name; rwp.Info = desc; });
                        route.RWPs.Add(rwp);
                    }
                    Marks.Add(route);
                }
                else if (e.Name.LocalName == "trk")
                {
                    // A track with no trkseg gets an empty segment list, and an empty trkseg gives
                    // an empty segment.
                    var segments = new Segments();
                    foreach (var seg in Children(e, "trkseg"))
                    {
                        var segment = new Segment();
                        foreach (var p in Children(seg, "trkpt"))
                        {
                            var tp = new Trackpoint();
                            Read(p, (lat, lon, ele, time, name, desc) => { tp.Lat = lat; tp.Lon = lon; tp.Alt = ele; tp.Datetime = time; tp.Name = name; tp.Info = desc; });
                            segment.Add(tp);
                        }
                        segments.Add(segment);
                    }
                    Marks.Add(new TrackEx(new Track { Name = Text(e, "name"), Info = Text(e, "desc") }) { Track = segments });
                }
            }
        }

        /// <summary>
        /// Matching on LocalName ignores the XML namespace, so elements in the 1.0 and the 1.1
        /// namespace both match.
        /// </summary>
        static IEnumerable<XElement> Children(XElement e, string name) => e.Elements().Where(c => c.Name.LocalName == name);

        /// <summary>
        /// Gives the value of the first child with that name, or null when there is none.
        /// </summary>
        static string Text(XElement e, string name) => Children(e, name).FirstOrDefault()?.Value;

        static void Read(XElement p, Action<double, double, double, DateTime, string, string> set)
        {
            // A missing or unreadable number becomes 0, so a point without lat or ele reads as 0.
            double D(string s) => double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;
            // The time is kept as UTC, and a time without a zone is taken as UTC. A missing or bad
            // time leaves the default DateTime that TryParse sets.
            DateTime.TryParse(Text(p, "time"), CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var time);
            set(D((string)p.Attribute("lat")), D((string)p.Attribute("lon")), D(Text(p, "ele")), time, Text(p, "name"), Text(p, "desc"));
        }
    }
}
