using LanraVia.Db;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LanraVia.Geo
{
    /// <summary>
    /// Google encoded polyline format with 5 decimal places: each point is written as a lat delta
    /// and then a lon delta from the previous point.
    /// </summary>
    public class GooglePoly
    {
        public static void Test()
        {
            var trackpoints = new Segment
            {
                new Trackpoint() { Lat=-22, Lon=17},
                new Trackpoint() { Lat=-23, Lon=18},
                new Trackpoint() { Lat=-24, Lon=19},
            };

            var t = DecodePolyline(EncodeSegment(trackpoints));
        }


        public static void Test(string poly)
        {
            var coordinates = GooglePoly.DecodePolyline(poly);
            var newpoly = GooglePoly.EncodeSegment(coordinates);

            if (newpoly != poly)
            {
                var coordinates2 = GooglePoly.DecodePolyline(newpoly);
                int c1 = coordinates.Count();
                int c2 = coordinates2.Count();
                for (int i = 0; i < c1; i++)
                {

                }
            }
        }

        /// <summary>
        /// Encodes the points of a segment to a polyline string
        /// </summary>
        /// <param name="seg">List of Coordinates</param>     
        /// <returns>Google polyline string</returns>
        public static string EncodeSegment(Segment seg)
        {
            var polylineBuilder = new StringBuilder();
            double lastLat = 0;
            double lastLon = 0;

            foreach (var coordinate in seg)
            {

                // The deltas are taken from the rounded previous values, so rounding error does
                // not build up along the track.
                polylineBuilder.Append(EncodeCoordinate(coordinate.Lat - lastLat) + EncodeCoordinate(coordinate.Lon - lastLon));
                lastLat = Math.Round(coordinate.Lat, 5);
                lastLon = Math.Round(coordinate.Lon, 5);

            }

            return polylineBuilder.ToString();
        }
        /// <summary>
        /// Encode an single coordinate (lat or lon)
        /// </summary>
        /// <param name="coordinate">a latitude or longitude coordinate</param>
        /// <returns>Returns an encoded coordinate</returns>
        static string EncodeCoordinate(double coordinate)
        {
            var returnString = new StringBuilder();

            // Example: a delta of -1.00001 becomes -100001; shifted left it is -200002, then
            // inverted to 200001, which is split into 5-bit chunks, lowest first.
            coordinate *= 100000;
            bool hasNext;
            var coordinatesDeltaRounded = (int)Math.Round(coordinate);

            coordinatesDeltaRounded <<= 1;

            if (coordinatesDeltaRounded < 0)
            {
                coordinatesDeltaRounded = ~coordinatesDeltaRounded;
            }

            do
            {
                //Mask and test for more values
                var valueToEncode = coordinatesDeltaRounded >> 5;
                hasNext = valueToEncode > 0;

                //Mask and Or
                var next5Bits = coordinatesDeltaRounded & 31;

                if (hasNext)
                {
                    // Bit 32 marks that another chunk follows; adding 63 keeps every character
                    // printable, from '?' up to '~'.
                    next5Bits |= 32; // OR
                }

                //Add 63 to value to encode then store the coordinate as a character value
                next5Bits += 63;

                //Remove the 5 bits encoded and store it in the delta coordinate
                coordinatesDeltaRounded = valueToEncode;

                returnString.Append((char)next5Bits);

            } while (hasNext);  //Repeat until the are no more values

            return returnString.ToString();

        }
        /// <summary>
        /// Decodes a polyline string to a segment
        /// </summary>
        /// <param name="poly">A polyline formatted string</param>
        /// <returns>Returns a segment with the points of the polyline</returns>
        public static Segment DecodePolyline(string poly)
        {
            var retval = new Segment();
            // Doubled backslash pairs are collapsed first, for input that arrives with its
            // backslashes escaped.
            var poly2 = poly.Replace("\\\\\\\\", "\\\\");
            var len = poly2.Length;
            var index = 0;
            // Need to change to a double to cast to a double in the list
            double latitude = 0;
            double longitude = 0;

            while (index < len)
            {
                var c = 0;
                var result = 0;
                int shift = 0;
                do
                {
                    c = (poly2[index]) - 63;
                    index++;
                    result |= (c & 0x1f) << shift;
                    shift += 5;
                }
                while (c >= 0x20 && index < len);

                //Current latitude = start latitude + next variable
                latitude += ((result & 1) == 1 ? ~(result >> 1) : (result >> 1));

                result = 0;
                shift = 0;
                // A trailing latitude with no longitude is dropped, and the loop ends because the
                // index has reached the end.
                if (index < len)
                {
                    do
                    {
                        c = (poly2[index]) - 63;
                        index++;
                        result |= (c & 0x1f) << shift;
                        shift += 5;
                    }
                    while (c >= 0x20 && index < len);

                    //Current longitude = start longitude + next variable
                    longitude += ((result & 1) == 1 ? ~(result >> 1) : (result >> 1));

                    retval.Add(new Trackpoint() { Lon = longitude / 100000.0, Lat = latitude / 100000.0 });
                }
            }

            return retval;
        }
    }
}
