using System.Net;
using System.Net.Sockets;
using LanraVia;
using LanraVia.Db;
using QvxAppShared;
using Xunit;

// Joins through the program's start: the main window's search as the search settings describe it, NetDrop
// from the explorer's Send command, the live trackers of the settings refreshed into Shared locations.
[Collection("Services")]
public class JoinTests : IDisposable
{
    readonly string _home = Directory.CreateTempSubdirectory("join").FullName;
    readonly Services.ServicesServer _server = Services.ServicesServer.Start(0);

    public JoinTests() => HelperWeb.ServiceHost = _server.BaseUrl;

    public void Dispose()
    {
        HelperWeb.ServiceHost = null;
        _server.Stop();
    }

    string Start(string clicks = null) => ProgramStart.Run(_home, clicks);

    static ViewModel Db(DefaultDbs.DbType type) => QvxApp.DatabaseFactory.StandardDb(type);

    [Fact]
    public void Search_RunsTheSearchSettingsOnTheDatabasesAndThePortal()
    {
        // by name, worldwide; the portal: Nominatim; in the databases the marks of fresh settings (no FindDbFilter)
        File.WriteAllText(Path.Combine(_home, "Settings.json"), "{\"Search\":{\"Parameter\":{\"TextToSearch\":\"see\",\"Where\":1048576}}}");
        Start();
        Db(DefaultDbs.DbType.MyData).SaveMark(new Waypoint { IdCat = 1, Name = "Seehütte", Lat = 47.6, Lon = 11.3 });
        Db(DefaultDbs.DbType.MyData).SaveMark(new Waypoint { IdCat = 1, Name = "Alm", Lat = 47.6, Lon = 11.3 });
        // the search settings page chooses where: the databases only, then all
        var hits = Start("Settings of the search,Databases,Close,Search,Find").Split('\n').SkipWhile(l => !l.StartsWith("message:")).ToList();
        Assert.Contains(hits, l => l.EndsWith("Seehütte"));
        Assert.DoesNotContain(hits, l => l.StartsWith("Chiemsee") || l.Contains("Alm"));
        hits = Start("Settings of the search,All,Close,Search,Find").Split('\n').SkipWhile(l => !l.StartsWith("message:")).ToList();
        Assert.Contains(hits, l => l.EndsWith("Seehütte"));
        Assert.Contains(hits, l => l.StartsWith("Chiemsee"));
    }

    [Fact]
    public async Task Send_ScansAndSendsTheSelectionToTheDeviceFound()
    {
        Environment.SetEnvironmentVariable("QVX_NETDROP_IP", "127.0.0.2");
        var l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        l.Stop();
        File.WriteAllText(Path.Combine(_home, "Settings.json"), "{\"NetDrop\":{\"Listening\":true,\"Port\":" + port + "}}");
        Start();
        var shared = Db(DefaultDbs.DbType.SharedLocations);
        var gipfel = new Waypoint { Name = "Gipfel", Lat = 47.42, Lon = 10.98 };
        shared.SaveMark(gipfel);
        QvxApp.CommandManager.PublishSelection(new Selection(DbHelper.NewMarkEx(gipfel, shared)), null, null);
        for (int i = 0; i < 100 && QvxApp.DropManager.WorkerStatus?.StartsWith("Listening as") != true; i++)
            await Task.Delay(50);   // the worker starts listening on a pool thread
        QvxApp.CommandManager.ExecuteIfEnabled(QvxApp.CommandManager.SendCommand);   // this program finds itself and receives into My data
        for (int i = 0; i < 100 && Db(DefaultDbs.DbType.MyData).FindFirstMark("Gipfel", EnumsConsts.eDatatypes.Waypoint) == null; i++)
            await Task.Delay(50);
        QvxApp.Settings.NetDrop.Listening = false;
        Environment.SetEnvironmentVariable("QVX_NETDROP_IP", null);
        Assert.Equal(47.42, ((Waypoint)Db(DefaultDbs.DbType.MyData).FindFirstMark("Gipfel", EnumsConsts.eDatatypes.Waypoint)).Lat);
    }

    [Fact]
    public void LivePositions_TheSettingsTrackersGoIntoSharedLocations()
    {
        File.WriteAllText(Path.Combine(_home, "AppSettings.json"), "{\"SharedKeys\":\"InReach,,AlpenFahrer; Unknown,a,b; QV_TrackingGateway,demo,demo123\"}");
        Start("Live positions");
        var max = (Waypoint)Db(DefaultDbs.DbType.SharedLocations).FindFirstMark("Max inReach", EnumsConsts.eDatatypes.Waypoint);
        Assert.Equal(("InReach,,AlpenFahrer", 47.5547), (max.Source, Math.Round(max.Lat, 4)));
        // the gateway's devices, each a waypoint of its own
        var motorrad = (Waypoint)Db(DefaultDbs.DbType.SharedLocations).FindFirstMark("Motorrad", EnumsConsts.eDatatypes.Waypoint);
        Assert.Equal(47.6, Math.Round(motorrad.Lat, 4));
        Assert.NotNull(Db(DefaultDbs.DbType.SharedLocations).FindFirstMark("Wohnmobil", EnumsConsts.eDatatypes.Waypoint));
    }
}
