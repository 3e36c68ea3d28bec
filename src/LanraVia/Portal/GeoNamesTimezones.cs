using System;
using System.Threading.Tasks;
using LanraVia.Geo;

namespace LanraVia.Portal
{
    /// <summary>The time zone at a position from GeoNames (timezoneJSON).</summary>
    public static class GeoNamesTimezones
    {
        private const string _Url = "http://api.geonames.org/timezoneJSON";

        /// <summary>
        /// Sets the position's offset to GMT (More.GmtTimezomeOffset, the zone's standard offset in hours); false when
        /// the service gives none (no answer, or a status message such as a position at sea).
        /// </summary>
        public static async Task<bool> GetTimezone(Coordinate coo)
        {
            var url = _Url + "?lat=" + Units.FormatDouble5US(coo.Latitude) + "&lng=" + Units.FormatDouble5US(coo.Longitude) + "&username=YOUR_GEONAMES_USERNAME";
            var download = await HelperWeb.DownloadAsyncResult(url, HelperWeb.eWhat.text);
            if (!download.IsOk)
                return false;
            try
            {
                var answer = HelperX.DeserialiseJsonString<Answer>(download.ResultAsString);
                if (answer?.rawOffset == null)
                    return false;
                coo.More.GmtTimezomeOffset = answer.rawOffset.Value;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        internal class Answer
        {
            public string timezoneId { get; set; }
            public double? rawOffset { get; set; }
        }
    }
}
