using System.Globalization;
using LanraVia;
using LanraVia.Db;
using LanraVia.Live;
using LanraVia.Geo;
using LanraVia.Live.Azure;
using LanraVia.Live.Spot;
using Newtonsoft.Json.Linq;
using QvxAppShared;
using SQLite;
using Services;
using Xunit;

// The online-service tests share HelperWeb.ServiceHost (a static), so they run in one collection, one at a time.
[CollectionDefinition("Services", DisableParallelization = true)]
public class ServicesCollection
{
}

// J23: live tracker positions (SPOT, inReach, tracking gateway) from the services stand-in; J13: GPS track log and
// sharing my position (CurrentLocation).
[Collection("Services")]
public class LiveTests : IDisposable
{
    readonly ServicesServer _server = ServicesServer.Start(0);
    readonly List<string> _errors = new List<string>();

    public LiveTests()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        HelperWeb.ServiceHost = _server.BaseUrl;
    }

    public void Dispose()
    {
        HelperWeb.ServiceHost = null;
        _server.Stop();
    }

    bool Progress(string text, eReportStatus status, int percent = 0)
    {
        if (status == eReportStatus.Error) _errors.Add(text);
        return true;
    }

    const string Glid = "0onlLopfoM4bG5jXvWRE8H0Obd0oMxMBq";

    [Fact]
    public async Task J23_SpotInReachAndGatewayPositions()
    {
        // SPOT: newest position of each messenger; the time window of the last 250 minutes holds 3 messages
        var spot = await LiveLocationFactory.Create("Spot," + Glid + ",").GetAllShared(Glid, Progress);
        Assert.Equal(new[] { "Spot Eva", "Spot Hans" }, spot.Select(w => w.Name).OrderBy(n => n));
        var hans = spot.Single(w => w.Name == "Spot Hans");
        Assert.Equal(47.4921, hans.Lat, 4);
        Assert.Contains("Angekommen in Garmisch", hans.Info);
        Assert.True(hans.IsSharedLocation);
        Assert.StartsWith("3 messages found for \nAlpentour", await GlobalstarSpot.TestConnection(Glid, DateTime.UtcNow.AddMinutes(-250)));

        // inReach: the newest position of a password-protected share
        var inreach = LiveLocationFactory.Create("InReach,bergauf,Geheim");
        var eva = (await inreach.GetAllShared("InReach,bergauf,Geheim", Progress)).Single();
        Assert.Equal("Eva Muster", eva.Name);
        Assert.EndsWith("EMERGENCY", inreach.GetLabel(eva));

        // tracking gateway (NMEA RMC lines): the newest position of each device of the last day
        var gw = LiveLocationFactory.Create("QV_TrackingGateway,demo,demo123");
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");   // a comma for decimals
        var devices = (await gw.GetAllShared("", Progress)).OrderBy(w => w.Name).ToList();
        CultureInfo.CurrentCulture = culture;
        Assert.Equal(new[] { "Motorrad", "Wohnmobil" }, devices.Select(w => w.Name));
        Assert.Equal((47.6, 11.19, 87.0, 185.0), (Math.Round(devices[0].Lat, 4), Math.Round(devices[0].Lon, 4), Math.Round(devices[0].Speed), devices[0].Course));
        Assert.InRange((DateTime.UtcNow - devices[0].Datetime).TotalMinutes, 9, 12);
        Assert.Empty(_errors);
    }

    [Fact]
    public async Task J23_FeedErrorsAreReported()
    {
        // unknown SPOT feed: no waypoints, the service's error text is handed on
        var texts = new List<string>();
        Assert.Null(await LiveLocationFactory.Create(eLiveLocationServer.Spot, null).GetAllShared("nosuchfeed", (t, s, p) => { texts.Add(t); return true; }));
        Assert.Contains(texts, t => t.Contains("Feed Not Found"));
        // wrong inReach password: refused, reported as error
        Assert.Empty(await LiveLocationFactory.Create(eLiveLocationServer.InReach, null).GetAllShared("falsch,Geheim", Progress));
        Assert.Contains(_errors, e => e.StartsWith("401"));
        // the gateway refuses an unknown login: no positions
        Assert.Empty(await LiveLocationFactory.Create("QV_TrackingGateway,gast,demo123").GetAllShared("", Progress));
        // a source naming no service gives no tracker
        Assert.Null(LiveLocationFactory.Create("Unknown,a,b"));
    }

    [Fact]
    public async Task J13_TrackLogAndSharedPosition()
    {
        var home = Directory.CreateTempSubdirectory("curloc").FullName;
        var settings = new JsonAppSettings(home) { GpsActive = true, TracklogResolution = 0, ShareMyLocation = true, ShareMyUID = "a1b2-c3d4-e5f6", ShareMessage = "unterwegs" };
        using var vm = new ViewModel(new SQLiteConnectionEx(Path.Combine(home, "log.qvmdb"), false), Path.Combine(home, "log.qvmdb"), "log", EnumsConsts.eDatatypes.All);
        var shared = new TaskCompletionSource();
        int sharedEvents = 0;
        var gps = new CurrentLocation(settings) { Viewmodel = vm, Status = CurrentLocation.eStatus.Ok };
        gps.OnLocationShared += () => { if (++sharedEvents == 2) shared.TrySetResult(); };
        gps.TracklogActive = true;

        // the first fix is logged as the start of a run and shared at once
        gps.Location = new Coordinate(47.0, 11.0, 600) { Datetime = DateTime.UtcNow };
        await shared.Task.WaitAsync(TimeSpan.FromSeconds(10));
        var record = JObject.Parse(await new HttpClient().GetStringAsync(_server.BaseUrl + "/tables/LocationRecordFull/a1b2-c3d4-e5f6"));
        Assert.Equal("unterwegs", (string)record["Message"]);
        var sharedpos = HelperAzure.StringToLocation((string)record["Location"]);
        Assert.Equal((47.0, 11.0, 600.0), (sharedpos.Latitude, sharedpos.Longitude, sharedpos.Altitude));

        // the next fix (111 m further) adds to the distance travelled
        gps.Location = new Coordinate(47.001, 11.0, 590) { Datetime = DateTime.UtcNow };
        Assert.InRange(gps.DistanceTravelledMeter, 110, 112);
        Assert.Equal(8, gps.Location.More.Inclination);   // 10 m down over 111 m: floor(8.99) percent
        Assert.Equal((47.001, 11.0), (settings.MyLastLocation.Latitude, settings.MyLastLocation.Longitude));
    }
}
