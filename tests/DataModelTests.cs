/*
 * Tests the program's mark database layer on real SQLite files: schema versioning, saving and
 * editing, soft and hard deletes, undo, copying between databases, track statistics, styles and
 * localized texts. Each test creates its own temporary .qvmdb and opens it through ViewModel over
 * an SQLiteConnectionEx. UserVersion reads the schema version through a plain SQLiteConnection, so
 * the read does not go through ViewModel's upgrade logic. Where another connection's view of the
 * file matters, the ViewModel is disposed first by a using block.
 */
using LanraVia.Db;
using LanraVia.Localization;
using SQLite;
using Xunit;

// J7, J8, J3 for 004's data model: each test works on its own temporary .qvmdb.
public class DataModelTests
{
    /// <summary>
    /// Every call makes a new temporary folder, so no two tests ever share a file.
    /// </summary>
    static string NewDbPath() => Path.Combine(Directory.CreateTempSubdirectory("qvmdb").FullName, "test.qvmdb");

    /// <summary>
    /// ro opens the connection read-only. The display name passed in is the file name without its
    /// extension.
    /// </summary>
    static ViewModel Open(string path, bool ro = false) =>
        new ViewModel(new SQLiteConnectionEx(path, ro), path, Path.GetFileNameWithoutExtension(path), EnumsConsts.eDatatypes.All);

    /// <summary>
    /// Reads SQLite's user_version header, which serves as the schema version here. It is 20007
    /// after a create or an upgrade; lower values get upgraded and higher ones refused.
    /// </summary>
    static int UserVersion(string path)
    {
        using var conn = new SQLiteConnection(path);
        return conn.ExecuteScalar<int>("PRAGMA user_version");
    }

    [Fact]
    public void J7_NewDatabaseGetsTablesAndVersion_OldOneIsUpgraded_NewerOneRefused()
    {
        // The standard database "GPS online logs" with its default tables.
        var name = DefaultDbs.GetDbNameAndProperties(DefaultDbs.DbType.GpsOnline, out var flags, out var tables, out _);
        // GetDbNameAndProperties returns the file name and fills in the data-type flags and
        // default tables. The GPS online database carries no flags, while My data carries all of
        // them.
        Assert.Equal(("GpsOnlineLogs", EnumsConsts.eDatatypes.None), (name, flags));
        Assert.Equal("My data", DefaultDbs.GetDbNameAndProperties(DefaultDbs.DbType.MyData, out flags, out _, out _));
        Assert.Equal(EnumsConsts.eDatatypes.All, flags);
        var path = Path.Combine(Directory.CreateTempSubdirectory("qvmdb").FullName, name + ".qvmdb");
        using (var vm = Open(path))
        {
            // Saving the default tables creates category id 1, which the check below shows to be a
            // Route category. The waypoint then uses IdCat 1.
            tables.ForEach(t => vm.SaveMark(t));
            // SaveMark returns the new row id, which is positive on success.
            Assert.True(vm.SaveMark(new Waypoint { IdCat = 1, Name = "A" }) > 0);
        }
        Assert.Equal(20007, UserVersion(path));
        using (var vm = Open(path))
        {
            Assert.Equal("A", vm.GetMark(1, EnumsConsts.eDatatypes.Waypoint).Name);
            Assert.Equal(EnumsConsts.eDatatypes.Route, ((Categorie)vm.GetMark(1, EnumsConsts.eDatatypes.Categorie)).Datatype);
        }
        // On a read-only connection SaveMark returns 0 rather than throwing, and GetCounts returns
        // 0 for a table that does not exist.
        using (var ro = Open(path, true))
            Assert.Equal((0, 0), (ro.SaveMark(new Waypoint { IdCat = 1, Name = "B" }), ro.GetConenction().GetCounts("NoSuchTable")));

        // An older file: a Waypoint table without the style columns, version 20001.
        var old = NewDbPath();
        // Builds a file at schema version 20001 whose Waypoint table has only five columns, so
        // opening it through ViewModel must add the missing ones.
        using (var conn = new SQLiteConnection(old))
        {
            conn.Execute("CREATE TABLE Waypoint (Id integer primary key autoincrement, IdCat integer, Name varchar, Lat float, Lon float)");
            conn.Execute("INSERT INTO Waypoint (IdCat, Name, Lat, Lon) VALUES (1, 'Old', 48.1, 11.5)");
            conn.Execute("PRAGMA user_version=20001");
        }
        using (var vm = Open(old))
        {
            // After the upgrade the old row can still be read, and Symbol, a column the old table
            // lacked, can be written and read back.
            var wp = (Waypoint)vm.GetMark(1, EnumsConsts.eDatatypes.Waypoint);
            Assert.Equal("Old", wp.Name);
            wp.Symbol = "g16a_flag";
            vm.SaveMark(wp);
            Assert.Equal("g16a_flag", ((Waypoint)vm.GetMark(1, EnumsConsts.eDatatypes.Waypoint)).Symbol);
        }
        Assert.Equal(20007, UserVersion(old));

        // A newer version cannot be used, nor an old one opened read-only.
        using (var conn = new SQLiteConnection(old))
            conn.Execute("PRAGMA user_version=20001");
        // A read-only connection cannot run the upgrade, so opening a version-20001 file read-only
        // throws.
        Assert.Contains("write-protected", Assert.Throws<InvalidOperationException>(() => Open(old, true)).Message);
        using (var conn = new SQLiteConnection(old))
            conn.Execute("PRAGMA user_version=20008");
        // A version above 20007 is refused even when the file is writable.
        Assert.Contains("update your app", Assert.Throws<InvalidOperationException>(() => Open(old)).Message);
    }

