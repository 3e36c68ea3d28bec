/*
 * Builds a tiny road net as an OSM PBF file and compiles it once per test class into a .qmr file
 * through QmrTools. NaviItinero then routes on that file. QmrFixture holds the paths and the
 * compile result string, and Dispose releases the router database held by QmrCache before deleting
 * the directory. Calc turns NaviItinero's callback-based route calculation into a blocking call
 * with a timeout. The routing test goes on to restore the route from its stored track and follows
 * GPS fixes along it.
 */
using LanraVia;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Localization;
using LanraVia.Navi;
using LanraVia.Navi.Profiles;
using OsmSharp;
using OsmSharp.Streams;
using OsmSharp.Tags;
using QvxItinero;
using Xunit;

// 005 offline routing: a small road net written as .pbf, compiled to .qmr (J31), routed through (J32).
//   Hauptstrasse along 49.000 N from 11.000 E to 11.010 E; Bergweg from 11.006 E north to 49.006 N.
public class QmrFixture : IDisposable
{
    public readonly string Dir = Directory.CreateTempSubdirectory("qmr").FullName;
    public readonly string Qmr, Result;

    public QmrFixture()
    {
        string pbf = Path.Combine(Dir, "net.osm.pbf");
        using (var stream = File.Create(pbf))
        {
            var target = new PBFOsmStreamTarget(stream);
            target.Initialize();
            // Fills the same metadata fields on every node and way before it is added to the
            // stream.
            T Meta<T>(T o) where T : OsmGeo
            {
                o.Version = 1; o.TimeStamp = new DateTime(2020, 1, 1); o.ChangeSetId = 1; o.UserId = 1; o.UserName = "t";
                return o;
            }
            // Nodes 1 to 6 run along Hauptstrasse at 11.000, 11.002 … 11.010 E.
            for (int i = 0; i <= 5; i++)
                target.AddNode(Meta(new Node { Id = 1 + i, Latitude = 49.0, Longitude = 11.0 + 0.002 * i }));
            // Nodes 11 to 13 lie at 49.002, 49.004 and 49.006 N on 11.006 E, the longitude of node
            // 4. Bergweg starts at node 4, which is the junction shared with Hauptstrasse.
            for (int i = 1; i <= 3; i++)
                target.AddNode(Meta(new Node { Id = 10 + i, Latitude = 49.0 + 0.002 * i, Longitude = 11.006 }));
            target.AddWay(Meta(new Way { Id = 1, Nodes = new long[] { 1, 2, 3, 4, 5, 6 }, Tags = new TagsCollection(new Tag("highway", "residential"), new Tag("name", "Hauptstrasse")) }));
            target.AddWay(Meta(new Way { Id = 2, Nodes = new long[] { 4, 11, 12, 13 }, Tags = new TagsCollection(new Tag("highway", "residential"), new Tag("name", "Bergweg")) }));
            // The stream is flushed and closed before the compiler reads the file.
            target.Flush();
            target.Close();
        }
        Qmr = Path.Combine(Dir, "net.qmr");
        // car and overland together: both map to their own profile flags
        Result = QmrTools.CompileQmrMulti(new List<string> { pbf }, Qmr, true, true, false, false, false, false, (t, s, v) => true).Result;
    }

    public void Dispose()
    {
        // The router database that QmrCache holds for this file is disposed before its directory
        // is deleted.
        QmrCache.GetRouterDb(Qmr, false).Dispose();
        Directory.Delete(Dir, true);
    }
}

public class ItineroTests : IClassFixture<QmrFixture>
{
    readonly QmrFixture _f;

    public ItineroTests(QmrFixture f)
    {
        _f = f;
        // Metric units are set for every test, since distances and direction texts are formatted
        // by Units.
        Units.Init(Units.eUnits.Metric);
    }

    [Fact]
    public void J31_CompilesPbfToQmrWithCarAndOverlandProfiles()
    {
        // The compile result begins with "Ok, " and the output path.
        Assert.StartsWith("Ok, " + _f.Qmr, _f.Result);
        Assert.Equal(9, File.ReadAllBytes(_f.Qmr)[0]);
        var flags = new NaviItinero(_f.Qmr).GetSupportedProfiles().Select(p => p.Flags).ToList();
        Assert.Contains(OptionFlags.EngineOnroadQMR | OptionFlags.VehicleCar, flags);
        Assert.Contains(OptionFlags.EngineOnroadQMR | OptionFlags.VehicleCar | OptionFlags.VehicleShortest, flags);
        Assert.Contains(OptionFlags.EngineOnroadQMR | OptionFlags.Vehicle4x4, flags);
    }

