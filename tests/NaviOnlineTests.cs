using LanraVia;
using LanraVia.Db;
using LanraVia.Navi;
using LanraVia.Navi.Profiles;
using Xunit;

// J12 online routing engines through the services stand-in (Munich - Garmisch - Mittenwald on its road data).
// HelperWeb.ServiceHost is one static setting: these tests run in the one "Services" collection.
[Collection("Services")]
public class NaviOnlineTests : IDisposable
{
    readonly Services.ServicesServer _server = Services.ServicesServer.Start(0);

    public NaviOnlineTests()
    {
        HelperWeb.ServiceHost = _server.BaseUrl;
        LanraVia.Db.Style.DefaultStyles.InitDefaultStyles(null);
    }

    public void Dispose()
    {
        HelperWeb.ServiceHost = null;
        _server.Stop();
    }

    internal static RouteEx Route(OptionFlags engine, params (double lat, double lon)[] stations)
    {
        var route = new RouteEx(new Route { Name = "r", Profile = new Profile(engine | OptionFlags.VehicleCar | OptionFlags.VehicleFastest) });
        foreach (var s in stations)
            route.AddRouteWp(new RouteWaypoint { Lat = s.lat, Lon = s.lon }, false);
        return route;
    }

    [Theory]
    [InlineData(OptionFlags.EngineOnroadGoogle)]
    [InlineData(OptionFlags.EngineGraphhopper)]
    [InlineData(OptionFlags.EngineOnroadBing)]
    [InlineData(OptionFlags.EngineOSRM)]
    public async Task J12_OnlineEngine_RoutesThroughStations(OptionFlags engine)
    {
        var route = Route(engine, (48.1374, 11.5755), (47.4921, 11.0958), (47.4421, 11.2619));
        var status = await route.CalculateAsync(null);

        Assert.True(status.ResultOk, status.Error?.ToString());
        var dirs = route.Navi.ResultDirectons;
        Assert.Equal(3, RouteEx.JustStations(dirs).Count);
        Assert.Equal((int)eManeuver.Start, dirs[0].Maneuver);
        Assert.Equal((int)eManeuver.Destination, dirs.Last().Maneuver);
        Assert.Contains(dirs, d => !d.IsRelevant && d.Maneuver != (int)eManeuver.Straight);
        Assert.InRange(status.LengthMeters, 95000, 100000);
        Assert.InRange(status.DurationSeconds, 3000, 3600);
        Assert.True(route.Navi.ResultTrack.Count > 10);
        Assert.False(route.NeedRecalc);
    }
}
