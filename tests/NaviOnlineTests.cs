/*
 * Starts a local services server for each test instance, points the static HelperWeb.ServiceHost
 * at it, and checks online route calculation, station reordering, service failures and on-road
 * guidance against it. Every test builds its route through the shared Route helper, which
 * NaviTests also uses, then calls CalculateAsync or OptimizeStationOrder and inspects the route's
 * Navi results. The constructor must set ServiceHost before any request, and Dispose clears it
 * before stopping the server. Because that setting is static, the tests belong to the "Services"
 * collection, so they do not run alongside other classes that change it.
 */
using LanraVia;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Navi;
using LanraVia.Navi.Profiles;
using Xunit;

// J12 online routing engines through the services stand-in (Munich - Garmisch - Mittenwald on its road data).
// HelperWeb.ServiceHost is one static setting: these tests run in the one "Services" collection.
[Collection("Services")]
public class NaviOnlineTests : IDisposable
{
    /// <summary>
    /// Started with 0 rather than a fixed number; the constructor then reads BaseUrl, so the host
    /// address always names this instance's server.
    /// </summary>
    readonly Services.ServicesServer _server = Services.ServicesServer.Start(0);

    public NaviOnlineTests()
    {
        HelperWeb.ServiceHost = _server.BaseUrl;
        // Runs before any RouteEx is built, in every test instance, as the NaviTests constructor
        // does too.
        LanraVia.Db.Style.DefaultStyles.InitDefaultStyles(null);
    }

    public void Dispose()
    {
        // Cleared before the server stops, so code running after this test does not reach a host
        // that no longer answers.
        HelperWeb.ServiceHost = null;
        _server.Stop();
    }

    /// <summary>
    /// Every profile is the given engine flag ORed with car and fastest; passing NoFlags or
    /// EngineOffroad leaves only the vehicle flags or the off-road engine. Stations are added in
    /// argument order, so the first is the start and the last the destination.
    /// </summary>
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
        // A null callback is accepted; the status carries the result and any error.
        var status = await route.CalculateAsync(null);

        Assert.True(status.ResultOk, status.Error?.ToString());
        var dirs = route.Navi.ResultDirectons;
        // JustStations picks the station entries out of the directions, one for each of the three
        // waypoints.
        Assert.Equal(3, RouteEx.JustStations(dirs).Count);
        Assert.Equal((int)eManeuver.Start, dirs[0].Maneuver);
        Assert.Equal((int)eManeuver.Destination, dirs.Last().Maneuver);
        // Expects at least one left turn that is not flagged as relevant, so the results also hold
        // minor turns.
        Assert.Contains(dirs, d => !d.IsRelevant && d.Symbol == "navdir_left");
        // The same bounds hold for all four engines: roughly 95 to 100 km, covered in 50 to 60
        // minutes.
        Assert.InRange(status.LengthMeters, 95000, 100000);
        Assert.InRange(status.DurationSeconds, 3000, 3600);
        Assert.True(route.Navi.ResultTrack.Count > 10);
        // A successful calculation clears the recalculation flag, unlike the failures in the next
        // tests.
        Assert.False(route.NeedRecalc);
    }

    [Fact]
    public async Task J12_OptimizeStationOrder_ThroughGraphhopper()
    {
        // Munich, Innsbruck, Garmisch, Mittenwald; the expected order keeps the first and last
        // stations and swaps only the two in between.
        var route = Route(OptionFlags.EngineOffroad, (48.1374, 11.5755), (47.2692, 11.4041), (47.4921, 11.0958), (47.4421, 11.2619));
        Assert.True(await route.OptimizeStationOrder((t, s, p) => true));
        // Garmisch is nearer to Munich than Innsbruck
        Assert.Equal(new[] { 11.5755, 11.0958, 11.4041, 11.2619 }, route.RWPs.Select(r => r.Lon));
        // Reordering invalidates any earlier result, so the route must be calculated again.
        Assert.True(route.NeedRecalc);
    }

    [Fact]
    public async Task J12_ServiceErrors_LeaveTheRouteUncalculated()
    {
        string said = null;
        // (40.0, 0.0) lies far outside the server's road data; the error names point 1, the second
        // station by zero-based index.
        var far = Route(OptionFlags.EngineGraphhopper, (48.1374, 11.5755), (40.0, 0.0));
        var status = await far.CalculateAsync((t, s, p) => { said = t; return true; });
        Assert.False(status.ResultOk);
        Assert.Contains("Cannot find point 1", status.Error.Message);
        // The callback receives the same text as the status error, as its first argument.
        Assert.Equal(status.Error.Message, said);
        Assert.True(far.NeedRecalc);

        // Nothing listens on port 1 on loopback, so the request fails before any answer and the
        // status reports an error; Dispose resets the host afterwards.
        HelperWeb.ServiceHost = "http://127.0.0.1:1";
        status = await Route(OptionFlags.EngineOSRM, (48.1374, 11.5755), (47.4921, 11.0958)).CalculateAsync(null);
        Assert.True(status.IsError);
    }

    [Fact]
    public async Task J13_OnroadGuidance_AlongCalculatedRoute_AndOffRoute()
    {
        var route = Route(OptionFlags.EngineGraphhopper, (48.1374, 11.5755), (47.4921, 11.0958), (47.4421, 11.2619));
        Assert.True((await route.CalculateAsync(null)).ResultOk);
        var status = new NaviStatus();
        // Guidance reads the calculated track and directions and writes every result into the
        // shared status object.
        var dirs = new DirectionsOnroad(route.Navi.ResultTrack, route.Navi.ResultDirectons, status);
        // Speed 50 with a course in degrees, where 0 is north and 180 south.
        Coordinate Fix(double lat, double lon, double course) => new Coordinate(lat, lon) { Speed = 50, Course = course };

        dirs.NewLocation(Fix(48.1374, 11.5755, 180));
        Assert.Equal(0, status.NextManeuverIndex);
        Assert.Equal(eManeuver.Start, status.Symbol);

        dirs.NewLocation(Fix(48.12, 11.5431, 225));    // on Lindwurmstrasse
        Assert.False(status.LostRoute);
        Assert.Equal(2, status.NextManeuverIndex);
        Assert.Equal("Continue onto A 95", status.NextDirectionText);
        Assert.InRange(status.NextDistMeter, 2000, 4000);
        Assert.InRange(status.DestDistMeter, 90000, 95000);
        Assert.Contains("A 95", status.Blabla);

        // The first off-route fix alone does not set LostRoute; only the second one in a row does.
        dirs.NewLocation(Fix(48.5, 12.5, 0));          // far off: lost after the second fix
        Assert.False(status.LostRoute);
        dirs.NewLocation(Fix(48.5, 12.5, 0));
        Assert.True(status.LostRoute);
        // The distance back to the route from (48.5, 12.5) exceeds 50 km.
        Assert.True(status.LostBackDist > 50000);
    }
}
