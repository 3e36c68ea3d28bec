/*
 * Fetches ground elevations for coordinates from an elevation REST service and writes them back
 * onto the caller's objects. Both overloads format each point with Units.FormatLatLon5US, join the
 * results after "points=", send the request through HelperWeb and deserialise the JSON reply into
 * the nested Rootobject, Resourceset and Resource classes. The i-th value of the first resource's
 * elevations array goes to the i-th input point, so the reply order must match the request order.
 * On failure the methods return false, and a caught exception's message is kept in the static
 * LastError, which every call clears first.
 */
using LanraVia.Db;
using LanraVia.Geo;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace LanraVia
{
    public class BingElevation
    {
        //"http://dev.virtualearth.net/REST/v1/Elevation/List?points=36.890257,-1.524587,36.885803,-1.532002&key=YOUR_KEY"
        private const string BASEURL = @"http://dev.virtualearth.net/REST/v1/Elevation/List?{0}&key=YOUR_BING_MAPS_KEY";
        /// <summary>
        /// Static, so one message is shared by all callers and reflects only the most recent call.
        /// </summary>
        private static string _LastError;
        public static string LastError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _LastError;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                _LastError = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<bool> GetElevation(params Coordinate[] coo)
        {
            LastError = null;

            try
            {
                var strlst = coo.Select(c => Units.FormatLatLon5US(c));
                var s = "points=" + string.Join(",", strlst);
                var response = await HelperWeb.DownloadAsyncResult(string.Format(BASEURL, s), HelperWeb.eWhat.text);
                if (response.IsOk)
                {
                    var rootobject = HelperX.DeserialiseJsonString<Rootobject>(response.ResultAsString);

                    for (int i = 0; i < coo.Length; i++)
                    {
                        // Updates array elements in place. If the reply holds fewer elevations
                        // than points, the index throws and the catch returns false, but earlier
                        // points keep their new altitudes.
                        coo[i].Altitude = rootobject.resourceSets.FirstOrDefault().resources.FirstOrDefault().elevations[i];
                    }

                    return true;
                }
            }
            catch (Exception exc)
            {
                LastError = HelperX.CreateExeptionMessage(exc, false, null);
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<bool> GetElevation(Segments segments)
        {
            LastError = null;

            try
            {                
                foreach (var seg in segments)
                {
                    if (seg.Count > 0)
                    {
                        var strlst = seg.Select(c => Units.FormatLatLon5US(c.Coordinate));
                        var s = "points=" + string.Join(",", strlst);
                        // The altitudes are assigned inside this callback, which receives the
                        // downloaded result.
                        Action<HelperWeb.DownloadResult> action = (response) =>
                        {
                            var rootobject = HelperX.DeserialiseJsonString<Rootobject>(response.ResultAsString);

                            for (int i = 0; i < seg.Count; i++)
                            {
                                seg[i].Alt = rootobject.resourceSets.FirstOrDefault().resources.FirstOrDefault().elevations[i];
                            }
                        };

                        if (! await HelperWeb.DownloadAsyncJsonPost(BASEURL, action, s, "text/plain"))
                        {
                            return false;
                        }
                    }                         
                }

                return true;
            }
            catch (Exception exc)
            {
                LastError = HelperX.CreateExeptionMessage(exc, false, null);
            }

            return false;
        }

        /// <summary>
        /// Only resourceSets, then resources, then elevations are read from this reply shape.
        /// </summary>
        internal class Rootobject
        {
            public string authenticationResultCode { get; set; }
            public string brandLogoUri { get; set; }
            public string copyright { get; set; }
            public Resourceset[] resourceSets { get; set; }
            public int statusCode { get; set; }
            public string statusDescription { get; set; }
            public string traceId { get; set; }
        }

        internal class Resourceset
        {
            public int estimatedTotal { get; set; }
            public Resource[] resources { get; set; }
        }

        internal class Resource
        {
            public string __type { get; set; }
            /// <summary>
            /// Integer values, so assigned altitudes are always whole numbers.
            /// </summary>
            public int[] elevations { get; set; }
            public int zoomLevel { get; set; }
        }
    }
}
