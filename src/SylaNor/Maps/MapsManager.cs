// Stand-in for the program's map views (MapsManager), which are not rebuilt here: only what the code in the build
// calls. The active view keeps the cursor location and the marks it is given, and puts the built-in layers
// (DrawingLayerFactory) into its map control, the WorldGlobeOGL stand-in; render requests go to that map control.
// The view holds its dashboard panels, the map control the drawing tool in work. No map is drawn.
using System.Collections.Generic;
using LanraVia.Db;
using LanraVia.Geo;
using SylaNor.Maps.Dashboard;
using SylaNor.Maps.Source;
using SylaNor.Maps.World;
using SylaNor.Maps.World.Draw;

namespace SylaNor.Maps
{
    public class MapsManager
    {
        /// <summary>The map view that has the focus.</summary>
        public MapView Active { get; } = new MapView();

        /// <summary>Asks the active map for a render pass that does what the flags say.</summary>
        public void RenderLoop(eRenderLoopFlags flags) => Active?._mapControlQvm3.Globe.RequestRender(flags);

        /// <summary>A command to the active map (settings changed ...): the render pass the flags say.</summary>
        public void DoCmd(eRenderLoopFlags flags) => RenderLoop(flags);

        public class MapView
        {
            public MapControl _mapControlQvm3 = new MapControl();

            /// <summary>The view's dashboard panels over the map; the map hands them its messages (AddInfo).</summary>
            public List<DashTextPanel> Panels { get; } = new List<DashTextPanel> { new MouseInfoPanel(), new CursorInfoPanel(), new CameraInfoPanel(), new NaviInstructionsPanel(), new GpsCurrentPanel() };

            /// <summary>The debug rectangles (Settings.Maps.TestDebug.DebugRects) were switched: every tile is drawn again.</summary>
            public void SetDebugRectSetting(bool on) => _mapControlQvm3.Globe.RequestRender(eRenderLoopFlags.RedrawAllTiles);
        }

        public class MapControl
        {
            /// <summary>Where the map's cursor stands.</summary>
            public Coordinate CursorLocation { get; set; }

            /// <summary>The map control (renderer stand-in).</summary>
            public WorldGlobeOGL Globe { get; } = new WorldGlobeOGL();

            /// <summary>The marks shown in the map.</summary>
            public List<IMarkEx> Marks { get; } = new List<IMarkEx>();

            /// <summary>The drawing tools' host (progress of their long jobs).</summary>
            public DrawManager DrawManager { get; } = new DrawManager();

            /// <summary>The drawing tool that takes the map's mouse and key events.</summary>
            public IDrawInMap Drawing { get; private set; } = new NotDrawing();

            /// <summary>Switches the tool in work off and the tool on: it starts a new drawing.</summary>
            public void StartDrawing(IDrawInMap tool)
            {
                Drawing.IsActive = false;
                Drawing = tool;
                tool.IsActive = true;
            }

            /// <summary>Shows the mark; a built-in layer's mark gets its layer.</summary>
            public void AddMark(IMarkEx markex)
            {
                Marks.Add(markex);
                if (DrawingLayerFactory.Create(markex) is DrawingLayer layer)
                {
                    layer.Attach(Globe, markex);
                    Globe.Layer.Add(layer);
                    Globe.UpdateVisibleTiles();
                }
                Globe.RequestRender(eRenderLoopFlags.LayerDirty);
            }

            public void RemoveMark(IMarkEx markex)
            {
                Marks.Remove(markex);
                Globe.RequestRender(eRenderLoopFlags.LayerDirty);
            }
        }
    }
}
