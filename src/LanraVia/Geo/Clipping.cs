/*
 * Clips polylines and polygons in degrees against a north/south/east/west box, and computes
 * enclosed area. ClipSegmentsAtTile and Proper scale degrees by 1e6 into Clipper's integer points,
 * run an intersection with the box as the closed clip path, and scale the result back, so
 * precision is 1e-6 degree. Simple only drops points outside the box, without adding points where
 * lines cross the edge. CalcAreaKm2 works on its own and does no clipping.
 */
using System;
using System.Collections.Generic;
using ClipperLib;
using LanraVia.Geo;
using LanraVia.Cyterix;
using LanraVia.Db;

namespace LanraVia.Geo
{
    public class Clipping
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Segments ClipSegmentsAtTile(Segments segments, LocationArea area )
        {
            // With no area, the input is returned as is: the same object, not a clipped copy.
            if (area == null)
            {
                return segments;
            }

            var box = new List<IntPoint>();
            // Box corners in lon/lat ×1e6 (x = longitude, y = latitude); the first corner is
            // repeated at the end to close the ring.
            box.Add(new IntPoint(area.West * 1000000, area.South * 1000000, 0));
            box.Add(new IntPoint(area.East * 1000000, area.South * 1000000, 0));
            box.Add(new IntPoint(area.East * 1000000, area.North * 1000000, 0));
            box.Add(new IntPoint(area.West * 1000000, area.North * 1000000, 0));
            box.Add(new IntPoint(area.West * 1000000, area.South * 1000000, 0));

            Func<Segment,Segments> clip = new Func<Segment, Segments>((segment) =>
            {
                bool isclosed = false;


                List<IntPoint> s = new List<IntPoint>();
                int counter = 0;

                foreach (var p in segment)
                {
                    // The third IntPoint value numbers each vertex; only X and Y are read back
                    // from the solution.
                    s.Add(new IntPoint(p.Lon * 1000000, p.Lat * 1000000, counter++));
                }

                Clipper c = new Clipper();
                c.AddPath(box, PolyType.ptClip, true);
                // Segments are added as open paths, so the result is made of polyline pieces
                // inside the box, not filled regions.
                c.AddPath(s, PolyType.ptSubject, isclosed);

                PolyTree solution = new PolyTree();

                if (c.Execute(ClipType.ctIntersection, solution, PolyFillType.pftEvenOdd))
                {
                    Segments s1 = new Segments();
                    // Each piece of the solution becomes its own Segment, so a track that leaves
                    // and re-enters the box yields several Segments; the new Trackpoints carry
                    // only Lat and Lon.
                    foreach (var p in solution.Childs)
                    {
                        Segment s2 = new Segment();
                        foreach (var ip in p.Contour)
                        {
                            s2.Add(new Trackpoint() { Lat = ip.Y / 1000000d, Lon = ip.X / 1000000d });
                        }
                        if (s2.Count > 0)
                        {
                            s1.Add(s2);
                        }
                    }
                    return s1;
                }

                // If Execute fails, the method returns null, and the loop below skips that
                // segment.
                return null;
            });

            Segments ss = new Segments();
            foreach (var sx in segments)
            {
                Segments results = clip(sx);

                if (results?.Count > 0)
                {
                    ss.AddRange(results);
                }
            }

            return ss;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ListLatLon Proper(ListLatLon latlonlist, double north, double south, double east, double west)
        {
            // Open or closed clipping follows the input's IsClosed flag.
            bool isclosed = latlonlist.IsClosed;

            var box = new List<IntPoint>();
            box.Add(new IntPoint(west * 1000000, south * 1000000, 0));
            box.Add(new IntPoint(east * 1000000, south * 1000000, 0));
            box.Add(new IntPoint(east * 1000000, north * 1000000, 0));
            box.Add(new IntPoint(west * 1000000, north * 1000000, 0));
            box.Add(new IntPoint(west * 1000000, south * 1000000, 0));

            var s = new List<IntPoint>();
            foreach (var p in latlonlist)
            {
                s.Add(new IntPoint(p.Lon * 1000000, p.Lat * 1000000, 0));
            }

            Clipper c = new Clipper();
            c.AddPath(box, PolyType.ptClip, true);
            c.AddPath(s, PolyType.ptSubject, isclosed);

            PolyTree solution = new PolyTree();

            if (c.Execute(ClipType.ctIntersection, solution, PolyFillType.pftEvenOdd))
            {
                // If clipping splits the path into several pieces, the original unclipped list is
                // returned instead, so the result is always a single list.
                if (solution.ChildCount > 1)
                {
                    return latlonlist;
                }
                ListLatLon r = new ListLatLon();

                foreach (var p in solution.Childs)
                {
                    foreach (var ip in p.Contour)
                    {
                        // Coordinates are narrowed back to float to match LatLon.
                        r.Add(new LatLon() { Lat = (float)(ip.Y / 1000000d), Lon = (float)(ip.X / 1000000d) });
                    }
                }
                return r;
            }

            // A failed Execute returns an empty list, not the input.
            return new ListLatLon();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ListLatLon Simple(ListLatLon latlonlist, double north, double south, double east, double west)
        {
            ListLatLon r = new ListLatLon();
            foreach (var p in latlonlist)
            {
                // Bounds are inclusive; each point is tested alone, so segments that cross the box
                // between two outside points are lost.
                if (p.Lat > north)
                {
                    continue;
                }
                if (p.Lat < south)
                {
                    continue;
                }
                if (p.Lon < west)
                {
                    continue;
                }
                if (p.Lon > east)
                {
                    continue;
                }

                r.Add(p);
            }


            return r;
        }

        /// <summary>
        /// Area enclosed by the points (the polygon closed from the last point back to the first), in km², on a sphere
        /// of the WGS84 equator radius. Fewer than 3 points give 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static double CalcAreaKm2(Segment points)
        {
            if (points == null || points.Count < 3)
            {
                return 0;
            }
            const double radius_km = 6378.137;
            double sum = 0;
            for (int i = 0; i < points.Count; i++)
            {
                var p1 = points[i];
                // The modulo pairs the last point with the first, so the polygon is closed without
                // repeating the first point.
                var p2 = points[(i + 1) % points.Count];
                // Each edge adds its longitude step in radians times (2 + sin lat1 + sin lat2).
                // The sum is a spherical area approximation whose sign depends on winding
                // direction.
                sum += (p2.Lon - p1.Lon) * Math.PI / 180 * (2 + Math.Sin(p1.Lat * Math.PI / 180) + Math.Sin(p2.Lat * Math.PI / 180));
            }
            // The absolute value makes clockwise and counter-clockwise rings give the same
            // positive area.
            return Math.Abs(sum * radius_km * radius_km / 2);
        }
    }
}
