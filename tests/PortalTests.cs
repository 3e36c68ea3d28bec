/*
 * Runs the online searches, portals and lookups against a local ServicesServer, and searches the
 * program's own databases. xUnit builds a new instance for each test, so each test starts its own
 * server and points the static HelperWeb.ServiceHost at it. Dispose clears the host and stops the
 * server. Results come back as SearchResults whose Marks carry the mark and a Vector to the search
 * centre. Several tests check that these are sorted by distance. The database tests use a
 * throwaway .qvmdb or a program started in a fresh home.
 */
using System.Globalization;
using LanraVia;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Portal;
using SQLite;
using Xunit;

// Searches, portals and lookups against the services stand-in (J19-J22, J24). HelperWeb.ServiceHost is one static
// setting, so every test that points it at a stand-in runs in the one "Services" collection.
[Collection("Services")]
public class PortalTests : IDisposable
{
    readonly Services.ServicesServer _server = Services.ServicesServer.Start(0);

    public PortalTests() => HelperWeb.ServiceHost = _server.BaseUrl;

    public void Dispose()
    {
        // Clearing the static host keeps later tests from calling a server that is stopped on the
        // next line.
        HelperWeb.ServiceHost = null;
        _server.Stop();
    }

    static List<string> Names(SearchResults r) => r.Marks.Select(m => m.Mark.Name).ToList();

    [Fact]
    public async Task J19_PlacesByName_Ordered_AndAddressAtPoint()
    {
        // A 40000 m radius around the point: the assertions expect one lake's name inside and
        // another's outside, so the radius must really filter.
        var near = await SearchTools.SeachAddressOnline("see", eSearchRegion.RadiusAroundMapCursor, 40000, new Coordinate(47.4921, 11.0958), null, eSearchWhere.Nominatim);
        Assert.Contains(Names(near), n => n.StartsWith("Walchensee"));
        Assert.DoesNotContain(Names(near), n => n.StartsWith("Chiemsee"));
        // Comparing the distances with their sorted copy proves the marks come nearest first.
        Assert.Equal(near.Marks.Select(m => m.Vector.Distance).OrderBy(d => d), near.Marks.Select(m => m.Vector.Distance));

        var culture = CultureInfo.CurrentCulture;
        // With de-DE, 47.4921 formats as 47,4921. The lookup must still find the place. The
        // culture is put back before the assertions run.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");   // a comma for decimals
        var adr = await MultiSearch.SearchAddress(new Coordinate(47.4921, 11.0958), 10);
        CultureInfo.CurrentCulture = culture;
        // The place may come as town or as city, so either field is accepted.
        Assert.Equal("Garmisch-Partenkirchen", adr.Town ?? adr.City);
        Assert.Equal("de", adr.CountryCode);
        Assert.Equal(47.49, adr.Lat, 1);
    }

    [Fact]
    public async Task J20_PoisOfGroupAroundPoint_AndRoadAtPoint()
    {
        var center = new Coordinate(47.4935, 11.0975);
        // Searches a 1500 m radius for the group key. One POI inside is expected, a named one
        // outside is not.
        var res = await SearchTools.SeachPortalOnline(null, eSearchRegion.RadiusAroundMapCursor, 1500, center, null, null, "500", eSearchWhere.OsmOverpass);
        Assert.True(res.NoError, res.ErrorMessage);
        Assert.Contains("Marien-Apotheke", Names(res));
        Assert.DoesNotContain("Aral Garmisch", Names(res));
        // a job with a radius and an area but no center takes the area
        var inarea = await MultiSearch.AsyncSearchJob(new SearchJob(eSearchWhere.OsmOverpass) { Key = "504", Radius_meter = 1500, PointsInArea = new LocationArea(center, 1500) });
        Assert.Contains("Marien-Apotheke", Names(inarea));
        var dist = res.Marks.Select(m => m.Vector.Distance).ToList();
        Assert.Equal(dist.OrderBy(d => d), dist);

        // The road's Info carries its surface text.
        var road = await MultiSearch.SearchHighway(new Coordinate(47.4956, 11.0970), 16);
        Assert.Equal("Bahnhofstraße", road.Name);
        Assert.Contains("Asphalt", road.Info);
    }

