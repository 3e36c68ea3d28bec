/*
 * Queries a motorcycle-touring web portal within a bounding box and turns the JSON it returns into
 * map waypoints. Search maps the category key to an endpoint, builds the URL, downloads the text
 * and hands it to one of four parsers: tours, hotels, POIs or articles. Each parser fills a
 * SearchResults with WaypointEx marks whose Info is HTML built from the record fields. Parser
 * exceptions become an ErrorMessage rather than escaping. The nested classes at the end mirror the
 * JSON shapes that Newtonsoft.Json deserializes into.
 */
using System;
using System.Collections.Generic;
using LanraVia.Db;
using Newtonsoft.Json;
using System.Threading.Tasks;
using LanraVia.Geo;
using static LanraVia.HelperWeb;

namespace LanraVia.Portal
{
    public class TourenfahrerDatabase : IOnlinePortal
    {
        /// <summary>
        /// Category keys selected by default; "hotels" is one of the keys listed in Categories.
        /// </summary>
        public static List<string> DefaultCategories = new List<string> { "hotels" };

        public string Description => "Tourenfahrer Online Datenbank, Pois, Touren und Artikel";

        /// <summary>
        /// Builds a new list on every read, so callers can change it without affecting later reads.
        /// Each Key is what Search receives as SearchJob.Key; "json" selects tours.
        /// </summary>
        public List<Category> Categories => new List<Category>() {
                new Category() { Key="articles", Label="TF-Reiseartikel", Icon="tfdb75_article" },
                new Category() { Key="hotels", Label="TF-Partnerhotels", Icon="tfdb75_hotels" },
                new Category() { Key="json", Label="TF-Touren", Icon="tfdb75_tour" },
                new Category() { Key="enduro", Label="Endurostrecken", Icon="tfdb75_enduro" },
                new Category() { Key="museum", Label="Motorradmuseen", Icon="tfdb75_motorrad-museen" },
                new Category() { Key="paesse", Label="Pässe", Icon="tfdb75_paesse" },
                new Category() { Key="rennstrecke", Label="Rennstrecken", Icon="tfdb75_rennstrecke" },
                new Category() { Key="bikertreff", Label="Bikertreffs", Icon="tfdb75_bikertreffs" }
            };
        /// <summary>
        /// Each value is the group id that ParsePois compares with PoiGroup.id to keep only that
        /// group; the names must equal the category keys because ParsePois parses the key string
        /// into this enum.
        /// </summary>
        public enum PoiTypes { enduro = 277, museum = 219, paesse = 246, rennstrecke = 256,bikertreff=0 };

        async Task<SearchResults> IOnlinePortal.Search(SearchJob thissearch)
        {
            // An explicit area wins; otherwise a box is derived from the centre and radius, and
            // only its four edges are used below.
            var Box = thissearch.PointsInArea ?? new LocationArea(thissearch.Center, thissearch.Radius_meter);

            string asaction = "";
            var portalkey = thissearch.Key;
            // The five POI categories share one "pois" endpoint action; the original key is kept
            // in asaction so ParsePois can pick the matching group.
            if (portalkey == "enduro" || portalkey == "museum" || portalkey == "paesse" || portalkey == "rennstrecke" || portalkey == "bikertreff")
            {
                portalkey = "pois";
                asaction = thissearch.Key;
            }
            string url1 = "";
            string credentials = "";
            if (portalkey == "articles" || portalkey == "pois" || portalkey == "json")
            {
                // This endpoint takes the box as west,north,east,south in that order, each edge
                // formatted by Units.FormatDouble5US.
                string bbox = $"&bbox={Units.FormatDouble5US(Box.West)},{Units.FormatDouble5US(Box.North)},{Units.FormatDouble5US(Box.East)},{Units.FormatDouble5US(Box.South)}";
                url1 = "https://www.tourenfahrer.de/motorrad-reisen/tour-datenbank/api/?key=YOUR_API_KEY" + bbox + "&action=" + portalkey;
                if (!string.IsNullOrEmpty(thissearch.UserId))
                {
                    // UserId is expected as "name<TAB>password"; any other shape sends the request
                    // without credentials.
                    var parts = thissearch.UserId.Split('\t');
                    if (parts.Length == 2)
                    {
                        // Each part is escaped here on its own, which is why credentials are
                        // appended after the escaping of url1 at the final URL rather than being
                        // escaped twice.
                        credentials = "&username=" + Uri.EscapeDataString(parts[0]) + "&password=" + Uri.EscapeDataString(parts[1]);
                    }
                }
            }
            else if (portalkey == "hotels")
            {
                // The hotel endpoint takes the box as four separately named parameters instead of
                // one bbox list, and gets no credentials.
                string wheredata = $"&bboxLeft={Units.FormatDouble5US(Box.West)}&bboxRight={Units.FormatDouble5US(Box.East)}&bboxTop={Units.FormatDouble5US(Box.North)}&bboxBottom={Units.FormatDouble5US(Box.South)}";

                url1 = "https://www.tourenfahrer-hotels.de/searchjson/?searchFormat=json" + wheredata;
            }

            thissearch.Url = Uri.EscapeUriString(url1) + credentials;

            var result = await DownloadAsyncResult(thissearch.Url, eWhat.text);

            SearchResults searchresult;

            if (result.IsOk)
            {
                // The parser is chosen by the remapped key, so every POI category goes to
                // ParsePois together with its original key.
                searchresult = portalkey == "articles" ? ParseArticles(result.ResultAsString) :
                    portalkey == "pois" ? ParsePois(result.ResultAsString, asaction) :
                    portalkey == "hotels" ? ParseHotels(result.ResultAsString) :
                    portalkey == "json" ? ParseTours(result.ResultAsString) : null;
            }
            else
            {
                // A failed download yields an empty result that carries only the download's error
                // message.
                searchresult = new SearchResults
                {
                    ErrorMessage = result.ErrorMessage
                };
            }

            // Copies the caller's tag so the result can be matched back to its search.
            searchresult.Tag = thissearch.Tag;

            return searchresult;
        }

