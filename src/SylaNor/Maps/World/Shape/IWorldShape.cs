using LanraVia.Geo;
using OpenTK;

namespace SylaNor.Maps.World.Shape
{
    /// <summary>
    /// The shape of the world the map engine draws on (plane or globe): CoordinateToWorld places a coordinate in world space;
    /// vertices are stored with Offset added.
    /// </summary>
    public interface IWorldShape
    {
        Vector3 CoordinateToWorld(Coordinate coordinate);
        Vector3 Offset { get; }
    }
}
