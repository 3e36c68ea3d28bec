/*
 * Writes the marks as a GPX 1.1 file. Export emits all waypoints, then all routes, then all
 * tracks, keeping input order within each kind and skipping other types. It builds each element
 * through virtual hooks that subclasses override, calls AddNamespaces last, and then saves. The
 * return value counts the written marks.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using LanraVia;
using LanraVia.Db;
using LanraVia.Geo;
using QvXApi.Shared.Model;

namespace QvX.Export
{
    /// <summary>GPX 1.1: each waypoint a wpt, each route a rte of its stations, each track a trk with one trkseg per
    /// segment; the other GPX exporters change how a mark is written.</summary>
    public class GpxExporter : IDbExportDestination
    {
        /// <summary>
        /// Every element is created in this namespace, so it serializes as the document's default
        /// xmlns.
        /// </summary>
        protected static readonly XNamespace Gpx = "http://www.topografix.com/GPX/1/1";

        protected readonly MarksExportParameter _parameter;
        protected readonly ReportProgressDelegate _progress;

        public GpxExporter(MarksExportParameter parameter, ReportProgressDelegate progress)
        {
            _parameter = parameter;
            _progress = progress;
        }

        public int Export(string filename, List<IMarkEx> marks, string creator)
        {
            _progress?.Invoke(Path.GetFileName(filename), eReportStatus.Processing, 0);
            // A null creator is written as an empty attribute.
            var gpx = new XElement(Gpx + "gpx", new XAttribute("version", "1.1"), new XAttribute("creator", creator ?? ""));
            int count = 0;
            // The grouping follows GPX's required order: wpt, then rte, then trk.
            foreach (var mark in marks.OfType<WaypointEx>())
            {
                gpx.Add(Waypoint(mark));
                count++;
            }
            foreach (var mark in marks.OfType<RouteEx>())
            {
                gpx.Add(Route(mark));
                count++;
            }
            foreach (var mark in marks.OfType<TrackEx>())
            {
                gpx.Add(Track(mark.Mark, mark.Track));
                count++;
            }
            // This runs after all children exist, so a subclass can declare the prefixes its
            // elements used.
            AddNamespaces(gpx);
            // Save replaces an existing file and writes the utf-8 declaration first.
            new XDocument(new XDeclaration("1.0", "utf-8", null), gpx).Save(filename);
            _progress?.Invoke(Path.GetFileName(filename), eReportStatus.Success, 100);
            return count;
        }

        protected virtual void AddNamespaces(XElement gpx)
        {
        }

        protected virtual XElement Waypoint(WaypointEx mark)
        {
            // mark.Mark must implement IMarkPoint, or the cast throws InvalidCastException.
            return Point("wpt", (IMarkPoint)mark.Mark, mark.Mark.Name, mark.Mark.Info);
        }

        protected virtual XElement Route(RouteEx route)
        {
            // The name and desc come before the rtept elements, as GPX orders them.
            return new XElement(Gpx + "rte", Texts(route.Mark.Name, route.Mark.Info), route.JustStations().Select(s => Point("rtept", s, s.Name, s.Info)));
        }

        protected virtual XElement Track(IMark mark, Segments segments)
        {
            // Each segment becomes its own trkseg. Track points carry no name or desc.
            return new XElement(Gpx + "trk", Texts(mark.Name, mark.Info),
                segments.Select(segment => new XElement(Gpx + "trkseg", segment.Select(p => Point("trkpt", p, null, null)))));
        }

        protected static IEnumerable<XElement> Texts(string name, string info)
        {
            // A null or empty text produces no element, rather than an empty one.
            if (!string.IsNullOrEmpty(name))
                yield return new XElement(Gpx + "name", name);
            if (!string.IsNullOrEmpty(info))
                yield return new XElement(Gpx + "desc", info);
        }

        protected static XElement Point(string element, IMarkPoint point, string name, string info)
        {
            // ele is always written, so an altitude of 0 gives <ele>0</ele>.
            var e = new XElement(Gpx + element,
                new XAttribute("lat", point.Lat.ToString("0.0000000", CultureInfo.InvariantCulture)),
                new XAttribute("lon", point.Lon.ToString("0.0000000", CultureInfo.InvariantCulture)),
                new XElement(Gpx + "ele", point.Alt.ToString("0.##", CultureInfo.InvariantCulture)));
            // A default DateTime has year 1, so points without a time get no time element.
            if (point.Datetime.Year > 1)
                e.Add(new XElement(Gpx + "time", point.Datetime.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", CultureInfo.InvariantCulture)));
            // The texts go after ele and time, which is GPX's order for point children.
            e.Add(Texts(name, info));
            return e;
        }
    }
}
