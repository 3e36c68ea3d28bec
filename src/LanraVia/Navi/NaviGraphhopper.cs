/*
 * Builds a GraphHopper route request and reads its JSON answer into the route line and directions.
 * Request sends every station as a point parameter, chooses foot, bike or car from the profile,
 * adds shortest weighting and reordering when the profile asks, and picks a German or English
 * locale. Parse fills the track from plain coordinates, reads the visiting order of the stations,
 * and maps each instruction to a station or a turn by its sign. It keeps running meter and second
 * totals for every direction.
 */
using System.Collections.Generic;
using System.Linq;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Navi.Profiles;
using Newtonsoft.Json.Linq;

namespace LanraVia.Navi
{
    /// <summary>The GraphHopper online routing engine; with the option OptionOptimize it also puts the inner stations
    /// in the shortest order.</summary>
    public class NaviGraphhopper : NaviOnline
    {
        /// <summary>
        /// points_encoded=false makes the service send coordinates as plain arrays, which Parse
        /// reads directly.
        /// </summary>
        const string BASEURL = "https://graphhopper.com/api/1/route?{0}&vehicle={1}{2}{3}&points_encoded=false&locale={4}&key=YOUR_GRAPHHOPPER_API_KEY";

        public NaviGraphhopper(Route route, List<RouteWaypoint> rwps) : base(route, rwps)
        {
        }

        protected override string Service => "Graphhopper";

        /// <summary>
        /// With VehicleShortest and OptionOptimize both set, {2}{3} become
        /// "&amp;weighting=shortest&amp;optimize=true"; each unset option adds nothing.
        /// </summary>
        protected override string Request(List<RouteWaypoint> stations, Profile profile)
            => string.Format(BASEURL, string.Join("&", stations.Select(s => "point=" + LatLon(s))), profile.IsWalking ? "foot" : profile.IsBicycle ? "bike" : "car",
                profile.HasFlag(OptionFlags.VehicleShortest) ? "&weighting=shortest" : "", profile.HasOption(MoreOptionFlags.OptionOptimize) ? "&optimize=true" : "",
                LanraVia.Localization.LocalizedStrings.IsGerman ? "de" : "en");

        protected override List<RouteWaypoint> Parse(JObject answer, List<RouteWaypoint> stations, Segment track)
        {
            // An answer without paths is an error; its message becomes the exception text.
            if (answer["paths"] == null)
                throw new System.Exception((string)answer["message"]);
            var path = answer["paths"][0];
            // Each coordinate is [lon, lat], so index 0 is the longitude.
            foreach (var c in path["points"]["coordinates"])
                track.Add(new Trackpoint { Lon = (double)c[0], Lat = (double)c[1] });
            // points_order: the stations in the order the route visits them.
            var order = path["points_order"]?.Select(o => (int)o).ToList() ?? Enumerable.Range(0, stations.Count).ToList();

            // sign: 4 arrive, 5 station reached, -98/-8/8 u-turn, 6 roundabout, -7/7 keep, -3..3 sharp left..sharp right
            var directions = new List<RouteWaypoint>();
            double meters = 0, seconds = 0;
            // Counts intermediate stations reached; the pre-increment below makes the first sign 5
            // take order[1].
            int station = 0;
            foreach (var ins in path["instructions"])
            {
                // Signs not handled as special cases are clamped to -3..3 to index the name table:
                // -2 gives "left", 0 "straight", and -6 clamps to "sharp left".
                int sign = (int)ins["sign"];
                // interval[0] indexes the track filled above, so a turn sits on a route point.
                var p = track[(int)ins["interval"][0]];
                string text = (string)ins["text"];
                // The first instruction always becomes the start, whatever its sign.
                if (directions.Count == 0)
                    Station(directions, stations[order[0]], eManeuver.Start, text, meters, seconds);
                else if (sign == 4)
                    Station(directions, stations[order.Last()], eManeuver.Destination, text, meters, seconds);
                else if (sign == 5)
                    Station(directions, stations[order[++station]], eManeuver.Intermediate, text, meters, seconds);
                else
                    Turn(directions, p.Lat, p.Lon, sign == 6 ? eManeuver.RoundAbout : sign == -7 ? eManeuver.KeepLeft : sign == 7 ? eManeuver.KeepRight : sign == 8 ? eManeuver.UTurnRight : sign == -98 || sign == -8 ? eManeuver.UTurnLeft
                        : ToManeuver(new[] { "sharp left", "left", "slight left", "straight", "slight right", "right", "sharp right" }[System.Math.Clamp(sign, -3, 3) + 3]), text, meters, seconds);
                meters += (double)ins["distance"];
                // time comes in milliseconds: 45000 adds 45 seconds.
                seconds += (double)ins["time"] / 1000;
            }
            // The destination comes only from a sign 4 instruction; nothing is added after the
            // loop.
            return directions;
        }
    }
}
