using LanraVia.Geo;
using LanraVia.Maps.Projection;
using Pe;

namespace SylaNor.Maps.Source
{
    /// <summary>A layer of the map that draws marks (grid, drawings, overlays): a map layer with its area and projection.</summary>
    public interface IDrawingLayer : sUd
    {
        LocationArea Boundingbox { get; }
        IMapProjection ProjectionMap { get; }
    }
}
