/*
 * Decides whether a selection can be pasted onto a single destination and which drop action
 * applies (None, Link, Copy or Move), then carries out the paste. Init stores a source selection
 * and requested action in static fields, and the one-argument CanPaste checks a destination
 * against that stored state through the three-argument overload. Paste runs DoPaste on a
 * background task, inside a transaction on the destination connection when insertindex is -1.
 * DoPaste branches on the kind of destination: project, external provider, folder, project
 * category, or a per-item loop for databases, categories, projects and routes. Clear empties the
 * stored source selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using LanraVia.Files;
using LanraVia.Localization;

namespace LanraVia.Db
{
    public class CopyPasteSelections
    {
        /// <summary>
        /// Static, so one source selection and action are shared by every caller; Init replaces
        /// both.
        /// </summary>
        public static Selection SourceSelection = Selection.Empty;
        public static DragDrop.DropAction PasteAction;

        /// <summary>
        /// Call this before the one-argument CanPaste, which reads only these two fields; no
        /// argument is checked here.
        /// </summary>
        public static void Init(Selection source_selection, DragDrop.DropAction pasteaction)
        {
            PasteAction = pasteaction;
            SourceSelection = source_selection;
        }

        public static bool CanPaste(Selection dest_selection)
        {
            // Any result other than None counts as pasteable, so Link, Copy and Move all give
            // true.
            DragDrop.DropAction pasteaction = CanPaste(SourceSelection, dest_selection, PasteAction);
            return pasteaction != DragDrop.DropAction.None;
        }

        /// <summary>
        /// The guards run in order and the first that fails returns None. For example, a folder
        /// source, or a destination holding two items, gives None whatever the requested action. An
        /// accepted source type then goes through the duplicate check and the choice between Copy
        /// and Move at the end.
        /// </summary>
        public static DragDrop.DropAction CanPaste(Selection source_selection, Selection dest_selection, DragDrop.DropAction requestedaction)
        {
            if (source_selection.IsEmpty)
                return DragDrop.DropAction.None;
            if (!dest_selection.IsWritable)
                return DragDrop.DropAction.None;
            // Folder, cloud/FTP and QVMA sources are refused for every destination.
            if (source_selection.Datatype == EnumsConsts.eDatatypes.Folder || source_selection.IsCloudOrFtp || source_selection.IsQVMA)  // only Copy for now (maybe Move possible when removing file only for!!!)
                return DragDrop.DropAction.None;
            if (dest_selection.Count != 1)        // only one target at a time !
                return DragDrop.DropAction.None;

            bool filetypecanpaste = false;
            // A folder destination accepts a database source, a GPS device source that has a
            // destination viewmodel, or files whose content matches the database type.
            if (dest_selection.IsSingleFolder)
            {
                filetypecanpaste = source_selection.Datatype == EnumsConsts.eDatatypes.Database || 
                                   (source_selection.Datatype == EnumsConsts.eDatatypes.GpsDevice && source_selection.DestViewmodel != null) || // Database als destination auf Device isn an ensure database
                                   Filetypes.MatchContent(source_selection.Filenames, new List<EnumsConsts.eDatatypes>() { EnumsConsts.eDatatypes.Database});   // dest filenames database datei in 
            }
            else if (dest_selection.IsCloudOrFtp || dest_selection.IsQVMA)
            {
                // External destinations accept only sources that are not themselves cloud, FTP or
                // file items. The provider for the first destination item decides, and acceptance
                // forces Copy.
                if (!source_selection.IsCloudOrFtpOrFile)
                {
                    filetypecanpaste = DbExtensions.ExternalDataProvider(dest_selection.MarkExFirstItem).CanUpload(source_selection);
                    if (filetypecanpaste)
                        requestedaction = DragDrop.DropAction.Copy;            // mind. Copy
                }
            }
            else if (dest_selection.IsSingleDatabase)
                filetypecanpaste = source_selection.Datatype == EnumsConsts.eDatatypes.Categorie;
            else if (dest_selection.IsSingleCategorie)
            {
                // Cloud files are matched by content against the category's datatype. Waypoint
                // categories also accept Poi and RouteWP. Other categories need an exact datatype
                // match.
                if (source_selection.Datatype == EnumsConsts.eDatatypes.CloudFile)
                    filetypecanpaste = Filetypes.MatchContent(source_selection.Filenames, new List<EnumsConsts.eDatatypes>() { dest_selection.CategorieDatatype });
                else if (dest_selection.CategorieDatatype == EnumsConsts.eDatatypes.Waypoint)
                    filetypecanpaste = (source_selection.Datatype == EnumsConsts.eDatatypes.Poi || source_selection.Datatype == EnumsConsts.eDatatypes.Waypoint || source_selection.Datatype == EnumsConsts.eDatatypes.RouteWP);
                else if (dest_selection.CategorieDatatype == EnumsConsts.eDatatypes.Project)
                {
                    // This returns Copy at once, skipping the duplicate check below.
                    filetypecanpaste = source_selection.HasTracksOrRoutesOrWps;
                    if (filetypecanpaste)
                        return DragDrop.DropAction.Copy; // Project should always be copy since it is transformed in Follgenmessung,Sequenz,Mobile in Db
                }
                else
                    filetypecanpaste = dest_selection.CategorieDatatype == source_selection.Datatype;
            }
            // Projekte/Analyzer
            else if (dest_selection.IsSingleProject)
            {
                // A project source is refused. A basic database mark gives Link. Any other source
                // leaves filetypecanpaste false and so ends as None below.
                if (source_selection.Datatype == EnumsConsts.eDatatypes.Project)
                    return DragDrop.DropAction.None; // not yet
                if (source_selection.IsBasicDatabaseMark)
                    return DragDrop.DropAction.Link;        // Markierungen koennen nur mit "Link" eingefuegt werden !
            }
            // Following Measurements
            else if (dest_selection.IsSingleRoute && source_selection.IsIMarkPoints)
            {
                // Returns before the duplicate check. If the route does not already contain the
                // points, the result is Copy; otherwise the requested action is passed through.
                if (!dest_selection.RouteContainsPoints(source_selection))
                    return DragDrop.DropAction.Copy;      // Copy only (needs parametrized structs !)
                return requestedaction;
            }

            if (!filetypecanpaste)
                return DragDrop.DropAction.None;

            // File, cloud and FTP sources are always reduced to Copy, so nothing is moved out of
            // them.
            if (filetypecanpaste && source_selection.IsCloudOrFtpOrFile)   // External stuff likes copy row more (not delete from FtpView)
                requestedaction = DragDrop.DropAction.Copy;        

            // Set to false here, so any duplicate found below returns None.
            bool SameViewmodel = false;

            bool duplicate = CheckDuplicate(source_selection, dest_selection);

            if (duplicate && !SameViewmodel)   // allow duplicate in same viewmodel (move with changed id)
                return DragDrop.DropAction.None;   

            // Requested Copy stays Copy.
            if (requestedaction == DragDrop.DropAction.Copy || duplicate)
                return DragDrop.DropAction.Copy;
            if (source_selection.IsCloudOrFtp || source_selection.IsQVMA)
                return DragDrop.DropAction.Copy;

            // Reached only with a requested action other than Copy and no duplicate. Example: a
            // Waypoint source dropped on a Waypoint category with Move requested gives Move.
            return DragDrop.DropAction.Move;
        }

        // if source is child of destination = duplicate
        static bool CheckDuplicate(Selection source_selection, Selection dest_selection)
        {
            // Only the first item of each selection is compared. Dropping an item onto the
            // category that is its own parent makes the parent uid equal the destination uid, so
            // the result is true.
            return dest_selection.UidFirstItem.IsEqual(source_selection.UidFirstItem.Parent);
        }

        public static async Task<DragDrop.DropAction> Paste(Selection source_selection, Selection dest_selection, DragDrop.DropAction pasteaction, int insertindex, ReportProgressDelegate reportprogress)
        {
            // A Task.Run lambda with no return value cannot hand back a result, so the action is
            // passed out through this captured variable.
            DragDrop.DropAction result = DragDrop.DropAction.None;  // needed for use in closure

            await Task.Run(async () =>
            {
                // A missing destination viewmodel gives a null connection, so the paste then runs
                // without a transaction.
                var dest_connection = dest_selection.DestViewmodel?.GetConenction();
                // Only insertindex -1 gets a transaction; a paste with any other insertindex runs
                // DoPaste directly.
                if (dest_connection!= null && insertindex == -1)
                {
                    // The lambda waits for the paste inside RunInTransaction; result is set from
                    // inside it, which is why result was declared outside the closure.
                    dest_connection.RunInTransaction(() =>
                      {
                          // The transaction body is a plain delegate, so DoPaste is waited on
                          // synchronously here. This keeps all its saves inside the transaction,
                          // on the Task.Run thread rather than the caller's.
                          result = DoPaste(source_selection, dest_selection, pasteaction, insertindex, reportprogress).GetAwaiter().GetResult();
                      });
                }
                else
                    result = await DoPaste(source_selection, dest_selection, pasteaction, insertindex, reportprogress);
            });

            // None when DoPaste found nothing to paste. Exceptions rethrown by DoPaste reach the
            // caller through the awaited task.
            return result;
        }

        static async Task<DragDrop.DropAction> DoPaste(Selection source_selection, Selection dest_selection, DragDrop.DropAction pasteaction, int insertindex, ReportProgressDelegate reportprogress)
        {
            try
            {
                // Same basic rule as CanPaste: the source must be non-empty and the destination
                // must hold exactly one item; otherwise only an Info message is reported.
                if (!source_selection.IsEmpty && dest_selection.Count == 1)
                {
                    reportprogress(AppResources.AppBarPaste + " " + source_selection.ToString(), eReportStatus.Busy, 0);

                    // Recomputed rather than taken from CanPaste. It is passed to the folder copy
                    // and triggers duplicate names below.
                    bool duplicate = CheckDuplicate(source_selection, dest_selection);
                    // Move is the only action that deletes originals; Copy and Link both leave
                    // them in place.
                    bool movefiles = (pasteaction == DragDrop.DropAction.Move);

                    // Project
                    if(dest_selection.IsSingleProject)
                    {
                        // Nothing returns after this block, so the branches below are still tested
                        // for a project destination, and a single project reaches the per-item
                        // loop as well.
                        var project = (ProjectEx)dest_selection.MarkExFirstItem;

                        // GPS
                        project.Add(source_selection);
                        project.Save(true);
                    }
                    if (dest_selection.IsCloudOrFtp || dest_selection.IsQVMA)
                    {
                        // Same provider lookup that CanPaste used to check CanUpload.
                        DataProviderBase dataprovider = DbExtensions.ExternalDataProvider(dest_selection.MarkExFirstItem);
                        await dataprovider.Send(source_selection);
                    }
                    else
                    {
                        if (dest_selection.IsSingleFolder)
                        {
                            var folder = (FolderEx)dest_selection.MarkExFirstItem;           // subfolder
                            // The folder does the copying or moving itself; the duplicate flag is
                            // passed on unchanged.
                            await folder.CopyMoveFiles(source_selection, movefiles, duplicate);
                        }
                        else if (dest_selection.IsSingleCategorie && dest_selection.CategorieDatatype == EnumsConsts.eDatatypes.Project)
                        {
                            ProjectEx.CreateNewProject(source_selection, dest_selection);
                        }
                        else
                        {
                            // Read once before the loop. They set each pasted mark's IdCat and
                            // tell whether a move within one viewmodel changes category.
                            var source_cat_id = source_selection.Categorie.Id;
                            var dest_cat_id = dest_selection.Categorie.Id;
                            
                            foreach (IMarkEx imarkex in source_selection)
                            {
                                var mark = imarkex.Mark;                                           // save until clear
                                if (dest_selection.IsSingleDatabase)            // paste handled differently
                                {
                                    // The cloned category is bound to the destination viewmodel,
                                    // so it is saved there as a separate object.
                                    var catex = new CatEx((Categorie)imarkex.Mark.Clone /*.Clone needed for different id/nonindetical objects */, dest_selection.DestViewmodel);
                                    if (duplicate)
                                        DbHelper.AssignDuplicateName(catex);
                                    catex.Save(true);
                                    // Child items are pasted into the new category by a recursive
                                    // DoPaste with the same action and index, which reports its
                                    // own progress.
                                    Selection childs_selection = ((CatEx)imarkex).GetAllItems();
                                    if (childs_selection.Count > 0)               // paste childs tooo !!!!!
                                    {
                                        var childs_dest_selection = new Selection(catex);
                                        await DoPaste(childs_selection, childs_dest_selection, pasteaction, insertindex, reportprogress);
                                    }
                                    // Deleting comes after the children have been pasted, so
                                    // moving a category removes the original only after its
                                    // contents have been copied.
                                    if (movefiles)
                                        imarkex.Viewmodel.DeleteItemKeepId(imarkex.Mark, DeleteMode.Delete);
                                    continue;                                                                               
                                }
                                // Copy external mark (to other database)
                                // Markierungen, transportmarkierungen
                                else if (dest_selection.IsSingleCategorie || dest_selection.IsSingleProject)
                                {
                                    // Moving inside the same viewmodel to another category keeps
                                    // the Id and changes only IdCat. No delete is needed because
                                    // the same row is saved again.
                                    if (DbExtensions.IsSame(dest_selection.DestViewmodel, imarkex.Viewmodel) && dest_cat_id!=source_cat_id && movefiles)
                                    {
                                        IMark newmark = mark.Clone;
                                        newmark.Id = mark.Id;
                                        newmark.IdCat = dest_cat_id;
                                        dest_selection.DestViewmodel.SaveMark(newmark);
                                    }
                                    else
                                    {
                                        // A mark with Id 0 and no IsAppend flag is reused as it
                                        // is; any other mark is cloned, so the source object stays
                                        // untouched.
                                        var cmarkex = (imarkex.Mark.Id == 0 && HelperX.IsFlagNotSet(imarkex.Mark.Flags, eMarkflags.IsAppend)) ? imarkex : imarkex.Clone;
                                        cmarkex.Viewmodel = dest_selection.DestViewmodel;
                                        cmarkex.Mark.IdCat = dest_cat_id;
                                        if (duplicate)
                                            DbHelper.AssignDuplicateName(cmarkex);
                                        cmarkex.Save(true);                                  // allow to save NEW with given id from other viewmodel
                                        // Uses the mark saved before cloning, so the original row
                                        // is the one deleted.
                                        if (movefiles && imarkex.Viewmodel != null)
                                            imarkex.Viewmodel.DeleteItemKeepId(mark, DeleteMode.Delete);
                                    }                                    
                                }
                                else if (dest_selection.IsSingleRoute && source_selection.IsIMarkPoints)
                                {
                                    var dest_route = (RouteEx)dest_selection.MarkExFirstItem;
                                    // The original is deleted only when the route reports that the
                                    // point was copied during a move.
                                    if(dest_route.InsertOrMove(mark, insertindex, movefiles, out bool copiedPoint))
                                    {
                                        dest_route.Save(true);

                                        if (movefiles && copiedPoint && imarkex.Viewmodel != null)
                                            imarkex.Viewmodel.DeleteItemKeepId(mark, DeleteMode.Delete);
                                    }
                                }
                            }
                        }
                    }
                    reportprogress(string.Format(AppResources.CopyPastePasted, source_selection.ToString()), eReportStatus.Done, 0);
                    // Returns the action that was asked for, not one worked out again here.
                    return pasteaction;
                }
                reportprogress(AppResources.CopyPasteNothing, eReportStatus.Info, 0);
            }
            catch (Exception e)
            {
                // Reported as an error, then rethrown with its original stack, so Paste's caller
                // still sees the failure.
                reportprogress(e.Message, eReportStatus.Error, 0);
                throw;
            }
            return DragDrop.DropAction.None;
        }

        public static void Clear()
        {
            // Only the selection is cleared; PasteAction keeps its last value.
            SourceSelection.Clear();
        }
    }
}
