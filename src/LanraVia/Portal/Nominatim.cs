/*
 * Geocodes against the public OSM Nominatim XML service, either forward (a text phrase to
 * waypoints) or reverse (a coordinate to one address), with the mode fixed by the constructor flag
 * and chosen in Search. Forward builds a query URL, optionally bounded to a box around the search
 * centre, and may fetch several pages. ParseAddress turns each page's place elements into
 * WaypointEx marks, which are then ranked by importance, cut to MaxResults, and given downloaded
 * icons. Reverse requests one address in the app's resource language, and ParseReverse maps the
 * returned address parts and extra tags onto a Geo.Address.
 */
using static LanraVia.HelperWeb;
using static LanraVia.HelperXml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Linq;
using LanraVia.Db;
using LanraVia.Db.Style;
using LanraVia.Geo;
using LanraVia.Localization;

namespace LanraVia.Portal {
    /// <summary>
    /// This class is for Online Nominatim search
    /// </summary>
    public class Nominatim : IOnlinePortal {

        private const string _UrlForward = "http://nominatim.openstreetmap.org/search?q=";
        private const string _UrlReverse = "http://nominatim.openstreetmap.org/";

        /// <summary>
        /// Set once by the constructor; true sends every Search through Reverse, false through
        /// Forward.
        /// </summary>
        private bool _reverseGeocoding;

        public string Description {
            get {
                return "Online Osm-Nominatim nach Adressen durchsuchen";
            }
        }


        /// <summary>
        /// Returning null means this portal offers no category filter.
        /// </summary>
        public List<Category> Categories {
            get { return null; }
        }

        private void FillCategoryList(object cmbactivity, object value) {
        }

        public Nominatim(bool reversegeocoding) {
            _reverseGeocoding = reversegeocoding;
        }


        /// <summary>
        /// Both branches copy the job's Tag onto the returned results, so callers can match answers
        /// to requests.
        /// </summary>
        async Task<SearchResults> IOnlinePortal.Search(SearchJob thissearch) {
            if (_reverseGeocoding) {
                return await Reverse(thissearch);
            } else {
                return await Forward(thissearch);
            }

        }

        /// <summary>
        /// Convenient method for asynchronous forward search 
        /// </summary>
        /// <param name="placename"></param>
        /// <returns></returns>
        public static async Task<Waypoint> FindPlaceFromNameAsync(string placename) {
            // A forward-only instance is built here, so the phrase is geocoded whatever mode other
            // instances use.
            Nominatim nominatim = new Nominatim(false);
            SearchJob thissearch = new SearchJob(eSearchWhere.Nominatim);
            thissearch.Phrase = placename;
            var results = await ((IOnlinePortal)nominatim).Search(thissearch);
            // With no hits null is returned; otherwise the first mark after Forward's ranking,
            // i.e. the most important place, is returned as a Waypoint.
            if (results.HasResult == false) { return null; }
            return results.Marks.FirstOrDefault().Mark as Waypoint;
        }


        private async Task<SearchResults> Forward(SearchJob thissearch) {
            // The phrase is escaped as one data component, so commas and spaces in addresses stay
            // inside the q parameter.
            string url = _UrlForward + Uri.EscapeDataString(thissearch.Phrase) + @"&format=xml&limit=" + thissearch.MaxResults.ToString();
            // A box is added only with a positive radius and a valid centre; bounded=1 keeps
            // results inside it, in Nominatim's west,north,east,south viewbox order.
            if (thissearch.Radius_meter > 0 && Coordinate.IsCoordinateOk(thissearch.Center)) {
                var left = new LocationArea(thissearch.Center, thissearch.Radius_meter);
                url += $"&viewbox={Units.FormatDouble5US(left.West)},{Units.FormatDouble5US(left.North)},{Units.FormatDouble5US(left.East)},{Units.FormatDouble5US(left.South)}&bounded=1";
            }
            bool again = false;
            SearchResults allplaces = new SearchResults();
            do {
                DownloadResult downresult = await HelperWeb.DownloadAsyncResult(url, eWhat.xml);
                if (downresult.IsOk) {
                    // ParseAddress replaces url with the page's more_url and sets again only if it
                    // added at least one place.
                    ParseAddress(downresult.ResultAsXml, thissearch, allplaces, out url, out again);
                    // Paging stops once more than MaxResults marks are collected or when the next
                    // URL is not a bounded search, so unbounded searches make only one request.
                    if (allplaces.Marks.Count > thissearch.MaxResults || url.Contains("bounded=1") == false) again = false;
                } else {
                    // A failed later page keeps the places already collected; the error message
                    // replaces the results only when nothing was found yet.
                    if (allplaces.HasResult == false) { allplaces = new SearchResults() { ErrorMessage = downresult.ErrorMessage, }; }
                    again = false;
                }
            } while (again);


            if (allplaces.HasResult) {
                // Source looks like "@nominatim/0.62/030", so a descending string sort ranks by
                // importance first and zero-padded place_rank second: "0.62/030" comes before
                // "0.45/040".
                var onlyRequestedCountNominatim = allplaces.Marks.OrderByDescending(m => m.Mark.Source).Take(thissearch.MaxResults).ToList();
                allplaces.Marks = onlyRequestedCountNominatim;

                foreach (var mark in allplaces.Marks) {
                    var mstyle = mark.Mark as IMarkStyle;
                    // Marks whose symbol is a web URL get the icon downloaded and embedded as
                    // base64, and Flagstyle 1 is set afterwards.
                    if (mstyle.Symbol.IsWebUrl()) {
                        await MarkStyleFactory<string>.LoadWebIconAsBase64(mstyle);
                        mstyle.Flagstyle = 1;
                    }
                }
            }

            // Tag is copied even on errors so the caller can still pair the result with its
            // request.
            allplaces.Tag = thissearch.Tag;

            return allplaces;

        }


