using LanraVia;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Maps;
using LanraVia.Navi;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using QvxAppShared;
using SylaNor.Maps;
using SylaNor.Maps.Dashboard;
using SylaNor.Maps.OTK;
using SylaNor.Maps.OTK.VboGeometries;
using SylaNor.Maps.Source;
using SylaNor.Maps.World.Draw;
using SylaNor.Maps.World.Shape;
using Xunit;

// Map engine parts: polylines (J51), dashboard panels (J52), lat/lon grid (J55), drawing tools (J56).
public class MapEnginePanelTests
{
    public MapEnginePanelTests() { ProgramStart.Run(ProgramStart.NewHome()); }

    [Fact]
    public async Task J52_PanelsShowTheirInfosOneALine()
    {
        var cam = new CameraInfoPanel();
        await cam.AddInfo(DashAction.FPS, "60 fps");
        await cam.AddInfo(DashAction.CAMERA, 10f, 20f, 12, 14, "25 fps", null, 1.5f);
        Assert.Equal(new[] { " Ax" + Units.ToStringCourse(10) + ", Ay" + Units.ToStringCourse(20), " Zl12/14", "25 fps", " CamZ1.50", "60 fps" }, cam.Text.Split('\n'));

        var mouse = new MouseInfoPanel();
        Assert.Equal("?", mouse.Text);
        var cursor = new Coordinate(47.5, 11.1);
        await mouse.AddInfo(new Coordinate(47.5, 11.0), cursor);
        var lines = mouse.Text.Split('\n');
        Assert.Equal(Coordinatesystems.ToStringCoo(cursor), lines[0]);
        Assert.StartsWith(Units.ToStringDistCourse(Calculations.CalcDistanceMeter(new Coordinate(47.5, 11.0), cursor), 90, true).Substring(0, 3), lines[1]);
        Assert.Equal(2, lines.Length);

        var gps = new GpsCurrentPanel();
        var fix = new Coordinate(47.5, 11.1) { Speed = 36, Course = 90, Altitude = 700, Datetime = new DateTime(2024, 5, 1, 10, 0, 0, DateTimeKind.Utc) };
        fix.More.Fix = eGpsFix.Gnss2Dfix;
        fix.More.GpsName = "usb0";
        await gps.AddInfo(fix);
        Assert.Equal(new[] { "Gnss2Dfix", "usb0", 36.0.ToStringSpeed(), 90.0.ToStringCourse(), 700.0.ToStringAlt(), fix.Datetime.ToLocalTime().ToLongTimeString() }, gps.Text.Split('\n'));
        await gps.AddInfo("0.0 m/s");
        Assert.StartsWith(36.0.ToStringSpeed(), gps.Text);

        var navi = new NaviInstructionsPanel { ElementInfos = DashElementInfos.Info123 | DashElementInfos.InstructionText | DashElementInfos.DistTimeToDest };
        var ns = new NaviStatus { NextInfo3 = "B2", NextInfo2 = "Munich", NextDirectionText = "Turn left", DestDistanceText = "12 km", DestArrivalText = "10:30" };
        await navi.AddInfo(ns, 0);
        Assert.Equal("B2 Munich\nTurn left\n12 km   10:30", navi.Text);
        Assert.True(ns.DontTalk);
    }
}

// The cursor panel's online lookups answered by the services stand-in.
[Collection("Services")]
public class MapEngineCursorPanelTests : IDisposable
{
    readonly Services.ServicesServer _server = Services.ServicesServer.Start(0);

    public MapEngineCursorPanelTests()
    {
        ProgramStart.Run(ProgramStart.NewHome());
        HelperWeb.ServiceHost = _server.BaseUrl;
    }

    public void Dispose()
    {
        HelperWeb.ServiceHost = null;
        _server.Stop();
    }

    [Fact]
    public async Task J52_CursorPanel_AddressRoadAndElevationOnline()
    {
        var panel = new CursorInfoPanel { ElementInfos = DashElementInfos.Coordinates | DashElementInfos.AddresseOnline | DashElementInfos.ElevationOnline | DashElementInfos.TimeZoneOnline };
        var coo = new Coordinate(47.4921, 11.0958);
        var point = new Trackpoint();
        await panel.AddInfo(coo, null, 16, point);

        Assert.Contains("Garmisch-Partenkirchen", panel.Text);
        Assert.Equal("gmt+1h", coo.ToStringTimeOffset());
        Assert.True(point.Alt > 0);
        Assert.Equal(coo.Altitude, point.Alt);
        Assert.Contains("\t" + point.Alt.ToStringAlt() + "\t", panel.Text);
    }
}

public class MapEngineGridTests
{
    public MapEngineGridTests() { ProgramStart.Run(ProgramStart.NewHome()); }