        #region parse records

        /// <summary>
        /// Reads an array of tours; each becomes a waypoint at the tour's centre point, with
        /// length, duration, description, highlights, a download link and images in its HTML info.
        /// </summary>
        private SearchResults ParseTours(string json)
        {
            var sr = new SearchResults() { Marks = new List<IMarkEx>() };
            try
            {
                var Data = Newtonsoft.Json.JsonConvert.DeserializeObject<TourClass[]>(json, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.None, NullValueHandling = NullValueHandling.Ignore }); ;

                foreach (var Item in Data)
                {
                    var mark = new PoiMark()
                    {
                        Name = Item.title,
                        Lat = Item.center_lat,
                        Lon = Item.center_lon
                    };
                    var Info = Item.subtitle +"-"+Item.title + "<br>"+ $"Länge {Item.kilometer} km, Dauer {Item.duration}";
                    HelperX.AddToString(ref Info, "<br><br>", Item.short_description);
                    HelperX.AddToString(ref Info, "<br><br>", Item.highlights);
                    
                    if (!string.IsNullOrEmpty(Item.tourLink))
                    {
                        Info = Info + "<br><br>" + HelperX.HtmlLink(Item.tourLink, "Download Tour", false);
                    }
                    // images is a CRLF-separated list of file names; empty entries are dropped,
                    // and null counts as no images.
                    var images = (Item.images ?? "").Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    if (images.Length > 0)
                    {
                        // The gallery is built only when mainimage ends in "preview.jpg": each
                        // name replaces that suffix, so ".../t/preview.jpg" with "a.jpg\r\nb.jpg"
                        // gives ".../t/a.jpg" and ".../t/b.jpg". With names present but another
                        // suffix, no image is added at all.
                        if (Item.mainimage != null && Item.mainimage.EndsWith("preview.jpg"))
                        {
                            foreach (var image in images)
                            {
                                Info = Info + "<br><br><img src=\"" + Item.mainimage.Replace("preview.jpg", image) + "\" width=100% />";
                            }
                        }
                    }
                    else if (!string.IsNullOrEmpty(Item.mainimage))
                    {
                        Info = Info + "<br><br><img src=\"" + Item.mainimage + "\" width=100%  />";
                    }

                    mark.Info = Info.ToHtml();
                    // Tours get their id from a hash of the centre coordinate, not from the
                    // record's id field, so two tours with the same centre share an id.
                    var k = mark.Coordinate.GetHashLong();
                    mark.OriginalId = k;
                    var waypoint = new WaypointEx(mark, null, k);
                    sr.Marks.Add(waypoint);
                }
            }
            catch (Exception ex)
            {
                sr.ErrorMessage = HelperX.CreateExeptionMessage(ex, true, null);
            }
            return sr;

        }

