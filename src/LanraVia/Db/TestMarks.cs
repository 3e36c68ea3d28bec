/*
 * Builds fixed sample selections for tests: two waypoints in category 1, one track and one offroad
 * route. Each is wrapped in a Selection, so callers get ready-made input without a database.
 */
using LanraVia.Geo;
using LanraVia.Navi.Profiles;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace LanraVia.Db
{
    public class TestMarks
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Selection SelectionWps()
        {
            // Both waypoints sit near latitude -22, longitude 18, and the second is offset by 0.1
            // in latitude and 0.2 in longitude.
            List<Waypoint> lwps = new List<Waypoint>()
            {
                new Waypoint() { Name = "wWp 1-1", IdCat = 1, Info = "erster wp", Lat = -22, Lon = 18 },
                new Waypoint() { Name = "wWp 1-2", IdCat = 1, Info = "zweiter wp", Lat = -22.1, Lon = 18.2 }
            };
            return new Selection(lwps.Select(m => DbHelper.NewMarkEx(m)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Selection SelectionTracks()
        {
            // Three trackpoints step south by 0.1 degrees along longitude 18, and IdParent 1
            // matches the track Id set below.
            Segments segments = new Segments(new List<Trackpoint>() { 
                new Trackpoint() { IdParent = 1, Lat = -22.1,  Lon = 18  },
                new Trackpoint() { IdParent = 1, Lat = -22.2,  Lon = 18  },
                new Trackpoint() { IdParent = 1, Lat = -22.3,  Lon = 18  } });

            TrackEx trackex = new TrackEx(new Track() { Name = "track1", Id = 1 });
            // The segments are attached after construction through the Track property.
            trackex.Track = segments;
            return new Selection(trackex);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Selection SelectionRoutes()
        {
            // Uses the same three-point layout as the track, with IdParent 1 linking each point to
            // route Id 1.
            List<RouteWaypoint> routepoints = new List<RouteWaypoint>()
            {
                 new RouteWaypoint() { IdParent = 1 , Name = "rwp1", Lat = -22.1, Lon = 18},
                 new RouteWaypoint() { IdParent = 1 , Name = "rwp2", Lat = -22.2, Lon = 18},
                 new RouteWaypoint() { IdParent = 1 , Name = "rwp3", Lat = -22.3, Lon = 18}
            };

            RouteEx routeex = new RouteEx(new Route() {  Name = "route1", Id = 1 , Profile = Profile.CreateOffroadProfile})
            {
                RWPs = routepoints
            };
            return new Selection(routeex);
        }

    }
}
