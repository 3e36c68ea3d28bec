/*
 * Searches an online tour database and turns its XML tour list into route marks, then completes a
 * tour from its GPX download. Search builds the request URL from the job's area, phrase, category
 * key and a tab-separated login, downloads it and hands the text to ParseResult, which reads it
 * with the easyroutes XML classes into RouteEx marks. A tour that can be downloaded keeps its
 * download link as Source; any other tour gets only a start waypoint. FullDataDownloaded takes GPX
 * text for such a mark and replaces that data with the full route, its track and styled points.
 */
namespace LanraVia.Portal
{
    using LanraVia.Db;
    using LanraVia.Geo;
    using LanraVia.Db.Style;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using LanraVia.Navi.Profiles;
    using LanraVia.Navi;
    using static LanraVia.Db.EnumsConsts;

    public class EasyRoutes : IOnlinePortal
    {
        public string Description
        {
            get
            {
                return "Online den easyROUTES-Server nach Touren durchsuchen";
            }
        }

        /// <summary>
        /// A new list is built on each read. Key null means no category filter, and Search turns
        /// Key "2" into a request for the user's own tours instead of a category. Labels that begin
        /// with spaces continue the group named by the entry above them.
        /// </summary>
        public List<Category> Categories
        {
            get
            {
                return new List<Category>(){
                    new Category(){ Key=null , Label="Alle Touren" },
                    new Category(){ Key="2" , Label="Meine Touren"},
                    new Category(){ Key="6" , Label="Insidertouren"},
                    new Category(){ Key="62" , Label="Traumstraßen - Deutschland Nord"},
                    new Category(){ Key="63" , Label="             - Deutschland Süd"},
                    new Category(){ Key="80" , Label="TF-Spezial - Frankreich"},
                    new Category(){ Key="81" , Label="           - Italien"},
                    new Category(){ Key="82" , Label="           - Österreich"},
                    new Category(){ Key="83" , Label="           - Schweiz"},
                    new Category(){ Key="84" , Label="           - Skandinavien"},
                    new Category(){ Key="85" , Label="           - Frühlingstouren Deutschland"},
                    new Category(){ Key="86" , Label="           - Frühlingstouren Europa"},
                    new Category(){ Key="87" , Label="           - Küstenstraßen Europa"},
                    new Category(){ Key="123" , Label="TF-Reisereportagen"},
                    new Category(){ Key="129" , Label="Museumstouren"},
                    new Category(){ Key="139" , Label="easyROUTES - Franken"},
                    new Category(){ Key="140" , Label="           - Schwarzwald"},
                    new Category(){ Key="141" , Label="           - Odenwald"},
                    new Category(){ Key="142" , Label="           - Allgäu/Oberbayern/Tirol"},
                    new Category(){ Key="143" , Label="           - Eifel/Ardennen"},
                    new Category(){ Key="144" , Label="           - Vogesen/Elsass"},
                    new Category(){ Key="145" , Label="           - Pfälzer Wald / Saarland"},
                    new Category(){ Key="146" , Label="           - Westalpen"},
                    new Category(){ Key="150" , Label="Alpen - West"},
                    new Category(){ Key="151" , Label="      - Ost"},
                    new Category(){ Key="152" , Label="      - Mitte"},
                };
            }
        }

        /// <summary>
        /// The job's Url is set before the download, so it holds the request even when the download
        /// fails. The job's Tag is copied to the result on both paths.
        /// </summary>
        async Task<SearchResults> IOnlinePortal.Search(SearchJob thissearch)
        {
            // The area around Center with Radius_meter gives the bbox in the order west, south,
            // east, north, each written with five decimals in US format.
            var area = new LanraVia.Geo.LocationArea(thissearch.Center, thissearch.Radius_meter);
            string parame = "&bbox={0},{1},{2},{3}&limit={4}";
            string url = "https://www.tourenfahrer.de/motorrad-reisen/tour-datenbank/api/?key=YOUR_API_KEY&action=header" +
                         string.Format(parame,
                            Units.FormatDouble5US(area.West),
                            Units.FormatDouble5US(area.South),
                            Units.FormatDouble5US(area.East),
                            Units.FormatDouble5US(area.North),
                            thissearch.MaxResults);
            if (!string.IsNullOrEmpty(thissearch.Phrase))
            {
                url += "&searchText=" + System.Uri.EscapeDataString(thissearch.Phrase);
            }
            if (!string.IsNullOrEmpty(thissearch.Key))
            {
                // Key "2" asks for the user's own tours rather than a category; any other key is
                // sent as cat.
                if (thissearch.Key == "2")
                    url += "&mytours=true";
                else
                    url += "&cat=" + thissearch.Key;
            }
            if (!string.IsNullOrEmpty(thissearch.UserId))
            {
                // UserId holds user and password separated by a tab. They are sent only when it
                // splits into exactly two parts; otherwise the search runs without a login.
                var up = thissearch.UserId.Split('\t');
                if (up.Length == 2)
                {
                    url += "&username=" + System.Uri.EscapeDataString(up[0]) + "&password=" + System.Uri.EscapeDataString(up[1]);
                }
            }
            thissearch.Url = url;
            var d = await HelperWeb.DownloadAsyncResult(thissearch.Url, HelperWeb.eWhat.text);
            SearchResults sr;
            if (d.IsOk)
                sr = ParseResult(d.ResultAsString, thissearch);
            else
                sr = new SearchResults() { ErrorMessage = d.ErrorMessage };
            sr.Tag = thissearch.Tag;
            return sr;
        }

