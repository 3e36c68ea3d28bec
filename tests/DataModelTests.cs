using LanraVia.Db;
using LanraVia.Localization;
using SQLite;
using Xunit;

// J7, J8, J3 for 004's data model: each test works on its own temporary .qvmdb.
public class DataModelTests
{
    static string NewDbPath() => Path.Combine(Directory.CreateTempSubdirectory("qvmdb").FullName, "test.qvmdb");

    static ViewModel Open(string path, bool ro = false) =>
        new ViewModel(new SQLiteConnectionEx(path, ro), path, Path.GetFileNameWithoutExtension(path), EnumsConsts.eDatatypes.All);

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
        Assert.Equal(("GpsOnlineLogs", EnumsConsts.eDatatypes.None), (name, flags));
        Assert.Equal("My data", DefaultDbs.GetDbNameAndProperties(DefaultDbs.DbType.MyData, out flags, out _, out _));
        Assert.Equal(EnumsConsts.eDatatypes.All, flags);
        var path = Path.Combine(Directory.CreateTempSubdirectory("qvmdb").FullName, name + ".qvmdb");
        using (var vm = Open(path))
        {
            tables.ForEach(t => vm.SaveMark(t));
            Assert.True(vm.SaveMark(new Waypoint { IdCat = 1, Name = "A" }) > 0);
        }
        Assert.Equal(20007, UserVersion(path));
        using (var vm = Open(path))
        {
            Assert.Equal("A", vm.GetMark(1, EnumsConsts.eDatatypes.Waypoint).Name);
            Assert.Equal(EnumsConsts.eDatatypes.Route, ((Categorie)vm.GetMark(1, EnumsConsts.eDatatypes.Categorie)).Datatype);
        }

        // An older file: a Waypoint table without the style columns, version 20001.
        var old = NewDbPath();
        using (var conn = new SQLiteConnection(old))
        {
            conn.Execute("CREATE TABLE Waypoint (Id integer primary key autoincrement, IdCat integer, Name varchar, Lat float, Lon float)");
            conn.Execute("INSERT INTO Waypoint (IdCat, Name, Lat, Lon) VALUES (1, 'Old', 48.1, 11.5)");
            conn.Execute("PRAGMA user_version=20001");
        }
        using (var vm = Open(old))
        {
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
        Assert.Contains("write-protected", Assert.Throws<InvalidOperationException>(() => Open(old, true)).Message);
        using (var conn = new SQLiteConnection(old))
            conn.Execute("PRAGMA user_version=20008");
        Assert.Contains("update your app", Assert.Throws<InvalidOperationException>(() => Open(old)).Message);
    }