    [Fact]
    public async Task J8_MarksAndPointsAreSavedEditedSoftDeletedAndRestored()
    {
        var path = NewDbPath();
        // vm and model share one connection, so model's queries see vm's writes at once.
        using var conn = new SQLiteConnectionEx(path, false);
        using var vm = new ViewModel(conn, path, "test", EnumsConsts.eDatatypes.All);
        var model = new DataModel(conn);

        var wp = new Waypoint { IdCat = 1, Name = "Hut", Lat = 47.5, Lon = 11.1 };
        int id = vm.SaveMark(wp);
        var other = new Waypoint { IdCat = 1, Name = "Lake OR Hut", Info = "x" };
        vm.SaveMark(other);

        // Edit through the first commit's cursor: the field is set by name and the mark saved.
        var cursor = new CursorMark(model.GetItems<Waypoint>(1, null, null), vm, new Categorie { Id = 1, Datatype = EnumsConsts.eDatatypes.Waypoint });
        // The assertions below show that position 1 is the Hut waypoint and that SetFieldValue
        // saves the change right away.
        Assert.True(cursor.SetPosition(1));
        Assert.True(cursor.SetFieldValue("name", "Hut 2"));
        Assert.Equal("Hut 2", vm.GetMark(id, EnumsConsts.eDatatypes.Waypoint).Name);
        // After the edit the cursor holds no item.
        Assert.Null(cursor.CurrentItem);

        // Soft delete hides the mark, also from a query whose WHERE holds an OR; restore brings it back.
        Assert.Equal(1, vm.DeleteItem(id, typeof(Waypoint), DeleteMode.MarkAsDeleted));
        Assert.Null(vm.GetMark(id, EnumsConsts.eDatatypes.Waypoint));
        // Both OR branches match a row, yet only Lake OR Hut comes back. So the deleted-row filter
        // applies to the whole condition, not just to its last term.
        Assert.Equal(new[] { "Lake OR Hut" }, model.GetItems<Waypoint>(1, null, "Info='x' OR Name='Hut 2'").Select(w => w.Name));
        // Here the search text itself contains OR, and exactly one item comes back.
        Assert.Single(model.GetItems<Waypoint>("Lake OR Hut"));
        // ItemCount leaves out soft-deleted rows: it gives 1 of 2 before RestoreItem and 2 after.
        Assert.Equal(1, model.ItemCount<Waypoint>(1));
        Assert.Equal(1, model.RestoreItem<Waypoint>(id));
        Assert.Equal(2, model.ItemCount<Waypoint>(1));

        // A track with points: SavePoint gives the new point's id, positions follow in order.
        var track = new Track { IdCat = 2, Name = "T" };
        vm.SaveMark(track);
        var ids = new List<int>();
        for (int i = 0; i < 3; i++)
            ids.Add(vm.SavePoint(new Trackpoint { IdParent = track.Id, Pos = vm.GetNewPos(track), Lat = 47 + i * 0.01, Lon = 11 }));
        Assert.Equal(ids, model.GetPoints<Trackpoint>(track.Id, null, null).Select(p => p.Id));
        // InsertAtPos(track, 2, 1) opens a gap at position 2, so the point saved at Pos 2 lands
        // second, giving latitudes 47, 47.005, 47.01, 47.02.
        vm.InsertAtPos(track, 2, 1);
        vm.SavePoint(new Trackpoint { IdParent = track.Id, Pos = 2, Lat = 47.005, Lon = 11 });
        Assert.Equal(new[] { 47, 47.005, 47.01, 47.02 }, model.GetPoints<Trackpoint>(track.Id, null, null).Select(p => p.Lat));
        // GetArea's north edge must be the largest latitude among the points, 47.02.
        Assert.Equal(new LanraVia.Geo.LocationArea(47.02, 11, 47, 11).North, model.GetArea<Trackpoint>(track.Id).North);

        // A closed connection opens again on the next access.
        conn.Dispose();
        Assert.Equal(4, model.GetPointsCount<Trackpoint>(track.Id));

        // A route with two stations, calculated off-road, stored, read back, then deleted for good with them.
        var route = new RouteEx(new Route { IdCat = 3, Name = "R", Profile = LanraVia.Navi.Profiles.Profile.CreateOffroadProfile }, vm);
        route.AddRouteWp(new RouteWaypoint { Lat = 47, Lon = 11 });
        route.AddRouteWp(new RouteWaypoint { Lat = 47.01, Lon = 11 });
        Assert.True((await route.CalculateAsync(null)).ResultOk);
        route.Save(true);
        var reread = new RouteEx(vm.GetRoute(route.Mark.Id), vm);
        Assert.Equal(new[] { "001", "002" }, reread.RWPs.Select(r => r.Name));
        // The two stations are 0.01° of latitude apart, about 1112 m on a spherical Earth (0.01 ×
        // 111.2 km). A result of 1110–1115 m is therefore the straight line between them.
        Assert.InRange(((Route)reread.Mark).LengthMeters, 1110, 1115);
        // The off-road profile survives saving and reloading, and the stored calculation means no
        // new calculation is needed.
        Assert.True(reread.Profile.IsOffroad && !reread.NeedRecalc);
        // DeleteMode.Delete removes the route row and, as the count shows, its RouteWaypoint rows
        // as well.
        Assert.Equal(1, vm.DeleteItem(route.Mark.Id, typeof(Route), DeleteMode.Delete));
        Assert.Equal(0, model.GetPointsCount<RouteWaypoint>(route.Mark.Id));
    }

