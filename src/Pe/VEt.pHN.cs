using System;

namespace Pe
{
    public static class VEt
    {
        /// <summary>
        /// Turns a point about the origin by an angle in degrees, the same way as
        /// FloatPointExtensions.Rotate: (1,0) turned by 90 gives (0,1).
        /// </summary>
        public static MEa pHN(MEa point, float angle)
        {
            double radians = angle * (Math.PI / 180.0);
            double cos = Math.Cos(radians);
            double sin = Math.Sin(radians);
            return new MEa((float)(cos * point.X - sin * point.Y), (float)(sin * point.X + cos * point.Y));
        }
    }
}
