using LanraVia.Db;
using LanraVia.Geo;
using OpenTK.Graphics;

namespace SylaNor.Maps.World.Draw
{
    /// <summary>
    /// The line a drawing tool shows from the last fixed point to the mouse: Set fixes both ends and the colour,
    /// set moves the loose end, Clear hides it. The map's renderer (not rebuilt) draws it from Start, End and Color.
    /// </summary>
    public class Rubberband
    {
        public Coordinate Start { get; private set; }
        public Coordinate End { get; private set; }
        public Color4 Color { get; private set; }
        public bool Hidden { get; private set; } = true;
        /// <summary>What the last move asks the map to redraw.</summary>
        public WhatsChanging Changing { get; private set; }

        /// <summary>Starts the line at start, its loose end at end.</summary>
        public void Set(Color4 color, Coordinate start, Coordinate end)
        {
            Color = color;
            Start = start;
            End = end;
            Hidden = false;
            Changing = WhatsChanging.Redraw;
        }

        /// <summary>Moves the loose end to coo.</summary>
        public void set(Coordinate coo, WhatsChanging what)
        {
            End = coo;
            Changing = what;
        }

        /// <summary>Hides the line.</summary>
        public void Clear()
        {
            Hidden = true;
            Start = End = null;
            Changing = WhatsChanging.Redraw;
        }
    }
}