    [Fact]
    public void J8_UndoRedoRevertsTheLastWaypointEdit()
    {
        var path = NewDbPath();
        int id;
        using (var vm = Open(path))
            id = vm.SaveMark(new Waypoint { IdCat = 1, Name = "Before", Info = "it's" });

        using (var native = new SQLiteConnection(path))
        {
            // The numeric Rating is set to NULL and Info holds an apostrophe, so the restored row
            // must carry both a null number and a quote in its text.
            native.Execute("UPDATE Waypoint SET Rating = NULL");   // a numeric column left empty
            var undo = new UndoRedo(native);
            // Before any StartBlock there is nothing to undo, so Undo reports Inactive.
            Assert.Equal(UndoStatus.Inactive, undo.Undo());
            // StartBlock opens a block; the next Undo reverts the changes made since then and
            // reports the kind of change it reverted.
            undo.StartBlock("rename");
            using (var vm = Open(path))
            {
                var wp = (Waypoint)vm.GetMark(id, EnumsConsts.eDatatypes.Waypoint);
                wp.Name = "After";
                vm.SaveMark(wp);
            }
            Assert.Equal(UndoStatus.Update, undo.Undo());
            undo.StartBlock("delete");
            using (var vm = Open(path))
                vm.DeleteItem(id, typeof(Waypoint), DeleteMode.Delete);
            // Undoing the hard delete inserts the row again, and Undo reports this as Delete.
            Assert.Equal(UndoStatus.Delete, undo.Undo());
        }
        using (var vm = Open(path))
        {
            // The deleted waypoint is back (under a new Id: the undo log leaves the Id out).
            var wp = vm.GetWaypoints(1, null, null).Single();
            Assert.Equal(("Before", "it's"), (wp.Name, wp.Info));
        }
    }

