using System;

namespace Qv7.Declares
{
    /// <summary>
    /// One calibration point of a Qv7 map: the earth (lon, lat, or grid easting/northing) and the pixel (x, y).
    /// Serializable, so renaming or retyping fields breaks previously stored data.
    /// </summary>
    [Serializable()]
    public struct CalibrationPoint
    {
        public double lon;
        public double lat;
        public double x;
        public double y;

        /// <summary>An unused point: all four values are zero.</summary>
        public bool IsEmpty => lon == 0 && lat == 0 && x == 0 && y == 0;
    }
}
