using System.Runtime.CompilerServices;
using LanraVia.Geo;
using Proj4CSharp;

namespace LanraVia.Maps.Projection
{
    /// <summary>
    /// A projection given by a proj4 parameter string ("+proj=utm +zone=32 ...") or an EPSG name ("EPSG:21781"):
    /// WGS84 latitude/longitude to x/y in metres and back. An unusable string throws when the object is made.
    /// </summary>
    public class Proj4
    {
        readonly IProjection _projection;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Proj4(string proj4params)
        {
            _projection = Proj4CSharp.Proj4CSharp.ProjectionFactoryFromName(proj4params);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Proj4 CreateProj4(string proj4params)
        {
            return new Proj4(proj4params);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LatLon2XY(double lat, double lon, out double x, out double y)
        {
            _projection.Forward(lat, lon, out x, out y);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Coordinate XY2LatLon(double x, double y)
        {
            _projection.Inverse(x, y, out double lat, out double lon);
            return new Coordinate(lat, lon);
        }
    }
}
