using LanraVia.Geo;
using System.Runtime.CompilerServices;

namespace LanraVia.Maps.Projection
{
    public static class ProjectionExtensions
    {
        /// <summary>
        /// checks if supplied projection is the same like the current one.
        /// Calls equals and checks the id.
        /// </summary>
        /// <param name="other_projection"></param>
        /// <returns>true if so</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsSame(this IMapProjection source, IMapProjection other_projection)
        {
            // A null argument is never the same projection, even when the source would accept it
            // in Equals.
            if (other_projection == null) { return (false); }

            // Equals is tried first so an implementation can match on more than the id; when it
            // fails, equal ids still count as the same.
            if (source.Equals(other_projection)) { return (true); }

            if (source.Id != other_projection.Id) { return (false); }

            return (true);
        }
        /// <summary>
        /// returns area in projected coordinates, based on the geogrpahical area supplied
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LocationArea ProjectedArea(this IMapProjection source, LocationArea geoarea)
        {
            // Only two corners are projected, so this is exact only when the projection keeps
            // north-west and south-east as the extreme corners.
            LocationArea result = new LocationArea();

            //left
            source.LatLon2XY(geoarea.North, geoarea.West, out result.West, out result.North);
            //right
            source.LatLon2XY(geoarea.South, geoarea.East, out result.East, out result.South);

            return (result);
        }
        /// <summary>
        /// returns area in projected coordinates, based on the geogrpahical area supplied.
        /// This computes the area based on 8 points on the boundary, which is needed
        /// for a geographic area that is very deformed by the projection.
        /// For example very large geographic area on equirectangular projection with a non smallest meridian center.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static LocationArea ProjectedArea8(this IMapProjection source, LocationArea geoarea)
        {
            LocationArea result = new LocationArea();
            // The center supplies the mid latitude and mid longitude for the edge midpoints.
            Coordinate coordinate = geoarea.Center;

            //8 points around
            double x, y;
            // Each of the eight boundary points widens the result through Join, so the extent
            // covers bulges that two corners alone would miss.
            source.LatLon2XY(geoarea.North, geoarea.West, out x, out y);
            result.Join(y, x);
            source.LatLon2XY(geoarea.North, coordinate.Longitude, out x, out y);
            result.Join(y, x);
            source.LatLon2XY(geoarea.North, geoarea.East, out x, out y);
            result.Join(y, x);
            source.LatLon2XY(coordinate.Latitude, geoarea.West, out x, out y);
            result.Join(y, x);
            source.LatLon2XY(coordinate.Latitude, geoarea.East, out x, out y);
            result.Join(y, x);
            source.LatLon2XY(geoarea.South, geoarea.West, out x, out y);
            result.Join(y, x);
            source.LatLon2XY(geoarea.South, coordinate.Longitude, out x, out y);
            result.Join(y, x);
            source.LatLon2XY(geoarea.South, geoarea.East, out x, out y);
            result.Join(y, x);

            // The difference to the two-corner extent is computed but not returned.
            double d = ProjectedArea(source, geoarea).WidthInMeter - result.WidthInMeter;
            d = System.Math.Abs(d);

            return (result);
        }
    }
}
