/*
 * Serializable plain-field record of grid values holding a GeoDatum, converted into a
 * LanraVia.Maps.Projection.GeoGrid whose Datum comes from the held datum's own conversion.
 */
using System;


namespace Qv7.Declares
{
    [Serializable()]
    public class GeoGrid
    {
        public string name;
        public string prefix;
        public string proj;
        public string info;
        public GeoDatum datum;
        public double k;
        public double lon_0;
        public double lat_0;
        public double lat_1;
        public double lat_2;
        public double x0;
        public double y0;
        public int epsg_no;

        /// <summary>
        /// datum must be set before calling, or dereferencing it throws NullReferenceException;
        /// info and epsg_no are not passed to the result.
        /// </summary>
        public LanraVia.Maps.Projection.GeoGrid ToQvxGeoGrid()
        {
            return new LanraVia.Maps.Projection.GeoGrid()
            {
                Name = name,
                Prefix = prefix,
                Proj = proj,
                Datum = datum.ToQvxGeoDatum(),
                K = k,
                Lon_0 = lon_0,
                Lat_0 = lat_0,
                Lat_1 = lat_1,
                Lat_2 = lat_2,
                X0 = x0,
                Y0 = y0
            };
        }
    }
}