        private void ParseAddress(XElement allData, SearchJob thissearch, SearchResults results, out string more_url, out bool check_more) {
            // The more_url attribute of the root is handed back to Forward as the next page to
            // request.
            more_url = allData.XeAttribute("more_url");
            check_more = false;

            var all = allData.Elements("place");
            if (all == null) return;            // No data found .. abort
            foreach (var one in all) {
                // Any exception while reading one place drops only that place; the loop continues
                // with the next.
                try {
                    string name = one.XeAttribute("display_name");

                    string place_id = one.XeAttribute("place_id");            // only on some
                    string osm_type = one.XeAttribute("osm_type");            // only on some
                    string osm_id = one.XeAttribute("osm_id");                // only on some

                    string xclass = one.XeAttribute("class");
                    string type = one.XeAttribute("type");
                    // Importance and place_rank are encoded into Source, and Forward later sorts
                    // on that string.
                    double importance = one.XeAttributeDouble("importance");  // How important the name is, between 0 and 1
                    double place_rank = one.XeAttributeDouble("place_rank");

                    Waypoint wp = new Waypoint() {
                        Lat = one.XeAttributeDouble("lat"),
                        Lon = one.XeAttributeDouble("lon"),
                        Source = "@nominatim/" + importance.ToString("0.00") + "/" + place_rank.ToString("000"),
                        Symbol = one.XeAttribute("icon"),
                    };

                    // Stays 0 unless a numeric osm_id is present; it is passed into WaypointEx
                    // together with the waypoint.
                    long addtoid = 0;       // Special handling for some types

                    // With an OSM type and id, Info becomes HTML with name, class, type and a link
                    // to the object on openstreetmap.org; every inserted value is HTML-encoded.
                    if (string.IsNullOrEmpty(osm_id) == false && string.IsNullOrEmpty(osm_type) == false) {
                        string format = @"<html>{0}<p><a href=""http://www.openstreetmap.org/{1}/{2}"" target=""_blank"">{3}</a></html>";
                        string info = WebUtility.HtmlEncode(name) + "<br>Class; " + WebUtility.HtmlEncode(xclass) + ", Type; " + WebUtility.HtmlEncode(type);
                        if (!string.IsNullOrEmpty(wp.Symbol)) {
                            // Only the icon's file name is shown; a symbol that is not an absolute
                            // URI makes the Uri constructor throw, and the catch drops this place.
                            info += ", Icon: " + WebUtility.HtmlEncode(new Uri(wp.Symbol).Segments.LastOrDefault());
                        }

                        wp.Info = string.Format(format, info, WebUtility.HtmlEncode(osm_type), WebUtility.HtmlEncode(osm_id), WebUtility.HtmlEncode("OSM " + osm_type + " " + osm_id));
                        long.TryParse(osm_id, out addtoid);
                    } else if (string.IsNullOrEmpty(place_id) == false) {
                        string format = @"<html>{0}<p><a href=""{1}"" target=""_blank"">{2}</a></html>";
                        wp.Info = string.Format(format, WebUtility.HtmlEncode(name), WebUtility.HtmlEncode("http://nominatim.openstreetmap.org/details.php?place_id=" + Uri.EscapeDataString(place_id.ToString())), WebUtility.HtmlEncode("Nominatim place_id " + place_id.ToString()));
                    } else wp.Info = name;

                    // Places without an icon URL get a built-in symbol name for ways or nodes;
                    // other types keep an empty symbol.
                    if (string.IsNullOrEmpty(wp.Symbol)) {
                        if (osm_type == "way") wp.Symbol = "osm16_way";
                        else if (osm_type == "node") wp.Symbol = "osm16_node";
                    }

                    // Name is something like "number, road, town, county, state, postcode, country"

                    string[] names = name.Split(',');
                    if (names != null && names.Length > 0) {
                        string result_name = "";
                        // Comma parts are added one by one while the built name is shorter than 20
                        // characters, so "12, Long Street, Town, ..." stops after the part that
                        // reaches 20.
                        for (int i = 0; i < names.Length && result_name.Length < 20; i++) {
                            HelperX.AddToString(ref result_name, ", ", names[i]);
                        }
                        wp.Name = result_name;
                    }

                    results.Marks.Add(new WaypointEx(wp, null, addtoid));
                    // Signals Forward that this page produced data, which is what allows another
                    // page to be fetched.
                    check_more = true;
                } catch (Exception) { }
            }

        }