        /// <summary>
        /// Builds one RouteEx per tour. Any failure in the replacements, the deserialising or the
        /// building sets ErrorMessage, and marks added before the failure stay in the result.
        /// </summary>
        private SearchResults ParseResult(string xml, SearchJob thissearch)
        {
            var sr = new SearchResults();
            sr.Marks = new List<IMarkEx>();
            try
            {
                // Every empty element gets the text 0, so that int fields such as
                // altitudeDifferenceM deserialise. Empty text fields then also read "0".
                xml = xml.Replace("></", ">0</");
                // Escaped h1 heading tags inside the text fields, both opening and closing, become
                // h2 tags.
                xml = xml.Replace("h1&gt", "h2&gt");
                Exception xerror;
                var rs = HelperX.DeserialiseXmlString<Xml.easyroutes>(xml, out xerror);
                // A deserialising error is rethrown so that the catch below turns it into the
                // result's message.
                if (xerror != null)
                    throw xerror;
                foreach (var track in rs.tracks)
                {
                    var i = new Route();
                    i.Name = track.title;
                    string info = "";
                    // The length is only shown when it has more than two characters, which drops
                    // the "0" put into an empty element.
                    HelperX.AddToString(ref info, "<br>\n", (!string.IsNullOrEmpty(track.approxLength) && track.approxLength.Length > 2) ? track.approxLength : "");
                    HelperX.AddToString(ref info, "<br>\n", track.tourMessage);
                    HelperX.AddToString(ref info, "<br>\n", track.description);

                    string tpl = "<img src=\"https://www.tourenfahrer.de/fileadmin/_templates/site/img/TF-Logo.svg\" width=100px />"; ;
                    string intro = tpl + "<br>\n" + info + "<br>\n"
                             + (track.altitudeDifferenceM == 0 ? "" : "<b>Höhe min/max/diff:</b><br>" + track.altitudeMinHeightM + "m / " + track.altitudeMaxHeightM + "m / " + track.altitudeDifferenceM + "m<br>\n")
                             + (string.IsNullOrEmpty(track.duration) ? "" : "<b>Dauer:</b><br>" + track.duration + "<br>\n")
                             + HelperX.HtmlLink(track.fileId, "<br>Mehr Online-Infos zu dieser Tour", false);
                    // A free tour, or a premium tour whose download link differs from its fileId,
                    // becomes downloadable: its link is the Source and the Source flag is set. A
                    // package tour only gets a link to the package, and any other status leaves
                    // Source unset.
                    if (track.tourStatus == "free")
                    {
                        i.Source = track.downloadLink;
                        i.Flags = (int)RouteFlags.Source;
                    }
                    else if (track.tourStatus == "premium" && track.downloadLink != track.fileId)
                    {
                        i.Source = track.downloadLink;
                        i.Flags = (int)RouteFlags.Source;
                    }
                    else if (track.tourStatus == "package")
                    {
                        intro += "<br><br>" + HelperX.HtmlLink(track.downloadLink, "Online-Infos zum Touren-Paket", false);
                    }
                    if (!string.IsNullOrEmpty(track.image))
                    {
                        intro += "<br><br><img src=\"" + track.image + "\" width=100% /><br><br><br><br><br><br><br><br>";
                    }
                    i.Info = intro.ToHtml();

                    var ii = new RouteEx(i,null);

                    // With no Source, the route is made fully editable and gets one waypoint at
                    // the tour's start point.
                    if (i.Source == null)
                    {
                        i.Flags = (int)DbFlags.Editable_Full;
                        var w1 = new RouteWaypoint() { Lat = track.startPointLat, Lon = track.startPointLon};
                        SetStartPoint(w1);
                        ii.RWPs.Add(w1);
                    }
                    DefaultStyles.ApplyDefaultStyle(DefaultStyles.StyleTypes.ER_Route, i);
                    sr.Marks.Add(ii);    
                }
            }
            catch (Exception ex)
            {
                sr.ErrorMessage = HelperX.CreateExeptionMessage(ex);
            }
            return sr;
        }

