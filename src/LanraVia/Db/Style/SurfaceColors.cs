using System.Collections.Generic;
using LanraVia.Geo;
using LanraVia.Osm;

namespace LanraVia.Db.Style
{
    /// <summary>
    /// Colours a track by the OSM surface of each point: paved green, gravel-like orange, soft ground red, unknown grey.
    /// </summary>
    public class SurfaceColors : ISegmentColors
    {
        readonly List<int> _colors = new List<int>();

        public SurfaceColors(IMark mark, Segments segments, bool render_ogl_context)
        {
            foreach (Segment seg in segments)
            {
                foreach (IMarkPoint p in seg)
                {
                    // TagsSurface: 1..12 paved to stepping_stones, 13..18 unpaved to pebblestone, 19.. ground, dirt, sand ...
                    int index = TagsSurface.GetIndex((p as Trackpoint)?.Surface);
                    if (index == 0)
                        _colors.Add(HelperX.Argb2Color(255, 128, 128, 128));
                    else if (index <= 12)
                        _colors.Add(HelperX.Argb2Color(255, 0, 160, 0));
                    else if (index <= 18)
                        _colors.Add(HelperX.Argb2Color(255, 255, 140, 0));
                    else
                        _colors.Add(HelperX.Argb2Color(255, 200, 0, 0));
                }
            }
        }

        public int GetColor1(int pos)
        {
            return _colors[pos];
        }
    }
}
