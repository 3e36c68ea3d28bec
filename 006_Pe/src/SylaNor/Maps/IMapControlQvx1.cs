using OpenTK;
using SylaNor.Maps.World.Shape;

namespace SylaNor.Maps
{
    /// <summary>
    /// The program's map control (its renderer); it is not rebuilt here. Only the members the code in the build
    /// calls are declared: the world shape and the projection of a world point to vertex (screen) space.
    /// </summary>
    public interface IMapControlQvx1
    {
        IWorldShape WorldShape { get; }
        Vector2 WorldToVertexVector(Vector3 world);
    }
}
