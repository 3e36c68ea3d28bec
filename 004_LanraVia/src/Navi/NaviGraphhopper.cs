// Stand-in: the online routing service (GraphHopper) is not reachable from here; this engine lets a route with this
// profile run and ends every calculation with an error, as when the service cannot be reached.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Navi.Profiles;

namespace LanraVia.Navi
{
    /// <summary>The GraphHopper online routing engine (stand-in: the service is not reachable).</summary>
    public class NaviGraphhopper : INavi
    {
        public NaviGraphhopper(Route route, List<RouteWaypoint> rwps)
        {
        }

        public List<RouteWaypoint> ResultDirectons { get; } = new List<RouteWaypoint>();
        public Segment ResultTrack { get; } = new Segment();
        public NaviStatus Status { get; private set; } = NaviStatus.Empty;
        public Action<NaviStatus> StatusAction { get; set; }

        public void CalcRoute(List<RouteWaypoint> rwps, Profile profile)
        {
            StatusAction?.Invoke(Calc());
        }

        public Task<NaviStatus> CalcRouteAsync(List<RouteWaypoint> rwps, Profile profile, ReportProgressDelegate progress)
        {
            return Task.FromResult(Calc());
        }

        NaviStatus Calc()
        {
            Status = new NaviStatus { Error = new InvalidOperationException("The online routing service (GraphHopper) is not reachable") };
            return Status;
        }
    }
}
