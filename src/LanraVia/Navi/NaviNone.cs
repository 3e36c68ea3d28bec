/*
 * Implements INavi without computing any route: each calculation, sync or async, stores a new
 * error status and returns or reports it. ResultDirectons and ResultTrack are created empty and
 * are never filled here, and ProcessNewLocation only hands back the current Status.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Navi.Profiles;

namespace LanraVia.Navi
{
    /// <summary>The engine of a route whose profile names none: every calculation ends with an error.</summary>
    public class NaviNone : INavi
    {
        public List<RouteWaypoint> ResultDirectons { get; } = new List<RouteWaypoint>();
        public Segment ResultTrack { get; } = new Segment();
        public NaviStatus Status { get; private set; } = NaviStatus.Empty;
        public Action<NaviStatus> StatusAction { get; set; }

        /// <summary>No route: no guidance.</summary>
        public NaviStatus ProcessNewLocation(Coordinate newlocation) => Status;

        public void CalcRoute(List<RouteWaypoint> rwps, Profile profile)
        {
            // The synchronous path reports only through StatusAction and does nothing when none is
            // set.
            StatusAction?.Invoke(Calc());
        }

        public Task<NaviStatus> CalcRouteAsync(List<RouteWaypoint> rwps, Profile profile, ReportProgressDelegate progress)
        {
            // Returns an already completed task, and progress is never called.
            return Task.FromResult(Calc());
        }

        NaviStatus Calc()
        {
            // ResultOk keeps its default false, so the status counts as an error but not as a
            // result.
            Status = new NaviStatus { Error = new InvalidOperationException("No routing engine for this profile") };
            return Status;
        }
    }
}
