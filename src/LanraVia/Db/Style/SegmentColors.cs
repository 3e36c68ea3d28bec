/*
 * Picks the segment coloring that the mark's style flags ask for, builds it and stores it in the
 * caller's reference.
 */
using LanraVia.Geo;
using System.Runtime.CompilerServices;

namespace LanraVia.Db.Style
{
    /// <summary>
    /// Klasse zur Einfärbung der Segmente
    /// </summary>
    public class SegmentColors
    {
        /// <summary>
        /// SegmentColors erstellen, wenn die Einfärbung gebraucht wird.
        /// ggf aufteilen in Farb-Segmente
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Create(IMark mark, Segments segments, bool render_ogl_context, ref ISegmentColors segmentcolors)
        {
            // An existing coloring is kept as it is and counts as success, so repeated calls build
            // it only once.
            if (segmentcolors != null)
            {
                return true;
            }

            EnumsConsts.eFlagsStyle colorsegment = (EnumsConsts.eFlagsStyle)(mark as IMarkStyle).Flagstyle;
            // The flags are tested in a fixed order, so when several are set altitude wins over
            // speed and speed wins over surface.
            if (colorsegment.HasFlag(EnumsConsts.eFlagsStyle.SegmentcolorsAltitude))
            {
                segmentcolors = new AltitudeColors(mark, segments, render_ogl_context);
                return true;
            }
            else if (colorsegment.HasFlag(EnumsConsts.eFlagsStyle.SegmentcolorsSpeed))
            {
                segmentcolors = new SpeedColors(mark, segments, render_ogl_context);
                return true;
            }
            else if (colorsegment.HasFlag(EnumsConsts.eFlagsStyle.SegmentcolorsSurface))
            {
                segmentcolors = new SurfaceColors(mark, segments, render_ogl_context);
                return true;
            }
            // No coloring flag is set, so segmentcolors stays null.
            return false;
        }
    }
}
