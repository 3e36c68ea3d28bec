using QvxAppShared;
using SylaNor.Maps.Dashboard;
using SylaNor.Maps.Source;
using SylaNor.Maps.World.Draw;
using Xunit;

// Map joins: the active map view holds its dashboard panels and shows the lat/lon grid; the main window's
// menu Map starts the drawing tools on the active map.
[Collection("Program")]
public class MapJoinTests
{
    [Fact]
    public void DrawTrackAndRoute_StartOnTheActiveMap_WhichHasItsPanelsAndGrid()
    {
        ProgramStart.Run(ProgramStart.NewHome(), "Draw track,Draw route");

        var view = QvxApp.MapsManager.Active;
        var map = view._mapControlQvm3;
        // Draw track started a track on the map; Draw route switched it off and started a route.
        var route = Assert.IsType<DrawRoute>(map.Drawing);
        Assert.True(route.IsActive);
        Assert.Equal(new[] { typeof(LanraVia.Db.DrawingEx), typeof(LanraVia.Db.TrackEx), typeof(LanraVia.Db.RouteEx) }, map.Marks.Select(m => m.GetType()));
        Assert.IsType<LatLonGrid>(Assert.Single(map.Globe.Layer));
        Assert.Equal(new[] { DashElement.Mouse, DashElement.Cursor, DashElement.Camera, DashElement.NaviInstructions, DashElement.NaviCurrent }, view.Panels.Select(p => p.Element));
    }
}
