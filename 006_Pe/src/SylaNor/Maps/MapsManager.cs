// Stand-in for the program's map views (MapsManager), which are not rebuilt here (issue 13 joins the map engine):
// only what the code in the build calls. The active view keeps the cursor location it is given; no map is drawn.
using LanraVia.Geo;

namespace SylaNor.Maps
{
    public class MapsManager
    {
        /// <summary>The map view that has the focus.</summary>
        public MapView Active { get; } = new MapView();

        public class MapView
        {
            public MapControl _mapControlQvm3 = new MapControl();
        }

        public class MapControl
        {
            /// <summary>Where the map's cursor stands.</summary>
            public Coordinate CursorLocation { get; set; }
        }
    }
}