    [Fact]
    public void J8_MarksAndPointsAreSavedEditedSoftDeletedAndRestored()
    {
        var path = NewDbPath();
        using var conn = new SQLiteConnectionEx(path, false);
        using var vm = new ViewModel(conn, path, "test", EnumsConsts.eDatatypes.All);
        var model = new DataModel(conn);

        var wp = new Waypoint { IdCat = 1, Name = "Hut", Lat = 47.5, Lon = 11.1 };
        int id = vm.SaveMark(wp);
        var other = new Waypoint { IdCat = 1, Name = "Lake OR Hut", Info = "x" };
        vm.SaveMark(other);

        // Edit through the first commit's cursor: the field is set by name and the mark saved.
        var cursor = new CursorMark(model.GetItems<Waypoint>(1, null, null), vm, new Categorie { Id = 1, Datatype = EnumsConsts.eDatatypes.Waypoint });
        Assert.True(cursor.SetPosition(1));
        Assert.True(cursor.SetFieldValue("name", "Hut 2"));
        Assert.Equal("Hut 2", vm.GetMark(id, EnumsConsts.eDatatypes.Waypoint).Name);

        // Soft delete hides the mark, also from a query whose WHERE holds an OR; restore brings it back.
        Assert.Equal(1, vm.DeleteItem(id, typeof(Waypoint), DeleteMode.MarkAsDeleted));
        Assert.Null(vm.GetMark(id, EnumsConsts.eDatatypes.Waypoint));
        Assert.Equal(new[] { "Lake OR Hut" }, model.GetItems<Waypoint>(1, null, "Info='x' OR Name='Hut 2'").Select(w => w.Name));
        Assert.Single(model.GetItems<Waypoint>("Lake OR Hut"));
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
        vm.InsertAtPos(track, 2, 1);
        vm.SavePoint(new Trackpoint { IdParent = track.Id, Pos = 2, Lat = 47.005, Lon = 11 });
        Assert.Equal(new[] { 47, 47.005, 47.01, 47.02 }, model.GetPoints<Trackpoint>(track.Id, null, null).Select(p => p.Lat));
        Assert.Equal(new LanraVia.Geo.LocationArea(47.02, 11, 47, 11).North, model.GetArea<Trackpoint>(track.Id).North);

        // A closed connection opens again on the next access.
        conn.Dispose();
        Assert.Equal(4, model.GetPointsCount<Trackpoint>(track.Id));

        // A route with stations, deleted for good together with them.
        var route = new Route { IdCat = 3, Name = "R" };
        vm.SaveMark(route);
        vm.SavePoint(new RouteWaypoint { IdParent = route.Id, Pos = 1, Name = "Start" });
        vm.SavePoint(new RouteWaypoint { IdParent = route.Id, Pos = 2, Name = "Dest" });
        Assert.Equal(2, model.GetPointsCount<RouteWaypoint>(route.Id));
        Assert.Equal(1, vm.DeleteItem(route.Id, typeof(Route), DeleteMode.Delete));
        Assert.Equal(0, model.GetPointsCount<RouteWaypoint>(route.Id));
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
            var undo = new UndoRedo(native);
            Assert.Equal(UndoStatus.Inactive, undo.Undo());
            undo.StartBlock("rename");
            using (var vm = Open(path))
            {
                var wp = (Waypoint)vm.GetMark(id, EnumsConsts.eDatatypes.Waypoint);
                wp.Name = "After";
                vm.SaveMark(wp);
            }
            Assert.Equal(UndoStatus.Update, undo.Undo());
        }
        using (var vm = Open(path))
        {
            var wp = (Waypoint)vm.GetMark(id, EnumsConsts.eDatatypes.Waypoint);
            Assert.Equal(("Before", "it's"), (wp.Name, wp.Info));
        }
    }

    [Fact]
    public void J15_SymbolSetResolvesAMarksSymbolByResourceOrName()
    {
        var set = new LanraVia.Db.Style.StandardSymbolSet();
        var wp = new Waypoint { Symbol = "G16A_Flag" };
        Assert.Equal("Flag", set.MarkstyleToName(wp.Symbol));
        Assert.Equal("g16a_flag", set.NameToMarkstyle("flag"));
        Assert.Equal(36, set.MarkstyleToId("no_such_symbol"));
        Assert.Equal(string.Empty, set.MarkstyleToName(null));
        Assert.Contains(set.ToWps(), w => w.Name == "Airport" && w.Symbol == "g16a_airport");
        Assert.True(set.SuitableForDatatypes.HasFlag(EnumsConsts.eDatatypes.RouteWP));
    }

    [Fact]
    public void J10_JoinedStatisticsTakeExtremesSumsAndIgnoreMissingMinimums()
    {
        var a = new LanraVia.Db.Statistic.Statistics { SpeedMin = 0, SpeedMax = 5, AltMin = 400, AltSumUp = 120, TimeMoving = 600, Area = 1 };
        a.Join(new LanraVia.Db.Statistic.Statistics { SpeedMin = 2, SpeedMax = 8, AltMin = 350, AltSumUp = 80, TimeMoving = 300, Area = 2 });
        Assert.Equal((2.0, 8.0, 350.0, 200.0, 900.0, 3.0), (a.SpeedMin, a.SpeedMax, a.AltMin, a.AltSumUp, a.TimeMoving, a.Area));
    }

    enum PoiGroup { Eating_Drinking, Unlabelled }

    [Fact]
    public void J3_AppResourcesKeysAndEnumLabelsResolve()
    {
        Assert.Equal("Waypoints", AppResources.TextDbWps);
        Assert.Equal(5, AppResources.FindHits.Split('|').Length);
        Assert.Equal("Name A-Z", Sorting.ModeLabel(Sorting.Mode.NameAZ, Sorting.Mode.None));
        Assert.Equal("Eating & Drinking", LocalizedStrings.LocalizeEnum(PoiGroup.Eating_Drinking));
        Assert.Equal("Unlabelled  -", LocalizedStrings.LocalizeEnum(PoiGroup.Unlabelled));
        Assert.False(LocalizedStrings.IsGerman);
    }
}