    static readonly Coordinate Garmisch = new Coordinate(47.4921, 11.0958);

    /// <summary>
    /// Each call makes a new temp .qvmdb. The caller owns the returned connection and disposes it.
    /// </summary>
    static ViewModel NewDb(out SQLiteConnectionEx conn)
    {
        var path = Path.Combine(Path.GetTempPath(), "portal-" + Guid.NewGuid().ToString("N") + ".qvmdb");
        conn = new SQLiteConnectionEx(path, false);
        return new ViewModel(conn, path, "portal", EnumsConsts.eDatatypes.All);
    }

    [Fact]
    public async Task J21_EachPortalHitsInBox_AndFullTourDownload()
    {
        // Each portal, with the key or phrase it needs, must answer without error and with at
        // least one mark. The failure message names the portal and key.
        foreach (var (where, key, phrase) in new (eSearchWhere, string, string)[] {
            (eSearchWhere.Wikidata, null, null), (eSearchWhere.easyROUTES, null, null), (eSearchWhere.TourenfahrerDB, "articles", null),
            (eSearchWhere.TourenfahrerDB, "museum", null), (eSearchWhere.TourenfahrerDB, "hotels", null), (eSearchWhere.TourenfahrerDB, "json", null),
            (eSearchWhere.GooglePlaces, null, "hotel"), (eSearchWhere.GoogleGeocode, null, "Mittenwald"), (eSearchWhere.GeoNamesOrg, null, "Mittenwald") })
        {
            var r = await SearchTools.SeachPortalOnline(phrase, eSearchRegion.RadiusAroundMapCursor, 30000, Garmisch, null, null, key, where);
            Assert.True(r.NoError && r.Marks.Count > 0, $"{where} {key}: {r.ErrorMessage}");
        }
        // the user's own tours: a password holding characters that a query string reserves
        var mine = await SearchTools.SeachPortalOnline(null, eSearchRegion.RadiusAroundMapCursor, 30000, Garmisch, null, "tfuser\tkurven&reich+", "2", eSearchWhere.easyROUTES);
        // The user argument holds a name and a password separated by a tab. The &, + and tab must
        // reach the server intact for it to return the user's one tour.
        Assert.Equal(new[] { "Inntal-Pässe" }, Names(mine));
        var weather = await OpenWeather.Instance().Search(new SearchJob(eSearchWhere.None) { Center = Garmisch });
        // The weather mark's name must end with a °C temperature, a number in hPa and a
        // percentage.
        Assert.Matches(@"°C \d+hPa \d+%$", weather.Marks[0].Mark.Name);
        var w3w = await MultiSearch.AsyncSearchJob(new SearchJob(eSearchWhere.What3WordsReverse) { Center = Garmisch });
        var back = await MultiSearch.AsyncSearchJob(new SearchJob(eSearchWhere.What3WordsForward) { Phrase = w3w.Marks[0].Mark.Name });
        // The round trip from point to words and back must land within 0.0001 of the start.
        Assert.True(Coordinate.IsCoordinatesClose(Garmisch, back.Marks[0].Coordinate(), 0.0001, 1));

        var tours = await SearchTools.SeachPortalOnline(null, eSearchRegion.RadiusAroundMapCursor, 30000, Garmisch, null, null, null, eSearchWhere.easyROUTES);
        // A tour with a Source is only a summary. The download below must fill it in.
        var tour = (RouteEx)tours.Marks.First(m => m.Mark.Source != null);
        using var vm = NewDb(out var conn);
        string msg = null;
        // The callback keeps the last reported text, so a failed download shows why.
        Assert.True(await OnlinePortal.DownloadFullData(tour, vm, (t, s, p) => { msg = t; return true; }), msg);
        Assert.True(tour.RWPs.Count >= 2);
        Assert.NotNull((tour.Mark as Route).Navitrack);
        // A full download fills the route's points and Navitrack and clears Source.
        Assert.Null(tour.Mark.Source);
        conn.Dispose();
    }