        /// <summary>
        /// Reads the hotel response; marks are produced only when status is exactly "success", and
        /// any other status returns an empty list with no error message.
        /// </summary>
        private SearchResults ParseHotels(string json)
        {
            var sr = new SearchResults() { Marks = new List<IMarkEx>() };

            try
            {
                var Data = Newtonsoft.Json.JsonConvert.DeserializeObject<HotelsRootobject>(json, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.None, NullValueHandling = NullValueHandling.Ignore });

                if (Data.status == "success")
                {
                    foreach (var Item in Data.addresses)
                    {
                        var mark = new PoiMark()
                        {
                            Name = Item.title,
                            Lat = Units.StringToDouble(Item.lat),
                            Lon = Units.StringToDouble(Item.lng)
                        };
                        // Null fields simply drop out of the concatenation, but their "<br>"
                        // separators stay.
                        var Info = Item.title + "<br><br>" + Item.description + "<br><br>" + Item.equipment + "<br><br>" + Item.prices + "<br><br>" + $"{Item.addtext}, {Item.address}, {Item.zip} {Item.city}" +
                          "<br>" + Item.phone + "<br>" + Item.email + "<br>";
                        if (!string.IsNullOrEmpty(Item.www))
                        {
                            Info = Info + "<br>" + HelperX.HtmlLink(Item.www, "Hotel webpage", false);
                        }
                        if (!string.IsNullOrEmpty(Item.targetUrl))
                        {
                            Info = Info + "<br>" + HelperX.HtmlLink(Item.targetUrl, "Hotel Info on Tourenfahrer webpage", false);
                        }
                        if (!string.IsNullOrEmpty(Item.image))
                        {
                            Info = Info + "<br><br><img src=\"" + Item.image + "\" width=100%  />";
                        }

                        mark.Info = Info.ToHtml();
                        // A uid that is not an integer leaves orid at 0, so such hotels all share
                        // id 0.
                        int.TryParse(Item.uid, out var orid);
                        mark.OriginalId = orid;
                        var waypoint = new WaypointEx(mark, null, orid);
                        sr.Marks.Add(waypoint);
                    }
                }
            }
            catch (Exception ex)
            {
                sr.ErrorMessage = HelperX.CreateExeptionMessage(ex, true, null);
            }

