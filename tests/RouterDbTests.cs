using LanraVia;
using LanraVia.Db;
using LanraVia.Navi;
using RouterDbFactory = QvxAppShared.Navi.RouterDbFactory;
using QvxItinero;
using Xunit;

// J38: router databases in the program (006 RouterDbFactory): a .qmr and a collection imported, found, and the
// navigator made for it; QvxApp.Run sets the folders and points the QMR engine at CreateNavi.
[Collection("Program")]
public class RouterDbTests : IClassFixture<QmrFixture>
{
    readonly QmrFixture _f;

    public RouterDbTests(QmrFixture f)
    {
        _f = f;
    }

    [Fact]
    public async Task J38_ImportQmrFindItCreateItsNavigator()
    {
        var home = ProgramStart.NewHome();
        ProgramStart.Run(home);

        var reports = new List<eReportStatus>();
        Assert.True(await RouterDbFactory.Import(_f.Qmr, (t, s, p) => { reports.Add(s); return true; }));
        Assert.Equal(eReportStatus.Success, reports.Last());
        var found = RouterDbFactory.FindSupportedRouterDb("NET.qmr", OptionFlags.EngineOnroadQMR);
        Assert.Equal(Path.Combine(home, "Routing", "net.qmr"), found);
        var route = new Route { Name = "R", Profile = new LanraVia.Navi.Profiles.Profile(OptionFlags.EngineOnroadQMR | OptionFlags.VehicleCar, found) };
        Assert.IsType<NaviItinero>(PlatformDependant.CreateQmrNavi(found, route, new List<RouteWaypoint>()));
        // A route whose profile names no router database is calculated on the one found.
        var routex = new RouteEx(new Route { Name = "R2", Profile = new LanraVia.Navi.Profiles.Profile(OptionFlags.EngineOnroadQMR | OptionFlags.VehicleCar) });
        routex.AddRouteWp(new RouteWaypoint { Lat = 49.0001, Lon = 11.0 }, false);
        routex.AddRouteWp(new RouteWaypoint { Lat = 49.0001, Lon = 11.004 }, false);
        Assert.True((await routex.CalculateAsync(null)).ResultOk);

        // A collection: a list of .qmr files beside it, stored in the routing folder and resolved there.
        var list = Path.Combine(_f.Dir, "coll.zip");
        File.WriteAllText(list, "net.qmr\n");
        Assert.True(await RouterDbFactory.Import(list, null));
        Assert.Contains(_f.Qmr, RouterDbFactory.RouterDbFiles(OptionFlags.EngineOnroadQMR));

        // A copy that fails is reported as an error, a missing file as not found, an unknown kind of file is refused;
        // no router database: no navigator.
        reports.Clear();
        var bad = Path.Combine(_f.Dir, "bad.qmr");
        File.WriteAllText(bad, "x");
        Directory.CreateDirectory(Path.Combine(home, "Routing", "bad.qmr"));
        Assert.False(await RouterDbFactory.Import(bad, (t, s, p) => { reports.Add(s); return true; }));
        Assert.Equal(eReportStatus.Error, reports.Last());
        string text = null;
        Assert.False(await RouterDbFactory.Import(Path.Combine(_f.Dir, "none.qmr"), (t, s, p) => { text = t; return true; }));
        Assert.Equal(LanraVia.Localization.AppResources.MessageFileNotFound + Environment.NewLine + Path.Combine(_f.Dir, "none.qmr"), text);
        Assert.False(await RouterDbFactory.Import(Path.Combine(_f.Dir, "net.osm.pbf"), null));
        Directory.Delete(Path.Combine(home, "Routing"), true);
        Directory.CreateDirectory(Path.Combine(home, "Routing"));
        RouterDbFactory.RouterDbsChanged();
        Assert.IsType<NaviNone>(RouterDbFactory.CreateNavi(null, route, null));
    }
}