    [Fact]
    public async Task J55_LatLonGrid_LinesOverThreeTimesTheView()
    {
        // The grid's mark, put into the active map at the start (DrawingLayerFactory picks the layer).
        var map = QvxApp.MapsManager.Active._mapControlQvm3;
        var mark = Assert.IsType<DrawingEx>(Assert.Single(map.Marks));
        var layer = Assert.IsType<LatLonGrid>(Assert.Single(map.Globe.Layer));
        // The map shows the area: the grid's tile preparer lays the grid for it.
        map.Globe.CurrentMapDetail = new LocationArea(48, 11, 47, 12);
        for (int i = 0; i < 500 && (layer.TilePreparer.GetUnfinishedCount() > 0 || layer.Boundingbox.North != 49); i++)
            await Task.Delay(10);

        // 0.5 degree steps over 46..49 (latitudes, both ends) and 10..13 (longitudes, without the east end).
        var lat = mark.DREs.Where(e => e.Segment.All(p => p.Lat == e.Segment[0].Lat)).ToList();
        var lon = mark.DREs.Except(lat).ToList();
        Assert.Equal(new[] { 46, 46.5, 47, 47.5, 48, 48.5, 49 }, lat.Select(e => e.Segment[0].Lat));
        Assert.Equal(new[] { 10, 10.5, 11, 11.5, 12, 12.5 }, lon.Select(e => e.Segment[0].Lon));
        Assert.All(mark.DREs, e => Assert.Equal(5, e.Segment.Count));
        Assert.Equal(new[] { 30, 10 }, lat.Take(2).Select(e => e.Size1));
        Assert.Equal(Coordinatesystems.ToStringLat(46.5), lat[1].Name);
        Assert.Equal((49, 46), (layer.Boundingbox.North, layer.Boundingbox.South));

        // The same tile again reuses the grid.
        var first = mark.DREs;
        await layer.RenderAsync(new LocationArea(48, 11, 47, 12) { Level = 8 }, null, null, CancellationToken.None);
        Assert.Same(first, mark.DREs);
    }
}

// The drawing tools need the program's services (undo, commands, info windows): the program is started first.
[Collection("Program")]
public class MapEngineDrawTests
{
    static CurrentMouseKeysStatus Mouse(eMouseStatus state, int key = -1)
    {
        var m = new CurrentMouseKeysStatus { state = state };
        if (key >= 0) m.keys[key] = true;
        return m;
    }

    [Fact]
    public void DebugMapSettings_ChangeSetsTheSettingAndAsksTheMapToRedraw()
    {
        // The main window's settings menu opens the page.
        var page = ProgramStart.Run(ProgramStart.NewHome(), "Map settings");
        Assert.Contains("dialog: Map settings", page);
        Assert.Contains("Tiles and camera, general", page);
        var layout = new QvxAppShared.UI.DebugMapSettings().GetLayout();
        // The render group shows the texture size.
        Assert.Contains(layout.Children.OfType<Eto.Forms.NumericStepper>(), n => n.MaxValue == 1024);
        var jobs = layout.Children.OfType<Eto.Forms.NumericStepper>().Single(n => n.MaxValue == 16);
        jobs.Value = 7;
        Assert.Equal(7, QvxApp.Settings.Maps.MaxConcurrentTileJobs);
        Assert.True(QvxApp.MapsManager.Active._mapControlQvm3.Globe.RenderLoopFlags.HasFlag(SylaNor.Maps.World.eRenderLoopFlags.RedrawAllTiles));
    }

