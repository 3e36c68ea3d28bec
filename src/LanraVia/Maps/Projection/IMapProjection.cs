using LanraVia.Geo;

namespace LanraVia.Maps.Projection
{
    /// <summary>
    /// A map projection: latitude/longitude to the map's x/y and back, within the area where it is valid.
    /// </summary>
    public interface IMapProjection
    {
        string Id { get; set; }
        LocationArea ValidGeoArea { get; set; }
        void LatLon2XY(double lat, double lon, out double x, out double y);
        Coordinate XY2LatLon(double x, double y);
    }
}
