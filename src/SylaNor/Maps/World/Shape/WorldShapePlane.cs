// Stand-in for the world shape of the program's renderer, which is not rebuilt: the plain plane the map-control
// stand-in (WorldGlobeOGL) hands to the code that builds geometry (Polylines).
using LanraVia.Geo;
using OpenTK;

namespace SylaNor.Maps.World.Shape
{
    /// <summary>
    /// The world as a plane: x is the longitude and y the latitude in degrees, z is 0; no offset.
    /// </summary>
    public class WorldShapePlane : IWorldShape
    {
        public Vector3 CoordinateToWorld(Coordinate coordinate) => new Vector3((float)coordinate.Longitude, (float)coordinate.Latitude, 0);

        public Vector3 Offset => Vector3.Zero;
    }
}
