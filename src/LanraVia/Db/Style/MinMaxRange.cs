/*
 * Colors a track's points on a gradient between the smallest and largest value that a subclass
 * reads from each point. It also splits each input segment into runs of equal color for drawing.
 * The base constructor asks the subclass for the minimum and maximum over all segments and gives
 * each point a color. It stores the colors in a flat per-point list and, unless render_ogl_context
 * is set, cuts the segments wherever the color changes. AltitudeColors and SpeedColors take the
 * value from altitude and from speed.
 */
using LanraVia.Geo;
using LanraVia.Cyterix;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System;

namespace LanraVia.Db.Style
{
    public abstract class MinMaxRangeColors : ISegmentColors
    {
        /// <summary>
        /// Holds the output runs, and entry i pairs with Styles[i] because layerend always adds to
        /// both lists together.
        /// </summary>
        private Segments _segments = new Segments();
        private List<SingleStyle> _styles = new List<SingleStyle>();
        /// <summary>
        /// Holds one color per input point, in order across all segments, so GetColor1 takes a flat
        /// index over every point rather than an index within one segment.
        /// </summary>
        private List<int> _colors;

        /// <summary>
        /// GetValue, GetMin and GetMax are all called from the base constructor, before any
        /// subclass constructor body runs.
        /// </summary>
        protected abstract float GetValue(IMarkPoint point);
        protected abstract float GetMin(Segments segments);
        protected abstract float GetMax(Segments segments);

        public Segments Segments
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _segments;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set => _segments = value;
        }

        public List<SingleStyle> Styles
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _styles;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set => _styles = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int GetColor1(int pos)
        {
            return _colors[pos];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MinMaxRangeColors(IMark mark, Segments segments, bool render_ogl_context)
        {
            float minvalue = GetMin(segments);
            float maxvalue = GetMax(segments);

            IMarkStyle markstyle = mark as IMarkStyle;

            // Holds the color of the run being built and is not reset per input segment, so a
            // segment's first point is compared with the last color of the previous one.
            int? startcolor = null;
            int rescolor = 0;
            _colors = new List<int>();

            Segment newseg = null;
            SingleStyle newstyle = null;

            // Starts an empty run whose style takes its line size from the mark's Size1 and has no
            // flags; layerend sets its color when the run ends.
            Action layerstart = () =>
            {
                newseg = new Segment();
                newstyle = new SingleStyle()
                {
                    Size = markstyle.Size1.StyleSizeToLinePixel(),
                    Flagstyle = 0
                };
            };
            Action<int> layerend = (col) =>
            {
                newstyle.Color = col;
                Styles.Add(newstyle);
                Segments.Add(newseg);
            };

            foreach (Segment seg in segments)
            {
                // Einen komplett neuen Layer das erste Mal
                layerstart();

                foreach (IMarkPoint p in seg)                { 
                    
                    // Relative Farbe als Float zwischen 0..1 -> 1 ist maximale Höhe
                    double relative_pos = maxvalue > minvalue ? Math.Round((GetValue(p) - minvalue) / (maxvalue - minvalue), 2) : 0;
                    // With minimum 100, maximum 300 and value 200, the position is 0.5 and the
                    // first argument is 112.5; the minimum gives 225. Rounding to two places
                    // allows only 101 steps, so neighbouring points often share a color. Equal
                    // minimum and maximum give every point position 0.
                    rescolor = HelperX.Hsb2Color(225.0f - ((float)relative_pos) * 225f, 1, 1, 1); // mit 0° anfangen, bei 225 Grad aufhören
                    _colors.Add(rescolor);

                    if (startcolor == null)
                    {
                        startcolor = rescolor;
                    }

                    // In this mode only the per-point colors are used, and each input segment
                    // still yields one empty Segment styled with the very first color.
                    if (render_ogl_context)
                    {
                        continue;
                    }

                    // Erst einmal den vorherigen Punkt anlegen, damit die Linie nicht rückwärts malt
                    newseg.Add(p);

                    // For colors A, A, B, B, points 0 to 2 form a run colored A and points 2 and 3
                    // form a run colored B. The changing point ends the old run and starts the new
                    // one, so the lines join.
                    if (rescolor == startcolor)
                    {
                        continue;
                    }

                    // Alle Segmente mit "layerend" ablegen
                    layerend((int)startcolor);

                    // Einen komplett neuen Layer das erste Mal
                    layerstart();

                    // Erst einmal den vorherigen Punkt anlegen, damit die Linie nicht rückwärts malt
                    newseg.Add(p);

                    startcolor = rescolor;
                }

                layerend((int)startcolor);
            }
        }
    }

    public class AltitudeColors : MinMaxRangeColors
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public AltitudeColors(IMark mark, Segments segments, bool render_ogl_context) : base(mark, segments, render_ogl_context)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override float GetMax(Segments segments)
        {
            return (float)segments.Max(s => s.Max(p => p.Alt));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override float GetMin(Segments segments)
        {
            return (float)segments.Min(s => s.Min(p => p.Alt));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override float GetValue(IMarkPoint point)
        {
            return (float)point.Alt;
        }
    }

    public class SpeedColors : MinMaxRangeColors
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SpeedColors(IMark mark, Segments segments, bool render_ogl_context) : base (mark, segments, render_ogl_context)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override float GetMax(Segments segments)
        {
            return (float)segments.Max(s => s.Max(p => p.Speed));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override float GetMin(Segments segments)
        {
            return (float)segments.Min(s => s.Min(p => p.Speed));
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override float GetValue(IMarkPoint point)
        {
            return (float)point.Speed;
        }
    }

}