    static NaviStatus Calc(NaviItinero navi, List<RouteWaypoint> rwps, Profile profile)
    {
        var done = new TaskCompletionSource<NaviStatus>();
        // StatusAction can report several times. TrySetResult keeps the first non-busy status and
        // ignores later ones.
        navi.StatusAction = s => { if (!s.IsBusy) done.TrySetResult(s); };
        navi.CalcRoute(rwps, profile);
        // If no final status arrives within 10 seconds, the test fails here instead of hanging.
        Assert.True(done.Task.Wait(10000));
        return done.Task.Result;
    }

    static RouteWaypoint Rwp(double lat, double lon, int pos) => new RouteWaypoint { Lat = lat, Lon = lon, Pos = pos, Name = pos.ToString() };

    [Fact]
    public void J32_RoutesThroughThreePointsWithDirectionsRestoresAndGuides()
    {
        var navi = new NaviItinero(_f.Qmr);
        var profile = navi.GetSupportedProfiles().First(p => p.Flags == (OptionFlags.EngineOnroadQMR | OptionFlags.VehicleCar));
        profile.RouterDb = _f.Qmr;
        // A new list is built for each calculation, so the second run shares no RouteWaypoint
        // objects with the first.
        Func<List<RouteWaypoint>> stations = () => new List<RouteWaypoint> { Rwp(49.0001, 11.0, 1), Rwp(49.0001, 11.004, 2), Rwp(49.0059, 11.0061, 3) };

        var status = Calc(navi, stations(), profile);
        Assert.True(status.ResultOk, status.ResultSummary);
        Assert.InRange(status.LengthMeters, 1050, 1150);   // 0.006° of longitude (438 m) east, then 0.0059° of latitude (656 m) north
        Assert.Equal(3, status.CountPoints);
        var english = navi.ResultDirectons;
        Assert.Equal(new[] { "Start east.", "Station", "Turn left on Bergweg.", "Arrived at destination." }, english.Select(d => d.Info));
        Assert.Equal(new[] { eManeuver.Start, eManeuver.Intermediate, eManeuver.Left, eManeuver.Destination }, english.Select(d => (eManeuver)d.Maneuver));
        Assert.Equal(WaypointEDITFlags.Wpt, (WaypointEDITFlags)english[2].Flags);

        // The same route is calculated again in German to check the localized directions. The
        // finally block switches back to English so later tests are not affected.
        LocalizedStrings.SetLanguage("de");
        try
        {
            Calc(navi, stations(), profile);
            Assert.Equal(new[] { "Starten Sie in östlicher Richtung.", "Station", "Links abbiegen auf Bergweg.", "Sie haben das Ziel erreicht." }, navi.ResultDirectons.Select(d => d.Info));
        }
        finally
        {
            LocalizedStrings.SetLanguage("en");
        }

        // the route as RouteEx stores it, opened again without recalculating, then followed by GPS fixes
        var route = new Route { Summary = status.ResultSummary, Navitrack = navi.ResultTrack.ToBlob() };
        var restored = new NaviItinero(_f.Qmr, route, english);
        Assert.True(restored.Status.ResultOk);
        Assert.Equal(navi.ResultTrack.Count, restored.ResultTrack.Count);
        // The fix is on Hauptstrasse 0.001° west of the junction. At 49° N that is about 111 km ×
        // 0.001 × cos 49° ≈ 73 m, which falls inside the 60–85 m range checked below.
        var s1 = restored.ProcessNewLocation(new Coordinate(49.0, 11.005) { Speed = 30 });
        Assert.Equal("Turn left on Bergweg.", s1.NextDirectionText);
        Assert.Equal(eManeuver.Left, s1.Symbol);
        Assert.InRange(s1.NextDistMeter, 60, 85);
        Assert.False(s1.Arrived);
        // This fix is 0.0004° of latitude, about 45 m, short of the last station, and that counts
        // as arrived.
        var s2 = restored.ProcessNewLocation(new Coordinate(49.0055, 11.006) { Speed = 30 });
        Assert.True(s2.Arrived);

        // a station 50 km from any road is refused
        var far = Calc(navi, new List<RouteWaypoint> { Rwp(49.0, 11.0, 1), Rwp(49.5, 11.5, 2) }, profile);
        Assert.False(far.ResultOk);
        Assert.NotNull(far.Error);
        Assert.EndsWith("\n2 - 2", far.ResultSummary);
    }
}
