/*
 * Geometric helpers over sequences of FloatPoint: an even-odd point-in-polygon test, a bounding
 * box, the average point, a check that four points are the corners of their bounds, and greedy
 * thinning of points that lie too close together. IsAxisAlignedRectangle builds on GetBounds.
 */
using System.Collections.Generic;
using System.Linq;

namespace Pe
{
    public static class FloatPointListExtensions
    {
        public static bool ContainsPoint(this IList<FloatPoint> polygon, float x, float y)
        {
            FloatPoint winnerAbove;
            FloatPoint winnerBelow;
            bool result = false;
            if (polygon.Count < 3)
            {
                return result;
            }
            // Starting with the last vertex as the previous one closes the polygon, so the edge
            // from the last point back to the first is tested too.
            FloatPoint oldptX = new FloatPoint(polygon[polygon.Count - 1].X, polygon[polygon.Count - 1].Y);
            for (int i = 0; i < polygon.Count; i++)
            {
                FloatPoint newptX = new FloatPoint(polygon[i].X, polygon[i].Y);
                // winnerAbove ends up as the endpoint with the smaller X and winnerBelow as the
                // other, so the X difference used below is never negative.
                if (newptX.X > oldptX.X)
                {
                    winnerAbove = oldptX;
                    winnerBelow = newptX;
                }
                else
                {
                    winnerAbove = newptX;
                    winnerBelow = oldptX;
                }
                // The first half is true only when x lies in the half-open X span of the edge, so
                // a vertex shared by two edges is counted once. The second half, with that
                // positive X span, holds when y is below the edge's height at x. Each such edge
                // flips the result; for the square (0,0),(2,0),(2,2),(0,2) and point (1,1), only
                // the top edge qualifies, giving true.
                if (newptX.X < x == x <= oldptX.X && (y - winnerAbove.Y) * (winnerBelow.X - winnerAbove.X) < (winnerBelow.Y - winnerAbove.Y) * (x - winnerAbove.X))
                {
                    result = !result;
                }
                oldptX = newptX;
            }
            return result;
        }

        public static FloatRect GetBounds(this IEnumerable<FloatPoint> points)
        {
            // The sequence is enumerated twice, here and in the loop. A single point gives a
            // rectangle of zero width and height.
            if (!points.Any())
            {
                return FloatRect.Empty;
            }
            float mX = float.MaxValue;
            float MX = float.MinValue;
            float mY = float.MaxValue;
            float MY = float.MinValue;
            foreach (FloatPoint i in points)
            {
                if (i.X < mX)
                {
                    mX = i.X;
                }
                if (i.X > MX)
                {
                    MX = i.X;
                }
                if (i.Y < mY)
                {
                    mY = i.Y;
                }
                if (i.Y > MY)
                {
                    MY = i.Y;
                }
            }
            return new FloatRect(mX, mY, MX - mX, MY - mY);
        }

        public static FloatPoint GetCentroid(this IEnumerable<FloatPoint> points)
        {
            FloatPoint p = default(FloatPoint);
            int i = 0;
            foreach (FloatPoint j in points)
            {
                p.X += j.X;
                p.Y += j.Y;
                i++;
            }
            // An empty sequence leaves i at 0, so both coordinates become 0 / 0, which is NaN.
            p.X /= i;
            p.Y /= i;
            return p;
        }

        public static bool IsAxisAlignedRectangle(this IEnumerable<FloatPoint> points)
        {
            int count = points.Count();
            if (count != 4)
            {
                return false;
            }
            FloatRect b = GetBounds(points);
            bool t0 = false;
            bool r0 = false;
            bool t2 = false;
            bool r2 = false;
            foreach (FloatPoint j in points)
            {
                if (b.GetTop() == (double)j.Y)
                {
                    if (b.X == (double)j.X)
                    {
                        t0 = true;
                    }
                    if (b.GetRight() == (double)j.X)
                    {
                        r0 = true;
                    }
                }
                if (b.GetBottom() == (double)j.Y)
                {
                    if (b.X == (double)j.X)
                    {
                        t2 = true;
                    }
                    if (b.GetRight() == (double)j.X)
                    {
                        r2 = true;
                    }
                }
            }
            // True only when each of the four bounding corners is matched exactly by some point,
            // with no tolerance.
            return (t0 & r0 & t2 & r2) != false;
        }

        public static List<FloatPoint> RemoveNearDuplicates(this IEnumerable<FloatPoint> points, float minDistance)
        {
            float distFloor = minDistance * minDistance;
            List<FloatPoint> results = new List<FloatPoint>();
            foreach (FloatPoint i in points)
            {
                bool gtfo = true;
                foreach (FloatPoint j in results)
                {
                    float dx = i.X - j.X;
                    float y = i.Y - j.Y;
                    float distfloor = dx * dx + y * y;
                    // Squared distances avoid a square root. A point is dropped only when it is
                    // strictly closer than minDistance to one already kept, so with minDistance 0
                    // even exact duplicates stay. A negative minDistance acts like its absolute
                    // value, and earlier points win.
                    if (distfloor < distFloor)
                    {
                        gtfo = false;
                        break;
                    }
                }
                if (gtfo)
                {
                    results.Add(i);
                }
            }
            return results;
        }
    }
}