    [Fact]
    public async Task J22_SearchLocalDatabasesByName()
    {
        // the program's databases, as its start opens them
        ProgramStart.Run(ProgramStart.NewHome());
        var dbs = QvxAppShared.QvxApp.DatabaseFactory;
        var vm = dbs.StandardDb(DefaultDbs.DbType.MyData);
        foreach (var n in new[] { "Zugspitzhütte", "Bahnhof", "Almhütte" })
            vm.SaveMark(new Waypoint { Name = n, Lat = 47.4, Lon = 11.0 });
        var res = await SearchTools.SeachDatabasesLocal("hütte", eSearchRegion.Worldwide, 0, null, null, eSearchDbFieldsFlags.Name, eSearchInWhichDbs.Wps, dbs);
        Assert.True(res.NoError, res.ErrorMessage);
        // "hütte" matches inside names. The order is by name, not by the order the marks were
        // saved.
        Assert.Equal(new[] { "Almhütte", "Zugspitzhütte" }, Names(res));

        // a radius search over waypoints and tracks lists both (the waypoints' area filter is theirs only)
        var track = new Track { Name = "Runde" };
        vm.SaveMark(track);
        // The trackpoint at 47.401 lies about 111 m north of the centre (0.001 degree of
        // latitude), inside the 1000 m radius. "Fern" is a full degree north, about 111 km away,
        // and stays out.
        vm.SavePoint(new Trackpoint { IdParent = track.Id, Pos = vm.GetNewPos(track), Lat = 47.401, Lon = 11.0 });
        vm.SaveMark(new Waypoint { Name = "Fern", Lat = 48.4, Lon = 11.0 });
        var near = await SearchTools.SeachDatabasesLocal(null, eSearchRegion.RadiusAroundMapCursor, 1000, new Coordinate(47.4, 11.0), null, eSearchDbFieldsFlags.Name, eSearchInWhichDbs.Wps | eSearchInWhichDbs.Tracks, dbs);
        Assert.True(near.NoError, near.ErrorMessage);
        // Results mix waypoints and tracks, so both lists are sorted before comparing.
        Assert.Equal(new[] { "Almhütte", "Bahnhof", "Runde", "Zugspitzhütte" }, Names(near).Order());

        // a vector map named by a map of the database
        var mapfile = Path.Combine(QvxAppShared.QvxApp.HomeDir, "portal.cyterix");
        using (var vconn = new SQLiteConnectionEx(mapfile, false))
        {
            vconn.CreateTable<LanraVia.Cyterix.StyleTags>();
            vconn.CreateTable<LanraVia.Cyterix.Poi>();
            vconn.Insert(new LanraVia.Cyterix.StyleTags { Id = 1, Tags = "aerialway=station" });
            vconn.Insert(new LanraVia.Cyterix.Poi { Label = "Alpspitzbahn", Lat = 47.45f, Lon = 11.05f, StyleId = 1 });
        }
        // The map item's Url is only the file name. The search must resolve it in the home folder
        // where the file was written.
        vm.SaveMark(new MapItem { Name = "Karte", Url = Path.GetFileName(mapfile) });
        var vres = await SearchTools.SeachDatabasesLocal("alpspitz", eSearchRegion.Worldwide, 0, null, null, eSearchDbFieldsFlags.Name, eSearchInWhichDbs.Qmvs, dbs);
        Assert.Equal(new[] { "Alpspitzbahn" }, Names(vres));
    }