    [Fact]
    public void J10_JoinedStatisticsTakeExtremesSumsAndIgnoreMissingMinimums()
    {
        // Join keeps the larger maximum and the smaller minimum but treats a minimum of 0 as
        // missing, so SpeedMin becomes 2 rather than 0. The sums add: AltSumUp 120+80 = 200,
        // TimeMoving 600+300 = 900, Area 1+2 = 3.
        var a = new LanraVia.Db.Statistic.Statistics { SpeedMin = 0, SpeedMax = 5, AltMin = 400, AltSumUp = 120, TimeMoving = 600, Area = 1 };
        a.Join(new LanraVia.Db.Statistic.Statistics { SpeedMin = 2, SpeedMax = 8, AltMin = 350, AltSumUp = 80, TimeMoving = 300, Area = 2 });
        Assert.Equal((2.0, 8.0, 350.0, 200.0, 900.0, 3.0), (a.SpeedMin, a.SpeedMax, a.AltMin, a.AltSumUp, a.TimeMoving, a.Area));
        // a label of the point count shows the count of the track
        var track = new Track { CountPoints = 12 };
        track.MarkStyleEx.LabelStatsShow = true;
        track.MarkStyleEx.LabelStatsFlags = EnumsConsts.eStatisticFlags.CountPoints;
        // With only CountPoints flagged, the label is # followed by the track's CountPoints, 12,
        // not a value from the joined statistics.
        Assert.Equal("#12", a.Label(DbHelper.NewMarkEx(track)));
    }

    [Fact]
    public void J9_MarksAreCopiedAndMovedBetweenDatabasesAndDuplicateNamesResolved()
    {
        using var src = Open(NewDbPath());
        using var dest = Open(NewDbPath());
        var srcCat = src.GetOrCreateCategorie("Trips", EnumsConsts.eDatatypes.Track, out _);
        var destCat = dest.GetOrCreateCategorie("Archive", EnumsConsts.eDatatypes.Track, out _);
        // Fixed UTC times so the pasted points can be compared exactly.
        var t0 = new DateTime(2024, 5, 1, 8, 0, 0, DateTimeKind.Utc);
        var track = new TrackEx(new Track { IdCat = srcCat.Id, Name = "Ridge" }, src);
        for (int i = 0; i < 3; i++)
            track.Track.AddPoint(new Trackpoint { Lat = 47 + i * 0.01, Lon = 11, Datetime = t0.AddMinutes(i * 10) });
        track.Save(true);

        // Copy: the track and its points (with their times) are in both databases.
        CopyPaste.InitCopy(src, srcCat, false);
        CopyPaste.AddToClip(src.GetMark(track.Mark.Id, EnumsConsts.eDatatypes.Track));
        var ids = CopyPaste.Paste(dest, destCat, out string message);
        Assert.Equal("1 Record pasted", message);
        var copy = (Track)dest.GetMark(ids.Single(), EnumsConsts.eDatatypes.Track);
        Assert.Equal(("Ridge", destCat.Id), (copy.Name, copy.IdCat));
        Assert.Equal(new[] { t0, t0.AddMinutes(10), t0.AddMinutes(20) }, dest.GetTrackPoints(copy).Select(p => p.Datetime));
        Assert.NotNull(src.GetMark(track.Mark.Id, EnumsConsts.eDatatypes.Track));

        // Move (cut): gone from the source, a table of another kind is refused.
        var wpCat = src.GetOrCreateCategorie("Huts", EnumsConsts.eDatatypes.Waypoint, out _);
        var wp = new Waypoint { IdCat = wpCat.Id, Name = "Hut" };
        src.SaveMark(wp);
        CopyPaste.InitCopy(src, wpCat, true);
        CopyPaste.AddToClip(wp);
        // Pasting into a category of another data type returns null with a message and pastes
        // nothing. The clip stays, so the next Paste can still use it.
        Assert.Null(CopyPaste.Paste(dest, destCat, out message));
        Assert.Equal("Paste only into a table of Waypoint", message);
        var destWpCat = dest.GetOrCreateCategorie("Huts", EnumsConsts.eDatatypes.Waypoint, out _);
        CopyPaste.Paste(dest, destWpCat, out _);
        // Because InitCopy was told to cut, the successful paste removes the waypoint from the
        // source.
        Assert.Null(src.FindFirstMark("Hut", EnumsConsts.eDatatypes.Waypoint));
        Assert.NotNull(dest.FindFirstMark("Hut", EnumsConsts.eDatatypes.Waypoint, destWpCat.Id));

        // The selection deletes softly and restores; a UID compares safely with none.
        var sel = new Selection(new WaypointEx((Waypoint)dest.FindFirstMark("Hut", EnumsConsts.eDatatypes.Waypoint), dest));
        // Delete with MarkAsDeleted hides the mark from FindFirstMark, and Restore makes it
        // visible again.
        Assert.True(sel.Delete(DeleteMode.MarkAsDeleted));
        Assert.Null(dest.FindFirstMark("Hut", EnumsConsts.eDatatypes.Waypoint));
        sel.Restore();
        Assert.NotNull(dest.FindFirstMark("Hut", EnumsConsts.eDatatypes.Waypoint));
        Assert.False(UID.Create(sel[0]).IsEqual(null));
    }

