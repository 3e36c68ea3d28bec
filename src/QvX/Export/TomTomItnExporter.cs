using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using LanraVia;
using LanraVia.Db;
using QvXApi.Shared.Model;

namespace QvX.Export
{
    /// <summary>TomTom itinerary (.itn): one line "longitude|latitude|name|type|" per stop, the coordinates in
    /// 1/100000 degree; type 4 is the departure, 2 the destination, 0 a stop between. The stops are the routes'
    /// stations, then the waypoints; an itinerary holds no tracks, they are left out.</summary>
    public class TomTomItnExporter : IDbExportDestination
    {
        readonly MarksExportParameter _parameter;
        readonly ReportProgressDelegate _progress;

        public TomTomItnExporter(MarksExportParameter parameter, ReportProgressDelegate progress)
        {
            _parameter = parameter;
            _progress = progress;
        }

        public int Export(string filename, List<IMarkEx> marks, string creator)
        {
            _progress?.Invoke(Path.GetFileName(filename), eReportStatus.Processing, 0);
            var stops = new List<(IMarkPoint point, string name)>();
            foreach (var route in marks.OfType<RouteEx>())
                stops.AddRange(route.JustStations().Select(s => ((IMarkPoint)s, s.Name)));
            foreach (var waypoint in marks.OfType<WaypointEx>())
                stops.Add(((IMarkPoint)waypoint.Mark, waypoint.Mark.Name));
            var itn = new StringBuilder();
            for (int i = 0; i < stops.Count; i++)
            {
                int type = i == 0 ? 4 : i == stops.Count - 1 ? 2 : 0;
                var name = (stops[i].name ?? "").Replace("|", " ");
                itn.Append($"{(int)System.Math.Round(stops[i].point.Lon * 100000)}|{(int)System.Math.Round(stops[i].point.Lat * 100000)}|{name}|{type}|\r\n");
            }
            File.WriteAllText(filename, itn.ToString(), Encoding.GetEncoding("ISO-8859-1"));
            _progress?.Invoke(Path.GetFileName(filename), eReportStatus.Success, 100);
            return marks.Count(m => m is RouteEx || m is WaypointEx);
        }
    }
}
