/*
 * Extends the GPX writer through its hooks. It declares the gpxx namespace on the root and appends
 * a sym element to each waypoint. Each route and track also gets a gpxx DisplayColor extension,
 * chosen as the table entry nearest to the mark's first colour.
 */
using System.Linq;
using System.Xml.Linq;
using LanraVia;
using LanraVia.Db;
using LanraVia.Geo;
using QvXApi.Shared.Model;

namespace QvX.Export
{
    /// <summary>GPX 1.1 for Garmin devices: a waypoint carries its symbol name (sym), a track and a route the Garmin
    /// display colour (gpxx extension) nearest to the mark's colour.</summary>
    public class GarminGpxExporter : GpxExporter
    {
        /// <summary>
        /// AddNamespaces declares this URI on the root with the gpxx prefix, so the extension
        /// elements are serialized under that prefix.
        /// </summary>
        static readonly XNamespace Gpxx = "http://www.garmin.com/xmlschemas/GpxExtensions/v3";

        /// <summary>The display colours Garmin devices know, with their RGB.</summary>
        static readonly (string name, int r, int g, int b)[] GarminColors =
        {
            ("Black", 0, 0, 0), ("DarkRed", 139, 0, 0), ("DarkGreen", 0, 100, 0), ("DarkYellow", 139, 139, 0), ("DarkBlue", 0, 0, 139),
            ("DarkMagenta", 139, 0, 139), ("DarkCyan", 0, 139, 139), ("LightGray", 211, 211, 211), ("DarkGray", 169, 169, 169),
            ("Red", 255, 0, 0), ("Green", 0, 255, 0), ("Yellow", 255, 255, 0), ("Blue", 0, 0, 255), ("Magenta", 255, 0, 255),
            ("Cyan", 0, 255, 255), ("White", 255, 255, 255),
        };

        public GarminGpxExporter(MarksExportParameter parameter, ReportProgressDelegate progress) : base(parameter, progress)
        {
        }

        protected override void AddNamespaces(XElement gpx)
        {
            // The base calls this after all marks are added, so the declaration lands on the
            // finished root.
            gpx.Add(new XAttribute(XNamespace.Xmlns + "gpxx", Gpxx.NamespaceName));
        }

        protected override XElement Waypoint(WaypointEx mark)
        {
            var wpt = base.Waypoint(mark);
            // The waypoint's own symbol is kept when it is non-empty and under 64 characters;
            // otherwise "Flag, Blue" is used. It is appended after the base's ele, time, name and
            // desc, which matches GPX, where sym follows desc.
            var symbol = mark.Mark is Waypoint w && !string.IsNullOrEmpty(w.Symbol) && w.Symbol.Length < 64 ? w.Symbol : "Flag, Blue";
            wpt.Add(new XElement(Gpx + "sym", symbol));
            return wpt;
        }

        protected override XElement Route(RouteEx route)
        {
            var rte = base.Route(route);
            // GPX puts a route's extensions before its points, as a track's before its segments.
            var first = rte.Elements().FirstOrDefault(e => e.Name.LocalName == "rtept");
            // A route without stations has no rtept, so the extension goes last.
            if (first != null)
                first.AddBeforeSelf(DisplayColor("RouteExtension", route.Mark as IMarkStyle));
            else
                rte.Add(DisplayColor("RouteExtension", route.Mark as IMarkStyle));
            return rte;
        }

        protected override XElement Track(IMark mark, Segments segments)
        {
            var trk = base.Track(mark, segments);
            // Same placement as for routes. With no segments, the extension is appended at the
            // end.
            var first = trk.Elements().FirstOrDefault(e => e.Name.LocalName == "trkseg");
            if (first != null)
                first.AddBeforeSelf(DisplayColor("TrackExtension", mark as IMarkStyle));
            else
                trk.Add(DisplayColor("TrackExtension", mark as IMarkStyle));
            return trk;
        }

        static XElement DisplayColor(string extension, IMarkStyle style)
        {
            // A mark that is not an IMarkStyle falls back to colour 0. The nearest entry is found
            // by squared RGB distance, and ties keep the earlier entry. For R200 G30 B30, Red
            // scores 55²+30²+30²=4825 and DarkRed scores 61²+30²+30²=5521, so Red is picked.
            var argb = HelperX.Color2Argb(style?.Color1 ?? 0);
            // Color2Argb gives the bytes as B, G, R, A.
            var nearest = GarminColors.OrderBy(c => (c.r - argb[2]) * (c.r - argb[2]) + (c.g - argb[1]) * (c.g - argb[1]) + (c.b - argb[0]) * (c.b - argb[0])).First();
            // This builds extensions, then gpxx:RouteExtension or TrackExtension, then
            // gpxx:DisplayColor holding the colour name.
            return new XElement(Gpx + "extensions", new XElement(Gpxx + extension, new XElement(Gpxx + "DisplayColor", nearest.name)));
        }
    }
}
