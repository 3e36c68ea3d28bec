using System.Collections.Generic;
using System.Linq;
using LanraVia.Db;
using LanraVia.Geo;

namespace SylaNor.Maps.World.Draw
{
    /// <summary>
    /// Snaps the mouse to the nearest point of the marks in the map (the points of tracks, the waypoints of routes,
    /// the start of other marks) when one lies within Radius meters. The point it snapped to last is kept until a
    /// point is fixed.
    /// </summary>
    public class Magnet
    {
        /// <summary>Snap distance in meters.</summary>
        public double Radius { get; set; }

        /// <summary>The point the mouse snapped to, or null.</summary>
        public Coordinate Snapped { get; private set; }

        public Magnet(double radius)
        {
            Radius = radius;
        }

        /// <summary>coo, or the nearest point of the objects within Radius (kept as Snapped).</summary>
        public Coordinate MagneticMove(Coordinate coo, List<IMarkEx> objects)
        {
            Snapped = null;
            double best = Radius;
            foreach (var p in Points(objects))
            {
                var d = Calculations.CalcDistanceMeter(coo, p);
                if (d <= best)
                {
                    best = d;
                    Snapped = p;
                }
            }
            return Snapped ?? coo;
        }

        /// <summary>Puts the waypoint onto the snapped point, if the mouse snapped to one.</summary>
        public void SnapWaypoint(RouteWaypoint rwp)
        {
            if (Snapped != null)
                rwp.Coordinate = new Coordinate(Snapped.Latitude, Snapped.Longitude) { Altitude = Snapped.Altitude };
            Snapped = null;
        }

        /// <summary>A point was fixed at coo: the snap mark is dropped.</summary>
        public void FixXOR(Coordinate coo)
        {
            Snapped = null;
        }

        static IEnumerable<Coordinate> Points(List<IMarkEx> objects)
        {
            foreach (var m in objects ?? new List<IMarkEx>())
            {
                if (m is TrackEx t)
                    foreach (var p in t.Track.SelectMany(s => s))
                        yield return p.Coordinate;
                else if (m is RouteEx r)
                    foreach (var w in r.RWPs)
                        yield return w.Coordinate;
                else if (m.Startpoint != null)
                    yield return m.Startpoint;
            }
        }
    }
}
