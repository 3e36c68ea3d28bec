using OpenTK;
using Pe;
using SylaNor.Maps.World.Shape;

namespace SylaNor.Maps.World
{
    /// <summary>
    /// STAND-IN for the program's OpenGL map control (the globe), which is not rebuilt: it holds the layers and the
    /// tile preparer loop (TilePreparerLoop) that works their jobs, and keeps the render-loop requests (RequestRender) in
    /// RenderLoopFlags instead of drawing, and holds the shown area (CurrentMapDetail) as it is set, which each layer
    /// prepares as one tile. Its world shape is a plain plane; it projects nothing to the screen.
    /// </summary>
    public class WorldGlobeOGL : IMapControlQvx1
    {
        public WorldGlobeOGL()
        {
            var basemap = new Source.DrawingLayer();
            Layer = new LayerCollection { Basemap = basemap };
            _mapDetail = basemap.Boundingbox;
            TilePreparerLoop = new TilePreparerLoop(this);
        }

        public TilePreparerLoop TilePreparerLoop { get; }

        /// <summary>The map's layers; the basemap is a plain layer of 256 pixel tiles over the projection's area (no map is drawn).</summary>
        public LayerCollection Layer { get; }

        /// <summary>The render-loop requests since the last pass (the stand-in makes no pass).</summary>
        public eRenderLoopFlags RenderLoopFlags { get; private set; }

        public void RequestRender(eRenderLoopFlags flags)
        {
            RenderLoopFlags |= flags;
        }

        LanraVia.Geo.LocationArea _mapDetail;

        /// <summary>The part of the world the map shows, at first the basemap's whole area (set by whoever moves the map; the stand-in has no camera).</summary>
        public LanraVia.Geo.LocationArea CurrentMapDetail
        {
            get => _mapDetail;
            set
            {
                _mapDetail = value;
                UpdateVisibleTiles();
            }
        }

        /// <summary>
        /// Each layer prepares the shown area as one tile (the stand-in cuts it into no smaller tiles) at the level of
        /// its width (level 0: 360 degrees, each level half of the one before, 20 at most), and a render pass is asked for.
        /// </summary>
        public void UpdateVisibleTiles()
        {
            var tile = _mapDetail.Clone();
            tile.Level = (int)System.Math.Min(20, System.Math.Max(0, System.Math.Log2(360 / tile.Width)));
            foreach (var layer in Layer)
                (layer.TilePreparer as LayerTilePreparer)?.SetAreas(new System.Collections.Generic.Dictionary<string, LanraVia.Geo.LocationArea> { [tile.LevelKey] = tile });
            RequestRender(eRenderLoopFlags.UpdateVisibleTiles | eRenderLoopFlags.Render);
        }

        /// <summary>The renderer's world shape: a plain plane (WorldShapePlane).</summary>
        public IWorldShape WorldShape { get; } = new WorldShapePlane();

        public Vector2 WorldToVertexVector(Vector3 world) => throw new System.NotSupportedException("no renderer");
    }
}
