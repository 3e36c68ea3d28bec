/*
 * Integer circle with a centre and radius that gives its area, circumference and a point's
 * distance from its edge, and converts implicitly to FloatCircle.
 */
using System;

namespace Pe
{
    public struct IntCircle
    {
        public int X;

        public int Y;

        public int Radius;

        public IntPoint GetCenter()
        {
            return new IntPoint(X, Y);
        }

        public void SetCenter(IntPoint center)
        {
            X = center.X;
            Y = center.Y;
        }

        public IntCircle(int x, int y, int radius)
        {
            X = x;
            Y = y;
            Radius = radius;
        }

        public double GetArea()
        {
            // Radius * Radius is computed in int before widening, so radii above 46340 wrap around
            // in an unchecked context.
            return Radius * Radius * Math.PI;
        }

        public double GetCircumference()
        {
            return 2 * Radius * Math.PI;
        }

        public int GetDiameter()
        {
            return 2 * Radius;
        }

        public double DistanceFromEdge(IntPoint point)
        {
            IntPoint center = GetCenter();
            double dist = IntPointExtensions.DistanceTo(center, point);
            double radius = Radius;
            // The absolute value means a point 3 inside or 3 outside the edge both give 3.
            return Math.Abs(dist - radius);
        }

        public static implicit operator FloatCircle(IntCircle circle)
        {
            return new FloatCircle(circle.X, circle.Y, circle.Radius);
        }
    }
}
