/*
 * Writes the given marks as one CSV file. Export first filters by the selection, then picks a line
 * layout by the mark's runtime type, building the whole text in memory before a single write. It
 * reports progress at 0 and at 100 around the work, and returns how many marks were written, not
 * how many lines.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using LanraVia;
using LanraVia.Db;
using QvXApi.Shared.Model;

namespace QvX.Export
{
    /// <summary>CSV, one line per point under the header Type,Name,Lat,Lon,Alt,Datetime,Info: each waypoint, each
    /// route's stations, each track's points (Name = the track's). With a selection only the marks in it are
    /// written.</summary>
    public class CSVExporter : IDbExportDestination
    {
        readonly MarksExportParameter _parameter;
        readonly ReportProgressDelegate _progress;
        readonly Selection _selection;

        public CSVExporter(MarksExportParameter parameter, ReportProgressDelegate progress, Selection selection)
        {
            _parameter = parameter;
            _progress = progress;
            _selection = selection;
        }

        public int Export(string filename, List<IMarkEx> marks, string creator)
        {
            _progress?.Invoke(Path.GetFileName(filename), eReportStatus.Processing, 0);
            var csv = new StringBuilder("Type,Name,Lat,Lon,Alt,Datetime,Info\r\n");
            int count = 0;
            // When Selection.IsNullOrEmpty holds for the selection, every mark passes; otherwise
            // only marks the selection contains are kept.
            foreach (var mark in marks.Where(m => Selection.IsNullOrEmpty(_selection) || _selection.Contains(m)))
            {
                // A route or track adds one line per point but counts once; a route with no
                // stations still counts and adds no line.
                if (mark is WaypointEx)
                    Line(csv, "Waypoint", mark.Mark.Name, (IMarkPoint)mark.Mark, mark.Mark.Info);
                else if (mark is RouteEx route)
                    route.JustStations().ForEach(s => Line(csv, "Route", route.Mark.Name, s, s.Name));
                else if (mark is TrackEx track)
                    track.Track.SelectMany(s => s).ToList().ForEach(p => Line(csv, "Track", track.Mark.Name, p, null));
                else
                    continue;
                count++;
            }
            // The file is written in one step and replaces any existing file; nothing reaches disk
            // if a mark throws first.
            File.WriteAllText(filename, csv.ToString());
            _progress?.Invoke(Path.GetFileName(filename), eReportStatus.Success, 100);
            return count;
        }

        static void Line(StringBuilder csv, string type, string name, IMarkPoint p, string info)
        {
            // Inner double quotes become apostrophes rather than being doubled, so He said "hi" is
            // written as "He said 'hi'". Null is written as "".
            string Quote(string s) => "\"" + (s ?? "").Replace("\"", "'") + "\"";
            var c = CultureInfo.InvariantCulture;
            // Invariant culture keeps the dot as the decimal separator. Lat 47.5 gives 47.5000000,
            // and Alt 12.345 gives 12.35 while 100 gives 100. The time is converted to UTC without
            // a check for an unset date.
            csv.Append(string.Join(",", type, Quote(name), p.Lat.ToString("0.0000000", c), p.Lon.ToString("0.0000000", c), p.Alt.ToString("0.##", c),
                p.Datetime.ToUniversalTime().ToString("yyyy-MM-dd'T'HH:mm:ss'Z'", c), Quote(info))).Append("\r\n");
        }
    }
}
