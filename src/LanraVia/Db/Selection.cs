/*
 * Wraps a list of marks (IMarkEx items) as a single "selection" and answers questions about it as
 * a whole. Most checks look at the items' common Datatype, which is None when the list is empty or
 * mixed, so those checks fail for mixed selections. Other checks read only the first item, such as
 * parent, viewmodel or route. The rest of the class converts selections (project items to their
 * originals, POIs to waypoints) and drives the database actions per viewmodel. Those actions are
 * Delete, Restore, Reload and Save, and the undo state they leave is tracked by IsDeleted, Dirty
 * and HasUndoPoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanraVia.Db
{
    /// <summary>
    /// Being a List, a Selection can be changed freely by callers; none of the properties below
    /// cache anything, so each read reflects the current items.
    /// </summary>
    public class Selection : List<IMarkEx>
    {
        #region Properties

        /// <summary>
        /// Returns a new instance on every read, so a caller that adds to the result does not
        /// change any other "empty" selection.
        /// </summary>
        public static Selection Empty => new Selection();

        public static bool IsNullOrEmpty(Selection selection) => selection == null || selection.Count == 0;

        public Selection()
        {
        }

        /// <summary>
        /// A null item gives an empty selection rather than one holding null, so the properties
        /// that index this[0] stay safe to use.
        /// </summary>
        public Selection(IMarkEx markex)
        {
            if (markex != null)
            {
                Add(markex);
            }
        }

        /// <summary>
        /// A null sequence likewise gives an empty selection.
        /// </summary>
        public Selection(IEnumerable<IMarkEx> markex)
        {
            if (markex != null)
            {
                AddRange(markex);
            }
        }

        /// <summary>Gets the selection ready to be written as JSON (NetDrop): each item becomes a copy of its mark
        /// detached from its database (no Viewmodel), so only the marks' own data is written.</summary>
        public void PrepareSerializing()
        {
            // An index loop is needed because assigning through the indexer while enumerating a
            // List with foreach throws InvalidOperationException.
            for (int i = 0; i < Count; i++)
            {
                var copy = this[i].Clone;
                copy.Viewmodel = null;
                // After this the selection no longer holds the original item objects, and anything
                // that reads Viewmodel (DestViewmodel, HasProperViewmodel, Delete, Restore, Save)
                // treats these items as having none.
                this[i] = copy;
            }
        }

        public Selection Clone
        {
            // A new list holding the same item references; adding to or removing from the clone
            // leaves this selection alone, but the marks themselves are shared.
            get => new Selection((IEnumerable<IMarkEx>)this);
        }

        public Selection Parent
        {
            get
            {
                if (IsEmpty)
                {
                    return Empty;
                }

                // Only the first item's parent is used; the other items are ignored.
                var markexparent = DbHelper.GetParent(this[0]);

                return markexparent == null ? Empty : new Selection(markexparent);
            }
        }

        public Categorie Categorie
        {
            get
            {
                // A single category returns itself; otherwise a placeholder is built from the
                // first item's IdCat, e.g. two tracks give Id = first track's IdCat with Datatype
                // Track, while a mixed selection gets Datatype None.
                if (IsSingleCategorie)
                    return this[0].Mark as Categorie;
                else if (!IsEmpty)
                    return new Categorie { Id = this[0].Mark.IdCat, Datatype = Datatype };
                else
                    return null;
            }
        }

        /// <summary>
        /// Groups keep the order in which each datatype first appears: items [Track A, Waypoint B,
        /// Track C] give [[A, C], [B]].
        /// </summary>
        public List<Selection> GroupByDatatype()
        {
            var list = new List<Selection>();
            foreach (var dt in this.Select(m => m.Datatype).Distinct())
                list.Add(new Selection(this.Where(m => m.Datatype == dt)));
            return list;
        }

        public SelectionCreator Creator { get; set; }

        public override string ToString()
        {
            // Any exception while building the text is swallowed and an empty string is returned
            // instead.
            try
            {
                if (IsEmpty)
                {
                    return "nothing selected";
                }
                else if (IsSingleCategorie)
                {
                    // A single category is shown as database name, a backslash, then the category
                    // name.
                    return DbHelper.GetDatabaseName(this[0], false) + @"\" + this[0].Mark.Name;
                }
                else if ((Count == 1) && (Datatype != EnumsConsts.eDatatypes.Trackpoint))
                {
                    // Single trackpoints are excluded from this branch and fall through to the
                    // record count text.
                    return this[0]?.Mark.Name;
                }
                else
                {
                    // For a mixed selection Datatype is None, so CountRecords receives None with
                    // the total count.
                    return DbHelper.CountRecords(Datatype, Count);
                }
            }
            catch (Exception) { }

            return "";
        }

        public Categorie DestCategorie
        {
            get
            {
                if (IsSingleCategorie)
                {
                    return this[0].Mark as Categorie;
                }
                else if (IsBasicDatabaseMark)
                {
                    // For basic database marks the category is looked up by the first item's IdCat
                    // through the first item's viewmodel.
                    return DestViewmodel.GetCategorie(this[0].Mark.IdCat);
                }

                return null;
            }
        }

        public ViewModel DestViewmodel
        {
            get
            {
                if (Count <= 0)
                {
                    return null;
                }

                return this[0].Viewmodel;
            }
        }

        public UID UidFirstItem
        {
            // The UID is always taken from the first item, even when several are selected.
            get => IsEmpty ? UID.Empty : UID.Create(this[0]);
        }

        public IMarkEx MarkExFirstItem
        {
            get => IsEmpty ? null : this[0];
        }

        public IMark MarkFirstItem
        {
            get => IsEmpty ? null : this[0].Mark;
        }

        public EnumsConsts.eDatatypes Datatype
        {
            // Used by most checks below; being None for empty or mixed selections makes every
            // "single X" and datatype test false in those cases.
            get => IsAllSameDatatype ? this[0].Datatype : EnumsConsts.eDatatypes.None;
        }

        public bool HasProperViewmodel
        {
            // Every item needs a viewmodel that is not temporary; one null or temp viewmodel makes
            // the whole selection fail.
            get => IsEmpty ? false : TrueForAll(m => m.Viewmodel != null && !m.Viewmodel.IsTemp);
        }

        public bool HasJpgLinks
        {
            get => IsEmpty ? false : this.Any(m => Links.HasJpg(m.Mark.Links));
        }

        public bool IsStandardDb
        {
            get => IsEmpty ? false : TrueForAll(m => m.Mark.IsStandardDb());
        }

        public bool IsEmpty => Count == 0;

        public bool IsSingle => Count == 1;

        /// <summary>
        /// An empty selection counts as writable; an item with a null viewmodel only blocks writing
        /// through its own IsReadOnly flag.
        /// </summary>
        public bool IsWritable
        {
            get
            {
                foreach (var markex in this)
                {
                    if (markex.IsReadOnly)
                        return false;
                    else if (markex.Viewmodel != null && markex.Viewmodel.IsReadOnly)
                        return false;
                }

                return true;
            }
        }

        public bool IsReadOnly => !IsWritable;

        /// <summary>
        /// Compares every item with the first one, so two tracks pass and a track plus a waypoint
        /// fail.
        /// </summary>
        public bool IsAllSameDatatype => !IsEmpty && TrueForAll(m => m.Datatype == this[0].Datatype);

        /// <summary>
        /// All single-type checks below combine IsSingle with Datatype, so they read the one item's
        /// own datatype.
        /// </summary>
        public bool IsSingleCategorie => IsSingle && Datatype == EnumsConsts.eDatatypes.Categorie;

        public bool IsSingleProject => IsSingle && Datatype == EnumsConsts.eDatatypes.Project;

        public bool IsSingleMap => IsSingle && Datatype == EnumsConsts.eDatatypes.Map;

        public bool IsSingleDrawing => IsSingle && Datatype == EnumsConsts.eDatatypes.Drawing;

        /// <summary>
        /// True as soon as any one item reports a shared location.
        /// </summary>
        public bool IsSharedLocation => this.FirstOrDefault(m => m.IsSharedLocation()) != null;

        public bool IsActiveNavi => this.Any(m => HelperX.IsFlagSet(m.Mark.Flags, 0x1000));

        /// <summary>
        /// TrueForAll is true on an empty list, so this (like IsWaypoints and IsIMarkPoints below)
        /// is true for an empty selection, unlike IsMarkpoints and IsCategories, which guard
        /// against empty.
        /// </summary>
        public bool IsRoutes => TrueForAll(m => m is RouteEx);

        public bool HasTracksOrRoutesOrWps => this.Any(m => { return m is RouteEx || m is TrackEx || m is WaypointEx || m is DrawingEx; });

        public bool IsSingleRoute => IsSingle && Datatype == EnumsConsts.eDatatypes.Route;

        public bool IsSingleWp => IsSingle && Datatype == EnumsConsts.eDatatypes.Waypoint;

        /// <summary>
        /// Only the first item is checked for a tour planner.
        /// </summary>
        public bool IsTourPlanning => MarkExFirstItem is IMarkWithPointsEx && (MarkExFirstItem as IMarkWithPointsEx).TourPlanner != null;

        public bool IsSingleTrack => IsSingle && Datatype == EnumsConsts.eDatatypes.Track;

        public bool IsMarkpoints => IsEmpty ? false : TrueForAll(m => m.Mark is IMarkPoint);

        public bool IsCategories => IsEmpty ? false : TrueForAll(m => m.Mark is Categorie);

        public bool IsCalpoint => IsSingle && this[0] is CalpointEx;

        /// <summary>
        /// Goes through Datatype, so a selection mixing trackpoints and route waypoints gives
        /// false.
        /// </summary>
        public bool IsTrackpointOrRouteWp => Datatype == EnumsConsts.eDatatypes.Trackpoint || Datatype == EnumsConsts.eDatatypes.RouteWP;

        public bool IsWaypoints => TrueForAll(m => m.Datatype == EnumsConsts.eDatatypes.Waypoint);

        public bool IsIMarkPoints => TrueForAll(m => m.Mark is IMarkPoint);

        /// <summary>
        /// Both variants require all items to agree; a mix of new and existing marks fails both.
        /// </summary>
        public bool IsBasicDatabaseMarkNew => IsBasicDatabaseMark && TrueForAll(m => m.Mark.IsNewMark());

        public bool IsBasicDatabaseMarkExisting => IsBasicDatabaseMark && TrueForAll(m => !m.Mark.IsNewMark());

        /// <summary>
        /// Drawing is not a basic database mark here, whereas HasLinks below includes Drawing but
        /// leaves out Poi.
        /// </summary>
        public bool IsBasicDatabaseMark => IsEmpty ? false : (
            Datatype == EnumsConsts.eDatatypes.Track
            || Datatype == EnumsConsts.eDatatypes.Route
            || Datatype == EnumsConsts.eDatatypes.Waypoint
            || Datatype == EnumsConsts.eDatatypes.Poi
            || Datatype == EnumsConsts.eDatatypes.Map
            || Datatype == EnumsConsts.eDatatypes.Project);

        public bool IsNewMark => this.Any(m => m.Mark.IsNewMark());

        /// <summary>
        /// A point whose parent mark still has Id 0 belongs to a parent that has not been stored
        /// yet.
        /// </summary>
        public bool IsPointsFromNewParent => this.Any(m => m is IMarkPointEx && (m as IMarkPointEx).Parent.Mark.Id == 0);

        public bool HasLinks => IsEmpty ? false : (
            Datatype == EnumsConsts.eDatatypes.Track
            || Datatype == EnumsConsts.eDatatypes.Route
            || Datatype == EnumsConsts.eDatatypes.Drawing
            || Datatype == EnumsConsts.eDatatypes.Waypoint
            || Datatype == EnumsConsts.eDatatypes.Map
            || Datatype == EnumsConsts.eDatatypes.Project);

        /// <summary>
        /// Tests the datatype the single category holds, not the selection's own datatype (which is
        /// Categorie).
        /// </summary>
        public bool IsBasicDatabaseMarkCategories
        {
            get
            {
                if (IsSingleCategorie)
                {
                    var dt = (MarkFirstItem as Categorie).Datatype;
                    return (dt == EnumsConsts.eDatatypes.Track
                        || dt == EnumsConsts.eDatatypes.Route
                        || dt == EnumsConsts.eDatatypes.Waypoint
                        || dt == EnumsConsts.eDatatypes.Poi
                        || dt == EnumsConsts.eDatatypes.Map
                        || dt == EnumsConsts.eDatatypes.Project);
                }

                return false;
            }
        }

        public bool IsExifSync => this.Any(m => HelperX.IsFlagSet(m.Mark.Flags, 0x2000));

        /// <summary>
        /// An empty or mixed selection has Datatype None and so cannot be exported.
        /// </summary>
        public bool CanExportSend => Datatype == EnumsConsts.eDatatypes.Track ||
                    Datatype == EnumsConsts.eDatatypes.Route ||
                    Datatype == EnumsConsts.eDatatypes.Waypoint ||
                    Datatype == EnumsConsts.eDatatypes.Poi;

        public bool CanNavigate => IsSingle && (
                    Datatype == EnumsConsts.eDatatypes.Track ||
                    Datatype == EnumsConsts.eDatatypes.Route ||
                    Datatype == EnumsConsts.eDatatypes.Waypoint ||
                    Datatype == EnumsConsts.eDatatypes.Poi);

        public bool CanDelete => !IsReadOnly;

        /// <summary>
        /// True when at least one item is an internal layer.
        /// </summary>
        public bool IsInternalLayer => Find(m => DbHelper.IsInternalLayer(m.Mark)) != null;

        public bool IsGpsDeviceList => IsSingle && this[0] is LanraVia.Gps.GpsDeviceListEx;

        public bool IsGpsDevice => Datatype == EnumsConsts.eDatatypes.GpsDevice;

        /// <summary>
        /// All items must have an external data provider, but only the first item's provider
        /// decides whether downloading is possible.
        /// </summary>
        public bool CanDownload => IsCloudOrFtpOrFile && DataProviderHelper.CanDownload(MarkExFirstItem.ExternalDataProvider());

        public bool IsSingleFolder => IsSingle && this[0] is FolderEx;

        public bool IsSingleDatabase => IsSingle && Datatype == EnumsConsts.eDatatypes.Database;

        public bool IsFolders => IsEmpty ? false : TrueForAll(m => m.Datatype == EnumsConsts.eDatatypes.Folder);

        public bool IsDbs => IsEmpty ? false : TrueForAll(m => m.Datatype == EnumsConsts.eDatatypes.Database);

        /// <summary>
        /// Requires exactly one item, so IsCloudOrFtp is false for several connections.
        /// </summary>
        public bool IsConnection => IsSingle && this[0].Connection() != null;

        public bool IsCloudOrFtp => IsConnection && (this[0].Connection().IsCloudOrFtp);

        public bool IsCloudOrFtpOrFile => IsEmpty ? false : TrueForAll(m => m.ExternalDataProvider() != null);

        public bool IsQVMA => IsSingle && this[0].IsQvma();

        public bool IsToursNeedFullDownload => Find(m => m.IsTourNeedFullDownload()) != null;

        #endregion

        #region Selection stuff

        /// <summary>
        /// Only stored here; nothing in this class reads or sets it.
        /// </summary>
        public bool HasUndoPoint { get; set; }

        /// <summary>
        /// Transforms the current selection (by ProjectItems) to the original selection
        /// </summary>
        /// <returns></returns>
        public Selection ToOriginalIfProject()
        {
            //short
            if (this.FirstOrDefault(m => m is ProjectItemEx) == null)
            {
                // Returns this same instance, not a copy, so changes to the result also change
                // this selection.
                return this;
            }

            // Items keep their positions; only project items are swapped for their originals.
            var selection = new Selection();
            foreach (var markex in this)
            {
                if(markex is ProjectItemEx)
                {
                    selection.Add((markex as ProjectItemEx).GetOriginalItem());
                }
                else
                {
                    selection.Add(markex);
                }
            }

            return selection;
        }

        /// <summary>
        /// Transforms the current selection (by PoiMark) to a selection of waypoints
        /// </summary>
        /// <returns></returns>
        public Selection ToWaypointsIfPois()
        {
            //short
            if (this.Any(m => m.Mark is PoiMark) == false)
            {
                return this;
            }

            var selection = new Selection();
            foreach (var markex in this)
            {
                if (markex.Mark is PoiMark)
                {
                    // Each POI is wrapped as a new WaypointEx built from its waypoint form and
                    // bound to the same viewmodel, so later per-viewmodel actions still find it.
                    selection.Add(new WaypointEx((markex.Mark as PoiMark).ToWp, markex.Viewmodel));
                }
                else
                {
                    selection.Add(markex);
                }
            }

            return selection;
        }

        /// <summary>
        /// Compares every pair via IsSame (n×m checks); an empty selection on either side gives
        /// false.
        /// </summary>
        public bool Intersects(Selection otherselection)
        {
            foreach (var markex in this)
            {
                foreach (var otherex in otherselection)
                {
                    if (otherex.IsSame(markex))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The first item must be a route, and every item in sel must be a route waypoint of that
        /// route; an empty sel then gives true.
        /// </summary>
        public bool RouteContainsPoints(Selection sel)
        {
            var routeex = MarkExFirstItem as RouteEx;
            if (routeex == null)
            {
                return false;
            }

            foreach (var markex in sel)
            {
                if (!(markex.Mark is RouteWaypoint) || !routeex.ContainsRwp(markex.Mark as RouteWaypoint))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only FileEx items count, and their mark names are used as file names.
        /// </summary>
        public string[] Filenames
        {
            get
            {
                var l = new List<string>();
                foreach (var markex in this)
                {
                    if (markex is FileEx)
                    {
                        l.Add(markex.Mark.Name);
                    }
                }

                return l.ToArray();
            }
        }

        /// <summary>
        /// As in RouteContainsPoints, an empty sel gives true whenever the first item is a route.
        /// </summary>
        public bool IsParentOf(Selection sel)
        {
            if (!(MarkExFirstItem is RouteEx))
            {
                return false;
            }

            foreach (var markex in sel)
            {
                if (!(markex is IMarkPointEx))
                {
                    return false;
                }

                if (!(markex as IMarkPointEx).Parent.IsSame(MarkExFirstItem))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every item's viewmodel is compared with every viewmodel of the other selection, so all
        /// must be the same one; an empty selection on either side gives true.
        /// </summary>
        public bool IsSameViewmodel(Selection otherselection)
        {
            foreach (var markex in this)
            {
                foreach (var otherex in otherselection)
                {
                    if (!markex.Viewmodel.IsSame(otherex.Viewmodel))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        public EnumsConsts.eDatatypes CategorieDatatype
        {
            get
            {
                // Returns None unless all items are categories; the first category's inner
                // datatype stands for the whole selection.
                return Datatype == EnumsConsts.eDatatypes.Categorie ? (this[0].Mark as Categorie).Datatype : EnumsConsts.eDatatypes.None;
            }
        }

        public bool CategorieMatch(EnumsConsts.eDatatypes datatype)
        {
            if (datatype == EnumsConsts.eDatatypes.Poi)
            {
                // A Poi request is answered as a Waypoint request, so a category holding waypoints
                // matches both Poi and Waypoint.
                return CategorieMatch(EnumsConsts.eDatatypes.Waypoint);
            }
            return (CategorieDatatype == datatype);
        }

        public Geo.LocationArea BoundingBox
        {
            get
            {
                // Starts from an empty area and widens it by each item's box, so an empty
                // selection returns an empty area.
                var area = new Geo.LocationArea();
                foreach (var markex in this)
                {
                    area.Join(markex.BoundingBox);
                }

                return area;
            }
        }

        /// <summary>
        /// Returns the first non-null start point in list order, or null when no item has one.
        /// </summary>
        public Geo.Coordinate Startpoint
        {
            get
            {
                foreach (var markex in this)
                {
                    var creation = markex.Startpoint;
                    if (creation != null)
                        return creation;
                }

                return null;
            }
        }

        #endregion
        #region Virtual DB stuff

        /// <summary>
        /// Set only by Delete; true when at least one item was deleted.
        /// </summary>
        public bool IsDeleted { get; private set; }

        public bool Delete(DeleteMode deletemode, Files.IFileOperations fileoperations = null)
        {
            try
            {
                // Reset first, so a delete that reaches no item reports false.
                IsDeleted = false;

                int idx = 0;
                // Items are handled one viewmodel at a time, so all deletes on one viewmodel
                // happen together; items without a viewmodel never match and are neither deleted
                // nor flagged.
                foreach (var vm in this.Where(m1 => m1.Viewmodel != null).Select(m2 => m2.Viewmodel).Distinct().ToList())
                {
                    foreach (var markex in this)
                    {
                        ++idx;

                        if (markex.Viewmodel != null && markex.Viewmodel.Equals(vm))
                        {
                            int progress = 1;

                            if (deletemode == DeleteMode.Virtual)
                            {
                                if (markex is RouteEx)
                                {
                                    progress += (markex as RouteEx).PointsCount;
                                }
                                else if (markex is TrackEx)
                                {
                                    progress += (markex as TrackEx).PointsCount;
                                }
                            }

                            // The mark's Id is kept, and Reload relies on a non-zero Id to fetch
                            // the mark again.
                            markex.Viewmodel.DeleteItemKeepId(markex.Mark, deletemode);

                            // Removing a route waypoint changes its route, so the parent route is
                            // marked for recalculation.
                            if (markex is RouteWaypointEx)
                            {
                                (markex as IMarkPointEx).Parent.NeedRecalc = true;
                            }

                            IsDeleted = true;
                            // The Deleted flag is set only on marks that were passed to their
                            // viewmodel.
                            markex.Mark.Deleted = true;
                        }
                    }
                }

                return IsDeleted;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Undoes Delete: each item with a viewmodel is restored there, and routes that lost
        /// waypoints are recalculated again.
        /// </summary>
        public void Restore()
        {
            foreach (var markex in this)
            {
                if (markex.Viewmodel != null)
                {
                    markex.Viewmodel.RestoreItem(markex.Mark);

                    if (markex is RouteWaypointEx)
                    {
                        (markex as IMarkPointEx).Parent.NeedRecalc = true;
                    }
                }
            }
        }

        /// <summary>
        /// For redo, a deleted mark needs to be reloaded before it can be restored
        /// </summary>
        public void Reload()
        {
            // Used before redo: marks that have an Id are fetched again from their viewmodel,
            // while marks with Id 0 are kept as they are.
            foreach (var markex in this)
            {
                if (markex.Mark.Id != 0)
                {
                    markex.Mark = markex.Viewmodel.GetMark(markex.Mark.Id, markex.Datatype);
                }

                // The cached point lists are cleared so that they are not reused with the reloaded
                // mark.
                if (markex is TrackEx)
                    (markex as TrackEx).Track = null;
                else if (markex is RouteEx)
                    (markex as RouteEx).RWPs = null;
            }
        }

        /// <summary>
        /// Cleared only after Save finishes without an exception, so a failed save leaves it
        /// unchanged.
        /// </summary>
        public bool Dirty { get; set; }

        /// <summary>
        /// Called when a GUI drawn mark is saved or an imported mark is saved to a database
        /// </summary>
        /// <param name="full_save">if a mark with points is saved, the points are saved too or just the bounding box and points count</param>
        public void Save(bool full_save)
        {
            try
            {
                // Databases, folders and a single connection are saved item by item, without a
                // transaction.
                if (IsDbs || IsFolders || IsConnection)
                {
                    foreach (var markex in this)
                    {
                        markex.Save(full_save);
                    }
                }
                else
                {
                    // One save batch runs per distinct viewmodel; items without a viewmodel are
                    // skipped in this branch and are not saved.
                    var viewmodels = this.Select(m => m.Viewmodel).Distinct().ToList();
                    foreach (var viewmodel in viewmodels)
                    {
                        if (viewmodel == null)
                            continue;

                        // All items on one viewmodel are saved inside one transaction on that
                        // viewmodel's connection.
                        viewmodel.GetConenction().RunInTransaction(new Action(() =>
                        {
                            foreach (IMarkEx m in this.Where(x => viewmodel.Equals(x.Viewmodel)))
                            {
                                // A tour that still needs its full download makes the save throw
                                // before that item is saved.
                                if (m.IsTourNeedFullDownload())
                                {
                                    throw new Exception($"Can't save {m.Mark.Name}, because IsTourNeedFullDownload.");
                                }

                                m.Save(full_save);
                            }
                        }));
                    }
                }

                Dirty = false;
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}
