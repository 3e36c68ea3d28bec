/*
 * Converts between latitude/longitude and spherical Mercator plane coordinates with the tile-style
 * formula. Longitude maps linearly onto x from 0 to _radius. Latitude maps through the log-tan
 * formula onto y, which runs from 0 at the north limit to _radius at the south limit. The
 * constructor that takes a zoom level fixes _radius, and both conversions scale by it.
 */
using LanraVia.Geo;
using System;
using System.Runtime.CompilerServices;
namespace LanraVia.Maps.Projection
{
    /// <summary>
    /// Pseudo-Mercator projection used by Bing/Google/WebGoogleMapservice.
    /// The only difference to Mercator: the sphere rather than the WGS84 ellipsoid is being used
    /// because this makes the tile computation easier (radius/XY are always the same this way)
    /// </summary>
    public class WebMercator : IMapProjection
    {
        /// <summary>
        /// At ±85.05112878 the log term equals pi, so y lands exactly at 0 and _radius, which makes
        /// the projected world square.
        /// </summary>
        public static LocationArea World { [MethodImpl(MethodImplOptions.NoInlining)] get => new LocationArea(85.05112878, -180, -85.05112878, 180); }
        public LocationArea ValidGeoArea { [MethodImpl(MethodImplOptions.NoInlining)] get => validarea; [MethodImpl(MethodImplOptions.NoInlining)] set => validarea = value; }
        public string Id { [MethodImpl(MethodImplOptions.NoInlining)] get => id; [MethodImpl(MethodImplOptions.NoInlining)] set => id = value; }

        LocationArea validarea = World;
        string id = "WebMercator";

        double _radius;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebMercator(double zoomlevel)
        {
            // Example: zoom 3 gives _radius 8, so x and y each span 0 to 8.
            _radius = Math.Pow(2, zoomlevel);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebMercator()
        {
            _radius = 6378137.0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LatLon2XY(double lat, double lon, out double x, out double y)
        {
            HelperX.Clip(ref lat, ValidGeoArea.South, ValidGeoArea.North);
            HelperX.Clip(ref lon, ValidGeoArea.West, ValidGeoArea.East);

            double latrad = lat * 0.017453292519943295;

            x = (lon + 180) / 360 * _radius;
            // Example: lat 0, lon 0 gives x = _radius/2 and y = (1 - 0)/2 * _radius = _radius/2,
            // the centre of the square.
            y = (1 - (Math.Log(Math.Tan(latrad) + (1 / Math.Cos(latrad))) / Math.PI)) / 2 * _radius;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Coordinate XY2LatLon(double x, double y)
        {
            // Inverse of LatLon2XY: y = _radius/2 gives theta 0, atan(sinh(0)) = 0, so lat 0; x =
            // _radius/2 gives lon 0.
            double theta = Math.PI - 2 * Math.PI * y / _radius; double lon = x / (_radius) * 360 - 180;
            return (new Coordinate(Math.Atan(Math.Sinh(theta)) * 57.29577951308232, lon));
        }
    }
}
