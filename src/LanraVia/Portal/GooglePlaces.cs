/*
 * Sends one Google Places request and leaves reading the JSON to Google.Helper.ParseResult. The
 * job's Url is set before the download, and its Tag is copied to the result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanraVia.Geo;

namespace LanraVia.Portal
{
    /// <summary>
    /// Google Places: places matching Phrase (text search), within Radius_meter of Center when one is given; with no
    /// phrase, the places near Center of the category Key (nearby search). The answer is read by Google.Helper.ParseResult.
    /// </summary>
    public class GooglePlaces : IOnlinePortal
    {
        private const string _Url = "https://maps.googleapis.com/maps/api/place/";

        public string Description => "Google Places";

        public List<Category> Categories => null;

        public async Task<SearchResults> Search(SearchJob thissearch)
        {
            // The area is used only with a valid Center and a positive radius. The radius is cast
            // to int, so it is sent in whole metres.
            bool around = Coordinate.IsCoordinateOk(thissearch.Center) && thissearch.Radius_meter > 0;
            string location = around ? "location=" + Units.FormatDouble5US(thissearch.Center.Latitude) + "," + Units.FormatDouble5US(thissearch.Center.Longitude) + "&radius=" + (int)thissearch.Radius_meter : "";
            // With no phrase, the nearby search is used with Key as the place type, and without an
            // area its location part is empty. With a phrase, the area is added to the text search
            // only when it exists.
            string url = string.IsNullOrEmpty(thissearch.Phrase)
                ? _Url + "nearbysearch/json?" + location + (string.IsNullOrEmpty(thissearch.Key) ? "" : "&type=" + Uri.EscapeDataString(thissearch.Key))
                : _Url + "textsearch/json?query=" + Uri.EscapeDataString(thissearch.Phrase) + (around ? "&" + location : "");
            url += "&language=" + Localization.AppResources.ResourceLanguage + "&key=YOUR_GOOGLE_API_KEY";
            thissearch.Url = url;
            var download = await HelperWeb.DownloadAsyncResult(url, HelperWeb.eWhat.text);
            // As in the geocoder, a failed download whose body starts with { is still parsed.
            var results = download.IsOk || !string.IsNullOrEmpty(download.ResultAsString) && download.ResultAsString.TrimStart().StartsWith("{")
                ? Google.Helper.ParseResult(download.ResultAsString, thissearch)
                : new SearchResults { ErrorMessage = download.ErrorMessage };
            results.Tag = thissearch.Tag;
            return results;
        }
    }
}
