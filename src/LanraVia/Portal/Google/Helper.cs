/*
 * Turns a Google geocoding JSON reply into SearchResults holding waypoint marks. ParseResult
 * deserialises the text into the nested Rootobject classes and branches on status. On "OK" each
 * result becomes a Waypoint with a multi-line info text, wrapped in WaypointEx. Other statuses,
 * and any exception, are reported through ErrorMessage instead of being thrown.
 */
using LanraVia.Db;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LanraVia.Portal.Google
{
    /// <summary>
    /// see https://developers.google.com/maps/documentation/geocoding/start
    /// </summary>
    class Helper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SearchResults ParseResult(string json, SearchJob thissearch)
        {
            // Marks is created before the try so callers get a list even when parsing fails or the
            // reply is empty.
            SearchResults res = new SearchResults();
            res.Marks = new List<IMarkEx>();

            try
            {
                Rootobject input = HelperX.DeserialiseJsonString<Rootobject>(json);
                // A reply that deserialises to null returns the empty result without setting
                // ErrorMessage.
                if (input == null)
                {
                    return res;
                }

                if (input.status == "OK")
                {
                    foreach (var read in input.results)
                    {
                        // make info
                        var sb = "";
                        // Info is built one line at a time. The conditional parts pass "" when
                        // rating is 0, types is null or the place is not closed.
                        HelperX.AddLine(ref sb, read.formatted_address);
                        HelperX.AddLine(ref sb, read.vicinity);
                        // A rating of 0 counts as no rating; 4.5 gives "Rating 4.5".
                        HelperX.AddLine(ref sb, read.rating > 0 ? "Rating " + read.rating : "");
                        // Joins types with commas, e.g. ["cafe","food"] gives "cafe, food".
                        HelperX.AddLine(ref sb, read.types != null ? string.Join(", ", read.types) : "");
                        HelperX.AddLine(ref sb, read.permanently_closed ? "permanently_closed" : "");
                        HelperX.AddLine(ref sb, read.icon);

                        // Name falls back to formatted_address when name is null or empty. Source
                        // encodes rating times ten as two digits: 4.3 gives "@google/43", and a
                        // missing rating gives "@google/00".
                        Waypoint wpt = new Waypoint()
                        {
                            Name = String.IsNullOrEmpty(read.name) ? read.formatted_address : read.name,
                            Lat = read.geometry.location.lat,
                            Lon = read.geometry.location.lng,
                            Symbol = read.icon,
                            Source = "@google/" + (read.rating*10).ToString("00"),
                            Info = sb
                        };

                        res.Marks.Add(new WaypointEx(wpt));
                    }
                }
                else if (input.status == "ZERO_RESULTS")
                {
                    // No match is not an error: the result has an empty message and no marks,
                    // unlike the branch below.
                    res.ErrorMessage = "";
                }
                else
                {
                    // Any other status, e.g. a rejected request, is reported with Google's status
                    // and error_message text.
                    res.ErrorMessage = "Error: Google geocode returns: " + input.status + ", " + input.error_message;
                }
            }
            catch (Exception exc)
            {
                // Any exception ends here, including a result whose geometry is missing. Marks
                // added before it stay in res.Marks, so the caller can get a partial list together
                // with an error message.
                res.ErrorMessage = HelperX.CreateExeptionMessage(exc);
            }

            return res;
        }

        #region D2S
        /// <remarks>
        /// QUICKTYPE: Visual Studio helpers: Right-Click on Clipboard > Paste Special > Paste Json As Classes
        /// http://json2csharp.com/
        /// https://quicktype.io/
        /// </remarks>
        public class Rootobject
        {
            /// <summary>
            /// Read only when status is "OK".
            /// </summary>
            public Result[] results { get; set; }
            public string status { get; set; }
            public string error_message { get; set; }
        }

        /// <remarks>
        /// QUICKTYPE: Visual Studio helpers: Right-Click on Clipboard > Paste Special > Paste Json As Classes
        /// http://json2csharp.com/
        /// https://quicktype.io/
        /// </remarks>
        public class Result
        {
            public Address_Components[] address_components { get; set; }
            public string formatted_address { get; set; }
            public Geometry geometry { get; set; }
            public string name { get; set; }
            public string place_id { get; set; }
            public string icon { get; set; }
            public string vicinity { get; set; }
            /// <summary>
            /// A bool, so it stays false when the reply omits it, and no info line is added.
            /// </summary>
            public bool permanently_closed { get; set; }
            /// <summary>
            /// A float that stays 0 when absent; ParseResult treats 0 as unrated.
            /// </summary>
            public float rating { get; set; }
            public int user_ratings_total { get; set; }
            public string[] types { get; set; }
        }

        /// <remarks>
        /// QUICKTYPE: Visual Studio helpers: Right-Click on Clipboard > Paste Special > Paste Json As Classes
        /// http://json2csharp.com/
        /// https://quicktype.io/
        /// </remarks>
        public class Address_Components
        {
            public string long_name { get; set; }
            public string short_name { get; set; }
            public string[] types { get; set; }
        }


        /// <remarks>
        /// QUICKTYPE: Visual Studio helpers: Right-Click on Clipboard > Paste Special > Paste Json As Classes
        /// http://json2csharp.com/
        /// https://quicktype.io/
        /// </remarks>
        public class Geometry
        {
            public Location location { get; set; }
            public string location_type { get; set; }
        }

        /// <remarks>
        /// QUICKTYPE: Visual Studio helpers: Right-Click on Clipboard > Paste Special > Paste Json As Classes
        /// http://json2csharp.com/
        /// https://quicktype.io/
        /// </remarks>
        public class Location
        {
            /// <summary>
            /// Copied into Waypoint.Lat and Waypoint.Lon.
            /// </summary>
            public float lat { get; set; }
            public float lng { get; set; }
        }

        #endregion
    }
}
