// Stand-in for the program's map views (MapsManager), which are not rebuilt here: only what the code in the build
// calls. The active view keeps the cursor location and the marks it is given, and puts the built-in layers
// (DrawingLayerFactory) into its map control, the WorldGlobeOGL stand-in; render requests go to that map control.
// No map is drawn.
using System.Collections.Generic;
using LanraVia.Db;
using LanraVia.Geo;
using SylaNor.Maps.Source;
using SylaNor.Maps.World;

namespace SylaNor.Maps
{
    public class MapsManager
    {
        /// <summary>The map view that has the focus.</summary>
        public MapView Active { get; } = new MapView();

        /// <summary>Asks the active map for a render pass that does what the flags say.</summary>
        public void RenderLoop(eRenderLoopFlags flags) => Active?._mapControlQvm3.Globe.JGIU(flags);

        /// <summary>A command to the active map (settings changed ...): the render pass the flags say.</summary>
        public void DoCmd(eRenderLoopFlags flags) => RenderLoop(flags);

        public class MapView
        {
            public MapControl _mapControlQvm3 = new MapControl();

            /// <summary>The debug rectangles (Settings.Maps.TestDebug.DebugRects) were switched: every tile is drawn again.</summary>
            public void SetDebugRectSetting(bool on) => _mapControlQvm3.Globe.JGIU(eRenderLoopFlags.RedrawAllTiles);
        }

        public class MapControl
        {
            /// <summary>Where the map's cursor stands.</summary>
            public Coordinate CursorLocation { get; set; }

            /// <summary>The map control (renderer stand-in).</summary>
            public WorldGlobeOGL Globe { get; } = new WorldGlobeOGL();

            /// <summary>The marks shown in the map.</summary>
            public List<IMarkEx> Marks { get; } = new List<IMarkEx>();

            /// <summary>Shows the mark; a built-in layer's mark gets its layer.</summary>
            public void AddMark(IMarkEx markex)
            {
                Marks.Add(markex);
                if (DrawingLayerFactory.Create(markex) is DrawingLayer layer)
                {
                    layer.Attach(Globe, markex);
                    Globe.Layer.Add(layer);
                }
                Globe.JGIU(eRenderLoopFlags.LayerDirty);
            }

            public void RemoveMark(IMarkEx markex)
            {
                Marks.Remove(markex);
                Globe.JGIU(eRenderLoopFlags.LayerDirty);
            }
        }
    }
}
