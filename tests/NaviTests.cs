/*
 * Tests the off-road (line of sight) engine: route calculation, reordering of stations and compass
 * guidance. It also checks profile labels and validation, and the static RouterDbFactory file
 * registry. Routes are built by NaviOnlineTests.Route from engine flags and lat/lon pairs, and
 * CalculateAsync fills the route's status, result track and summary. DirectionsOffroad takes one
 * position at a time and writes its results into the NaviStatus it was given. RouterDbFactory must
 * get Init with its folders and expected version, then RefresRoutingFiles, before any name or
 * error query.
 */
using LanraVia;
using LanraVia.Db;
using LanraVia.Files;
using LanraVia.Geo;
using LanraVia.Navi;
using LanraVia.Navi.Profiles;
using Xunit;

// J12 off-road routes and station order, J13 off-road guidance, J14 profiles and router database files.
public class NaviTests
{
    // A (47.00, 11.00) -> B 760 m east -> C 1110 m north of B
    static RouteEx Offroad() => NaviOnlineTests.Route(OptionFlags.EngineOffroad, (47.0, 11.0), (47.0, 11.01), (47.01, 11.01));

    /// <summary>
    /// Runs before every test, since xUnit builds a new instance for each one.
    /// </summary>
    public NaviTests() => LanraVia.Db.Style.DefaultStyles.InitDefaultStyles(null);

    [Fact]
    public async Task J12_OffroadRoute_ThroughThreeStations_ThenReordered()
    {
        // A new route needs calculating; afterwards NeedRecalc is false. The length should be
        // about 760 + 1110 = 1870 m, and the result track count matches the three stations.
        var route = Offroad();
        Assert.True(route.NeedRecalc);
        var status = await route.CalculateAsync(null);

        Assert.True(status.ResultOk);
        Assert.InRange(status.LengthMeters, 1860, 1880);
        Assert.Equal(3, route.Navi.ResultTrack.Count);
        Assert.False(route.NeedRecalc);
        Assert.Equal(status.ResultSummary, route.Summary);

        var b = route.RWPs[1];
        // Moving B by -1 puts it first. Pos counts from 1 and the name is that position in three
        // digits, so B becomes "001", and the route needs recalculating.
        route.MovePosition(b, -1);
        Assert.Equal(new[] { 11.01, 11.0, 11.01 }, route.RWPs.Select(r => r.Lon));
        Assert.Equal(1, b.Pos);
        Assert.Equal("001", b.Name);
        Assert.True(route.NeedRecalc);
        // UndoLast restores the original order A, B, C.
        route.UndoLast();
        Assert.Equal(new[] { 11.0, 11.01, 11.01 }, route.RWPs.Select(r => r.Lon));

        // Reversing puts C first (longitude 11.01), and the new last station is marked as the
        // destination.
        route.RevertPoints();
        Assert.Equal(11.01, route.RWPs[0].Lon);
        Assert.Equal((int)eManeuver.Destination, route.RWPs[2].Maneuver);
    }

    [Fact]
    public async Task J12_TooFewStations_AndNoEngine_AreErrors()
    {
        // A single station cannot be routed: the status is an error and the route still needs
        // calculating.
        var one = NaviOnlineTests.Route(OptionFlags.EngineOffroad, (47.0, 11.0));
        Assert.True((await one.CalculateAsync(null)).IsError);
        Assert.True(one.NeedRecalc);

        // Roadbook flags give the NaviNone engine, which returns no usable result.
        var none = NaviOnlineTests.Route(OptionFlags.EngineRoadbook, (47.0, 11.0), (47.0, 11.01));
        Assert.IsType<NaviNone>(none.Navi);
        Assert.False((await none.CalculateAsync(null)).ResultOk);

        // fewer than four stations: nothing to optimise
        Assert.False(await Offroad().OptimizeStationOrder((t, s, p) => true));
    }

    [Fact]
    public void J13_OffroadGuidance_CompassToEachStation_UntilArrival()
    {
        var route = Offroad();
        var status = new NaviStatus();
        // The route has two legs of about 760 m and 1110 m, and the status object here is the one
        // every NewLocation call updates.
        var dirs = new DirectionsOffroad(route.RWPs, false, 1870, status);
        Coordinate Fix(double lat, double lon, double course) => new Coordinate(lat, lon) { Speed = 36, Course = course };

        // At A the next target is B (index 1, named "002"), about 760 m away. The course of 270
        // points west while B lies east, so the symbol is red.
        dirs.NewLocation(Fix(47.0, 11.0, 270));       // at A, facing away from B
        Assert.Equal(1, status.NextManeuverIndex);
        Assert.Equal(eManeuver.CompassRed, status.Symbol);
        Assert.InRange(status.NextDistMeter, 750, 770);
        Assert.Equal("002", status.NextDirectionText);

        // Heading 90, straight at B, turns the symbol green.
        dirs.NewLocation(Fix(47.0, 11.0099, 90));     // 8 m before B, on course
        Assert.Equal(eManeuver.CompassGreen, status.Symbol);
        // Once past B the target moves on to C (index 2), and LastRwpPosPassed records B's
        // position 2.
        dirs.NewLocation(Fix(47.0003, 11.0101, 0));   // past B, turning north
        Assert.Equal(2, status.NextManeuverIndex);
        Assert.Equal(2, status.LastRwpPosPassed);
        Assert.Equal(eManeuver.CompassGreen, status.Symbol);

        // Reaching the last station sets Arrived and shows the destination symbol.
        dirs.NewLocation(Fix(47.0100, 11.0100, 0));   // at C
        Assert.True(status.Arrived);
        Assert.Equal(eManeuver.Destination, status.Symbol);
    }

