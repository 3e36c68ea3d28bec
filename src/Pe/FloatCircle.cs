using System;

namespace Pe
{
    public struct FloatCircle
    {
        public float X;

        public float Y;

        public float Radius;

        public FloatPoint GetCenter()
        {
            return new FloatPoint(X, Y);
        }

        public void SetCenter(FloatPoint center)
        {
            X = center.X;
            Y = center.Y;
        }

        public FloatCircle(float x, float y, float radius)
        {
            X = x;
            Y = y;
            Radius = radius;
        }

        public double GetArea()
        {
            return Radius * Radius * Math.PI;
        }

        public double GetCircumference()
        {
            return 2f * Radius * Math.PI;
        }

        public float GetDiameter()
        {
            return Radius * 2f;
        }

        /// <summary>
        /// Circle through three points. The first two and the last two points must not share an X
        /// value, the first two not a Y value, and the points must not be collinear; otherwise a
        /// slope or the centre divides by zero and gives Infinity or NaN.
        /// </summary>
        public FloatCircle(FloatPoint first, FloatPoint second, FloatPoint third)
        {
            // The subtraction is done in float and only the quotient is widened to double.
            double slopeA = (second.Y - first.Y) / (second.X - first.X);
            double slopeB = (third.Y - second.Y) / (third.X - second.X);
            // Intersection of the two chord perpendicular bisectors, solved for X; slopeB - slopeA
            // is zero when the points are collinear.
            double centerX = (slopeA * slopeB * (first.Y - third.Y) + slopeB * (first.X + second.X) - slopeA * (second.X + third.X)) / (2.0 * (slopeB - slopeA));
            double centerY = -1.0 / slopeA * (centerX - ((double)first.X + second.X) / 2.0) + ((double)first.Y + second.Y) / 2.0;
            X = (float)centerX;
            Y = (float)centerY;
            // The radius is measured from the float-rounded centre to the first point.
            Radius = (float)Math.Sqrt((X - first.X) * (X - first.X) + (Y - first.Y) * (Y - first.Y));
        }

        public double DistanceFromEdge(FloatPoint point)
        {
            FloatPoint center = GetCenter();
            double dist = FloatPointExtensions.DistanceTo(center, point);
            double radius = Radius;
            return Math.Abs(dist - radius);
        }
    }
}
