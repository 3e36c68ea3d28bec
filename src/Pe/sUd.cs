using System.Threading;
using System.Threading.Tasks;
using LanraVia.Db;
using LanraVia.Geo;
using SylaNor.Maps.Scene;
using Size = Eto.Drawing.Size;

namespace Pe
{
    /// <summary>
    /// A layer of the map (map, drawing, vector layer): what it shows, whether and in which order it is drawn,
    /// and the rendering of one area into an image, which its tile preparer (TilePreparer) runs per area.
    /// </summary>
    public interface sUd
    {
        IMarkEx MarkEx { get; }
        bool Visible { get; }
        int DrawOrder { get; }
        NU4 TilePreparer { get; }
        /// <summary>The size in pixels of the layer's own tiles; the basemap's sets the size of every layer's images.</summary>
        Size OriginalTilePixelSize { get; }
        /// <summary>The layer's image needs a background (it is not drawn over another layer).</summary>
        bool NeedsBackground();
        /// <summary>Renders the area into the renderer's image; the token abandons it.</summary>
        Task<bool> RenderAsync(LocationArea area, IGraphicsRendererImg32 renderer, sUd source, CancellationToken token);
        /// <summary>New areas are being prepared.</summary>
        void PreparingStarted();
        /// <summary>Every job of the layer is finished.</summary>
        void JobsFinished();
    }
}