        /// <summary>
        /// Names a point Start and gives it the start point style. It is used for the single point
        /// of a tour without a download and for the first point of a downloaded route.
        /// </summary>
        private static void SetStartPoint(RouteWaypoint w1)
        {
            w1.Name = "Start";
            DefaultStyles.ApplyDefaultStyle(DefaultStyles.StyleTypes.ER_RouteStartpoint, w1);
        }


        /// <summary>
        /// Kompletter Track/Route als Gpx downlaoded
        /// </summary>
        /// <param name="markex"></param>
        /// <param name="data"></param>
        /// <returns></returns>

        internal static string FullDataDownloaded(RouteEx markex, string data)
        {
            try
            {
                // Empty data changes nothing and counts as success.
                if (!string.IsNullOrEmpty(data))
                {
                    var gpxmgr = new LanraVia.Xml.GpxManager(data);
                    // The GPX must hold exactly two marks. A route mark supplies the points and a
                    // track mark supplies the Navitrack; any other count is reported as an error.
                    if (gpxmgr.Marks.Count != 2)
                        throw new Exception("Error reading gpx");

                    foreach (var m in gpxmgr.Marks)
                    {
                        if (m.Datatype == eDatatypes.Route)
                        {
                            // The downloaded route points replace the mark's points, and the first
                            // segment of the track is stored as the route's Navitrack blob.
                            markex.RWPs =  (m as RouteEx).RWPs;
                        }
                        else if (m.Datatype == eDatatypes.Track)
                        {
                            (markex.Mark as Route).Navitrack = (m as TrackEx).Track[0].ToBlob();
                        }
                    }
                    // The note that a download is possible is removed from summary and info.
                    // Clearing Source leaves the mark without a download link.
                    markex.Mark.Summary = markex.Mark.Summary?.Replace(", Download möglich", "");
                    markex.Mark.Info = markex.Mark.Info.Replace(", Download möglich", "");
                    markex.Mark.Source = null;
                    markex.NeedFullsave = true;
                    markex.Profile = new Profile(OptionFlags.EngineOnroadBing| OptionFlags.VehicleCar|OptionFlags.VehicleShortest);
                    markex.NeedRecalc = true;
                    
                    int last = markex.PointsCount - 1;
                    int si = 0;
                    for (int i = 0; i <= last; i++)
                    {
                        if (i == 0)
                        {
                            SetStartPoint(markex.RWPs[i]);                              
                            markex.RWPs[i].Name = "Start";
                            markex.RWPs[i].Symbol = "images/ermicon64";
                        }
                        else if (i == last)
                        {
                            markex.RWPs[i].Name = LanraVia.Localization.AppResources.NaviTextDest;
                            markex.RWPs[i].Symbol = "navisym/fahne_ziel";
                        }
                        else
                        {
                            // si counts the intermediate points. In each group of ten, the first
                            // nine become intermediate points, and the tenth is named by its index
                            // and restarts the count. With 25 points, indexes 1 to 9, 11 to 19 and
                            // 21 to 23 are intermediate, 10 and 20 are named "010" and "020", and
                            // 24 is the destination.
                            si++;
                            if (si < 10)
                            {
                                DbHelper.SetIntermediatePoint(markex.RWPs[i]);
                            }
                            else
                            {
                                markex.RWPs[i].Name = i.ToString("000");
                                si = 0;
                            }
                            // Every point between start and destination gets the DontNavigate
                            // flag, whether it is named or not.
                            markex.RWPs[i].Flags = (int)Qv2WaypointFlags.DontNavigate;
                        }
                    }
                }
                // null means success; on an exception the error text is returned instead.
                return null;
            }
            catch (Exception ex)
            {
                return HelperX.CreateExeptionMessage(ex, false);
            }
        }       
        
    }
}
