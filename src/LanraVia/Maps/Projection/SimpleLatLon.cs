/*
 * Maps latitude and longitude to plane coordinates by taking longitude as x and negated latitude
 * as y, so that north ends up at smaller y. XY2LatLon undoes exactly that mapping.
 */
using LanraVia.Geo;
using System.Runtime.CompilerServices;
namespace LanraVia.Maps.Projection
{

    /// <summary>
    /// Simple Latitude/Longitude projection
    /// that just multiplies LatLon with a constant
    /// </summary>
    public class SimpleLatLon : IMapProjection
    {
        public LocationArea ValidGeoArea { [MethodImpl(MethodImplOptions.NoInlining)] get => validarea; [MethodImpl(MethodImplOptions.NoInlining)] set => validarea = value; }
        public string Id { [MethodImpl(MethodImplOptions.NoInlining)] get => id; [MethodImpl(MethodImplOptions.NoInlining)] set => id = value; }

        LocationArea validarea = LocationArea.World;
        string id = "SimpleLatLon";

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LatLon2XY(double lat, double lon, out double x, out double y)
        {
            x = lon * 1d;
            // Example: lat 45, lon 10 gives x 10, y -45, and XY2LatLon(10, -45) returns lat 45,
            // lon 10.
            y = -lat * 1d;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Coordinate XY2LatLon(double x, double y)
        {
            Coordinate p = new Coordinate(-y / 1d, x / 1d);
            return (p);
        }
    }
}
