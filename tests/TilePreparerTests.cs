using LanraVia.Geo;
using Pe;
using QvxAppShared;
using Xunit;

// J45: a layer's tile preparer (LayerTilePreparer) keeps one job per area; the map's loop (TilePreparerLoop) runs them. The layer: the lat/lon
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
        var preparer = (LayerTilePreparer)globe.Layer.Single().TilePreparer;
        WaitFor(() => preparer.GetUnfinishedCount() == 0);
        var world = preparer.GetJobs().Single();

        // The map shows another area: its tile's job replaces the one before, which is cancelled.
        globe.CurrentMapDetail = AreaA;
        Assert.True(world.GetCancellation().IsCancellationRequested);
        WaitFor(() => preparer.GetUnfinishedCount() == 0);
        Assert.Equal(AreaA.North, preparer.GetJobs().Single().GetArea().North);

        // Two areas, two jobs, both run; one left, the other's job is cancelled and gone.
        preparer.SetAreas(new Dictionary<string, LocationArea> { ["a"] = AreaA, ["b"] = AreaB });
        WaitFor(() => preparer.GetUnfinishedCount() == 0);
        Assert.Equal(2, preparer.GetJobCount());
        var jobB = preparer.GetJobs().Single(j => j.GetArea() == AreaB);
        preparer.SetAreas(new Dictionary<string, LocationArea> { ["a"] = AreaA });
        Assert.True(jobB.GetCancellation().IsCancellationRequested);
        Assert.Equal((1, 0), (preparer.GetJobCount(), preparer.GetUnfinishedCount()));
    }
}
