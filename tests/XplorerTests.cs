/*
 * Drives the explorer, file dialogs, quick backup and database files. Each test first starts the
 * program through ProgramStart, then uses the static QvxApp objects that the start leaves behind:
 * the database factory, the explorer and map managers, the settings and the file operations. Each
 * test takes a new home folder. Tests that start twice in the same home check what the first run
 * saved. QVX_CLICK names drive the UI by the text of its items.
 */
using Eto;
using Eto.Forms;
using LanraVia.Db;
using QvxAppShared;
using QvxAppShared.UI.Xplorer;
using QvxAppShared.UI.Xplorer.Dialogs;
using Xunit;

// J35, J36, J37, J43: the explorer, file dialogs, quick backup, database manager and file operations, each through
// the program's start (Program.Main on the headless platform) and then QvxApp's own objects.
[Collection("Program")]
public class XplorerTests
{
    static string Start(string home, string clicks = null) => ProgramStart.Run(home, clicks);


    [Fact]
    public async Task J35_ExplorerListsTheMarksAndItsContextMenuDeletes()
    {
        Start(ProgramStart.NewHome());
        var db = QvxApp.DatabaseFactory.StandardDb(DefaultDbs.DbType.MyData);
        var cat = db.GetOrCreateCategorie("Trip", EnumsConsts.eDatatypes.Waypoint, out _);
        var hut = new Waypoint { Name = "Hut", IdCat = cat.Id };
        db.SaveMark(hut);
        // UpdateAfterNew selects the new mark in the tree, and the assertions read that selection.
        await QvxApp.CommandManager.UpdateAfterNew(new Selection(DbHelper.NewMarkEx(hut, db)), true);

        var tree = QvxApp.XplorerManager.Active.TreeControl;
        var item = (ListPresenterItem)tree.SelectedItem;
        Assert.Equal("Hut", item.Mark.Name);
        Assert.Equal("Trip", ((ListPresenterItem)item.Parent).Mark.Name);

        var menu = tree.ContextMenu;
        ((ContextMenu.ICallback)((ICallbackSource)menu).Callback).OnOpening(menu, EventArgs.Empty);
        menu.Items.First(i => i.Text == "Delete").PerformClick();
        Assert.DoesNotContain(db.GetMarks(cat), m => m.Name == "Hut");
    }

    [Fact]
    public void J35_ARowClickedFromTheStartIsShownInTheMap_ADatabaseRowIsNot()
    {
        var home = ProgramStart.NewHome();
        Start(home);
        QvxApp.DatabaseFactory.StandardDb(DefaultDbs.DbType.MyData).SaveMark(new Waypoint { IdCat = 1, Name = "Hut", Lat = 47.5, Lon = 11.25 });
        // A database has no area: Show in map is disabled then and not clicked, the map stays.
        Start(home, "Hut,Show in map,My data,Show in map");
        var globe = QvxApp.MapsManager.Active._mapControlQvm3.Globe;
        // The map's area must have its north-west corner at the waypoint, which the row click
        // showed.
        Assert.Equal((47.5, 11.25), (globe.CurrentMapDetail.North, globe.CurrentMapDetail.West));
    }

    [Fact]
    public void J36_SaveDialogRemembersTheFolderPerPurpose()
    {
        var home = ProgramStart.NewHome();
        var folder = Directory.CreateTempSubdirectory("gpx").FullName;
        Start(home);
        // On the headless platform the dialog returns the proposed path as chosen.
        var chosen = SaveFileDialogEx.DlgSaveSingle(FileDialogPurpose.ExportGpx, "Export", Path.Combine(folder, "trip.gpx"), null);
        Assert.Equal(Path.Combine(folder, "trip.gpx"), chosen);
        // Saving the settings lets the next start read the remembered folder.
        QvxApp.Settings.Save(home);

        Start(home);
        Assert.Equal(Path.Combine(folder, "trip.gpx"), FileDialogChoices.GetDefault(FileDialogPurpose.ExportGpx, "x.gpx").Filename);
        // A purpose never used falls back to the export root and the default file name.
        Assert.Equal(Path.Combine(QvxApp.ExportRoot, Qv2.Constants.DEFAULT_TR_RT_WP_FILENAME), FileDialogChoices.GetDefault(FileDialogPurpose.ExportKml, "x.kml").Filename);
    }

    [Fact]
    public async Task J37_ReminderComesDueAndTheBackupZipHoldsTheDatabases()
    {
        var home = ProgramStart.NewHome();
        // The last backup lies far beyond the 7-day warning, so the start finds a backup due.
        File.WriteAllText(Path.Combine(home, "Settings.json"), "{\"XPlorer\":{\"LastBackup\":\"2020-01-01T00:00:00\",\"BackupWarningDays\":7}}");
        Assert.Contains("message: : r6180", Start(home));   // the reminder's text has no value in the first commit
        // Exactly one zip is expected in Backup.
        var zip = Directory.GetFiles(Path.Combine(home, "Backup"), "*.zip").Single();
        using (var archive = System.IO.Compression.ZipFile.OpenRead(zip))
            Assert.Contains(archive.Entries, e => e.FullName == Path.Combine("qvmdb", "My data.qvmdb"));
        Assert.True(QvxApp.Settings.XPlorer.LastBackup > DateTime.Now.AddMinutes(-5));

        File.Delete(zip);
        // The backup just made resets LastBackup, so nothing is due and no zip appears.
        await QuickBackup.DoWarningIfneeded();   // just backed up: not due
        Assert.Empty(Directory.GetFiles(Path.Combine(home, "Backup")));
    }

