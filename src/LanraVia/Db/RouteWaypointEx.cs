/*
 * Wraps a RouteWaypoint with its view model and, where it can be found, its route as Parent. It
 * acts as a single-point mark whose start point is the station's coordinate and whose bounding
 * area is that point. Saving stores only the station.
 */
using System;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A station of a route together with its route.
    /// </summary>
    public class RouteWaypointEx : IMarkPointEx
    {
        public RouteWaypointEx(RouteWaypoint rwp, RouteEx parent)
        {
            Mark = rwp;
            Parent = parent;
            // With a null parent the view model is null as well.
            Viewmodel = parent?.Viewmodel;
        }

        public RouteWaypointEx(RouteWaypoint rwp, ViewModel viewmodel)
        {
            Mark = rwp;
            Viewmodel = viewmodel;
            // The route is looked up by IdParent; if none is found, Parent stays null.
            var route = viewmodel?.GetMark(rwp.IdParent, EnumsConsts.eDatatypes.Route) as Route;
            if (route != null)
                Parent = new RouteEx(route, viewmodel);
        }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }
        public bool IsReadOnly => Viewmodel?.IsReadOnly ?? false;
        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.RouteWP;
        public string Name2 { get; set; }
        public long ID { get; set; }
        public bool NeedRecalc { get; set; }
        /// <summary>No points.</summary>
        public Segments Track { get; set; }
        public Coordinate Startpoint => (Mark as RouteWaypoint).Coordinate;
        public LocationArea BoundingBox => new LocationArea(Startpoint);
        /// <summary>
        /// The clone goes through the parent constructor, so its view model comes from Parent; a
        /// station without a route gets a clone with no view model.
        /// </summary>
        public IMarkEx Clone => new RouteWaypointEx((RouteWaypoint)Mark.Clone, Parent as RouteEx);

        public void Save(bool full_save)
        {
            Viewmodel?.SavePoint((RouteWaypoint)Mark);
        }

        public IMarkEx Parent { get; }
    }
}
