/*
 * Fetches the current weather for a search centre from the OpenWeatherMap API and returns it as
 * one weather waypoint. Search rounds the centre to whole degrees and serves the cached waypoint
 * for that cell if it is under 30 minutes old; otherwise it downloads JSON and passes it to
 * ParseResult. ParseResult deserializes the JSON into the nested Rootobject types and builds a
 * styled waypoint with a summary name and an icon. It reports parse failures through ErrorMessage
 * instead of throwing. Because the instance is shared, the cache persists between searches.
 */
using Newtonsoft.Json;

using LanraVia.Db;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace LanraVia.Portal
{
    public class OpenWeather : IOnlinePortal
    {
        /// <summary>
        /// Holds the last parsed waypoint for each whole-degree cell, keyed as "lat_lon".
        /// </summary>
        private ObjectCache<string, Waypoint> _cache = new ObjectCache<string, Waypoint>();

        private static IOnlinePortal _instance;

        /// <summary>
        /// Creates the portal on first call and returns that same object afterwards, so every
        /// caller shares one cache.
        /// </summary>
        public static IOnlinePortal Instance() => _instance ?? (_instance = new OpenWeather());

        public string Description => "Online das aktuelle Wetter abfragen";

        /// <summary>
        /// Returns a new empty list on each access, so this portal offers no categories.
        /// </summary>
        public List<Category> Categories => new List<Category>();

        public async Task<SearchResults> Search(SearchJob thissearch)
        {
            var app_id = "YOUR_OPENWEATHERMAP_APP_ID";
            var url = "https://api.openweathermap.org/data/2.5/weather?lat={0}&lon={1}&APPID={2}&units=metric";
            Geo.Coordinate coord = thissearch.Center;

            // Rounds the coordinates to whole degrees, so nearby centres share one entry. For
            // example, 48.7 and 9.2 give the key "49_9".
            var key = (coord.Latitude.ToString("0") + "_" + coord.Longitude.ToString("0"));
            if (this._cache.ContainsKey(key))
            {
                // Entries older than 30 minutes fall through to a fresh download, which then
                // replaces them.
                if (this._cache[key].DatetimeLocal.NotOlderThen(TimeSpan.FromMinutes(30)))
                {
                    SearchResults sr = new SearchResults { Tag = thissearch.Tag };
                    // Clones the entry so that setting the position here leaves the cached
                    // waypoint unchanged. The clone then takes the caller's exact coordinates, and
                    // its hash is computed from them.
                    Waypoint wp = this._cache[key].Clone as Waypoint;
                    wp.Lat = coord.Latitude;
                    wp.Lon = coord.Longitude;
                    sr.Marks.Add(new WaypointEx(wp, null, wp.Coordinate.GetHashLong()));
                    return sr;
                }
            }

            // The request uses the same rounded coordinates as the key, so the downloaded weather
            // matches the cell it is cached under.
            string test = string.Format(url, coord.Latitude.ToString("0"), coord.Longitude.ToString("0"), app_id);
            var downloadResults = await HelperWeb.DownloadAsyncResult(Uri.EscapeUriString(test), HelperWeb.eWhat.text);
            SearchResults results;
            if (downloadResults.IsOk)
            {
                var Json = downloadResults.ResultAsString;
                results = await ParseResult(Json, thissearch);
                // A parse failure leaves Marks empty, so only successful results are cached.
                if (results.Marks.Count > 0)
                {
                    this._cache.AddItem(key, results.Marks[0].Mark as Waypoint);
                }
            }
            else
            {
                results = new SearchResults
                {
                    ErrorMessage = downloadResults.ErrorMessage
                };
            }
            // The job's tag is copied here on the download path; results served from the cache
            // carry it as well.
            results.Tag = thissearch.Tag;
            return results;
        }

        /// <summary>
        /// Any exception, including a response with no weather entry, ends up in ErrorMessage with
        /// an empty Marks list.
        /// </summary>
        private async Task<SearchResults> ParseResult(string json, SearchJob thissearch)
        {
            var result = new SearchResults();
            try
            {
                // Null JSON values are skipped and leave the properties at their defaults. No type
                // names in the JSON are used to create objects.
                var jsonSettings = new JsonSerializerSettings
                {
                    TypeNameHandling = TypeNameHandling.None,
                    NullValueHandling = NullValueHandling.Ignore,
                };
                var data = JsonConvert.DeserializeObject<Rootobject>(json, jsonSettings);
                var w = data.weather.FirstOrDefault();
                if (w == null)
                {
                    throw new Exception("data.weather == null!\n" + json);
                }
                // The name reads, for example, "21°C 1013hPa 65%" for a temperature of 21.4, a
                // pressure of 1013 and a humidity of 65. The position comes from the response, not
                // from the request.
                var m = new Waypoint
                {
                    Name = data.main.temp.ToString("0°C ") + data.main.pressure.ToString("0hPa ") + data.main.humidity.ToString("0") + "%",
                    Info = json,
                    Datetime = DateTime.UtcNow,
                    Lat = data.coord.lat,
                    Lon = data.coord.lon,
                    Source = "@openweathermap.org",
                };
                LanraVia.Db.Style.DefaultStyles.ApplyDefaultStyle(LanraVia.Db.Style.DefaultStyles.StyleTypes.WeatherIcon, m);
                // Assigned after the default style is applied, so this icon URL is the symbol the
                // waypoint keeps.
                m.Symbol = "https://openweathermap.org/img/w/" + w.icon.Trim() + ".png";
                await LanraVia.Db.Style.MarkStyleFactory<string>.LoadWebIconAsBase64(m);
                result.Marks.Add(new WaypointEx(m, null, m.Coordinate.GetHashLong()));
            }
            catch (System.Exception ex)
            {
                result.ErrorMessage = HelperX.CreateExeptionMessage(ex);
            }

            return result;
        }

        /// <summary>
        /// Property names follow the JSON field names so that Json.NET can map them.
        /// </summary>
        public class Rootobject
        {
            public Coord coord { get; set; }
            public Weather[] weather { get; set; }
            public string _base { get; set; }
            public Main main { get; set; }
            public Wind wind { get; set; }
            public Clouds clouds { get; set; }
            public int dt { get; set; }
            public Sys sys { get; set; }
            public int id { get; set; }
            public string name { get; set; }
            public int cod { get; set; }
        }

        public class Coord
        {
            public float lon { get; set; }
            public float lat { get; set; }
        }

        public class Main
        {
            public float temp { get; set; }
            public float pressure { get; set; }
            public int humidity { get; set; }
            public float temp_min { get; set; }
            public float temp_max { get; set; }
            public float sea_level { get; set; }
            public float grnd_level { get; set; }
        }

        public class Wind
        {
            public float speed { get; set; }
            public float deg { get; set; }
        }

        public class Clouds
        {
            public int all { get; set; }
        }

        public class Sys
        {
            public float message { get; set; }
            public string country { get; set; }
            public int sunrise { get; set; }
            public int sunset { get; set; }
        }

        public class Weather
        {
            public int id { get; set; }
            public string main { get; set; }
            public string description { get; set; }
            public string icon { get; set; }
        }
    }
}
