/*
 * Looks up what3words three-word addresses through the what3words v2 web API and returns them as
 * waypoint search results. The constructor flag picks the direction for the object's lifetime, and
 * Search sends each job either to Forward, which sends the job's phrase, or to Reverse, which
 * sends the job's center coordinates. Both download the response as text and, when the download
 * succeeds, hand it to ParseResult. ParseResult reads the JSON into RootobjectForward, turns the
 * ranked blend entries or the single top-level result into waypoints, and keeps only the points
 * inside the job's search area. Each returned result carries the job's Tag, including failed ones.
 */
using LanraVia.Db;
using LanraVia.Geo;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LanraVia.Portal
{
    public class What3Words : IOnlinePortal
    {
        /// <summary>
        /// Set once in the constructor; true routes every Search call to Reverse, false routes it
        /// to Forward.
        /// </summary>
        private bool _reverseGeocoding;
        private readonly List<Category> categories = new List<Category>();
        public string Description { get { return "What3Words reverse/forward-geocode"; } }
        public List<Category> Categories { get { return categories; } }

        /// <summary>
        /// Splits on '.' and needs exactly three parts of letters only, so "index.home.raft" passes
        /// and "index.home" fails. An empty part such as the middle of "a..b" still passes, because
        /// IsWord accepts an empty string. A null address throws.
        /// </summary>
        public static bool IsWhat3Word(string address)
        {
            string[] words = address.Split('.');
            if (words.Length == 3)
                return words.All(w => IsWord(w));
            return false;
        }

        /// <summary>
        /// Lowercases the word first, so capitals are accepted, then rejects any character outside
        /// ASCII a to z, including accented letters and digits. The loop never runs for an empty
        /// word, so it returns true.
        /// </summary>
        private static bool IsWord(string word)
        {
            char[] alphabet = "abcdefghijklmnopqrstuvwxyz".ToCharArray();
            string s = word.ToLower();
            foreach (char c in s)
                if (!alphabet.Contains(c))
                    return false;
            return true;
        }

        public What3Words(bool reversegeocoding)
        {
            _reverseGeocoding = reversegeocoding;
        }

        /// <summary>
        /// This is an explicit interface implementation, so it can only be called through an
        /// IOnlinePortal reference.
        /// </summary>
        async Task<SearchResults> IOnlinePortal.Search(SearchJob thissearch)
        {
            SearchResults result;
            if (_reverseGeocoding)
                result = await Reverse(thissearch);
            else
                result = await Forward(thissearch);
            return result;
        }

        //https://docs.what3words.com/api/v2/#forward_response_fields
        public class RootobjectForward
        {
            /// <summary>
            /// The lowercase property names match the JSON field names so the deserializer can map
            /// them. ParseResult also uses this shape for reverse responses.
            /// </summary>
            public Blend[] blends { get; set; }
            public Crs crs { get; set; }
            public string words { get; set; }
            public Bounds bounds { get; set; }
            public Geometry geometry { get; set; }
            public string language { get; set; }
            public string map { get; set; }
            /// <summary>
            /// ParseResult treats only status.status equal to 200 as success; a missing status
            /// object counts as failure.
            /// </summary>
            public Status status { get; set; }
            public string thanks { get; set; }
        }

        public class Crs
        {
            public string type { get; set; }
            public Properties properties { get; set; }
        }

        public class Properties
        {
            public string href { get; set; }
            public string type { get; set; }
        }

        public class Bounds
        {
            public Southwest southwest { get; set; }
            public Northeast northeast { get; set; }
        }

        public class Southwest
        {
            public float lng { get; set; }
            public float lat { get; set; }
        }

        public class Northeast
        {
            public float lng { get; set; }
            public float lat { get; set; }
        }

        public class Geometry
        {
            public float lng { get; set; }
            public float lat { get; set; }
        }

        public class Blend
        {
            public string country { get; set; }
            public string words { get; set; }
            /// <summary>
            /// ParseResult sorts blends in ascending rank order before turning them into waypoints.
            /// </summary>
            public int rank { get; set; }
            public string language { get; set; }
            public Geometry geometry { get; set; }
            public string place { get; set; }
        }

        public class Status
        {
            public int status { get; set; }
            public string reason { get; set; }
        }

        public async Task<SearchResults> Forward(SearchJob thissearch)
        {
            // The whole formatted URL is escaped after the phrase and language are inserted into
            // the query.
            HelperWeb.DownloadResult result = await HelperWeb.DownloadAsyncResult(Uri.EscapeUriString(String.Format("https://api.what3words.com/v2/standardblend-ml?addr={0}&key={1}&lang={2}&format=json&display=full",
                 thissearch.Phrase,
                 "YOUR-API-KEY",
                 Localization.AppResources.ResourceLanguage)), HelperWeb.eWhat.text);
            SearchResults res;
            if (result.IsOk)
                res = ParseResult(result.ResultAsString, thissearch);
            else
                res = new SearchResults()
                {
                    ErrorMessage = result.ErrorMessage,
                };
            // This also covers the download-failure branch, where ParseResult never runs and so
            // never sets Tag.
            res.Tag = thissearch.Tag;
            return res;
        }

        public async Task<SearchResults> Reverse(SearchJob thissearch)
        {
            // The search center is formatted by Units.FormatLatLon5US into the coords parameter;
            // the phrase is not used here.
            HelperWeb.DownloadResult result = await HelperWeb.DownloadAsyncResult(Uri.EscapeUriString(
                 String.Format("https://api.what3words.com/v2/reverse?coords={0}&key={1}&lang={2}&format=json&display=full",
                    Units.FormatLatLon5US(thissearch.Center),
                    "YOUR-API-KEY",
                    Localization.AppResources.ResourceLanguage)), HelperWeb.eWhat.text);
            SearchResults res;
            if (result.IsOk)
                res = ParseResult(result.ResultAsString, thissearch);
            else
                res = new SearchResults()
                {
                    ErrorMessage = result.ErrorMessage,
                };
            res.Tag = thissearch.Tag;
            return res;
        }

        private SearchResults ParseResult(string json, SearchJob thissearch)
        {
            SearchResults res = new SearchResults();
            res.Marks = new List<IMarkEx>();
            // A radius of 0 disables filtering by using the whole world. With a radius of 5000,
            // only points IsPointIn places within 5000 m of Center are kept.
            LocationArea area = thissearch.Radius_meter == 0 ? LocationArea.World : new LocationArea(thissearch.Center, thissearch.Radius_meter);
            try
            {
                RootobjectForward x = HelperX.DeserialiseJsonString<RootobjectForward>(json);
                // When the response is null or its status is not 200, the raw JSON becomes the
                // error text and Marks stays empty.
                if (x == null || x.status?.status != 200)
                {
                    res.ErrorMessage = json;
                }
                else if (x.blends != null)
                {
                    // Blends appear in forward responses with several candidates. Each candidate's
                    // Info joins place, country, language and words with spaces.
                    foreach (var b in x.blends.OrderBy(b => b.rank))
                    {
                        var w = new Waypoint()
                        {
                            Name = b.words,
                            Info = b.place + " " + b.country + " " + b.language + " " + b.words,
                            Lat = b.geometry.lat,
                            Lon = b.geometry.lng,
                            Source = "@what3words",
                        };
                        if (area.IsPointIn(w.Coordinate, 0))
                            res.Marks.Add(new WaypointEx(w));
                    }
                }
                else
                {
                    // Without blends, the top-level words, map and geometry describe a single
                    // result.
                    var w = new Db.Waypoint()
                    {
                        Name = x.words,
                        Info = x.map,
                        Lat = x.geometry.lat,
                        Lon = x.geometry.lng,
                        Source = "@what3words",
                    };
                    if (area.IsPointIn(w.Coordinate, 0))
                        res.Marks.Add(new WaypointEx(w));
                }
            }
            catch (Exception ex)
            {
                // Any exception, including one from a null geometry, becomes the error text. Marks
                // already added before the exception stay in the result.
                res.ErrorMessage = HelperX.CreateExeptionMessage(ex);
            }
            res.Tag = thissearch.Tag;
            return res;
        }
    }
}