        /// <summary>
        /// Convenient method for asynchronous reverse search 
        /// </summary>
        /// <param name="thissearch"></param>
        /// <returns></returns>

        private async Task<SearchResults> Reverse(SearchJob thissearch) {
            string translat = AppResources.ResourceLanguage;
            // Coordinates use five decimals in US format; a ZoomLevel of 0 falls back to zoom 12,
            // and accept-language asks for names in the app's resource language.
            string url = _UrlReverse + string.Format(@"reverse?format=xml&lat={0}&lon={1}&addressdetails=1&extratags=1&zoom={2}&accept-language={3}", Units.FormatDouble5US(thissearch.Center.Latitude), Units.FormatDouble5US(thissearch.Center.Longitude), (thissearch.ZoomLevel == 0) ? 12 : thissearch.ZoomLevel, translat);

            // The escaped URL is stored on the job so ParseReverse can append it to any error
            // message from the service.
            thissearch.Url = Uri.EscapeUriString(url);

            DownloadResult downresult = await HelperWeb.DownloadAsyncResult(thissearch.Url, eWhat.xml);
            SearchResults results;
            if (downresult.IsOk) {
                results = ParseReverse(downresult.ResultAsXml, thissearch);

            } else {
                results = new SearchResults() { ErrorMessage = downresult.ErrorMessage, };
            }
            results.Tag = thissearch.Tag;

            return results;
        }

        // Find an address from a coordinate     Sample https://nominatim.openstreetmap.org/reverse?format=json&lat=61.97&lon=15.58&addressdetails=1&extratags=1&namedetails=1&zoom=12
        private SearchResults ParseReverse(XElement allData, SearchJob thissearch) {
            SearchResults results = new SearchResults();
            results.Address = new Geo.Address();

            // The reverse reply is read from four optional children: error, result, addressparts
            // and extratags.
            var err = allData.Element("error");
            var result = allData.Element("result");
            var addrs = allData.Element("addressparts");
            var extra = allData.Element("extratags");

            // When the service reports an error, no address fields are filled and only
            // ErrorMessage is set.
            if (err != null) {
                results.ErrorMessage = err.Value.ToString() + "\n" + thissearch.Url;
            } else {
                if (result != null) {
                    try {
                        // The result text is the display address; if it is empty the ref attribute
                        // is used instead.
                        if (string.IsNullOrEmpty(result.Value) == false) {
                            results.Address.Default = result.Value;
                        } else if (result.Attribute("ref") != null) {
                            results.Address.Default = result.Attribute("ref").Value;
                        }

                        // Lat and lon are parsed culture-invariantly; a missing attribute throws,
                        // and the catch then also skips the later id assignment.
                        double.TryParse(result.Attribute("lat").Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out results.Address.Lat);
                        double.TryParse(result.Attribute("lon").Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out results.Address.Lon);
                        long id;
                        // Id is set only when osm_id parses as a long; otherwise the Address keeps
                        // its default id.
                        if (long.TryParse(result.Attribute("osm_id").Value, out id)) {
                            results.Address.Id = id;
                        }
                    } catch (Exception) { };
                }
                if (addrs != null) {
                    foreach (var place in addrs.Elements()) {
                        try {
                            // Known address parts map to fields, with "state" stored as Region;
                            // any other part is kept in the extras as "name=value".
                            if (place.Name == "building") {
                                results.Address.Building = place.Value;
                            } else if (place.Name == "road") {
                                results.Address.Road = place.Value;
                            } else if (place.Name == "residential") {
                                results.Address.Residential = place.Value;
                            } else if (place.Name == "suburb") {
                                results.Address.Suburb = place.Value;
                            } else if (place.Name == "county") {
                                results.Address.County = place.Value;
                            } else if (place.Name == "locality") {
                                results.Address.Locality = place.Value;
                            } else if (place.Name == "city") {
                                results.Address.City = place.Value;
                            } else if (place.Name == "town") {
                                results.Address.Town = place.Value;
                            } else if (place.Name == "state") {
                                results.Address.Region = place.Value;
                            } else if (place.Name == "postcode") {
                                results.Address.Postcode = place.Value;
                            } else if (place.Name == "country") {
                                results.Address.Country = place.Value;
                            } else if (place.Name == "country_code") {
                                results.Address.CountryCode = place.Value;
                            } else {
                                results.Address.AddToExtra(place.Name.ToString() + "=" + place.Value.ToString());
                            }
                        } catch (Exception) { };
                    }
                }
                if (extra != null) {
                    foreach (var tag in extra.Elements()) {
                        try {
                            // Only tag elements with key and value are read; surface gets its own
                            // field and every other key goes into the extras as "key=value".
                            if (tag.Name == "tag") {
                                string key = tag.Attribute("key").Value;
                                string value = tag.Attribute("value").Value;
                                if (key == "surface") {
                                    results.Address.Surface = value;
                                } else {
                                    results.Address.AddToExtra(key + "=" + value);
                                }
                            }
                        } catch (Exception) { };
                    }
                }
            }

            return results;
        }




    }
}