    [Fact]
    public async Task J24_ElevationCountryAndPublicIp()
    {
        var pts = new[] { new Coordinate(47.4211, 10.9853), new Coordinate(48.13743, 11.57549) };
        Assert.True(await BingElevation.GetElevation(pts), BingElevation.LastError);
        // The first point must come back above 2000 m, the second below 700 m.
        Assert.True(pts[0].Altitude > 2000 && pts[1].Altitude < 700);
        var track = new Segments { new Segment(new Coordinate(47.4211, 10.9853), new Coordinate(48.13743, 11.57549)) };
        Assert.True(await BingElevation.GetElevation(track), BingElevation.LastError);
        // The segment form must give the same altitudes as the point form for the same two
        // coordinates.
        Assert.Equal(pts.Select(p => p.Altitude), track[0].Select(p => p.Alt));

        var coo = new Coordinate(47.4921, 11.0958);
        Assert.True(await BingCountry.GetCountry(coo), BingCountry.LastError);
        Assert.Contains("Bayern", coo.More.Address.Default);
        // A point at sea has no country. The call returns false and leaves a LastError.
        Assert.False(await BingCountry.GetCountry(new Coordinate(10, -30)));   // no country at sea
        Assert.NotNull(BingCountry.LastError);

        Assert.Equal("127.0.0.1", await HelperIP.MyPublicIp());
        // Both the helper and a direct GET of the IP service answer with the loopback address, so
        // requests through the shared client end at the local server.
        Assert.Equal("127.0.0.1", (await MyHttpClient.GetInstance().GetStringAsync("https://ipinfo.io/ip")).Trim());
        // a caller's authorization stays its own while another caller takes the shared client
        var auth = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", "token");
        var authorised = MyHttpClient.GetInstance(auth);
        Assert.Null(MyHttpClient.GetInstance().DefaultRequestHeaders.Authorization);
        // The client taken with a token carries it. The plain shared client has no Authorization
        // header.
        Assert.Equal(auth, authorised.DefaultRequestHeaders.Authorization);
    }

    [Fact]
    public async Task ErrorAnswers_AndEmptyResults()
    {
        var none = await SearchTools.SeachAddressOnline("xyzzy", eSearchRegion.Worldwide, 0, null, null, eSearchWhere.Nominatim);
        // A phrase with no match is not an error; it gives an empty list.
        Assert.True(none.NoError && none.Marks.Count == 0);

        var noarea = await MultiSearch.AsyncSearchJob(new SearchJob(eSearchWhere.OsmOverpass) { Key = "401" });
        // An Overpass job with neither centre nor area fails.
        Assert.True(noarea.HasError);

        var badwords = await MultiSearch.AsyncSearchJob(new SearchJob(eSearchWhere.What3WordsForward) { Phrase = "x.y" });
        Assert.True(badwords.NoError && badwords.Marks.Count == 0);
        var badpoint = await MultiSearch.AsyncSearchJob(new SearchJob(eSearchWhere.What3WordsReverse) { Center = new Coordinate(95, 0) });
        // Latitude 95 is out of range, so the reverse lookup reports an error and returns no
        // marks.
        Assert.True(badpoint.HasError && badpoint.Marks.Count == 0);

        var login = await SearchTools.SeachPortalOnline(null, eSearchRegion.RadiusAroundMapCursor, 30000, Garmisch, null, "tfuser\twrong", "articles", eSearchWhere.TourenfahrerDB);
        // A wrong password shows up as a 401 in the error message.
        Assert.Contains("401", login.ErrorMessage);

        var nocursor = await SearchTools.SeachPortalOnline(null, eSearchRegion.RadiusAroundMapCursor, 30000, new Coordinate(), null, null, "401", eSearchWhere.OsmOverpass);
        // A default Coordinate counts as no cursor, so a radius search asks the user to set one.
        Assert.Equal(LanraVia.Localization.AppResources.MessageSetCursor, nocursor.ErrorMessage);
    }
}
