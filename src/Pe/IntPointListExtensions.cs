/*
 * Integer-point counterparts of the float list helpers, plus polyline measurement. GetLength sums
 * segment lengths, and GetPointAtDistance walks the same segments to find a position along them.
 * The polygon test, bounds, centroid, rectangle check and thinning follow the same rules as for
 * FloatPoint, using integer arithmetic where the inputs allow.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Pe
{
    public static class IntPointListExtensions
    {
        public static double GetLength(this IList<IntPoint> points)
        {
            double length = 0.0;
            // Starts at index 1 so each step adds one segment; fewer than two points give 0.
            for (int i = 1; i < points.Count; i++)
            {
                length += IntPointExtensions.DistanceTo(points[i - 1], points[i]);
            }
            return length;
        }

        public static IntPoint GetPointAtDistance(this IList<IntPoint> points, double distance, out float angle)
        {
            double travelled = 0.0;
            for (int i = 1; i < points.Count; i++)
            {
                IntPoint start = points[i - 1];
                IntPoint end = points[i];
                double segment = IntPointExtensions.DistanceTo(start, end);
                // Picks the first segment that reaches past distance, so a zero-length segment is
                // passed over for non-negative distances. For (0,0),(10,0),(10,10) and distance
                // 15, the second segment gives fraction 0.5, point (10,5) and angle 90.
                if (travelled + segment > distance)
                {
                    double fraction = (distance - travelled) / segment;
                    double x = start.X + (end.X - start.X) * fraction;
                    double y = start.Y + (end.Y - start.Y) * fraction;
                    angle = (float)(Math.Atan2(end.Y - start.Y, end.X - start.X) * 180.0 / Math.PI);
                    // The int cast truncates interpolated coordinates toward zero.
                    return new IntPoint((int)x, (int)y);
                }
                travelled += segment;
            }
            // Reached when distance is at least the whole length, or when there are fewer than two
            // points. The caller then gets IntPoint.Empty and angle 0.
            angle = 0f;
            return IntPoint.Empty;
        }

        public static bool ContainsPoint(this IList<IntPoint> polygon, float x, float y)
        {
            IntPoint left;
            IntPoint right;
            bool inside = false;
            if (polygon.Count < 3)
            {
                return inside;
            }
            // As in the float version, starting from the last vertex closes the polygon, and left
            // holds the endpoint with the smaller X.
            IntPoint previous = new IntPoint(polygon[polygon.Count - 1].X, polygon[polygon.Count - 1].Y);
            for (int i = 0; i < polygon.Count; i++)
            {
                IntPoint current = new IntPoint(polygon[i].X, polygon[i].Y);
                if (current.X > previous.X)
                {
                    left = previous;
                    right = current;
                }
                else
                {
                    left = current;
                    right = previous;
                }
                // Uses the same half-open span and below-edge test as the float version. The Y
                // difference on the right is taken in long, so it cannot wrap in int before being
                // multiplied by the float X offset.
                if (current.X < x == x <= previous.X && (y - (long)left.Y) * (right.X - left.X) < ((long)right.Y - (long)left.Y) * (x - left.X))
                {
                    inside = !inside;
                }
                previous = current;
            }
            return inside;
        }

        public static IntRect GetBounds(this IEnumerable<IntPoint> points)
        {
            if (!points.Any())
            {
                // Width and height are max minus min, so one point gives a zero-size rectangle.
                return IntRect.Empty;
            }
            int minX = int.MaxValue;
            int maxX = int.MinValue;
            int minY = int.MaxValue;
            int maxY = int.MinValue;
            foreach (IntPoint point in points)
            {
                if (point.X < minX)
                {
                    minX = point.X;
                }
                if (point.X > maxX)
                {
                    maxX = point.X;
                }
                if (point.Y < minY)
                {
                    minY = point.Y;
                }
                if (point.Y > maxY)
                {
                    maxY = point.Y;
                }
            }
            return new IntRect(minX, minY, maxX - minX, maxY - minY);
        }

        public static FloatPoint GetCentroid(this IEnumerable<IntPoint> points)
        {
            FloatPoint centroid = default(FloatPoint);
            int count = 0;
            foreach (IntPoint point in points)
            {
                centroid.X += point.X;
                centroid.Y += point.Y;
                count++;
            }
            // Sums accumulate in float, so large totals lose precision. An empty sequence gives 0
            // / 0, which is NaN.
            centroid.X /= count;
            centroid.Y /= count;
            return centroid;
        }

        public static bool IsAxisAlignedRectangle(this IEnumerable<IntPoint> points)
        {
            if (points.Count() != 4)
            {
                return false;
            }
            IntRect bounds = GetBounds(points);
            bool topLeft = false;
            bool topRight = false;
            bool bottomLeft = false;
            bool bottomRight = false;
            foreach (IntPoint point in points)
            {
                if (bounds.GetTop() == point.Y)
                {
                    if (bounds.X == point.X)
                    {
                        topLeft = true;
                    }
                    if (bounds.GetRight() == point.X)
                    {
                        topRight = true;
                    }
                }
                if (bounds.GetBottom() == point.Y)
                {
                    if (bounds.X == point.X)
                    {
                        bottomLeft = true;
                    }
                    if (bounds.GetRight() == point.X)
                    {
                        bottomRight = true;
                    }
                }
            }
            // True only when each bounding corner is matched exactly by one of the four points.
            return topLeft & topRight & bottomLeft & bottomRight;
        }

        public static List<IntPoint> RemoveNearDuplicates(this IEnumerable<IntPoint> points, float minDistance)
        {
            float minDistanceSquared = minDistance * minDistance;
            List<IntPoint> results = new List<IntPoint>();
            foreach (IntPoint point in points)
            {
                bool keep = true;
                foreach (IntPoint kept in results)
                {
                    int dx = point.X - kept.X;
                    int dy = point.Y - kept.Y;
                    // Squares are computed in int and compared against a float square. A point
                    // strictly closer than minDistance to any kept point is dropped, so the first
                    // of a close group survives.
                    if (dx * dx + dy * dy < minDistanceSquared)
                    {
                        keep = false;
                        break;
                    }
                }
                if (keep)
                {
                    results.Add(point);
                }
            }
            return results;
        }
    }
}
