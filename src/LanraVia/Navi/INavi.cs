using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Navi.Profiles;

namespace LanraVia.Navi
{
    /// <summary>
    /// A routing engine bound to one route: calculates the route through its stations with a profile and keeps the
    /// result (the route line, the directions and the status with length, time and summary).
    /// </summary>
    public interface INavi
    {
        /// <summary>Calculates and reports the result through StatusAction.</summary>
        void CalcRoute(List<RouteWaypoint> rwps, Profile profile);
        Task<NaviStatus> CalcRouteAsync(List<RouteWaypoint> rwps, Profile profile, ReportProgressDelegate progress);
        /// <summary>The stations and turns of the calculated route.</summary>
        List<RouteWaypoint> ResultDirectons { get; }
        /// <summary>The calculated route line.</summary>
        Segment ResultTrack { get; }
        NaviStatus Status { get; }
        Action<NaviStatus> StatusAction { get; set; }
        /// <summary>Guidance along the calculated route from a GPS fix: the status updated for the fix.</summary>
        NaviStatus ProcessNewLocation(Coordinate newlocation);
    }
}
