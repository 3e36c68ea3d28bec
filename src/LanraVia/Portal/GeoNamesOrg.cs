/*
 * Queries GeoNames over HTTP and turns each returned place into a waypoint mark. Search picks the
 * nearby-places request when there is no phrase and the text search otherwise, downloads JSON and
 * reads it into the Rootobject, Status and Geoname classes below. Any download, status or parsing
 * error ends up in ErrorMessage, and the job's Tag is copied to the result in every case.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using LanraVia.Db;
using LanraVia.Geo;

namespace LanraVia.Portal
{
    /// <summary>
    /// GeoNames: the places named Phrase; with no phrase, the towns within Radius_meter of Center. A service error
    /// ({"status":{"message"..}}) becomes the result's ErrorMessage.
    /// </summary>
    public class GeoNamesOrg : IOnlinePortal
    {
        private const string _Url = "http://api.geonames.org/";

        public string Description => "GeoNames.org";

        public List<Category> Categories => null;

        public async Task<SearchResults> Search(SearchJob thissearch)
        {
            // With no phrase, the nearby request uses Center and the radius converted from metres
            // to kilometres, written with up to three decimals.
            string url = string.IsNullOrEmpty(thissearch.Phrase)
                ? _Url + "findNearbyPlaceNameJSON?lat=" + Units.FormatDouble5US(thissearch.Center.Latitude) + "&lng=" + Units.FormatDouble5US(thissearch.Center.Longitude)
                    + "&radius=" + (thissearch.Radius_meter / 1000).ToString("0.###", CultureInfo.InvariantCulture) + "&maxRows=" + thissearch.MaxResults
                : _Url + "searchJSON?q=" + Uri.EscapeDataString(thissearch.Phrase) + "&maxRows=" + thissearch.MaxResults;
            // Both request forms get the app's language and the account name, and the full URL is
            // kept in the job.
            thissearch.Url = url + "&lang=" + Localization.AppResources.ResourceLanguage + "&username=YOUR_GEONAMES_USERNAME";
            var results = new SearchResults();
            var download = await HelperWeb.DownloadAsyncResult(thissearch.Url, HelperWeb.eWhat.text);
            try
            {
                if (!download.IsOk)
                    results.ErrorMessage = download.ErrorMessage;
                else
                {
                    var answer = HelperX.DeserialiseJsonString<Rootobject>(download.ResultAsString);
                    // A status object in the answer is treated as a refused request, so no marks
                    // are read from it.
                    if (answer.status != null)
                        results.ErrorMessage = "GeoNames: " + answer.status.message;
                    else
                        foreach (var g in answer.geonames ?? new Geoname[0])
                        {
                            // A missing geonames array yields no marks. Coordinates arrive as text
                            // and are parsed invariantly; a bad value throws, the catch sets
                            // ErrorMessage, and places added before it stay in the result.
                            var wp = new Waypoint
                            {
                                Name = g.name,
                                Lat = double.Parse(g.lat, CultureInfo.InvariantCulture),
                                Lon = double.Parse(g.lng, CultureInfo.InvariantCulture),
                                Info = string.Join(", ", new[] { g.adminName1, g.countryName }),
                                Source = "@geonames/" + g.fcode,
                            };
                            results.Marks.Add(new WaypointEx(wp, null, g.geonameId));
                        }
                }
            }
            catch (Exception ex)
            {
                results.ErrorMessage = HelperX.CreateExeptionMessage(ex);
            }
            results.Tag = thissearch.Tag;
            return results;
        }

        /// <summary>
        /// Shape of the JSON answer; a non-null status is taken as an error.
        /// </summary>
        internal class Rootobject
        {
            public Geoname[] geonames { get; set; }
            public Status status { get; set; }
        }

        internal class Status
        {
            public string message { get; set; }
            public int value { get; set; }
        }

        internal class Geoname
        {
            public long geonameId { get; set; }
            public string name { get; set; }
            public string lat { get; set; }
            public string lng { get; set; }
            public string countryName { get; set; }
            public string adminName1 { get; set; }
            public string fcode { get; set; }
        }
    }
}
