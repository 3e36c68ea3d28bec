using System.Threading;
using System.Threading.Tasks;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Maps.Projection;
using Pe;
using SylaNor.Maps.Scene;
using SylaNor.Maps.World;
using Size = Eto.Drawing.Size;

namespace SylaNor.Maps.Source
{
    /// <summary>
    /// A map layer that shows a mark's drawing entities (a DrawingEx). The map control renders the layer per area
    /// (tile) through its tile preparer (RenderAsync); the layer's ShowGraphicsAsync makes the entities for the area and
    /// DrawMarkEx hands them on. The drawing of the entities into the image is the program's renderer, which is not
    /// rebuilt (a plain stand-in: DrawMarkEx only asks the map for a render pass).
    /// </summary>
    public class DrawingLayer : IDrawingLayer
    {
        protected IMapControlQvx1 _mapControl;
        /// <summary>The map's main layer (its basemap); a map without one has a plain layer over the projection's valid area.</summary>
        protected IDrawingLayer _mainLayer;
        /// <summary>The area (tile) being rendered.</summary>
        protected LocationArea _tile;

        public IMarkEx MarkEx { get; private set; }
        public bool Visible => MarkEx?.Mark?.Visible ?? true;
        public int DrawOrder { get; set; }
        public NU4 TilePreparer { get; private set; }
        public Size OriginalTilePixelSize => new Size(256, 256);
        public IMapProjection ProjectionMap { get; set; } = new WebMercator(0);

        public virtual LocationArea Boundingbox => MarkEx?.BoundingBox ?? ProjectionMap.ValidGeoArea;

        /// <summary>Puts the layer into the map for the mark.</summary>
        public void Attach(IMapControlQvx1 mapControl, IMarkEx markEx)
        {
            _mapControl = mapControl;
            MarkEx = markEx;
            _mainLayer = mapControl.Layer.Basemap as IDrawingLayer ?? new DrawingLayer();
            TilePreparer = new LayerTilePreparer(this, mapControl);
        }

        /// <summary>Drawing layers are drawn over another layer.</summary>
        public bool NeedsBackground() => false;

        public async Task<bool> RenderAsync(LocationArea area, IGraphicsRendererImg32 renderer, sUd source, CancellationToken token)
        {
            _tile = area;
            await ShowGraphicsAsync(token, renderer);
            return !token.IsCancellationRequested;
        }

        public void PreparingStarted()
        {
        }

        public void JobsFinished()
        {
        }

        /// <summary>Makes the layer's content for the area _tile.</summary>
        protected virtual Task ShowGraphicsAsync(CancellationToken cancellationtoken, IGraphicsRendererImg32 graphics)
        {
            return Task.CompletedTask;
        }

        /// <summary>Hands the drawing's entities to the renderer (stand-in: asks the map for a render pass).</summary>
        protected void DrawMarkEx(DrawingEx drawingEx, WhatsChanging what)
        {
            _mapControl?.RequestRender(eRenderLoopFlags.Render);
        }
    }
}