    [Fact]
    public void J43_StandardDbsAtStartCopyMoveReadOnlyAndTrash()
    {
        var home = ProgramStart.NewHome();
        Start(home);
        Assert.True(File.Exists(Path.Combine(home, "Db", "My data.qvmdb")));
        // A fresh home gets five standard databases and one default table uid each.
        Assert.Equal(5, QvxApp.DatabaseFactory.AllDbs.Count(d => d.IsStandardDb));
        Assert.Equal("My Waypoints", DefaultTables.GetDefaultTableForMenu(EnumsConsts.eDatatypes.Waypoint).Item2.Mark.Name);
        Assert.Equal(5, QvxApp.Settings.XPlorer.DefaultTablesUid.Count);

        var dbs = QvxApp.DatabaseFactory;
        var a = Path.Combine(home, "Db", "a.qvmdb");
        var b = Path.Combine(home, "Db", "b.qvmdb");
        var c = Path.Combine(home, "Db", "c.qvmdb");
        var va = dbs.OpenDatabase(a);
        Assert.True(dbs.CopyDb(a, b, false));
        // The last flag set means a move: a is gone, and the open ViewModel follows to c.
        Assert.True(dbs.CopyDb(a, c, true));
        Assert.False(File.Exists(a));
        Assert.True(File.Exists(b) && File.Exists(c));
        Assert.Equal(c, va.Path);

        dbs.SetReadonly(c, true);
        Assert.True(QvxApp.FileOperations.IsReadonly(c));
        // The file's read-only flag shows at once on the database already open.
        Assert.True(va.IsReadOnly);
        dbs.SetReadonly(c, false);
        Assert.False(va.IsReadOnly);

        var trashhome = Directory.CreateTempSubdirectory("xdg").FullName;
        // XDG_DATA_HOME sends the trash into a temp folder, where files land under Trash/files.
        // The finally block puts the variable back even when the delete throws.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", trashhome);
        try
        {
            Assert.True(dbs.DeleteDbs(new Selection(new FileEx(new FileItem { Name = "b", Source = b }, dbs.OpenDatabase(b), dbs))));
        }
        finally
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", null);
        }
        Assert.False(File.Exists(b));
        Assert.True(File.Exists(Path.Combine(trashhome, "Trash", "files", "b.qvmdb")));
    }

    [Fact]
    public void CopyWithOverwriteKeepsTheDestinationWhenTheSourceIsMissing()
    {
        var dir = Directory.CreateTempSubdirectory("copy").FullName;
        var dest = Path.Combine(dir, "dest.txt");
        File.WriteAllText(dest, "keep");
        // With the last flag set, a missing source returns an empty string and leaves the
        // destination's text as it was.
        Assert.Equal("", new Pe.DesktopFileOperations().CopyFile(Path.Combine(dir, "none.txt"), dest, false, true));
        Assert.Equal("keep", File.ReadAllText(dest));
    }

    [Fact]
    public void ReadOnlyDatabaseOpensReadOnlyUnlessForcedWritable()
    {
        var home = ProgramStart.NewHome();
        Start(home);
        var path = Path.Combine(home, "Db", "ro.qvmdb");
        // Opening and disposing creates the file before it is made read-only.
        QvxApp.DatabaseFactory.OpenDatabase(path).Dispose();
        QvxApp.FileOperations.SetReadonly(path, true);
        Assert.True(QvxApp.DatabaseFactory.OpenDatabase(path).IsReadOnly);
        QvxApp.DatabaseFactory.OpenDatabase(path).Dispose();
        // The extra true opens a read-only file writable.
        Assert.False(QvxApp.DatabaseFactory.OpenDatabase(path, true).IsReadOnly);
    }

    [Fact]
    public void UidPathsAreRelativeToTheDataFolderOnlyBelowIt()
    {
        Start(ProgramStart.NewHome());
        var inside = Path.Combine(QvxApp.DbRoot, "sub", "x.qvmdb");
        var stored = QvxApp.DatabaseFactory.ToQvmPath(inside);
        // Paths under the data folder are stored with the app-files prefix and map back to the
        // full path. Paths outside it stay unchanged.
        Assert.StartsWith(LanraVia.Globals.GC.QV_APP_FILES_DIR, stored);
        Assert.Equal(inside, QvxApp.DatabaseFactory.ToRealPath(stored));
        Assert.Equal("/elsewhere/y.qvmdb", QvxApp.DatabaseFactory.ToQvmPath("/elsewhere/y.qvmdb"));
    }
}