    [Fact]
    public async Task J56_DrawTrackAndRouteWithTheMouse_UndoAndEscape()
    {
        ProgramStart.Run(ProgramStart.NewHome());
        var marks = QvxApp.MapsManager.Active._mapControlQvm3.Marks;
        var button = new QvxAppShared.UI.Controls.StatusButton();
        var rubberband = new Rubberband();
        var magnet = new Magnet(50);
        var track = new DrawTrack(button, new DrawManager()) { IsActive = true };
        Assert.Equal(QvxAppShared.UI.Controls.StatusButton.eStatus.Active, button.Status);
        var trackex = Assert.IsType<TrackEx>(marks.Last());
        trackex.Mark.IdCat = 2;

        var p1 = new Coordinate(47.5, 11.0);
        var p2 = new Coordinate(47.51, 11.01);
        Assert.True(await track.Do(Mouse(eMouseStatus.LeftDown), p1, marks, rubberband, magnet));
        Assert.True(await track.Do(Mouse(eMouseStatus.LeftDown), p2, marks, rubberband, magnet));
        Assert.Equal(2, trackex.PointsCount);
        // Moving near the track's first point snaps the rubberband's end to it.
        Assert.False(await track.Do(Mouse(eMouseStatus.Moving), new Coordinate(47.5001, 11.0001), marks, rubberband, magnet));
        Assert.Equal(p1.Latitude, rubberband.End.Latitude);
        Assert.Equal(p2.Latitude, rubberband.Start.Latitude);

        // Undo takes the last point back and starts the rubberband at the point before; the map shows the mark undone.
        await QvxApp.UndoManager.Undo();
        Assert.Equal(p1.Latitude, rubberband.Start.Latitude);
        var undone = Assert.IsType<TrackEx>(marks.Last());
        Assert.Equal((1, 2), (undone.PointsCount, undone.Mark.IdCat));
        // Escape ends the clicks; switching off leaves the drawn track.
        Assert.False(await track.Do(Mouse(eMouseStatus.LeftDown, 27), p2, marks, rubberband, magnet));
        track.IsActive = false;
        Assert.Equal(QvxAppShared.UI.Controls.StatusButton.eStatus.Off, button.Status);

        QvxApp.Settings.Navi.ProfileFlags = (int)OptionFlags.EngineOffroad;
        var route = new DrawRoute(button, new DrawManager()) { IsActive = true };
        var routex = Assert.IsType<RouteEx>(marks.Last());
        await route.Do(Mouse(eMouseStatus.Moving), new Coordinate(47.4921, 11.0958), marks, rubberband, magnet);
        Assert.True(await route.Do(Mouse(eMouseStatus.LeftDown), new Coordinate(47.4921, 11.0958), marks, rubberband, magnet));
        // The second click lands on the track's point (snapped by the last move).
        await route.Do(Mouse(eMouseStatus.Moving), new Coordinate(47.5001, 11.0001), marks, rubberband, magnet);
        Assert.True(await route.Do(Mouse(eMouseStatus.LeftDown), new Coordinate(47.5001, 11.0001), marks, rubberband, magnet));
        Assert.Equal(new[] { 47.4921, 47.5 }, routex.RWPs.Select(w => w.Lat));
        Assert.True(routex.Navi.Status.ResultOk);
        // Undo of a third click puts the route of two points back, calculated: the map draws its line.
        await route.Do(Mouse(eMouseStatus.LeftDown), new Coordinate(47.51, 11.02), marks, rubberband, magnet);
        await QvxApp.UndoManager.Undo();
        var restored = Assert.IsType<RouteEx>(marks.Last());
        Assert.Equal((2, true), (restored.RWPs.Count, restored.Track.CountPoints >= 2));
        Assert.False(route.Cancel(marks));
        Assert.False(await route.Do(Mouse(eMouseStatus.LeftDown, 27), p2, marks, rubberband, magnet));
    }
}

// J51: a styled polyline's geometry drawn on a real GL context (Mesa under Xvfb, see GlTests).
public class MapEnginePolylineTests
{
    const int S = 32;

    [Fact]
    public void J51_ThickPolyline_DrawnWithItsStyle()
    {
        ProgramStart.Run(ProgramStart.NewHome());
        using var w = new GameWindow(S, S, GraphicsMode.Default, "gl", GameWindowFlags.Default, DisplayDevice.Default, 3, 3, GraphicsContextFlags.ForwardCompatible);
        w.MakeCurrent();
        GL.BindFramebuffer(FramebufferTarget.Framebuffer, GL.GenFramebuffer());
        GL.BindRenderbuffer(RenderbufferTarget.Renderbuffer, GL.GenRenderbuffer());
        GL.RenderbufferStorage(RenderbufferTarget.Renderbuffer, RenderbufferStorage.Rgba8, S, S);
        GL.FramebufferRenderbuffer(FramebufferTarget.Framebuffer, FramebufferAttachment.ColorAttachment0, RenderbufferTarget.Renderbuffer, GL.GetInteger(GetPName.RenderbufferBinding));
        GL.Viewport(0, 0, S, S);
        GL.ClearColor(1f, 1f, 1f, 1f);
        GL.Clear(ClearBufferMask.ColorBufferBit);

        // An L along row 16 from column 4 to 16, then up column 16 to row 28 (pixel centres): the map's world shape
        // places a coordinate at its lon/lat degrees, and the identity projection takes -1..1 onto the 32 pixels.
        static Trackpoint At(int column, int row) => new Trackpoint { Lat = (row + 0.5) / 16 - 1, Lon = (column + 0.5) / 16 - 1 };
        var seg = new Segment { At(4, 16), At(16, 16), At(16, 28) };
        var va = Polylines.PolylinesThick(new Segments { seg }, QvxApp.MapsManager.Active._mapControlQvm3.Globe.WorldShape);

        // The renderer (not rebuilt) sets the view's projection on the line's program.
        va.Assign();
        var identity = Matrix4.Identity;
        GL.UniformMatrix4(GL.GetUniformLocation(GL.GetInteger(GetPName.CurrentProgram), "projectionMatrix"), false, ref identity);
        va.UnAssign();

        var style = new Track { Size1 = 100, Color1 = unchecked((int)0xFF000000), Color2 = 0 };
        Polylines.DrawPolylines(new ShaderProgram(new ShaderPolylinesUni()), va, style, 1, 0);

        Assert.Equal(ErrorCode.NoError, GL.GetError());
        const uint white = 0xFFFFFFFF;
        Assert.NotEqual(white, HelperOGL.GetPickingIdAtPoint(10, 16));
        Assert.NotEqual(white, HelperOGL.GetPickingIdAtPoint(16, 22));
        Assert.Equal(white, HelperOGL.GetPickingIdAtPoint(6, 26));
    }
}
