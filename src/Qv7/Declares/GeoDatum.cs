/*
 * Serializable plain-field record of datum values, converted on demand into a
 * LanraVia.Maps.Projection.GeoDatum by ToQvxGeoDatum, which builds a new object and copies fields
 * across one by one.
 */
using System;


namespace Qv7.Declares
{
    [Serializable()]
    public class GeoDatum
    {
        public int idx;
        public short mifno;
        public string name;
        public double er;
        public double b;
        public double rf;
        public double f2;
        public double dx;
        public double dy;
        public double dz;
        public double rx;
        public double ry;
        public double rz;
        public double m;
        public string info;
        public string proj_params;

        /// <summary>
        /// Copies name, info and the twelve numeric values; idx, mifno and proj_params are not
        /// passed to the result.
        /// </summary>
        public LanraVia.Maps.Projection.GeoDatum ToQvxGeoDatum()
        {
            return new LanraVia.Maps.Projection.GeoDatum()
            {
                Name = name,
                Er = er,
                B = b,
                Rf = rf,
                F2 = f2,
                Dx = dx,
                Dy = dy,
                Dz = dz,
                Rx = rx,
                Ry = ry,
                Rz = rz,
                M = m,
                Info = info
            };
        }
    }
}