    [Fact]
    public void J10_TrackStatisticsGiveLengthClimbAndTimes()
    {
        using var vm = Open(NewDbPath());
        var t0 = new DateTime(2024, 5, 1, 8, 0, 0, DateTimeKind.Utc);
        var track = new TrackEx(new Track { IdCat = 1, Name = "Climb" }, vm);
        // Up 100 m in 10 min, 10 min rest (a 5 m wobble below the 10 m threshold), down 60 m in 10 min.
        foreach (var (lat, alt, min) in new[] { (47.00, 500.0, 0), (47.01, 600.0, 10), (47.01, 595.0, 20), (47.02, 540.0, 30) })
            track.Track.AddPoint(new Trackpoint { Lat = lat, Lon = 11, Alt = alt, Datetime = t0.AddMinutes(min) });
        track.Save(true);

        var reread = new TrackEx((Track)vm.GetMark(track.Mark.Id, EnumsConsts.eDatatypes.Track), vm);
        LanraVia.Db.Statistic.StatsManager.UpdateTrackStatistic(reread);
        var t = (Track)reread.Mark;
        // Two steps of 0.01° latitude at the same longitude, about 1112 m each, plus a step of
        // zero length give about 2224 m. The 30 minutes make 1800 s over 4 points.
        Assert.InRange(t.LengthMeters, 2220, 2228);
        Assert.Equal((1800.0, 4), (t.DurationSeconds, t.CountPoints));
        var more = new LanraVia.Db.Statistic.StatsManager(reread.Track).Statistics;
        // Up is 500→600 = 100. Down is counted from 600 to 540 = 60, so the 5 m dip to 595 counts
        // once the drop passes the threshold. The 10 minutes without movement are paused time, 600
        // s; the other 20 minutes are moving time, 1200 s.
        Assert.Equal((100.0, 60.0, 1200.0, 600.0), (more.AltSumUp, more.AltSumDown, more.TimeMoving, more.TimePaused));

        // The summary text is read back for the count and the length.
        var fromSummary = new LanraVia.Db.Statistic.StatsManager((IMark)t);
        Assert.Equal(4, fromSummary.CountPoints);
        Assert.InRange(fromSummary.LengthMeters, 2200, 2240);
    }

