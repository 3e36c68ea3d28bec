/*
 * Serializable record of four bounds: North, South, West and East.
 */
using System;


namespace Qv7.Declares
{
    [Serializable()]
    public class clsAreaGeo
    {
        public double North;
        public double South;
        public double West;
        public double East;

        public clsAreaGeo()
        {
            // Start inverted, with North below South and East below West.
            North = -1e+19;
            South = 1e+19;
            West = 1e+19;
            East = -1e+19;
        }
    }
}
