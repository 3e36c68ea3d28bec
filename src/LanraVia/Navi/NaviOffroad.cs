using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanraVia.Db;
using LanraVia.Db.Statistic;
using LanraVia.Geo;
using LanraVia.Navi.Profiles;

namespace LanraVia.Navi
{
    /// <summary>
    /// The off-road engine: the route runs in straight lines from station to station. The stations are the directions;
    /// length and summary come from the statistics of the stations.
    /// </summary>
    public class NaviOffroad : INavi
    {
        readonly Route _route;
        IDirections _directions;

        public NaviOffroad(Route route, List<RouteWaypoint> rwps)
        {
            _route = route;
            ResultDirectons = rwps;
        }

        public List<RouteWaypoint> ResultDirectons { get; private set; }
        public Segment ResultTrack { get; private set; } = new Segment();
        public NaviStatus Status { get; private set; } = NaviStatus.Empty;
        public Action<NaviStatus> StatusAction { get; set; }

        /// <summary>
        /// Steers from the fix straight to the next station (a route made from a track follows the track). The
        /// guidance is built on the first fix after a calculation.
        /// </summary>
        public NaviStatus ProcessNewLocation(Coordinate newlocation)
        {
            if (Status.ResultOk)
            {
                if (_directions == null)
                    _directions = new DirectionsOffroad(ResultDirectons, _route.Profile?.MoreOptions.HasFlag(MoreOptionFlags.TempFollowTrack) == true, Status.TotalDistMeter, Status);
                _directions.NewLocation(newlocation);
            }
            return Status;
        }

        public void CalcRoute(List<RouteWaypoint> rwps, Profile profile)
        {
            StatusAction?.Invoke(Calc(rwps));
        }

        public Task<NaviStatus> CalcRouteAsync(List<RouteWaypoint> rwps, Profile profile, ReportProgressDelegate progress)
        {
            return Task.FromResult(Calc(rwps));
        }

        NaviStatus Calc(List<RouteWaypoint> rwps)
        {
            _directions = null;
            var status = new NaviStatus { OffroadNavi = true };
            if (rwps == null || rwps.Count < 2)
            {
                status.Error = new InvalidOperationException("A route needs at least two stations");
                return Status = status;
            }

            // The statistics of the stations also number them and give each its distance from the start.
            var stations = new Segment();
            rwps.ForEach(stations.Add);
            var stats = new StatsManager(stations);
            stats.CopyStatistics(status);
            status.TotalDistMeter = stats.LengthMeters;
            status.ResultSummary = stats.Summary;
            status.ResultOk = true;

            ResultDirectons = rwps;
            ResultTrack = new Segment(rwps);
            return Status = status;
        }
    }
}
