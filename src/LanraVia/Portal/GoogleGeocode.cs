/*
 * Sends one Google geocoding request, either forward for an address or reverse for a position.
 * Reading the JSON is left to Google.Helper.ParseResult.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using LanraVia.Geo;

namespace LanraVia.Portal
{
    /// <summary>
    /// Google geocoding: the places of an address (Phrase); with no phrase, the addresses at Center. The answer is read by
    /// Google.Helper.ParseResult.
    /// </summary>
    public class GoogleGeocode : IOnlinePortal
    {
        private const string _Url = "https://maps.googleapis.com/maps/api/geocode/json?";

        public string Description => "Google Geocoding";

        public List<Category> Categories => null;

        public async Task<SearchResults> Search(SearchJob thissearch)
        {
            // A reverse lookup is sent only when there is no phrase and Center is a valid
            // coordinate. Otherwise an address search is sent, with an empty address when Phrase
            // is null.
            string url = _Url + (string.IsNullOrEmpty(thissearch.Phrase) && Coordinate.IsCoordinateOk(thissearch.Center)
                ? "latlng=" + Units.FormatDouble5US(thissearch.Center.Latitude) + "," + Units.FormatDouble5US(thissearch.Center.Longitude)
                : "address=" + Uri.EscapeDataString(thissearch.Phrase ?? ""))
                + "&language=" + Localization.AppResources.ResourceLanguage + "&key=YOUR_GOOGLE_API_KEY";
            thissearch.Url = url;
            var download = await HelperWeb.DownloadAsyncResult(url, HelperWeb.eWhat.text);
            // A failed download is still parsed when its body starts with {, so a JSON error
            // answer reaches the parser; otherwise the download's own error is used.
            var results = download.IsOk || !string.IsNullOrEmpty(download.ResultAsString) && download.ResultAsString.TrimStart().StartsWith("{")
                ? Google.Helper.ParseResult(download.ResultAsString, thissearch)
                : new SearchResults { ErrorMessage = download.ErrorMessage };
            results.Tag = thissearch.Tag;
            return results;
        }
    }
}
