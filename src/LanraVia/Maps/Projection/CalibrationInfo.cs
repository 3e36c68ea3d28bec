using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LanraVia.Maps.Projection
{
    /// <summary>
    /// How a map's pixels relate to the earth: the calibration mode and its projection parameters (proj4 string).
    /// </summary>
    public class CalibrationInfo
    {
        public CalMode CalMode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string ProjParams { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>Points known both on the map (pixels) and on the earth.</summary>
        public List<CalibrationPoint> CalibrationPoints { get; set; } = new List<CalibrationPoint>();
        /// <summary>The earth side of the calibration points is lat/lon (X = longitude, Y = latitude), not grid easting/northing.</summary>
        public bool CalPointsAreLatLon { get; set; }
        public GeoDatum Datum { get; set; }
        /// <summary>The grid of the calibration points when they are not lat/lon.</summary>
        public GeoGrid Grid7 { get; set; }

        /// <summary>The map has a calibration (a mode other than None).</summary>
        public bool IsCalibrated => CalMode != CalMode.None;

        /// <summary>A point known both on the map and on the earth.</summary>
        public class CalibrationPoint
        {
            public Point GeoPoint { get; set; }
            public Point MapPoint { get; set; }
        }

        public class Point
        {
            public double X { get; set; }
            public double Y { get; set; }
        }
    }
}
