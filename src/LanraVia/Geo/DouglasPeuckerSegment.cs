using LanraVia.Db;
using System;
using System.Collections.Generic;

namespace LanraVia.Geo
{
    /// <summary>
    /// Douglas-Peucker thinning of a Segment. All distances are squared and measured in raw degrees
    /// of lat and lon, so the tolerance is in degrees too.
    /// </summary>
    public class DouglasPeuckerSegment
    {
        /// <summary>
        /// Vereinfacht einen Weg mit seinen Trackpunkten (bzw. liefert Wegpunkte für ein Polygon)
        /// </summary>
        /// <param name="points">Eingangsweg</param>
        /// <param name="tolerance">Geometrische Toleranz</param>
        /// <returns>Normale Punktliste, die die nötigen entfernt hat</returns>
        public static Segment Reduce(Segment points, double tolerance, out double milliseconds)
        {
            const int min_needet_points = 5;
            milliseconds = 0;
            // Short or null input is returned unchanged, so callers cannot tell whether thinning
            // happened.
            if (points == null || points.Count < min_needet_points)
            {
                return points;
            }

            DateTime start_time = DateTime.Now;

            int firstpoint = 0;
            int lastpoint = points.Count - 1;
            var point_indexes_to_keep = new List<int>();

            //Vorlaufende lastpoints entfernen. Bei Live-Track wichtig, da es evt Punkte mit koordinaten 0 = Null-Island gibt
            while (lastpoint > firstpoint && points[firstpoint].Coordinate.Equals(points[lastpoint].Coordinate))
            {
                point_indexes_to_keep.Add(lastpoint);
                lastpoint--;
            }
            if (lastpoint - firstpoint < min_needet_points)
            {
                return points;
            }

            point_indexes_to_keep.Add(lastpoint);
            point_indexes_to_keep.Add(firstpoint);

            // PerpendicularDistance returns a squared distance, so the tolerance is squared to
            // match it.
            var tolerance_pow2 = tolerance * tolerance;
            DoReduce(points, firstpoint, lastpoint, tolerance_pow2, ref point_indexes_to_keep);

            Segment retval = new Segment();
            point_indexes_to_keep.Sort();
            foreach (var i in point_indexes_to_keep)
            {
                retval.Add(points[i]);
            }
            milliseconds = (DateTime.Now - start_time).TotalMilliseconds;
            return retval;
        }

        private static void DoReduce(Segment points, int firstPoint, int lastPoint, double tolearance_pow2, ref List<int> pointIndexsToKeep)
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

            // indexFarest stays 0 when no point lies off the baseline, which ends the recursion.
            // The split point belongs to both halves, so an index can be added more than once and
            // then appears twice in the result.
            if (maxDistance > tolearance_pow2 && indexFarest != 0)
            {
                //Add the largest point that exceeds the tolerance
                pointIndexsToKeep.Add(indexFarest);
                DoReduce(points, firstPoint, indexFarest, tolearance_pow2, ref pointIndexsToKeep);
                DoReduce(points, indexFarest, lastPoint, tolearance_pow2, ref pointIndexsToKeep);
            }

        }

        private static double PerpendicularDistance(IMarkPoint point1, IMarkPoint point2, IMarkPoint point)
        {
            //Wenn die verbindungsstrecke zwischen point1 und point2 
            //Die Strecke vom point zu diese Verbindungsstrecke senkrecht steht, ist das
            //das die kürzestemögliche Entfernung vom point2 nach Verbindungsstrecke
            var px = point.Lon - point1.Lon;
            var py = point.Lat - point1.Lat;
            var p2x = point2.Lon - point1.Lon;
            var p2y = point2.Lat - point1.Lat;

            // Get dot product of e1, e2
            var e1e2 = p2x * px + py * p2y;

            //Get squared length of e1
            var lenP2pow2 = p2x * p2x + p2y * p2y;

            // Identical endpoints give a zero-length baseline, and 0 is returned so the division
            // below cannot fail.
            if (lenP2pow2 == 0)
            {
                return 0;
            }
            var factor = e1e2 / lenP2pow2;
            double rx, ry;
            // The factor projects the point onto the baseline. Values outside 0..1 are clamped to
            // the nearer endpoint, so the result is the distance to the segment, not to the
            // infinite line.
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
