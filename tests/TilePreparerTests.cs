/*
 * Drives a tU7 built for a test layer on a WorldGlobeOGL map by handing its DGmC method
 * dictionaries of named areas. Its counters and stored images are read between calls. The layer's
 * wG99 paints the first pixel of area A at once, but for area B it waits on Task.Delay until its
 * token is cancelled. This keeps B's job busy until a later DGmC call leaves B out. WaitFor polls
 * the preparer's state because the jobs run off the test thread. The finally block calls Voc on
 * the map's TilePreparerLoop and disposes the preparer, even when an assert fails.
 */
using LanraVia.Db;
using LanraVia.Geo;
using Pe;
using QvxAppShared;
using SylaNor.Maps.Scene;
using SylaNor.Maps.World;
using Xunit;
using Size = Eto.Drawing.Size;

// J45: a layer's tile preparer (tU7) keeps one job per area; the map's loop (KUP) runs them.
public class TilePreparerTests
{
    /// <summary>
    /// Two distinct areas. wG99 compares against AreaB with == to decide which one blocks.
    /// </summary>
    static readonly LocationArea AreaA = new LocationArea(48, 8, 47, 9), AreaB = new LocationArea(46, 8, 45, 9);

    // A layer that paints one pixel per area; area B waits until its job is cancelled.
    class Layer : sUd
    {
        /// <summary>
        /// The preparer is made for this layer and the given map.
        /// </summary>
        public Layer(WorldGlobeOGL map) => TilePreparer = new tU7(this, map);
        public IMarkEx MarkEx { get; } = new MapEx(new MapItem { Name = "layer" }, null);
        public bool Visible => true;
        public int DrawOrder => 1;
        public NU4 TilePreparer { get; }
        public Size OriginalTilePixelSize => new Size(4, 4);
        public bool v4J() => false;
        public void eG9q() { }
        public int AllDone;
        /// <summary>
        /// Interlocked keeps the count right if calls come from several threads at once.
        /// </summary>
        public void UG97() => Interlocked.Increment(ref AllDone);

        public async Task<bool> wG99(LocationArea area, IGraphicsRendererImg32 renderer, sUd source, CancellationToken token)
        {
            // Task.Delay(-1, token) never finishes on its own and throws once the token is
            // cancelled, so B's job can end only through cancellation.
            if (area == AreaB)
                await Task.Delay(-1, token);
            ((GraphicsRendererImg32OpenCv)renderer).Image.Pixels[0] = 0xFF0000FF;
            return true;
        }
    }

    static void WaitFor(Func<bool> condition)
    {
        // Up to 500 polls at 10 ms, about five seconds. The final assert fails the test if the
        // condition never came true.
        for (int i = 0; i < 500 && !condition(); i++)
            Thread.Sleep(10);
        Assert.True(condition());
    }

    [Fact]
    public void J45_JobsForAreasAreQueuedRunCountedAndCancelled()
    {
        // Fills QvxApp.Settings by reflection when no earlier test started the program, without
        // running Main.
        if (QvxApp.Settings == null)
            typeof(QvxApp).GetProperty(nameof(QvxApp.Settings)).SetValue(null, new QvxAppShared.Settings.QvxSettings());
        var map = new WorldGlobeOGL();
        var layer = new Layer(map);
        map.Layer.Add(layer);
        map.Layer.Basemap = layer;
        var preparer = (tU7)layer.TilePreparer;
        try
        {
            preparer.DGmC(new Dictionary<string, LocationArea> { ["a"] = AreaA });
            WaitFor(() => preparer.mGmE() == 0);
            Assert.Equal(0xFF0000FF, preparer.CGmJ("a").Pixels[0]);
            // A finished job marks the map's layer as dirty in RenderLoopFlags.
            Assert.True(map.RenderLoopFlags.HasFlag(eRenderLoopFlags.LayerDirty));

            // A stays and B is added, so the asserts expect oGmP 2 and mGmE 1 while B's job
            // blocks.
            preparer.DGmC(new Dictionary<string, LocationArea> { ["a"] = AreaA, ["b"] = AreaB });
            WaitFor(() => preparer.GGm3() == 1);
            Assert.Equal((2, 1), (preparer.oGmP(), preparer.mGmE()));
            // B's job is kept so it can be inspected after B is dropped.
            var jobB = preparer.zGmK().Single(j => j.uUv() == AreaB);

            // Leaving B out cancels its job. It ends with no image, and CGmJ("b") then returns
            // null.
            preparer.DGmC(new Dictionary<string, LocationArea> { ["a"] = AreaA });
            WaitFor(() => !jobB.Busy);
            Assert.True(jobB.QU2().IsCancellationRequested);
            Assert.Null(jobB.Image);
            Assert.Equal((1, 0), (preparer.oGmP(), preparer.mGmE()));
            Assert.Null(preparer.CGmJ("b"));
        }
        finally
        {
            map.TilePreparerLoop.Voc();
            preparer.Dispose();
        }
    }
}
