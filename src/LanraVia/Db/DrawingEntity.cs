using System;

namespace LanraVia.Db
{
    /// <summary>
    /// A shape of a drawing.
    /// </summary>
    public class DrawingEntity : MarkItem
    {
        /// <summary>The shape's points.</summary>
        public LanraVia.Geo.Segment Segment { get; set; }
        /// <summary>Line colour (0xAARRGGBB) and width (percent).</summary>
        public int Color1 { get; set; }
        public int Size1 { get; set; }
    }
}
