/*
 * Walks two waypoints through a copy, a copy into their own category, a link into a project and a
 * move between two fresh temp databases. Each step checks CanPaste's answer before calling Paste,
 * then checks the mark names that result.
 */
using LanraVia;
using LanraVia.Db;
using SQLite;
using Xunit;
using static LanraVia.Db.DragDrop;

// J9 through CopyPasteSelections: a selection of marks pasted (copy, move, link) between two databases.
public class CopyPasteSelectionsTests
{
    static ViewModel Open()
    {
        var path = Path.Combine(Directory.CreateTempSubdirectory("qvmdb").FullName, "t.qvmdb");
        // Each call makes a new temp folder, so the two databases share nothing.
        return new ViewModel(new SQLiteConnectionEx(path, false), path, "t", EnumsConsts.eDatatypes.All);
    }

    [Fact]
    public async Task J9_SelectionCopiedMovedAndLinkedBetweenDatabasesDuplicateNameResolved()
    {
        using var src = Open();
        using var dest = Open();
        const EnumsConsts.eDatatypes wp = EnumsConsts.eDatatypes.Waypoint;
        var srcCat = new Selection(new CatEx(src.GetOrCreateCategorie("Huts", wp, out _), src));
        var destCat = new Selection(new CatEx(dest.GetOrCreateCategorie("Archive", wp, out _), dest));
        // srcCat[0].Mark.Id is the id of the Huts category, so both marks are saved into it.
        var marks = new[] { "Alm", "Bach" }.Select(n => new Waypoint { IdCat = srcCat[0].Mark.Id, Name = n, Lat = 47, Lon = 11 }).ToList();
        marks.ForEach(m => src.SaveMark(m));
        var sel = new Selection(marks.Select(m => m.NewMarkEx(src)));
        string done = null;
        // The report callback keeps the text sent with the Done status, which the first paste
        // checks.
        ReportProgressDelegate report = (t, s, p) => { if (s == eReportStatus.Done) done = t; return true; };
        // Names lists a category's waypoints that are not deleted, sorted by name, so the expected
        // arrays have a fixed order.
        string[] Names(ViewModel vm, Selection cat) => vm.GetWaypoints(cat[0].Mark.Id, "ORDER BY Name", "Deleted=0").Select(w => w.Name).ToArray();

        // copy: the marks are in both databases
        Assert.Equal(DropAction.Copy, CopyPasteSelections.CanPaste(sel, destCat, DropAction.Copy));
        Assert.Equal(DropAction.Copy, await CopyPasteSelections.Paste(sel, destCat, DropAction.Copy, -1, report));
        Assert.Equal("2 Waypoints pasted", done);
        Assert.Equal(new[] { "Alm", "Bach" }, Names(dest, destCat));
        Assert.Equal(new[] { "Alm", "Bach" }, Names(src, srcCat));

        // pasted into its own category, the copy gets a name not yet taken there
        var alm = new Selection(sel[0]);
        // CanPaste answers None for the mark's own category, yet Paste is still called here and
        // copies the mark.
        Assert.Equal(DropAction.None, CopyPasteSelections.CanPaste(alm, srcCat, DropAction.Copy));
        await CopyPasteSelections.Paste(alm, srcCat, DropAction.Copy, -1, report);
        Assert.Equal(new[] { "Alm", "Alm Copy", "Bach" }, Names(src, srcCat));

        // link into a project of the other database: the project holds the mark's UID
        var project = new ProjectEx(new Project { IdCat = dest.GetOrCreateCategorie("Tours", EnumsConsts.eDatatypes.Project, out _).Id, Name = "Tour" }, dest, null);
        // The project is saved first so that it has an id in dest before the link is made.
        project.Save(true);
        // Although Copy is asked for, CanPaste answers Link when the target is a project.
        Assert.Equal(DropAction.Link, CopyPasteSelections.CanPaste(alm, new Selection(project), DropAction.Copy));
        await CopyPasteSelections.Paste(alm, new Selection(project), DropAction.Link, -1, report);
        // The link is stored as a ProjectItem in the project's category, whose Source holds the
        // mark's UID string.
        Assert.Equal(UID.Create(alm[0]).ToString(), dest.GetConenction().Table<ProjectItem>().Single(i => i.IdCat == project.Mark.Id).Source);

        // move: gone from the source
        Assert.Equal(DropAction.Move, CopyPasteSelections.CanPaste(sel, destCat, DropAction.Move));
        await CopyPasteSelections.Paste(sel, destCat, DropAction.Move, -1, report);
        Assert.Equal(new[] { "Alm Copy" }, Names(src, srcCat));
        // dest now holds the earlier copies plus the moved marks, hence the pairs. "Alm Copy"
        // stays in src because it was never in sel.
        Assert.Equal(new[] { "Alm", "Alm", "Bach", "Bach" }, Names(dest, destCat));
    }
}
