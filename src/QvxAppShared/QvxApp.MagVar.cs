using System;

namespace QvxAppShared
{
    public partial class QvxApp
    {
        /// <summary>
        /// The magnetic variation (declination) at a position from the earth's main field as a tilted dipole (the
        /// first-degree Gauss coefficients of IGRF-13 for 2020: g10, g11, h11). The field's higher-degree part is
        /// left out, so the value can differ from the real declination by ten degrees and more (in Europe the
        /// dipole gives about -14 degrees where the real value is a few degrees east).
        /// </summary>
        public static class MagVarCalculator
        {
            const double G10 = -29404.8, G11 = -1450.9, H11 = 4652.5;

            /// <summary>Declination in degrees, east positive.</summary>
            public static double SGMagVar(double lat, double lon)
            {
                double phi = lat * Math.PI / 180, lam = lon * Math.PI / 180;
                // Field components of the degree-1 potential at the earth's surface (north, east).
                double north = -G10 * Math.Cos(phi) + (G11 * Math.Cos(lam) + H11 * Math.Sin(lam)) * Math.Sin(phi);
                double east = (G11 * Math.Sin(lam) - H11 * Math.Cos(lam));
                return Math.Atan2(east, north) * 180 / Math.PI;
            }
        }
    }
}
