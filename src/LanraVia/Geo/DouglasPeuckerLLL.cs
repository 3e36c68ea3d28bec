using LanraVia.Cyterix;
using System;
using System.Collections.Generic;

namespace LanraVia.Geo
{
    /// <summary>
    /// Same thinning as DouglasPeuckerSegment but for LatLon lists. Unlike that class, it returns
    /// null instead of the input when there are too few points.
    /// </summary>
    public class DouglasPeuckerLLL
    {
        /// <summary>
        /// Vereinfacht einen Weg mit seinen Trackpunkten (bzw. liefert Wegpunkte für ein Polygon)
        /// </summary>
        /// <param name="points">Eingangsweg</param>
        /// <param name="tolerance">Geometrische Toleranz</param>
        /// <returns>Normale Punktliste, die die nötigen entfernt hat</returns>
        public static List<LatLon> Reduce(List<LatLon> points, double tolerance, out double milliseconds)
        {
            const int min_needet_points = 5;
            milliseconds = 0;
            if (points == null || points.Count < min_needet_points)
            {
                return null;
            }

            DateTime start_time = DateTime.Now;

            int firstpoint = 0;
            int lastpoint = points.Count - 1;
            var point_indexes_to_keep = new List<int>();

            //Vorlaufende lastpoints entfernen. Bei Live-Track wichtig, da es evt Punkte mit koordinaten 0 = Null-Island gibt
            while (lastpoint > firstpoint && points[firstpoint].Equals(points[lastpoint]))
            {
                point_indexes_to_keep.Add(lastpoint);
                lastpoint--;
            }
            if (lastpoint - firstpoint < min_needet_points)
            {
                return null;
            }

            point_indexes_to_keep.Add(lastpoint);
            point_indexes_to_keep.Add(firstpoint);

            // The tolerance is squared because PerpendicularDistance returns a squared distance in
            // degrees.
            var tolerance_pow2 = tolerance * tolerance;
            DoReduce(points, firstpoint, lastpoint, tolerance_pow2, ref point_indexes_to_keep);

            var retval = new List<LatLon>();
            point_indexes_to_keep.Sort();
            foreach (var i in point_indexes_to_keep)
            {
                retval.Add(points[i]);
            }
            milliseconds = (DateTime.Now - start_time).TotalMilliseconds;
            return retval;
        }

        private static void DoReduce(List<LatLon> points, int firstPoint, int lastPoint, double tolearance_pow2, ref List<int> pointIndexsToKeep)
        {
            double maxDistance = 0;
            int indexFarest = 0;

            for (int index = firstPoint; index < lastPoint; index++)
            {
                double distance = PerpendicularDistance(points[firstPoint], points[lastPoint], points[index]);
                if (distance > maxDistance)
                {
                    maxDistance = distance;
                    indexFarest = index;
                }
            }

            // The recursion stops when indexFarest stays 0; the shared split index can be added
            // twice and then appears twice in the output.
            if (maxDistance > tolearance_pow2 && indexFarest != 0)
            {
                //Add the largest point that exceeds the tolerance
                pointIndexsToKeep.Add(indexFarest);
                DoReduce(points, firstPoint, indexFarest, tolearance_pow2, ref pointIndexsToKeep);
                DoReduce(points, indexFarest, lastPoint, tolearance_pow2, ref pointIndexsToKeep);
            }

        }

        private static double PerpendicularDistance(LatLon point1, LatLon point2, LatLon point)
        {
            //Wenn die verbindungsstrecke zwischen point1 und point2 
            //Die Strecke vom point zu diese Verbindungsstrecke senkrecht steht, ist das
            //das die kürzestemögliche Entfernung vom point2 nach Verbindungsstrecke
            var px = point.Lon - point1.Lon;
            var py = point.Lat - point1.Lat;
            var p2x = point2.Lon - point1.Lon;
            var p2y = point2.Lat - point1.Lat;

            // Get dot product of e1, e2
            var e1e2 = px * p2x + py * p2y;

            //Get squared length of e1
            var lenP2pow2 = p2x * p2x + p2y * p2y;

            // There is no zero-length check here. Equal endpoints make this 0/0 = NaN, so every
            // comparison fails and the else branch returns NaN, which never beats maxDistance.
            var factor = e1e2 / lenP2pow2;
            double rx, ry;
            if (factor < 0)
            {
                rx = point1.Lon;
                ry = point1.Lat;
            }
            else
            if (factor > 1)
            {
                rx = point2.Lon;
                ry = point2.Lat;
            }
            else
            {
                rx = point1.Lon + factor * p2x;
                ry = point1.Lat + factor * p2y;

            }
            var dy = point.Lat - ry;
            var dx = point.Lon - rx;

            var pow2 = dy * dy + dx * dx;
            return pow2;

        }

    }
}
