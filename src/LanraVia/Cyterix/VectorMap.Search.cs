/*
 * Runs a vector map search on a worker thread and returns its hits as waypoint marks. Points of
 * interest are found first by one SQL query whose OR clauses follow the requested fields. Way
 * labels are then matched by a second query, and each way adds the first of its points inside the
 * search area. Errors end up in the result's message rather than being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Portal;

namespace LanraVia.Cyterix
{
    /// <summary>
    /// The vector map as a search source (MultiSearch, eSearchWhere.Cyterix): its points of interest and ways whose
    /// fields named in SearchJob.Key ("pois_name", "pois_info", "key_value" = the style's OSM tags, "ways" = the ways'
    /// names) contain Phrase, within Radius_meter of Center when one is given.
    /// </summary>
    public partial class VectorMap : IOnlinePortal
    {
        public string Description => "Vector map";

        public List<Category> Categories => null;

        public Task<SearchResults> Search(SearchJob thissearch) => Task.Run(() =>
        {
            var res = new SearchResults { Tag = thissearch.Tag };
            try
            {
                // With no Key only way labels are searched; for example, Key "pois_name,ways"
                // matches point labels and way labels.
                var fields = (thissearch.Key ?? "ways").Split(',');
                // Wildcards on both sides let Phrase match anywhere in a field.
                var like = "%" + thissearch.Phrase + "%";
                // The area filter applies only with a positive radius and a valid center;
                // otherwise the whole map is searched.
                var area = thissearch.Radius_meter > 0 && Coordinate.IsCoordinateOk(thissearch.Center) ? new LocationArea(thissearch.Center, thissearch.Radius_meter) : null;
                var or = new List<string>();
                if (fields.Contains("pois_name")) or.Add("[Label] LIKE ?");
                if (fields.Contains("pois_info")) or.Add("[Info] LIKE ?");
                if (fields.Contains("key_value")) or.Add($"[StyleId] IN (SELECT [Id] FROM [{nameof(StyleTags)}] WHERE [Tags] LIKE ?)");
                if (or.Count > 0)
                {
                    // Every OR clause takes the same LIKE pattern, so there is one argument per
                    // clause, followed by the bounding-box and limit arguments in the order of
                    // their placeholders.
                    var args = or.Select(o => (object)like).ToList();
                    string sql = $"SELECT * FROM [{nameof(Poi)}] WHERE ({string.Join(" OR ", or)})";
                    if (area != null)
                    {
                        sql += " AND [Lat] BETWEEN ? AND ? AND [Lon] BETWEEN ? AND ?";
                        args.AddRange(new object[] { area.South, area.North, area.West, area.East });
                    }
                    args.Add(thissearch.MaxResults);
                    foreach (var poi in _connection.Query<Poi>(sql + " LIMIT ?", false, args.ToArray()))
                        res.Marks.Add(new WaypointEx(new PoiMark { Name = poi.Label, Info = poi.Info, Lat = poi.Lat, Lon = poi.Lon, Symbol = poi.Symbol }, null, poi.Id));
                }
                if (fields.Contains("ways"))
                    foreach (var line in _connection.Query<Line>($"SELECT * FROM [{nameof(Line)}] WHERE [Label] LIKE ?", false, like))
                    {
                        // Without an area the first point of the way is taken; with one, a way
                        // with no point inside gives null and is skipped.
                        var at = line.LatLons.FirstOrDefault(p => area == null || area.IsPointIn(new Coordinate(p.Lat, p.Lon), 0));
                        // Ways only fill the room left by the points. A label already among the
                        // marks, from a point or an earlier way, is not added again, so two ways
                        // with the same label give one mark.
                        if (at != null && res.Marks.Count < thissearch.MaxResults && !res.Marks.Any(m => m.Mark.Name == line.Label))
                            res.Marks.Add(new WaypointEx(new PoiMark { Name = line.Label, Lat = at.Lat, Lon = at.Lon }, null, line.Id));
                    }
            }
            catch (Exception ex)
            {
                // Marks found before the failure stay in the result next to the message.
                res.ErrorMessage = HelperX.CreateExeptionMessage(ex, false);
            }
            return res;
        });
    }
}
