using System.Xml.Linq;
using LanraVia;
using LanraVia.Db;
using QvXApi.Shared.Model;

namespace QvX.Export
{
    /// <summary>GPX for TomTom devices, which take tracks but no GPX routes: a route is written as a track of its
    /// calculated line (its stations' line when it holds none).</summary>
    public class TomTomGpxEporter : GpxExporter
    {
        public TomTomGpxEporter(MarksExportParameter parameter, ReportProgressDelegate progress) : base(parameter, progress)
        {
        }

        protected override XElement Route(RouteEx route)
        {
            var line = route.Track;
            if (line == null || line.Count == 0 || line[0].Count == 0)
                line = new LanraVia.Geo.Segments { new LanraVia.Geo.Segment(route.JustStations()) };
            return Track(route.Mark, line);
        }
    }
}