    [Fact]
    public void J15_MarksGetTheirDefaultStyleAndIconStyle()
    {
        LanraVia.Db.Style.DefaultStyles.InitDefaultStyles(null);
        // CreateMark builds a route waypoint carrying the start style's symbol and size from the
        // default styles set up just before.
        var start = (RouteWaypoint)LanraVia.Db.Style.DefaultStyles.CreateMark(LanraVia.Db.Style.DefaultStyles.StyleTypes.RouteStartWpStyle);
        Assert.Equal(("fahne_gruen", 300), (start.Symbol, start.Size1));

        var track = new Track { Id = 3 };
        LanraVia.Db.Style.StyleExtensions.SetDefaultStyle(track, false);
        Assert.Equal((LanraVia.HelperX.Argb2Color(255, 0, 0, 255), 50), (track.Color1, track.Flagstyle));

        // A waypoint with its own symbol keeps it (marked as the file's own style).
        var wp = new Waypoint { Id = 4, Symbol = "g16a_flag" };
        LanraVia.Db.Style.StyleExtensions.SetDefaultStyle(wp, false);
        Assert.Equal(("g16a_flag", 1), (wp.Symbol, wp.Flagstyle));
        var icon = LanraVia.Db.Style.StyleExtensions.ToIconStyle(wp, 5, new byte[] { 1 });
        // The second argument of ToIconStyle becomes the draw order. ImageSrc starts with the
        // symbol name.
        Assert.Equal((32f, 5), (icon.Size, icon.Draworder));
        Assert.StartsWith("g16a_flag", icon.ImageSrc);
        Assert.Equal("Flag", new LanraVia.Db.Style.StandardSymbolSet().MarkstyleToName(wp.Symbol));

        // The icon of a mark: from a file, from base64 text, a track drawn by the renderer; colours applied unless own style.
        var recolored = new List<int>();
        // The delegates show which path GetBitmap took: the first turns a stream into bytes, the
        // second records each recolour's first colour, and the fourth returns one byte holding the
        // requested size.
        var factory = new LanraVia.Db.Style.MarkStyleFactory<byte[]>(
            (o, size) => { var ms = new MemoryStream(); ((Stream)o).CopyTo(ms); return ms.ToArray(); },
            (bmp, c1, c2) => { recolored.Add(c1); return true; }, (a, b) => a, (st, size) => new[] { (byte)size }, () => null,
            new LanraVia.Files.BasicFileOperations());
        var file = Path.Combine(Directory.CreateTempSubdirectory("icon").FullName, "hut.png");
        File.WriteAllBytes(file, new byte[] { 1, 2, 3 });
        Assert.Equal(new byte[] { 1, 2, 3 }, factory.GetBitmap(new Waypoint { Symbol = file, Color1 = 7 }));
        var nine = Enumerable.Repeat((byte)9, 9).ToArray();
        Assert.Equal(nine, factory.GetBitmap(new Waypoint { Symbol = Convert.ToBase64String(nine), Flagstyle = 1 }));
        Assert.Equal(new byte[] { 16 }, factory.GetBitmap(new Track { Symbol = "x" }));
        // Only the file icon with Color1 7 was recoloured. The base64 icon has Flagstyle 1, and
        // the track is drawn rather than recoloured.
        Assert.Equal(new[] { 7 }, recolored);
        // A symbol whose picture is not in the build, in any case, gets the not-found placeholder; a route waypoint the circle.
        Assert.Equal(factory.GetBitmapBytesResource("iconnotfound.png"), factory.GetBitmap(new Waypoint { Symbol = "g16a_anchor" }));
        Assert.Equal(factory.GetBitmapBytesResource("iconnotfound.png"), factory.GetBitmap(new Waypoint { Symbol = "G16A_anchor" }));
        Assert.Equal(factory.GetBitmapBytesResource("g16a_circle.png"), factory.GetBitmap(new RouteWaypoint { Symbol = "no_such" }));

        // A track coloured by altitude: lowest blue, highest red; by surface: paved green, gravel orange.
        var segs = new LanraVia.Geo.Segments();
        foreach (var (alt, surface) in new[] { (400.0, "asphalt"), (700.0, "gravel"), (1000.0, "asphalt") })
            segs.AddPoint(new Trackpoint { Lat = 47, Lon = 11, Alt = alt, Surface = surface });
        var colored = new Track { Flagstyle = (int)EnumsConsts.eFlagsStyle.SegmentcolorsAltitude, Size1 = 100 };
        LanraVia.Db.Style.ISegmentColors colors = null;
        // Altitudes 400, 700 and 1000 are spread over the colour range, and GetColor1 is indexed
        // by point.
        Assert.True(LanraVia.Db.Style.SegmentColors.Create(colored, segs, true, ref colors));
        Assert.Equal((unchecked((int)0xFF0040FF), unchecked((int)0xFFFF0000)), (colors.GetColor1(0), colors.GetColor1(2)));
        colored.Flagstyle = (int)EnumsConsts.eFlagsStyle.SegmentcolorsSurface;
        colors = null;
        // colors was set back to null first, so the surface colours can only come from this call.
        LanraVia.Db.Style.SegmentColors.Create(colored, segs, true, ref colors);
        Assert.Equal((unchecked((int)0xFF00A000), unchecked((int)0xFFFF8C00)), (colors.GetColor1(0), colors.GetColor1(1)));
    }

    [Fact]
    public void J3_AppResourcesKeysAndEnumLabelsResolve()
    {
        // These checks expect English texts: IsGerman is false, FindHits holds five |-separated
        // parts, and LocalizeEnum writes the underscore in Eating_Drinking as " & ".
        Assert.Equal("Waypoints", AppResources.TextDbWps);
        Assert.Equal(5, AppResources.FindHits.Split('|').Length);
        Assert.Equal("Name A-Z", Sorting.ModeLabel(Sorting.Mode.NameAZ, Sorting.Mode.None));
        Assert.Equal("Eating & Drinking", LocalizedStrings.LocalizeEnum(LanraVia.Cyterix.Pois.PoiGroup.Eating_Drinking));
        Assert.Equal("None  -", LocalizedStrings.LocalizeEnum(LanraVia.Cyterix.Pois.PoiGroup.None));
        Assert.False(LocalizedStrings.IsGerman);
    }
}