    [Fact]
    public void J14_ProfileLabels_AndValidation()
    {
        Assert.Equal("Line of sight Shortest", Profile.CreateOffroadProfile.ToString());
        Assert.Equal("Graphhopper (online) Walking Fastest", new Profile(OptionFlags.EngineGraphhopper | OptionFlags.VehicleWalking | OptionFlags.VehicleFastest).ToString());
        // no engine: the off-road profile
        Assert.True(new Profile(OptionFlags.VehicleWalking).IsOffroad);

        // A null profile fails. An on-road profile with no router file fails with a reason naming
        // qmr; with a file path given it passes and the reason is empty.
        Assert.False(Profile.IsOk(null, out _));
        Assert.False(Profile.IsOk(new Profile(OptionFlags.EngineOnroadQMR | OptionFlags.VehicleCar), out var why));
        Assert.Contains("qmr", why);
        Assert.True(Profile.IsOk(new Profile(OptionFlags.EngineOnroadQMR | OptionFlags.VehicleCar, "/x/alps.qmr"), out why));
        Assert.Equal("", why);
    }

    [Fact]
    public async Task J14_RouterDbFiles_Found_OldAndTooNewReported()
    {
        var root = Directory.CreateTempSubdirectory("routing").FullName;
        var pkg = Directory.CreateTempSubdirectory("packages").FullName;
        var elsewhere = Directory.CreateTempSubdirectory("maps").FullName;
        // Each router file is 2000 bytes with its version in the first byte. Init below expects
        // version 5, so 4 and 6 are reported as errors.
        void Qmr(string path, byte version) { var b = new byte[2000]; b[0] = version; File.WriteAllBytes(path, b); }
        Qmr(Path.Combine(root, "alps.qmr"), 5);
        Qmr(Path.Combine(root, "old.qmr"), 4);
        Qmr(Path.Combine(pkg, "new.qmr"), 6);
        Qmr(Path.Combine(elsewhere, "far.qmr"), 5);
        // A small .qmr file is read as a list of file paths, which is how far.qmr in another
        // folder gets registered.
        File.WriteAllText(Path.Combine(pkg, "list.qmr"), Path.Combine(elsewhere, "far.qmr"));   // small: a list of files
        File.WriteAllText(Path.Combine(root, "city.qgbfs"), "a.cse");

        RouterDbFactory.Init(root, pkg, 5, new BasicFileOperations());
        RouterDbFactory.RefresRoutingFiles();
        Assert.Equal(new[] { "alps", "far" }, RouterDbFactory.GetNames(OptionFlags.EngineOnroadQMR).OrderBy(n => n));
        Assert.Equal(new[] { "city" }, RouterDbFactory.GetNames(OptionFlags.EngineOnroadTelogis));
        Assert.Contains("new v=6", RouterDbFactory.Errors);
        Assert.Contains("old v=4", RouterDbFactory.Errors);

        // by file name from another folder, else the default, else any
        Assert.Equal(Path.Combine(elsewhere, "far.qmr"), RouterDbFactory.FindFile("/device/FAR.qmr", OptionFlags.EngineOnroadQMR, null));
        // The requested name is not registered, so the given default alps.qmr in the routing
        // folder is returned.
        Assert.Equal(Path.Combine(root, "alps.qmr"), RouterDbFactory.FindFile("gone.qmr", OptionFlags.EngineOnroadQMR, "alps.qmr"));
        Assert.True(RouterDbFactory.IsRouterDb("x.QMR"));
        Assert.False(RouterDbFactory.IsRouterDb("x.gpx"));

        // old.qmr, at version 4, is there to delete. Deleting it leaves no error text and removes
        // the file.
        Assert.True(RouterDbFactory.CheckDeleteOldQmr(out _));
        RouterDbFactory.DeleteOldQmr(out var err);
        Assert.Equal("", err);
        Assert.False(File.Exists(Path.Combine(root, "old.qmr")));

        var import = Path.Combine(elsewhere, "more.qmr");
        Qmr(import, 5);
        // After Import the new name is listed without another refresh.
        Assert.True(await RouterDbFactory.Import(import, (t, s, p) => true));
        Assert.Contains("more", RouterDbFactory.GetNames(OptionFlags.EngineOnroadQMR));
    }
}