            return sr;


        }


        /// <summary>
        /// Parses the Marks.
        /// </summary>
        /// <returns>The Marks.</returns>
        /// <param name="json">Json.</param>
        private SearchResults ParsePois(string json,string key)
        {
            // The sr list exists before the try block, so an error partway through returns the
            // marks added so far plus the error message.
            var sr = new SearchResults() { Marks = new List<IMarkEx>() };
            try
            {
                // Enum.TryParse matches the enum names, so key must be one of the five POI names
                // that Search passes in.
                if (!Enum.TryParse(key,out PoiTypes poitype))
                {
                    throw new Exception("unknown poitype: "+poitype);
                }

                var Data = Newtonsoft.Json.JsonConvert.DeserializeObject<PoiGroup[]>(json, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.None, NullValueHandling = NullValueHandling.Ignore });

                // The response holds several groups; only the group whose id equals the enum value
                // is turned into marks, and the others are skipped.
                foreach (var group in Data)
                {
                    if (group.id == (int)poitype)
                    {
                        foreach (var item in group.pois)
                        {
                            var mark = new PoiMark()
                            {
                                Name = item.GetTitle(),
                                Lat = item.GetLat(),
                                Lon = item.GetLon(),
                                IdCat= group.id
                            };
                            var datastring = group.title;
                            // AddToString is called for both capitalised and lowercase fields
                            // because a record may fill either form.
                            HelperX.AddToString(ref datastring, "<br>", item.Description);
                            HelperX.AddToString(ref datastring, "<br>", item.description);
                            HelperX.AddToString(ref datastring, "<br>", item.FurtherInformation);
                            if (!string.IsNullOrEmpty(item.url))
                            {
                                datastring = datastring + "<br><br>" + HelperX.HtmlLink(item.url, "Original url", false);
                            }
                            if (!string.IsNullOrEmpty(item.image))
                            {
                                datastring = datastring + "<br><br><img src=\"" + item.image + "\" width=100% />";
                            }
                            
                            mark.Info = datastring.ToHtml();
                            // The id combines the group, the item and a coordinate hash; for
                            // example, group 246 and item 17 give 246000017 before the hash is
                            // added.
                            var id = (group.id * 1000000) + item.Id +mark.Coordinate.GetHashLong();
                            mark.OriginalId = id;
                            var waypoint = new WaypointEx(mark, null, id);
                            sr.Marks.Add(waypoint);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                sr.ErrorMessage = HelperX.CreateExeptionMessage(ex, true, null);
            }




            return sr;
        }

        /// <summary>
        /// Reads an array of magazine articles; each becomes a waypoint at the article's centre,
        /// keeping the article id as OriginalId and as the waypoint id.
        /// </summary>
        private SearchResults ParseArticles(string json)
        {

            var sr = new SearchResults { Marks = new List<IMarkEx>() };

            try
            {
                var Data = Newtonsoft.Json.JsonConvert.DeserializeObject<ArticlesItem[]>(json, new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.None, NullValueHandling = NullValueHandling.Ignore });

                foreach (var Item in Data)
                {

                    var mark = new PoiMark()
                    {
                        Name = Item.Title,
                        Lat = Item.CenterLat,
                        Lon = Item.CenterLon,
                        OriginalId = Item.Id
                    };
                    var Info = "<b>" + Item.Title + "</b><br>";
                    if (!string.IsNullOrEmpty(Item.Subtitle))
                    {
                        Info = Info + Item.Subtitle + "<br>";
                    }
                    // Year and issue are joined with a dash, for example 2019 and "5" give
                    // "2019-5".
                    Info = Info + Item.Year.ToString() + "-" + Item.Issue.ToString() + "<br><br>";
                    Info = Info + Item.Abstract + "<br><br>" + Item.Text;
                    // The link is added only when File is set, but its target is targetUrl.
                    if (!string.IsNullOrEmpty(Item.File))
                    {
                        Info = Info + "<br><br>" + HelperX.HtmlLink(Item.targetUrl, "Download Artikel-PDF", false);
                    }
                    if (!string.IsNullOrEmpty(Item.Image))
                    {
                        Info = Info + "<br><br><img src=\"" + Item.Image + "\" width=100% />";
                    }

                    mark.Info = Info.ToHtml();

                    var waypoint = new WaypointEx(mark, null, Item.Id);
                    sr.Marks.Add(waypoint);
                }
            }
            catch (Exception ex)
            {
                sr.ErrorMessage = HelperX.CreateExeptionMessage(ex, true, null);
            }
            return sr;
        }

        #endregion

        /// <summary>
        /// Newtonsoft.Json fills these properties from the article JSON; only some of them are read
        /// by ParseArticles.
        /// </summary>
        public class ArticlesItem
        {
            public int Id { get; set; }
            public string Title { get; set; }
            public int Year { get; set; }
            public string Issue { get; set; }
            public int Pagenum { get; set; }
            public string Subtitle { get; set; }
            public string Abstract { get; set; }
            public string Text { get; set; }
            public string Keyword { get; set; }
            public string File { get; set; }
            public string Image { get; set; }
            public string Price { get; set; }
            public int MagazineId { get; set; }
            public int TypeofarticleId { get; set; }
            public float CenterLat { get; set; }
            public float CenterLon { get; set; }
            public string targetUrl { get; set; }
        }

        /// <summary>
        /// One POI group from the pois endpoint; id is compared with the PoiTypes values.
        /// </summary>
        public class PoiGroup
        {
            public int id { get; set; }
            public string title { get; set; }
            public string icon { get; set; }
            public Pois[] pois { get; set; }
        }

        /// <summary>
        /// A POI record that can carry its data in capitalised fields (float Lat/Lon) or in
        /// lowercase fields (string lat/lng); the Get methods pick between them.
        /// </summary>
        public class Pois
        {
            public int Id { get; set; }
            public string Title { get; set; }
            public float Lat { get; set; }
            public float Lon { get; set; }
            public string Description { get; set; }
            public string FurtherInformation { get; set; }
            public string Images { get; set; }
            public object Link { get; set; }
            public string Alt { get; set; }
            public int TypeofpoiId { get; set; }
            public string downloadUrl { get; set; }
            public string downloadCategoryUrl { get; set; }
            public string categoryTitle { get; set; }
            public string title { get; set; }
            public string lat { get; set; }
            public string lng { get; set; }
            public string image { get; set; }
            public string description { get; set; }
            public string url { get; set; }

            /// <summary>
            /// Falls back to the lowercase title when Title is null or empty.
            /// </summary>
            public string GetTitle()
            {
                if (string.IsNullOrEmpty(Title))
                    return title;
                return Title;

            }
            /// <summary>
            /// A float Lat of exactly 0 is taken as missing and the string lat is parsed instead,
            /// so a real latitude of 0 also reads from the string.
            /// </summary>
            public Double GetLat()
            {
                if(Lat==0)
                {
                    return Units.StringToDouble(lat);
                }
                return Lat;
            }
            /// <summary>
            /// Same fallback as GetLat, using the string lng when Lon is exactly 0.
            /// </summary>
            public Double GetLon()
            {
                if (Lon == 0)
                {
                    return Units.StringToDouble(lng);
                }
                return Lon;
            }
        }

        /// <summary>
        /// Top level of the hotel response; ParseHotels reads addresses only when status is
        /// "success".
        /// </summary>
        public class HotelsRootobject
        {
            public string status { get; set; }
            public double time { get; set; }
            public Address[] addresses { get; set; }
        }

        /// <summary>
        /// Every field arrives as a string, including uid and the coordinates, which ParseHotels
        /// parses itself.
        /// </summary>
        public class Address
        {
            public string uid { get; set; }
            public string pid { get; set; }
            public string title { get; set; }
            public string akey { get; set; }
            public string email { get; set; }
            public string phone { get; set; }
            public string fax { get; set; }
            public string mobile { get; set; }
            public string www { get; set; }
            public string address { get; set; }
            public string company { get; set; }
            public string city { get; set; }
            public string zip { get; set; }
            public string image { get; set; }
            public string gender { get; set; }
            public string first_name { get; set; }
            public string last_name { get; set; }
            public string lng { get; set; }
            public string lat { get; set; }
            public string description { get; set; }
            public string equipment { get; set; }
            public string prices { get; set; }
            public string offers { get; set; }
            public string region { get; set; }
            public string country { get; set; }
            public string rating { get; set; }
            public string tstamp { get; set; }
            public string crdate { get; set; }
            public string cruser_id { get; set; }
            public string deleted { get; set; }
            public string hidden { get; set; }
            public string starttime { get; set; }
            public string endtime { get; set; }
            public string t3ver_oid { get; set; }
            public string t3ver_id { get; set; }
            public string t3ver_wsid { get; set; }
            public string t3ver_label { get; set; }
            public string t3ver_state { get; set; }
            public string t3ver_stage { get; set; }
            public string t3ver_count { get; set; }
            public string t3ver_tstamp { get; set; }
            public string t3ver_move_id { get; set; }
            public string sys_language_uid { get; set; }
            public string l10n_parent { get; set; }
            public string l10n_diffsource { get; set; }
            public string header_class { get; set; }
            public string booking_link { get; set; }
            public string addtext { get; set; }
            public string phone2 { get; set; }
            public string www2 { get; set; }
            public string facebook { get; set; }
            public string youtube { get; set; }
            public string targetUrl { get; set; }
        }

        /// <summary>
        /// One tour record; center_lat and center_lon place the mark, and images holds
        /// CRLF-separated file names that are swapped into mainimage.
        /// </summary>
        public class TourClass
        {
            public int id { get; set; }
            public string title { get; set; }
            public string subtitle { get; set; }
            public string short_description { get; set; }
            public string duration { get; set; }
            public int kilometer { get; set; }
            public string length { get; set; }
            public object link { get; set; }
            public string kml_file { get; set; }
            public string itn_file { get; set; }
            public object pdf_file { get; set; }
            public float center_lat { get; set; }
            public float center_lon { get; set; }
            public bool? buyable { get; set; }
            public string preview_image { get; set; }
            public string images { get; set; }
            public string highlights { get; set; }
            public int magazine_id { get; set; }
            public int year { get; set; }
            public int issue { get; set; }
            public object north { get; set; }
            public object south { get; set; }
            public object east { get; set; }
            public object west { get; set; }
            public int views { get; set; }
            public string article_id { get; set; }
            public int? package_id { get; set; }
            public int category_id { get; set; }
            public bool show_tour { get; set; }
            public DateTime modified { get; set; }
            public string package_title { get; set; }
            public string package_id_shop { get; set; }
            public string product_ids { get; set; }
            public string mainimage { get; set; }
            public string tourLink { get; set; }
            public Package package { get; set; }
        }
        /// <summary>
        /// Package data nested in a tour record; ParseTours does not read it.
        /// </summary>
        public class Package
        {
            public int Id { get; set; }
            public string Title { get; set; }
            public int PackageIdShop { get; set; }
            public string ProductIds { get; set; }
            public object[] Tours { get; set; }
        }
    }
}
