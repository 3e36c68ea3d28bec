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

        /// <summary>The map has a calibration (a mode other than None).</summary>
        public bool IsCalibrated => CalMode != CalMode.None;

        /// <summary>A point known both on the map and on the earth.</summary>
        public class CalibrationPoint
        {
        }
    }
}
