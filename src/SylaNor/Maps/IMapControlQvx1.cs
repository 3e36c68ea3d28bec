using OpenTK;
using SylaNor.Maps.World;
using SylaNor.Maps.World.Shape;

namespace SylaNor.Maps
{
    /// <summary>
    /// The program's map control (its renderer); it is not rebuilt here. Only the members the code in the build
    /// calls are declared: the world shape, the projection of a world point to vertex (screen) space, the layers,
    /// the render-loop request and the shown area.
    /// </summary>
    public interface IMapControlQvx1
    {
        IWorldShape WorldShape { get; }
        Vector2 WorldToVertexVector(Vector3 world);
        /// <summary>The map's layers.</summary>
        LayerCollection Layer { get; }
        /// <summary>Asks the render loop for a pass that does what the flags say.</summary>
        void RequestRender(eRenderLoopFlags flags);
        /// <summary>The part of the world the map shows.</summary>
        LanraVia.Geo.LocationArea CurrentMapDetail { get; }
    }
}
