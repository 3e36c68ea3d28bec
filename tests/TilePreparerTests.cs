using LanraVia.Geo;
using Pe;
using QvxAppShared;
using Xunit;

// J45: a layer's tile preparer (tU7) keeps one job per area; the map's loop (KUP) runs them. The layer: the lat/lon
// grid of the program's map, started as the user starts it.
[Collection("Program")]
public class TilePreparerTests
{
    static readonly LocationArea AreaA = new LocationArea(48, 8, 47, 9), AreaB = new LocationArea(46, 8, 45, 9);

    static void WaitFor(Func<bool> condition)
    {
        for (int i = 0; i < 500 && !condition(); i++)
            Thread.Sleep(10);
        Assert.True(condition());
    }

    [Fact]
    public void J45_JobsForAreasAreQueuedRunCountedAndCancelled()
    {
        ProgramStart.Run(ProgramStart.NewHome());
        var globe = QvxApp.MapsManager.Active._mapControlQvm3.Globe;
        var preparer = (tU7)globe.Layer.Single().TilePreparer;
        WaitFor(() => preparer.mGmE() == 0);
        var world = preparer.zGmK().Single();

        // The map shows another area: its tile's job replaces the one before, which is cancelled.
        globe.CurrentMapDetail = AreaA;
        Assert.True(world.QU2().IsCancellationRequested);
        WaitFor(() => preparer.mGmE() == 0);
        Assert.Equal(AreaA.North, preparer.zGmK().Single().uUv().North);

        // Two areas, two jobs, both run; one left, the other's job is cancelled and gone.
        preparer.DGmC(new Dictionary<string, LocationArea> { ["a"] = AreaA, ["b"] = AreaB });
        WaitFor(() => preparer.mGmE() == 0);
        Assert.Equal(2, preparer.oGmP());
        var jobB = preparer.zGmK().Single(j => j.uUv() == AreaB);
        preparer.DGmC(new Dictionary<string, LocationArea> { ["a"] = AreaA });
        Assert.True(jobB.QU2().IsCancellationRequested);
        Assert.Equal((1, 0), (preparer.oGmP(), preparer.mGmE()));
    }
}
