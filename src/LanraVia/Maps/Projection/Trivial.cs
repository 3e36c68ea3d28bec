using LanraVia.Geo;
using static LanraVia.Geo.Units;
using System.Runtime.CompilerServices;
namespace LanraVia.Maps.Projection
{
    /// <summary>
    /// Trivial: x,y are lon, lat so no projection.
    /// This can be used if one wants to work with pixel coordinates: just map an image from -180 to +180 degree etc
    /// </summary>
    public class Trivial : IMapProjection
    {
        public LocationArea ValidGeoArea { [MethodImpl(MethodImplOptions.NoInlining)] get => validarea; [MethodImpl(MethodImplOptions.NoInlining)] set => validarea = value; }
        public string Id { [MethodImpl(MethodImplOptions.NoInlining)] get => id; [MethodImpl(MethodImplOptions.NoInlining)] set => id = value; }

        /// <summary>
        /// Universe rather than World, since the values may be pixel coordinates outside degree
        /// ranges.
        /// </summary>
        LocationArea validarea = LocationArea.Universe;
        string id = "Trivial";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LatLon2XY(double lat, double lon, out double x, out double y)
        {
            // No negation here, unlike SimpleLatLon, so y grows with latitude.
            x = lon;
            y = lat;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Coordinate XY2LatLon(double x, double y)
        {
            // The result is tagged as pixel units, because x and y are not necessarily degrees.
            Coordinate p = new Coordinate(y, x) { Unit = eUnits.CoordinatePixel };
            return (p);
        }
    }
}
