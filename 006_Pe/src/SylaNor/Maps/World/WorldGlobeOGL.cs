using OpenTK;
using Pe;
using SylaNor.Maps.World.Shape;

namespace SylaNor.Maps.World
{
    /// <summary>
    /// STAND-IN for the program's OpenGL map control (the globe), which is not rebuilt: it holds the layers and the
    /// tile preparer loop (TilePreparerLoop) that works their jobs, and keeps the render-loop requests (JGIU) in
    /// RenderLoopFlags instead of drawing, and holds the shown area (CurrentMapDetail) as it is set. It has no world shape and projects nothing to the screen.
    /// </summary>
    public class WorldGlobeOGL : IMapControlQvx1
    {
        public WorldGlobeOGL()
        {
            TilePreparerLoop = new KUP(this);
        }

        public KUP TilePreparerLoop { get; }

        public LayerCollection Layer { get; } = new LayerCollection();

        /// <summary>The render-loop requests since the last pass (the stand-in makes no pass).</summary>
        public eRenderLoopFlags RenderLoopFlags { get; private set; }

        public void JGIU(eRenderLoopFlags flags)
        {
            RenderLoopFlags |= flags;
        }

        /// <summary>The part of the world the map shows (set by whoever moves the map; the stand-in has no camera).</summary>
        public LanraVia.Geo.LocationArea CurrentMapDetail { get; set; }

        public IWorldShape WorldShape => null;

        public Vector2 WorldToVertexVector(Vector3 world) => throw new System.NotSupportedException("no renderer");
    }
}
