/*
 * Models a rectangle turned by Angle about its Center, with Size giving its width and height
 * before the turn. GetCorners builds the unturned corners from Center and Size and turns them
 * about Center. GetBounds then reduces those corners to the smallest FloatRect that holds them.
 * Equality compares Center, Size and Angle field by field, and IsEmpty tests equality with the
 * default value.
 */
using System;
using System.Linq;
using System.Collections.Generic;
namespace Pe
{
    public partial struct RotatedRect
    {
        /// <summary>
        /// Every field of default(RotatedRect) is at its default, so IsEmpty is true only when
        /// Center, Size and Angle all match that value under Equals.
        /// </summary>
        public static readonly RotatedRect Empty = default(RotatedRect);
        public FloatPoint Center;
        public FloatSize Size;
        public float Angle;
        public RotatedRect(FloatPoint center, FloatSize size, float angle)
        {
            this.Center = new FloatPoint(center.X, center.Y);
            this.Size = size;
            this.Angle = angle;
        }
        public bool IsEmpty
        {
            get
            {
                return this.Equals(Empty);
            }
        }
        /// <summary>
        /// Takes the least and greatest X and Y over the turned corners, so corners (8, 4), (12,
        /// 4), (12, 6), (8, 6) give FloatRect(8, 4, 4, 2). GetCorners always returns four points,
        /// so Min and Max never see an empty sequence.
        /// </summary>
        public FloatRect GetBounds()
        {
            FloatPoint[] corners = this.GetCorners();
            float minX = Enumerable.Min<FloatPoint>(corners, (FloatPoint x) => x.X);
            float maxX = Enumerable.Max<FloatPoint>(corners, (FloatPoint x) => x.X);
            float minY = Enumerable.Min<FloatPoint>(corners, (FloatPoint x) => x.Y);
            float maxY = Enumerable.Max<FloatPoint>(corners, (FloatPoint x) => x.Y);
            return new FloatRect(minX, minY, maxX - minX, maxY - minY);
        }
        public FloatPoint[] GetCorners()
        {
            // Center and Angle are copied to locals because lambdas inside a struct cannot use
            // instance members of this.
            FloatPoint center = this.Center;
            float angle = this.Angle;
            // Corners move so Center sits at the origin, are turned by Angle, then move
            // back, so the turn is about Center.
            IEnumerable<FloatPoint> moved = Enumerable.Select<FloatPoint, FloatPoint>(this.GetUnrotatedCorners(), (FloatPoint p) => new FloatPoint(p.X - center.X, p.Y - center.Y));
            IEnumerable<FloatPoint> rotated = Enumerable.Select<FloatPoint, FloatPoint>(moved, (FloatPoint p) => p.Rotate(angle));
            IEnumerable<FloatPoint> restored = Enumerable.Select<FloatPoint, FloatPoint>(rotated, (FloatPoint p) => new FloatPoint(p.X + center.X, p.Y + center.Y));
            // ToArray runs the lazy Select chain once, so each call returns a new array.
            return Enumerable.ToArray<FloatPoint>(restored);
        }
        private FloatPoint[] GetUnrotatedCorners()
        {
            // Corners are listed in order around the rectangle. Example: Center (10, 5), GetWidth() 4
            // and GetHeight() 2 give (8, 4), (12, 4), (12, 6), (8, 6).
            float halfWidth = this.Size.GetWidth() / 2f;
            float halfHeight = this.Size.GetHeight() / 2f;
            return new FloatPoint[]
            {
                new FloatPoint(this.Center.X - halfWidth, this.Center.Y - halfHeight),
                new FloatPoint(this.Center.X + halfWidth, this.Center.Y - halfHeight),
                new FloatPoint(this.Center.X + halfWidth, this.Center.Y + halfHeight),
                new FloatPoint(this.Center.X - halfWidth, this.Center.Y + halfHeight)
            };
        }
        /// <summary>
        /// Both conversions give angle zero. IntRect is first cast to FloatRect.
        /// </summary>
        public static implicit operator RotatedRect(IntRect rect)
        {
            return new RotatedRect((FloatRect)rect, 0f);
        }
        public static implicit operator RotatedRect(FloatRect rect)
        {
            return new RotatedRect(rect, 0f);
        }
        public override bool Equals(object obj)
        {
            bool result;
            // Null, or any object that is not a boxed RotatedRect, gives false, and the implicit
            // rectangle conversions are not applied here.
            if (!(obj is RotatedRect))
            {
                result = false;
            }
            else
            {
                RotatedRect other = (RotatedRect)obj;
                // float.Equals treats two NaN angles as equal, unlike ==.
                result = (other.Center.Equals(this.Center) && other.Size.Equals(this.Size) && other.Angle.Equals(this.Angle));
            }
            return result;
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
