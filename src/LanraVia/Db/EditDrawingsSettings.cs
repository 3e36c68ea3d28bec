/*
 * Settings for drawing edits, implementing IMarkStyle. New entities default to polygons, blue and
 * grey colours, both sizes at 100 and flag style 0, while Symbol and MarkStyleEx stay null until
 * assigned.
 */
using System.Runtime.CompilerServices;

namespace LanraVia.Db
{
    public class EditDrawingsSettings : IMarkStyle
    {
        public DrawingEntityType NewEntitiesType { get; set; } = DrawingEntityType.Polygon;
        public int Color1 { get; set; } = HelperX.ColorBlue;
        public int Color2 { get; set; } = HelperX.ColorGrey;
        public int Size1 { get; set; } = 100;
        public int Size2 { get; set; } = 100;
        public string Symbol { get; set; }
        public int Flagstyle { get; set; } = 0;
        public MarkStyleEx MarkStyleEx { get; set; }
    }
}
