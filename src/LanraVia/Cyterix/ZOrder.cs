using System.Collections.Generic;

namespace LanraVia.Cyterix
{
    public class ZOrder
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static long Compute(Line line)
        {
            // A line is keyed by the centre of its points. Its level comes from the bounding box's
            // Z0, so lines and points share one key space.
            var centre = line.LatLons.Center;
            return Compute3(centre.Lat, centre.Lon, line.LatLons.Boundingbox.Z0);
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static long Compute(Poi poi)
        {
            return Compute3(poi.Lat, poi.Lon, poi.Z);
        }

        /// <summary>
        /// Keys already handed out, shared by every call in the process. A repeated position gets a
        /// nearby free key instead of the same one, so the order of calls decides which feature
        /// keeps the base key.
        /// </summary>
        static Dictionary<long, double[]> cache = new Dictionary<long, double[]>();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static long Compute3(double lat, double lon, double level)
        {
            // Each of the three values gets 21 of the 63 bits, so longitude and latitude are scaled
            // over their range to 0..2^21-1 (about 0.0002 degrees a step); the level keeps six
            // decimal places. The casts truncate toward zero.
            var digits = 1000000;

            // translate from [-180;180] to [0;360]
            long longitude = (long)((lon + 180) / 360 * 0x1FFFFF);
            // translate from [-90;90] to [0;180]
            long latitude = (long)((lat + 90) / 180 * 0x1FFFFF);

            long level2 = (long)(level * digits);

            // Morton encoding
            long ret = ComputeN(level2, longitude, latitude);

            //bump the ret if same zorder
            if (!cache.ContainsKey(ret))
            {
                cache.Add(ret, new double[] { lat, lon, level });
            }
            else
            {
                // Probe the keys above the base key in turn, nearest first. The first free one is
                // taken and recorded.
                for (int i = 1 ; i < 10 ; i++)
                {
                    if (!cache.ContainsKey(ret + i))
                    {
                        cache.Add(ret + i, new double[] { lat, lon, level });
                        return ret + i;
                    }
                }
                var suspect = cache[ret];
                long next = ret + 10;
                while (cache.ContainsKey(next))
                {
                    next++;
                }
                cache.Add(next, new double[] { lat, lon, level });
                return next;
            }

            return ret;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static long ComputeN(params long[] args)
        {
            long mortoncode = 0;

            var cArgs = args.Length;

            // The array is sized to the bit count, so any count from 1 to 63 fits. An empty call
            // divides by zero at the modulo.
            long[] argsRemain = new long[63];

            for (int i = 0 ; i < cArgs ; i++)
            {
                argsRemain[i] = args[i];
            }

            for (int bitToParse = 0 ; bitToParse < 63L ; bitToParse++)
            {
                var currentDimension = bitToParse % cArgs;
                long d = argsRemain[currentDimension];
                var nextBitSrc = d & 1;
                argsRemain[currentDimension] = d >> 1;
                // Example with (level, lon, lat) = (1, 0, 1): bit 0 is 1, bit 1 is 0 and bit 2 is
                // 1, giving 5.
                mortoncode = mortoncode | nextBitSrc << bitToParse;
            }
            return mortoncode;
        }
    }



}
