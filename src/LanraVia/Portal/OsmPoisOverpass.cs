/*
 * Searches OpenStreetMap points of interest through the Overpass API. It turns a category key and
 * an optional name phrase into an Overpass filter, then limits that filter to a circle or a
 * bounding box. The request is sent as a single GET, and the XML answer is converted into PoiMark
 * waypoints carrying HTML info and links. Search and FindWayAtPoint build their own queries but
 * share Parse, which fills the SearchResults they return and copies the job's Tag onto it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace LanraVia.Portal
{
    /// <summary>
    /// Provides an IOnlinePortal whose category keys are the same strings that BuildNodeQuery
    /// switches on, so a key picked from Categories becomes an Overpass tag filter.
    /// </summary>
    public class OsmPoisOverpass : IOnlinePortal
    {
        public string Description { get => "Online Osm-Overpass nach Pois durchsuchen"; }
        /// <summary>
        /// Preselects key "401", which is Fuel in Categories and [amenity=fuel] in BuildNodeQuery.
        /// </summary>
        public static List<String> DefaultCategories = new List<string>() { "401" };

        /// <summary>
        /// A new list is built on every get. Labels that start with spaces are shown indented under
        /// the group above them. Icon holds a key=value tag string, and Hint repeats the group's
        /// filter or explains the free-text modes 996–998. Key 110 is a group here whose children
        /// are 101 and 102.
        /// </summary>
        public List<Category> Categories
        {
            get => new List<Category>()
            {
                new Category(){ Key="100", Label="Accomodation",Icon="tourism=hotel", Hint="tourism~'guest_house|hostel|hotel|motel'"},
                    new Category(){ Key="103", Label="   Guesthouse"},
                    new Category(){ Key="104", Label="   Hostel"},
                    new Category(){ Key="105", Label="   Hotel"},
                    new Category(){ Key="106", Label="   Motel"},
                    new Category(){ Key="107", Label="   Information"},
                new Category(){ Key="110", Label="Camping",Icon="tourism=camp_site",   Hint="tourism~'camp_site|caravan_site|chalet'"},
                    new Category(){ Key="101", Label="   Campsite"},
                    new Category(){ Key="102", Label="   Caravansite"},

                new Category(){ Key="200", Label="Eating",Icon="amenity=restaurant", Hint="amenity~'restaurant|fast_food|bar'"},
                    new Category(){ Key="201", Label="   Restaurant"},
                    new Category(){ Key="202", Label="   Fastfood"},
                    new Category(){ Key="203", Label="   Bar"},

                new Category(){ Key="300", Label="Shopping",Icon="shop=supermarket", Hint="shop'"},
                    new Category(){ Key="301", Label="   Do it yourself"},
                    new Category(){ Key="302", Label="   Food"},

                new Category(){ Key="401", Label="Fuel",Icon="amenity=fuel", Hint="amenity~'fuel'"},
                new Category(){ Key="403", Label="Charging",Icon="amenity=charging_station", Hint="amenity~'charging_station'"},
                new Category(){ Key="402", Label="Parking",Icon="amenity=parking", Hint="amenity~'parking'"},


                new Category(){ Key="500", Label="Health",Icon="amenity=hospital", Hint="amenity~'doctors|dentist|hospital|pharmacy|clinic'"},
                    new Category(){ Key="501", Label="   Doctors"},
                    new Category(){ Key="502", Label="   Dentist"},
                    new Category(){ Key="503", Label="   Hospital"},
                    new Category(){ Key="504", Label="   Pharmacy"},
                    new Category(){ Key="505", Label="   Clinic"},

                new Category(){ Key="600", Label="Wikipedia",Icon="wikipedia", Hint=""},
                

                new Category(){ Key="996", Label="Any Name", Hint="Searches only in Name-field, also substrings, not case-sensitiv"},
                new Category(){ Key="997", Label="Any Value", Hint="Searches in values of all tags, eg. 'no' finds 'access=no', 'public=no'"},
                new Category(){ Key="998", Label="Key or Key=Value", Hint="Searches for keys or keys=value.\n'tourism' finds 'tourism=hotel\ntourism='guest_house' etc or 'shop=doityourself' finds all diy-shops\nFor all tags/values see https://taginfo.openstreetmap.org/" },
            };
        }
        /// <summary>
        /// An alternative layout in which 100 groups every accommodation type including camping,
        /// and 400 "Driving" groups 401 and 402. Its keys still resolve through BuildNodeQuery.
        /// </summary>
        public List<Category> Categories_old
        {
            get => new List<Category>()
            {
                new Category(){ Key="100", Label="Accomodation", Hint="tourism~'camp_site|caravan_site|chalet|guest_house|hostel|hotel|motel'"},
                    new Category(){ Key="101", Label="   Campsite"},
                    new Category(){ Key="102", Label="   Caravansite"},
                    new Category(){ Key="103", Label="   Guesthouse"},
                    new Category(){ Key="104", Label="   Hostel"},
                    new Category(){ Key="105", Label="   Hotel"},
                    new Category(){ Key="106", Label="   Motel"},
                    new Category(){ Key="107", Label="   Information"},

                new Category(){ Key="200", Label="Eating", Hint="amenity~'restaurant|fast_food|bar'"},
                    new Category(){ Key="201", Label="   Restaurant"},
                    new Category(){ Key="202", Label="   Fastfood"},
                    new Category(){ Key="203", Label="   Bar"},

                new Category(){ Key="300", Label="Shopping", Hint="amenity~'restaurant|fast_food|bar'"},
                    new Category(){ Key="301", Label="   Do it yourself"},
                    new Category(){ Key="302", Label="   Food"},

                new Category(){ Key="400", Label="Driving", Hint="amenity~'fuel|parking'"},
                    new Category(){ Key="401", Label="   Fuel"},
                    new Category(){ Key="402", Label="   Parking"},

                new Category(){ Key="500", Label="Health", Hint="amenity~'doctors|dentist|hospital|pharmacy|clinic'"},
                    new Category(){ Key="501", Label="   Doctors"},
                    new Category(){ Key="502", Label="   Dentist"},
                    new Category(){ Key="503", Label="   Hospital"},
                    new Category(){ Key="504", Label="   Pharmacy"},
                    new Category(){ Key="505", Label="   Clinic"},


                new Category(){ Key="996", Label="Any Name", Hint="Searches only in Name-field, also substrings, not case-sensitiv"},
                new Category(){ Key="997", Label="Any Value", Hint="Searches in values of all tags, eg. 'no' finds 'access=no', 'public=no'"},
                new Category(){ Key="998", Label="Key or Key=Value", Hint="Searches for keys or keys=value.\n'tourism' finds 'tourism=hotel\ntourism='guest_house' etc or 'shop=doityourself' finds all diy-shops\nFor all tags/values see https://taginfo.openstreetmap.org/" },
            };
        }

        /// <summary>
        /// Explicit interface implementation, so it can only be called through an IOnlinePortal
        /// reference. It returns an error result when neither a centre, a radius nor an area is
        /// set. Otherwise it builds one Overpass union over way, node and relation, downloads it
        /// and parses it.
        /// </summary>
        async Task<SearchResults> IOnlinePortal.Search(SearchJob thissearch)
        {
            if (thissearch.Center == null && thissearch.Radius_meter == 0 && thissearch.PointsInArea == null)
                return new SearchResults() { ErrorMessage = Localization.AppResources.SarchErrorNoArea };

            // This exact key string switches to the highway lookup around the centre instead of a
            // POI search.
            if (thissearch.Key == "wayatpoiont")
                return await FindWayAtPoint(thissearch);

            SearchResults result = new SearchResults();

            // The order here sets both the order of the query parts and the order in which Parse
            // adds the results.
            var osm_types = new List<string>() { "way", "node", "relation" };

            // For example, key "401" with phrase "Aral" gives "[amenity=fuel][name~'Aral',i]".
            var query = BuildNodeQuery(thissearch.Key, thissearch.Phrase);

            var query_areaid = "";
            // A positive radius with a valid centre takes precedence over PointsInArea. If neither
            // branch applies, query_areaid stays empty and the union is "()".
            if (thissearch.Radius_meter > 0 && Geo.Coordinate.IsCoordinateOk(thissearch.Center))
            {
                // With radius 5000 and filter [amenity=fuel], each type adds a part such as
                // "node[amenity=fuel](around:5000,lat,lon);", with the coordinates formatted by
                // FormatDouble5US.
                var qtemplate = "{0}{1}(around:{2},{3},{4});";
                foreach (var osm_type in osm_types)
                    query_areaid += string.Format(qtemplate, osm_type, query, thissearch.Radius_meter.ToString("0"), Geo.Units.FormatDouble5US(thissearch.Center.Latitude), Geo.Units.FormatDouble5US(thissearch.Center.Longitude));
            }
            else if (thissearch.PointsInArea != null)
            {
                // Overpass expects bounding boxes in south, west, north, east order, which is why
                // the area edges are passed in that sequence.
                var qtemplate = "{0}{1}({2},{3},{4},{5});";
                foreach (var osm_type in osm_types)
                    query_areaid += string.Format(qtemplate, osm_type, query,
                        Geo.Units.FormatDouble5US(thissearch.PointsInArea.South),
                        Geo.Units.FormatDouble5US(thissearch.PointsInArea.West),
                        Geo.Units.FormatDouble5US(thissearch.PointsInArea.North),
                        Geo.Units.FormatDouble5US(thissearch.PointsInArea.East));
            }

            // "out center" makes Overpass add a centre element to ways and relations, which Parse
            // needs for their coordinates. A MaxResults of 50 gives "out center 50;", and 0 or
            // less leaves the output unlimited.
            var qtemplate2 = "data=({0});out center{1};";
            // EscapeUriString escapes characters such as spaces and | so the whole Overpass
            // statement can travel in the URL query string after "data=".
            var overpassquery = Uri.EscapeUriString("https://lz4.overpass-api.de/api/interpreter?" + string.Format(qtemplate2, query_areaid, thissearch.MaxResults > 0 ? " " + thissearch.MaxResults.ToString() : ""));

            var response = await HelperWeb.DownloadAsyncResult(overpassquery, HelperWeb.eWhat.xml);

            // Parse sets ErrorMessage on result when the download produced no XML.
            Parse(response, result, osm_types);
            // Copies the caller's Tag so the result can be matched back to the job that requested
            // it.
            result.Tag = thissearch.Tag;
            return result;
        }


        /// <summary>
        /// Finds ways tagged highway within Radius_meter of Center, limited to 99 elements, with
        /// their centres and tags. Because Parse is called with highwaysearch set, each mark's Info
        /// ends up as the road's highway, tracktype, surface and smoothness values. Marks are then
        /// ordered by distance from Center, but only when something was found.
        /// </summary>
        public async Task<SearchResults> FindWayAtPoint(SearchJob thissearch)
        {
            var q = "data=(way[highway](around:{0},{1},{2}););out center tags {3};";
            var query = string.Format(q, thissearch.Radius_meter, Geo.Units.FormatDouble5US(thissearch.Center.Latitude), Geo.Units.FormatDouble5US(thissearch.Center.Longitude), 99);
            var overpassquery = Uri.EscapeUriString("https://lz4.overpass-api.de/api/interpreter?" + query);

            var response = await HelperWeb.DownloadAsyncResult(overpassquery, HelperWeb.eWhat.xml);

            var result = new SearchResults();
            Parse(response, result, new List<string>() { "way" }, true);
            if (result.HasResult)
                result.SortDistance(thissearch.Center);

            result.Tag = thissearch.Tag;
            return result;
        }

        public async Task<SearchResults> FindEverythingInArea(SearchJob thissearch)
        {
            return null;
        }

        /// <summary>
        /// Converts the Overpass XML into waypoints. It reads only direct children of the root
        /// named by osm_types, so element types missing from that list are ignored. A missing XML
        /// document ends the parse with the download's error message and no marks.
        /// </summary>
        private void Parse(HelperWeb.DownloadResult response, SearchResults results, List<string> osm_types, bool highwaysearch = false)
        {
            if (response.ResultAsXml == null)
            {
                results.ErrorMessage = response.ErrorMessage;
                return;
            }

            var xml = response.ResultAsXml;

            foreach (var osm_type in osm_types)
            {
                // Every element becomes a PoiMark with source "@osmoverpass". Its tags are routed
                // to Name, Info text, web links, a symbol string and a highway description.
                foreach (var node in xml.Elements(osm_type))
                {
                    var wpt = new Db.PoiMark();
                    wpt.Source = "@osmoverpass";
                    wpt.Info = "";

                    var weblinks = new List<string>();
                    var symbol = "";
                    // Only these tag keys form the Symbol, for example "amenity=fuel,shop=kiosk"
                    // when an element carries both.
                    var symbolkeys = new List<string>() { "amenity", "tourism", "shop" };
                    var tariff = "";

                    // Road property keys whose values are collected into tariff, which is used
                    // only when highwaysearch is set.
                    var eigenschaften = new List<string> { "highway", "tracktype", "surface", "smoothness" };
                    foreach (var tag in node.Elements("tag"))
                    {
                        var key = (string)tag.Attribute("k");
                        var value = (string)tag.Attribute("v");

                        // Whichever of name or ref comes later in the element's tag order wins,
                        // because each one overwrites Name.
                        if (key == "name" || key == "ref")
                        {
                            wpt.Name = value;
                        }
                        else if (key == "amenity")
                        {
                            // For amenity only the value goes into Info, not "amenity=".
                            wpt.Info += value + "\n";
                        }
                        else if (key == "wikipedia")
                        {
                            var swiki = value.Split(':');
                            if (swiki.Length == 2)
                            {
                                weblinks.Add(HelperX.HtmlLink(String.Format("https://{0}.wikipedia.org/wiki/{1}", swiki[0], swiki[1].Replace(" ", "_")), key + "=" + value));
                            }
                            else
                                wpt.Info += key + "=" + value + "\n";
                        }
                        else if (key == "wikidata")
                        {
                            weblinks.Add(HelperX.HtmlLink(String.Format("https://www.wikidata.org/wiki/{0}", value), key + "=" + value));
                        }
                        else
                        {
                            // Any other tag value is offered to HtmlLink. If HtmlLink returns
                            // null, the tag is kept as key=value text in Info instead of becoming
                            // a link.
                            var link = HelperX.HtmlLink(value, null);
                            if (link != null)
                                weblinks.Add(link);
                            else
                                wpt.Info += key + "=" + value + "\n";
                        }

                        // These checks run for every tag, independent of the branch above, so an
                        // amenity tag also feeds the symbol.
                        if (symbolkeys.Contains(key))
                            HelperX.AddToString(ref symbol, ",", key + "=" + value);

                        if (eigenschaften.Contains(key))
                            HelperX.AddToString(ref tariff, ", ", value.ToProperCase(true));
                    }

                    wpt.Symbol = symbol;

                    // Nodes carry lat/lon attributes themselves, while ways and relations get them
                    // from the centre element requested by "out center".
                    if (osm_type == "node")
                    {
                        wpt.Lat = HelperXml.XeAttributeDouble(node, "lat");
                        wpt.Lon = HelperXml.XeAttributeDouble(node, "lon");
                    }
                    else
                    {
                        var center = node.Element("center");
                        wpt.Lat = HelperXml.XeAttributeDouble(center, "lat");
                        wpt.Lon = HelperXml.XeAttributeDouble(center, "lon");
                    }

                    // The OSM id becomes a link to the object on openstreetmap.org and also
                    // OriginalId. If the id does not parse as a number, OriginalId is 0.
                    var id = HelperXml.XeAttribute(node, "id");
                    long original_id = 0;
                    if (!string.IsNullOrEmpty(id))
                    {
                        weblinks.Add(HelperX.HtmlLink("https://www.openstreetmap.org/" + osm_type + "/" + id, null));
                        long.TryParse(id, out original_id);
                        wpt.OriginalId = original_id;
                    }

                    // Once any link exists, Info is rewritten as HTML. The text part is
                    // HTML-encoded with newlines turned into <br>, and the links follow after <p>
                    // separators, e.g. "<html>fuel<br><p>link1<p>link2</html>".
                    if (weblinks.Count > 0)
                    {
                        var weblinksHtml = string.Join("<p>", weblinks.ToArray());
                        var htmltemplate = "<html>{0}<p>{1}</html>";
                        wpt.Info = string.Format(htmltemplate, WebUtility.HtmlEncode(wpt.Info).Replace("\n", "<br>"), weblinksHtml);
                    }

                    // Unnamed elements get the type plus id as their name, e.g. "way123456".
                    if (string.IsNullOrEmpty(wpt.Name))
                        wpt.Name = osm_type + id;

                    // Elements whose coordinates fail the IsOk check are not added to the results.
                    if (wpt.Coordinate.IsOk)
                        results.Marks.Add(new Db.WaypointEx(wpt, null, original_id));

                    // For the highway lookup, names shorter than two characters are blanked and
                    // Info is replaced by the collected road properties joined with ", ". This
                    // happens after the mark has been added to Marks.
                    if (highwaysearch)
                    {
                        if (wpt.Name.Length < 2) wpt.Name = "";
                        wpt.Info = tariff;
                    }
                }
            }
        }

        /// <summary>
        /// Returns an Overpass tag filter for a category key. Keys 400 and 601 are handled here
        /// even though Categories does not list them. An unknown key yields an empty filter, which
        /// matches every element in the area. Any phrase still set after the switch adds a
        /// case-insensitive regex filter on name.
        /// </summary>
        private string BuildNodeQuery(string key, string phrase)
        {
            String querykey = "";
            switch (key)
            {
                case "100":
                    querykey = "[tourism~'guest_house|hostel|hotel|motel']";
                    break;
                case "110":
                    querykey = "[tourism~'camp_site|caravan_site|chalet']";
                    break;
                case "101":
                    querykey = "[tourism~'camp_site|chalet']";
                    break;
                case "102":
                    querykey = "[tourism='caravan_site']";
                    break;
                case "103":
                    querykey = "[tourism='guest_house']";
                    break;
                case "104":
                    querykey = "[tourism=hostel]";
                    break;
                case "105":
                    querykey = "[tourism=hotel]";
                    break;
                case "106":
                    querykey = "[tourism=motel]";
                    break;
                case "107":
                    querykey = "[tourism=information]";
                    break;

                case "200":
                    querykey = "[amenity~'restaurant|fast_food|bar']";
                    break;
                case "201":
                    querykey = "[amenity=restaurant]";
                    break;
                case "202":
                    querykey = "[amenity='fast_food']";
                    break;
                case "203":
                    querykey = "[amenity=bar]";
                    break;

                case "400":
                    querykey = "[amenity~'fuel|parking|charging_station']";
                    break;
                case "401":
                    querykey = "[amenity=fuel]";
                    break;
                case "403":
                    querykey = "[amenity=charging_station]";
                    break;
                case "402":
                    querykey = "[amenity=parking]";
                    break;

                case "300":
                    querykey = "[shop]";
                    break;
                case "301":
                    querykey = "[shop=doityourself]";
                    break;
                case "302":
                    querykey = "[shop=food]";
                    break;

                case "500":
                    querykey = "[amenity~'doctors|dentist|hospital|pharmacy|clinic']";
                    break;
                case "501":
                    querykey = "[amenity=doctors]";
                    break;
                case "502":
                    querykey = "[amenity=dentist]";
                    break;
                case "503":
                    querykey = "[amenity=hospital]";
                    break;
                case "504":
                    querykey = "[amenity=pharmacy]";
                    break;
                case "505":
                    querykey = "[amenity=clinic]";
                    break;

                case "600":
                    querykey = "[wikipedia]";
                    break;
                case "601":
                    querykey = "[wikipedia~'de:.']";
                    break;
                case "996":
                    // The phrase becomes the name regex itself and is then cleared, so it is not
                    // appended a second time below.
                    querykey = "[name~'" + phrase + "',i]";
                    phrase = "";
                    break;
                case "997":
                    // Matches any tag whose value matches the phrase; with an empty phrase no
                    // filter is added at all.
                    if (!string.IsNullOrWhiteSpace(phrase))
                        querykey = "[~'.'~'" + phrase + "']";
                    phrase = "";
                    break;
                case "998":
                    // An empty phrase gives a filter that matches elements with any tag. Otherwise
                    // the phrase is inserted raw, so "shop=doityourself" becomes
                    // "[shop=doityourself]".
                    if (string.IsNullOrWhiteSpace(phrase))
                        querykey = "[~'.'~'.']";
                    else
                        querykey = "[" + phrase + "]";
                    phrase = "";
                    break;
            }

            // For example, key "105" with phrase "Ibis" gives "[tourism=hotel][name~'Ibis',i]".
            if (!String.IsNullOrWhiteSpace(phrase))
                querykey += String.Format("[name~'{0}',i]", phrase);

            return querykey;
        }
    }
}
