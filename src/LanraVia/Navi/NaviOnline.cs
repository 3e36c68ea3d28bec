using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Localization;
using LanraVia.Navi.Profiles;
using Newtonsoft.Json.Linq;

namespace LanraVia.Navi
{
    /// <summary>
    /// An online routing engine: sends the stations to the service (HelperWeb), reads the answer into the route line
    /// (ResultTrack), the directions (the stations and a turn point for each instruction) and the status with length,
    /// time and summary. A stored route (summary and route line) is taken as already calculated.
    /// </summary>
    public abstract class NaviOnline : INavi
    {
        protected NaviOnline(Route route, List<RouteWaypoint> rwps)
        {
            ResultDirectons = rwps;
            if (route != null && !string.IsNullOrEmpty(route.Summary) && route.Navitrack != null)
            {
                ResultTrack = new Segment(route.Navitrack);
                Status = new NaviStatus { ResultOk = true, ResultSummary = route.Summary };
            }
        }

        public List<RouteWaypoint> ResultDirectons { get; private set; }
        public Segment ResultTrack { get; private set; } = new Segment();
        public NaviStatus Status { get; private set; } = NaviStatus.Empty;
        public Action<NaviStatus> StatusAction { get; set; }
        IDirections _directions;

        /// <summary>Guidance along the route line; it is built on the first fix after a calculation.</summary>
        public NaviStatus ProcessNewLocation(Coordinate newlocation)
        {
            if (Status.ResultOk)
            {
                if (_directions == null)
                    _directions = new DirectionsOnroad(ResultTrack, ResultDirectons, Status);
                _directions.NewLocation(newlocation);
            }
            return Status;
        }

        /// <summary>Name of the service, for the progress text.</summary>
        protected abstract string Service { get; }

        /// <summary>The request URL for the stations.</summary>
        protected abstract string Request(List<RouteWaypoint> stations, Profile profile);

        /// <summary>Reads the answer into the route line and returns the directions; throws with the service's message
        /// when it found no route.</summary>
        protected abstract List<RouteWaypoint> Parse(JObject answer, List<RouteWaypoint> stations, Segment track);

        public async void CalcRoute(List<RouteWaypoint> rwps, Profile profile)
        {
            StatusAction?.Invoke(await CalcRouteAsync(rwps, profile, null));
        }

        public async Task<NaviStatus> CalcRouteAsync(List<RouteWaypoint> rwps, Profile profile, ReportProgressDelegate progress)
        {
            var status = new NaviStatus();
            _directions = null;
            var stations = RouteEx.JustStations(rwps);
            if (stations.Count < 2)
            {
                status.Error = new InvalidOperationException("A route needs at least two stations");
                return Status = status;
            }
            try
            {
                progress?.Invoke(string.Format(AppResources.NaviCalculating, stations.Count, Service), eReportStatus.Working);
                var result = await HelperWeb.DownloadAsyncResult(Request(stations, profile));
                // Services also answer errors in JSON (with an HTTP error code); their message is the better one.
                var answer = result.ResultAsString?.TrimStart().StartsWith("{") == true ? JObject.Parse(result.ResultAsString) : throw new Exception(result.ErrorMessage);
                var track = new Segment();
                var directions = Parse(answer, stations, track);

                status.CountPoints = stations.Count;
                status.LengthMeters = status.TotalDistMeter = directions.Last().TotalMeters;
                status.DurationSeconds = status.TotalSeconds = directions.Last().TotalSeconds;
                status.StartTime = DateTime.Now;
                status.ResultSummary = string.Format(AppResources.TextRouteSummary, status.CountPoints, Units.ToStringDist(status.LengthMeters), Units.ToStringDuration(status.DurationSeconds));
                status.ResultOk = true;
                ResultTrack = track;
                ResultDirectons = directions;
            }
            catch (Exception ex)
            {
                status.Error = ex;
                status.ResultSummary = ex.Message;
            }
            return Status = status;
        }

        /// <summary>A station of the route as a direction: its maneuver, instruction and totals from the start.</summary>
        protected static void Station(List<RouteWaypoint> directions, RouteWaypoint station, eManeuver maneuver, string info, double meters, double seconds)
        {
            station.Maneuver = (int)maneuver;
            station.Info = string.IsNullOrEmpty(info) ? station.Info : Regex.Replace(info, "<[^>]+>", "");
            station.TotalMeters = meters;
            station.TotalSeconds = seconds;
            directions.Add(station);
        }

        /// <summary>A turn point (not a station); none where the last direction already stands.</summary>
        protected static void Turn(List<RouteWaypoint> directions, double lat, double lon, eManeuver maneuver, string info, double meters, double seconds)
        {
            var last = directions.LastOrDefault();
            if (last != null && Math.Abs(last.Lat - lat) < 1e-5 && Math.Abs(last.Lon - lon) < 1e-5)
                return;
            directions.Add(new RouteWaypoint { Lat = lat, Lon = lon, Flags = (int)WaypointEDITFlags.Wpt, Maneuver = (int)maneuver, Info = Regex.Replace(info ?? "", "<[^>]+>", ""), TotalMeters = meters, TotalSeconds = seconds });
        }

        /// <summary>The maneuver a service names (e.g. "turn-slight-left", "sharp right", "BearLeft", "uturn").</summary>
        protected static eManeuver ToManeuver(string name)
        {
            var m = (name ?? "").ToLowerInvariant().Replace("-", "").Replace("_", "").Replace(" ", "");
            bool left = m.Contains("left"), right = m.Contains("right");
            if (m.Contains("uturn") || m.Contains("turnback")) return right ? eManeuver.UTurnRight : eManeuver.UTurnLeft;
            if (m.Contains("roundabout") || m.Contains("rotary")) return eManeuver.RoundAbout;
            if (!left && !right) return eManeuver.Straight;
            if (m.Contains("sharp")) return left ? eManeuver.SharpLeft : eManeuver.SharpRight;
            if (m.Contains("slight") || m.Contains("bear")) return left ? eManeuver.HalfLeft : eManeuver.HalfRight;
            if (m.Contains("keep")) return left ? eManeuver.KeepLeft : eManeuver.KeepRight;
            if (m.Contains("fork")) return left ? eManeuver.ForkLeft : eManeuver.ForkRight;
            if (m.Contains("ramp")) return left ? eManeuver.RampLeft : eManeuver.RampRight;
            return left ? eManeuver.Left : eManeuver.Right;
        }

        /// <summary>lat,lon with five decimals and a dot.</summary>
        protected static string LatLon(RouteWaypoint rwp) => Units.FormatDouble5US(rwp.Lat) + "," + Units.FormatDouble5US(rwp.Lon);
    }
}
