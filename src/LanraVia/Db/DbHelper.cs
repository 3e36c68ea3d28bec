/*
 * Gathers static helpers for map database records (marks): file-type checks by extension, mapping
 * of each mark class to an eDatatypes value and to its IMarkEx wrapper, localized naming and
 * counting texts, and default styling. Datatype() is the hub: GetParent switches on its result,
 * and SetDefaultStyle picks colours and symbols from it. IsNewMark treats an Id of 0 as unsaved,
 * and GetDatabaseName uses that to tag new records. AssignDuplicateName and
 * NewMarkOverwriteIfExist both look up existing marks through the mark's ViewModel by name,
 * datatype and category. The only shared state is three colour fields, set once when the class is
 * initialized and read by SetDefaultStyle.
 */
using LanraVia.Db.Style;
using LanraVia.Declares;
using LanraVia.Localization;
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace LanraVia.Db
{
    public static class DbHelper
    {
        /// <summary>
        /// The three IsInternal checks each pass a fixed mask to IsFlagSet on mark.Flags; the mark
        /// must not be null, because Flags is read without a check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsInternalLayer(IMark mark)
        {
            return mark.Flags.IsFlagSet(int.MinValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsInternalCursor(IMark mark)
        {
            return mark.Flags.IsFlagSet(-2147483632);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsInternalMyLocation(IMark mark)
        {
            return mark.Flags.IsFlagSet(-2147483616);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsMapCacheFile(string file)
        {
            // Matches on the end of the full name, ignoring case, so "Area_CACHE.qvmdb" counts;
            // such a file also passes IsDbFile, so callers that treat caches differently must test
            // this first.
            return (file.EndsWith("_cache.qvmdb", StringComparison.CurrentCultureIgnoreCase));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsDbFile(this string file)
        {
            // Path.GetExtension returns the last extension with its dot, so "a.backup.QVMDB"
            // yields ".QVMDB", which matches here regardless of case.
            return Path.GetExtension(file).Equals(".qvmdb", StringComparison.CurrentCultureIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsGpxFile(string file)
        {
            return Path.GetExtension(file).Equals(".gpx", StringComparison.CurrentCultureIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsKmlFile(string file)
        {
            return Path.GetExtension(file).Equals(".kml", StringComparison.CurrentCultureIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsPackageFile(string file)
        {
            return Path.GetExtension(file).Equals(".qmp", StringComparison.CurrentCultureIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsRoutingFile(string file)
        {
            return Path.GetExtension(file).Equals(".qmr", StringComparison.CurrentCultureIgnoreCase);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsZipfile(string file)
        {
            return Path.GetExtension(file).Equals(".zip", StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Builds "&lt;base&gt; &lt;TextDuplicate&gt;" from the mark's name and tries numbered
        /// variants until its ViewModel finds no mark with that name in the same datatype and
        /// category.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AssignDuplicateName(IMarkEx markex)
        {
            string tstname = string.Empty;
            // Everything from the first occurrence of the duplicate text onward is cut off, so
            // copying a copy does not stack markers. With TextDuplicate as "Copy", "Camp Copy (3)"
            // becomes "Camp ".
            string name = markex.Mark.Name.Split(new string[] { AppResources.TextDuplicate }, StringSplitOptions.None).FirstOrDefault();
            // Split always yields at least one element; it is empty when the name starts with the
            // duplicate text, which the fallback "Name" covers.
            if (string.IsNullOrEmpty(name))
            {
                name = "Name";
            }
            name = name.Trim() + " " + AppResources.TextDuplicate;

            int iCount = 99;

            // Candidate 1 has no number, candidates 2 to 98 get " (i)", and candidate 99 reverts
            // to the plain name. If every name through 98 is taken, the loop therefore ends on the
            // plain name even though it exists.
            for (int i = 1; i <= iCount; i++)
            {
                tstname = name + ((i == 1 || i == iCount) ? "" : " (" + i + ")");
                if (markex.Viewmodel.FindFirstMark(tstname, markex.Datatype, markex.Mark.IdCat) == null)
                {
                    break;
                }
            }

            // An exception thrown by the Name setter is swallowed, leaving the mark with its
            // previous name.
            try
            {
                markex.Mark.Name = tstname;
            }
            catch (Exception)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsMapFile(string file)
        {
            // The extension is lowercased and must appear in MAP_DOT_EXTENSIONS as is, so entries
            // there need the leading dot and lower case to match.
            string ext = Path.GetExtension(file).ToLower();
            return Constants.MAP_DOT_EXTENSIONS.Contains(ext);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string StripRoot(string file, IAllDatatabases allmydata)
        {
            string root = allmydata.RootFolder;
            // When the path starts with the root, the root and the one character after it (the
            // separator) are removed. With root "C:\Maps", "C:\Maps\Alps\a.qvmdb" becomes
            // "Alps\a.qvmdb"; other paths are returned unchanged.
            if (file.StartsWith(root, StringComparison.CurrentCultureIgnoreCase))
            {
                return file.Substring(root.Length + 1);
            }
            return file;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IMark ReadMarkFromDb(IMarkEx markex)
        {
            // Without a ViewModel nothing is loaded, and markex.Mark is left untouched.
            if (markex.Viewmodel == null)
            {
                return null;
            }

            // The wrapper's Mark is replaced by whatever GetMark returns for the current Id and
            // datatype, so a failed lookup also clears the wrapper's mark.
            markex.Mark = markex.Viewmodel.GetMark(markex.Mark.Id, markex.Datatype);
            return markex.Mark;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RouteWaypoint CreateRouteWaypoint(IMark mark)
        {
            // RouteWaypoint is tested before Waypoint so that an object of both types is cloned
            // rather than converted.
            if (mark is RouteWaypoint)
            {
                return (RouteWaypoint)mark.Clone;
            }

            if (mark is Waypoint)
            {
                return (mark as Waypoint).ToRwp;
            }

            IMarkPoint mp = mark as IMarkPoint;
            if (mp != null)
            {
                // Any other point mark becomes a new route waypoint carrying its coordinate, info,
                // links and flags; style values are added only when the source also implements
                // IMarkStyle. A mark that is not a point yields null.
                RouteWaypoint rwp = new RouteWaypoint { Coordinate = mp.Coordinate, Info = mark.Info, Links = mark.Links, Flags = mark.Flags };
                IMarkStyle ms = mark as IMarkStyle;
                if (ms != null)
                {
                    ms.CopyStyleToStyle(rwp);
                }

                return rwp;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetDatabaseName(IMarkEx markex, bool addnewifnew = true)
        {
            if (markex != null)
            {
                // A null wrapper gives an empty string rather than null.
                return GetDatabaseName(markex.Mark, markex.Viewmodel, addnewifnew);
            }
            return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetDatabaseName(IMark mark, ViewModel viewmodel, bool addnewifnew)
        {
            string rtn;
            // Without a ViewModel only the mark's own name is returned, with no category or
            // new-record suffix.
            if (viewmodel != null)
            {
                rtn = viewmodel.Name;
            }
            else
                return mark.Name;

            if (mark.IdCat != 0)
            {
                // If the category is not found, the null-conditional gives null and the result
                // keeps a trailing slash, as in "Trips/".
                rtn = rtn + "/" + viewmodel.GetCategorie(mark.IdCat)?.Name;
            }

            // For a ViewModel "Trips", category "Summer" and an unsaved mark, the result is
            // "Trips/Summer (" + AppBarNewText + ")".
            if (IsNewMark(mark) && addnewifnew)
            {
                rtn = rtn + " (" + AppResources.AppBarNewText + ")";
            }

            return rtn;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetUniqueKey(IMarkEx markex)
        {
            // The key is "Name#IdCat#Id", for example "Trips#3#17"; it is null when there is no
            // wrapper or no ViewModel.
            return ((markex != null) && (markex.Viewmodel != null)) ? $"{markex.Viewmodel.Name}#{markex.Mark.IdCat}#{markex.Mark.Id}" : null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsNewMark(this IMark mark)
        {
            if (mark != null)
            {
                // Only the listed record classes can be new; for categories, files, folders,
                // devices and the like this returns false even with Id 0.
                if (mark is Waypoint || mark is PoiMark || mark is MapItem || mark is Route || mark is Track || mark is Drawing || mark is DrawingEntity || mark is Project || mark is Trackpoint || mark is RouteWaypoint)
                {
                    return mark.Id == 0;
                }
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static EnumsConsts.eDatatypes Datatype(this IMark mark)
        {
            if (mark != null)
            {
                if (mark is PoiMark)
                {
                    return EnumsConsts.eDatatypes.Poi;
                }
                if (mark is RouteWaypoint)
                {
                    return EnumsConsts.eDatatypes.RouteWP;
                }
                if (mark is Waypoint)
                {
                    return EnumsConsts.eDatatypes.Waypoint;
                }
                if (mark is Route)
                {
                    return EnumsConsts.eDatatypes.Route;
                }
                if (mark is Track)
                {
                    return EnumsConsts.eDatatypes.Track;
                }
                if (mark is MapItem)
                {
                    return EnumsConsts.eDatatypes.Map;
                }
                if (mark is Trackpoint)
                {
                    return EnumsConsts.eDatatypes.Trackpoint;
                }
                if (mark is Categorie)
                {
                    return EnumsConsts.eDatatypes.Categorie;
                }
                if (mark is GpsDeviceListItem)
                {
                    return EnumsConsts.eDatatypes.GpsDevice;
                }
                if (mark is GpsDevice)
                {
                    return EnumsConsts.eDatatypes.GpsDevice;
                }
                if (mark is FolderItem)
                {
                    return EnumsConsts.eDatatypes.Folder;
                }
                if (mark is FileItem)
                {
                    return EnumsConsts.eDatatypes.Database;
                }
                if (mark is Project)
                {
                    return EnumsConsts.eDatatypes.Project;
                }
                if (mark is ProjectItem)
                {
                    return EnumsConsts.eDatatypes.ProjectItem;
                }
                if (mark is Connection)
                {
                    return EnumsConsts.eDatatypes.Connection;
                }
                if (mark is ProjParams)
                {
                    return EnumsConsts.eDatatypes.ProjParams;
                }

                if (mark is Drawing)
                {
                    return EnumsConsts.eDatatypes.Drawing;
                }
                if (mark is DrawingEntity)
                {
                    return EnumsConsts.eDatatypes.DrawingEntity;
                }
            }
            return EnumsConsts.eDatatypes.None;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IMark NewMark(Categorie cat, string name, Geo.Coordinate coordinate = null)
        {
            IMark mark = null;
            // Only waypoint, track, route, map and project categories produce a mark; any other
            // datatype returns null. cat must not be null.
            switch (cat.Datatype)
            {
                case EnumsConsts.eDatatypes.Waypoint:
                    mark = new Waypoint();
                    break;

                case EnumsConsts.eDatatypes.Track:
                    mark = new Track();
                    break;

                case EnumsConsts.eDatatypes.Route:
                    mark = new Route();
                    break;
                case EnumsConsts.eDatatypes.Map:
                    mark = new MapItem();
                    break;
                case EnumsConsts.eDatatypes.Project:
                    mark = new Project();
                    break;
            }
            if (mark != null)
            {
                // The new mark gets the given name and the category's Id, but keeps Id 0, so
                // IsNewMark reports it as new.
                mark.Name = name;
                mark.IdCat = cat.Id;
            }

            return mark;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IMarkEx GetParent(IMarkEx markex)
        {
            ViewModel viewmodel = (markex == null) ? null : markex.Viewmodel;
            IMark mark = (markex == null) ? null : markex.Mark;

            if (mark != null)
            {
                switch (Datatype(mark))
                {
                    case EnumsConsts.eDatatypes.Waypoint:
                    case EnumsConsts.eDatatypes.Route:
                    case EnumsConsts.eDatatypes.Track:
                    case EnumsConsts.eDatatypes.Map:
                    case EnumsConsts.eDatatypes.Poi:
                    case EnumsConsts.eDatatypes.Drawing:
                    case EnumsConsts.eDatatypes.Project:
                        // Top-level records have their category as parent. This path and the
                        // Categorie case read the ViewModel, so they need the wrapper to carry
                        // one.
                        return new CatEx(viewmodel.GetCategorie(mark.IdCat), viewmodel);

                    case EnumsConsts.eDatatypes.RouteWP:
                    case EnumsConsts.eDatatypes.Trackpoint:
                    case EnumsConsts.eDatatypes.DrawingEntity:
                        // These casts rely on the wrapper being the matching point, file or folder
                        // wrapper; any other wrapper type fails on the member access.
                        return (markex as IMarkPointEx).Parent;

                    case EnumsConsts.eDatatypes.Database:
                        return (markex as FileEx).ParentFolder;

                    case EnumsConsts.eDatatypes.Categorie:
                        // A category's parent is a fresh file wrapper built from the ViewModel's
                        // Path, not a cached object.
                        FileItem fi = new FileItem() { Source = viewmodel.Path };
                        return new FileEx(fi, viewmodel, null);

                    case EnumsConsts.eDatatypes.Folder:
                        return (markex as FolderEx).ParentFolder;

                    case EnumsConsts.eDatatypes.GpsDevice:
                    case EnumsConsts.eDatatypes.Connection:
                        return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Neue Datentypen hier bitte noch reinpacken
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IMarkEx NewMarkEx(this IMark mark, ViewModel viewmodel = null, IDbOperations dboperations = null, IMarkEx parent = null)
        {
            // The first matching type test chooses the wrapper. A mark that matches none of them,
            // or a null mark, yields null.
            if (mark != null)
            {
                if (mark is Waypoint)
                {
                    return new WaypointEx(mark as Waypoint, viewmodel);
                }
                if (mark is Route)
                {
                    return new RouteEx(mark as Route, viewmodel);
                }
                if (mark is RouteWaypoint)
                {
                    // With a parent the point wrapper is tied to that route; the parent is cast
                    // with as, so a parent that is not a RouteEx is passed as null. Without a
                    // parent the point is wrapped with the ViewModel alone.
                    if (parent != null)
                    {
                        return new RouteWaypointEx(mark as RouteWaypoint, parent as RouteEx);
                    }
                    return new RouteWaypointEx(mark as RouteWaypoint, viewmodel);
                }
                if (mark is Track)
                {
                    return new TrackEx(mark as Track, viewmodel);
                }
                if (mark is Trackpoint)
                {
                    // Same rule as for route waypoints, with the parent taken as a TrackEx.
                    if (parent != null)
                    {
                        return new TrackpointEx(mark as Trackpoint, parent as TrackEx);
                    }
                    return new TrackpointEx(mark as Trackpoint, viewmodel);
                }
                if (mark is MapItem)
                {
                    return new MapEx(mark as MapItem, viewmodel);
                }
                if (mark is GpsDevice)
                {
                    return new Gps.GpsDeviceEx(mark as GpsDevice);
                }
                if (mark is FolderItem)
                {
                    return new FolderEx(mark as FolderItem, dboperations);
                }
                if (mark is FileItem)
                {
                    return new FileEx(mark as FileItem, viewmodel, dboperations);
                }
                if (mark is Categorie)
                {
                    return new CatEx(mark as Categorie, viewmodel);
                }
                if (mark is Project)
                {
                    return new ProjectEx(mark as Project, viewmodel, dboperations);
                }
                if (mark is ProjectItem)
                {
                    return new ProjectItemEx(mark as ProjectItem, viewmodel, dboperations);
                }
                if (mark is ProjParams)
                {
                    return new ProjParamsEx(mark as ProjParams, viewmodel);
                }
                if (mark is Drawing)
                {
                    return new DrawingEx(mark as Drawing, viewmodel);
                }
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Type DatatypesToType(EnumsConsts.eDatatypes datatype)
        {
            // Only eight datatypes have a record class here; every other value, Poi and Drawing
            // included, returns null.
            switch (datatype)
            {
                case EnumsConsts.eDatatypes.Waypoint:
                    return typeof(Waypoint);

                case EnumsConsts.eDatatypes.Track:
                    return typeof(Track);

                case EnumsConsts.eDatatypes.Trackpoint:
                    return typeof(Trackpoint);

                case EnumsConsts.eDatatypes.Route:
                    return typeof(Route);

                case EnumsConsts.eDatatypes.RouteWP:
                    return typeof(RouteWaypoint);

                case EnumsConsts.eDatatypes.Map:
                    return typeof(MapItem);

                case EnumsConsts.eDatatypes.Project:
                    return typeof(Project);

                case EnumsConsts.eDatatypes.Categorie:
                    return typeof(Categorie);

                default:
                    return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CategorieDefaultName(EnumsConsts.eDatatypes datatype)
        {
            // In the IsLanraVia build the plain type label is used. Otherwise the label is put
            // into the TextDbMy format text, which must contain the {0} placeholder.
            string mystrg = PlatformDependant.IsLanraVia ? "{0}" : AppResources.TextDbMy;
            switch (datatype)
            {
                case EnumsConsts.eDatatypes.Waypoint:
                    return string.Format(mystrg, AppResources.TextDbWps);

                case EnumsConsts.eDatatypes.Poi:
                    // Poi ignores the format text and always returns the fixed "Pois"; MapTile and
                    // the default case fall back to the enum member's name.
                    return "Pois";

                case EnumsConsts.eDatatypes.Track:
                    return string.Format(mystrg, AppResources.TextDbTracks);

                case EnumsConsts.eDatatypes.Route:
                    return string.Format(mystrg, AppResources.TextDbRoutes);

                case EnumsConsts.eDatatypes.Map:
                    return string.Format(mystrg, AppResources.TextDbMaps);

                case EnumsConsts.eDatatypes.MapTile:
                    return string.Format(mystrg, datatype.ToString());

                case EnumsConsts.eDatatypes.Project:
                    return string.Format(mystrg, AppResources.TextDbProjects);

                default:
                    return string.Format(mystrg, datatype.ToString());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CountRecords(EnumsConsts.eDatatypes datatype, int count)
        {
            // Counts above zero are formatted with group separators from the current culture, so
            // 1234 gives "1,234" under en-US. Zero or a negative count shows TextNone instead.
            string c = (count > 0) ? count.ToString("#,#") : AppResources.TextNone;
            switch (datatype)
            {
                case EnumsConsts.eDatatypes.Waypoint:
                    // The singular noun is used only when count is exactly 1, so 0 gives TextNone
                    // followed by the plural.
                    return $"{c} {(count != 1 ? AppResources.TextDbWps : AppResources.TextDbWp)}";

                case EnumsConsts.eDatatypes.Track:
                    return $"{c} {(count != 1 ? AppResources.TextDbTracks : AppResources.TextDbTrack)}";

                case EnumsConsts.eDatatypes.Route:
                    return $"{c} {(count != 1 ? AppResources.TextDbRoutes : AppResources.TextDbRoute)}";

                case EnumsConsts.eDatatypes.Map:
                    return $"{c} {(count != 1 ? AppResources.TextDbMaps : AppResources.TextDbMap)}";

                case EnumsConsts.eDatatypes.Record:
                    return $"{c} {(count != 1 ? AppResources.TextDbRecords : AppResources.TextDbRecord)}";

                case EnumsConsts.eDatatypes.Categorie:
                    return $"{c} {(count != 1 ? AppResources.TextDbCats : AppResources.TextDbCat)}";

                case EnumsConsts.eDatatypes.Folder:
                    return $"{c} {(count != 1 ? AppResources.TextDbFolders : AppResources.TextDbFolder)}";

                case EnumsConsts.eDatatypes.Database:
                    return $"{c} {(count != 1 ? AppResources.TextDbDbs : AppResources.TextDbDb)}";

                case EnumsConsts.eDatatypes.Package:
                    return $"{c} {(count != 1 ? AppResources.TextPackages : AppResources.TextPackage)}";

                case EnumsConsts.eDatatypes.Poi:
                    return $"{c} {(count != 1 ? "Pois" : "Poi")}";

                case EnumsConsts.eDatatypes.Trackpoint:
                    return $"{c} {(count != 1 ? AppResources.TextDbTrackpoints : AppResources.TextDbTrackpoint)}";

                case EnumsConsts.eDatatypes.RouteWP:
                    return $"{c} {(count != 1 ? AppResources.TextDbRouteWPs : AppResources.TextDbRouteWP)}";

                case EnumsConsts.eDatatypes.Drawing:
                    return $"{c} {(count != 1 ? AppResources.TextDbDrawings : AppResources.TextDbDrawing)}";

                case EnumsConsts.eDatatypes.Project:
                    return $"{c} {(count != 1 ? AppResources.TextDbProjects : AppResources.TextDbProject)}";

                case EnumsConsts.eDatatypes.ProjectItem:
                    // Project items, None and ProjParams are all counted as generic records; an
                    // unlisted datatype shows its enum name after the number.
                    return $"{c} {(count != 1 ? AppResources.TextDbRecords : AppResources.TextDbRecord)}";

                case EnumsConsts.eDatatypes.GpsDevice:
                    return $"{c} {(count != 1 ? AppResources.TextDevices : AppResources.TextDevice)}";

                case EnumsConsts.eDatatypes.Files:
                    return $"{c} {(count != 1 ? AppResources.TextFiles : AppResources.TextFile)}";

                case EnumsConsts.eDatatypes.None:
                case EnumsConsts.eDatatypes.ProjParams:
                    return $"{c} {(count != 1 ? AppResources.TextDbRecords : AppResources.TextDbRecord)}";

                default:
                    return $"{c} {datatype.ToString()}";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string NewRecord(EnumsConsts.eDatatypes datatype)
        {
            switch (datatype)
            {
                case EnumsConsts.eDatatypes.Waypoint:
                    return AppResources.TextNewWp;

                case EnumsConsts.eDatatypes.Track:
                    return AppResources.TextNewTrack;

                case EnumsConsts.eDatatypes.Route:
                    return AppResources.TextNewRoute;

                case EnumsConsts.eDatatypes.RouteWP:
                    return AppResources.TextNewRouteWP;

                case EnumsConsts.eDatatypes.Map:
                    return AppResources.TextNewMap;

                case EnumsConsts.eDatatypes.Database:
                    return AppResources.TextNewTable;

                case EnumsConsts.eDatatypes.Folder:
                    // The folder case joins two resource texts with a space.
                    return AppResources.TextNewFolder + " " + AppResources.MessageNewDatabase;

                case EnumsConsts.eDatatypes.Project:
                    return AppResources.TextNewProject;

                case EnumsConsts.eDatatypes.ProjParams:
                    // ProjParams gets a fixed "--" placeholder instead of a new-record text.
                    return "--";

                default:
                    return AppResources.AppBarNewText;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string NewTableName(EnumsConsts.eDatatypes datatype)
        {
            switch (datatype)
            {
                case EnumsConsts.eDatatypes.Waypoint:
                    return AppResources.TextNewTableWp;

                case EnumsConsts.eDatatypes.Track:
                    return AppResources.TextNewTableTrack;

                case EnumsConsts.eDatatypes.Route:
                    return AppResources.TextNewTableRoute;

                case EnumsConsts.eDatatypes.Map:
                    return AppResources.TextNewTableMap;

                case EnumsConsts.eDatatypes.Project:
                    return AppResources.TextNewTableProject;

                default:
                    return AppResources.AppBarNewText;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DatatypesToString(EnumsConsts.eDatatypes datatype)
        {
            switch (datatype)
            {
                case EnumsConsts.eDatatypes.Waypoint:
                    return AppResources.TextDbWps;

                case EnumsConsts.eDatatypes.Track:
                    return AppResources.TextDbTracks;

                case EnumsConsts.eDatatypes.Route:
                    return AppResources.TextDbRoutes;

                case EnumsConsts.eDatatypes.RouteWP:
                    return AppResources.TextDbRouteWPs;

                case EnumsConsts.eDatatypes.Map:
                    return AppResources.TextDbMaps;

                case EnumsConsts.eDatatypes.Project:
                    return AppResources.TextDbProjects;

                case EnumsConsts.eDatatypes.Drawing:
                    return AppResources.TextDbDrawings;

                case EnumsConsts.eDatatypes.Poi:
                    return "Pois";

                case EnumsConsts.eDatatypes.ProjParams:
                    return "ProjParams";

                case EnumsConsts.eDatatypes.SharedLocation:
                    return AppResources.TextShared;

                case EnumsConsts.eDatatypes.All:
                default:
                    return AppResources.TextDbRecords;
            }
        }

      [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DatatypeToString(EnumsConsts.eDatatypes datatype)
        {
            switch (datatype)
            {
                case EnumsConsts.eDatatypes.Database:
                    return AppResources.TextDbDb;

                case EnumsConsts.eDatatypes.Categorie:
                    return AppResources.TextDbTable;

                case EnumsConsts.eDatatypes.Waypoint:
                    return AppResources.TextDbWp;

                case EnumsConsts.eDatatypes.Track:
                    return AppResources.TextDbTrack;

                case EnumsConsts.eDatatypes.Trackpoint:
                    return AppResources.TextDbTrackpoint;

                case EnumsConsts.eDatatypes.Route:
                    return AppResources.TextDbRoute;

                case EnumsConsts.eDatatypes.RouteWP:
                    return AppResources.TextDbRouteWP;

                case EnumsConsts.eDatatypes.Map:
                    return AppResources.TextDbMap;

                case EnumsConsts.eDatatypes.Project:
                    return AppResources.TextDbProject;

                case EnumsConsts.eDatatypes.Drawing:
                    return AppResources.TextDbDrawing;

                case EnumsConsts.eDatatypes.Poi:
                    return "Poi";

                case EnumsConsts.eDatatypes.GpsDevice:
                    return "GPS";

                case EnumsConsts.eDatatypes.Connection:
                    return "Connection";

                case EnumsConsts.eDatatypes.Folder:
                    return AppResources.TextDbFolder;

                case EnumsConsts.eDatatypes.DrawingEntity:
                    return AppResources.TextDbDrawing;

                default:
                    return AppResources.TextDbRecord;
            }
        }

        /// <summary>
        /// Three packed colours built once; SetDefaultStyle uses them both as defaults to assign
        /// and as values it treats as replaceable.
        /// </summary>
        private static int black0 = HelperX.Argb2Color(255, 10, 10, 10);
        private static int white0 = HelperX.Argb2Color(255, 250, 250, 250);
        private static int yellow0 = HelperX.Argb2Color(255, 250, 210, 0);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetIntermediatePoint(RouteWaypoint rwp)
        {
            // Marks the point as intermediate and overwrites its style fields with fixed values,
            // replacing any style it had.
            rwp.IsIntermediatePoint = true;
            rwp.Flagstyle = 2;
            rwp.Symbol = "g22_Dot, White";
            rwp.Size1 = 100;
            rwp.Color2 = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void NewMarkOverwriteIfExist(IMarkEx newmarkex)
        {
            // When a mark with the same name, datatype and category already exists, its Id is
            // copied to the new mark. IsNewMark then no longer reports the mark as new, unless
            // that Id is 0; otherwise the mark is left unchanged.
            IMark foundmark = newmarkex.Viewmodel.FindFirstMark(newmarkex.Mark.Name, newmarkex.Datatype, newmarkex.Mark.IdCat);
            if (foundmark != null)
            {
                {
                    newmarkex.Mark.Id = foundmark.Id;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete("use MarkStyleFactory.GetStyleToString from now on")]
        public static string GetStyleToString(IMarkStyle mark)
        {
            // Builds a key from the non-empty style fields joined by "_" through AddToString.
            // Colours are hex with at least four digits and sizes with at least two, so Symbol
            // "g16a_flag" with Size1 100 yields "g16a_flag" and "64". Zero fields are left out.
            var rtnstrg = "";

            if (!string.IsNullOrEmpty(mark.Symbol))
            {
                HelperX.AddToString(ref rtnstrg, "_", mark.Symbol);
            }

            if (mark.Color1 != 0)
            {
                HelperX.AddToString(ref rtnstrg, "_", mark.Color1.ToString("X4"));
            }

            if (mark.Color2 != 0)
            {
                HelperX.AddToString(ref rtnstrg, "_", mark.Color2.ToString("X4"));
            }

            if (mark.Size1 != 0)
            {
                HelperX.AddToString(ref rtnstrg, "_", mark.Size1.ToString("X2"));
            }

            if (mark.Size2 != 0)
            {
                HelperX.AddToString(ref rtnstrg, "_", mark.Size2.ToString("X2"));
            }

            return rtnstrg;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Obsolete("use MarkStyleFactory.SetDefaultStyle from now on")]
        public static void SetDefaultStyle(IMarkStyle mark, bool black_if_new)
        {
            // The mark is cast to IMark below, so it must implement both interfaces or the cast
            // throws.
            if (mark == null)
            {
                return;
            }

            //if style was set do not set any default values
            if (mark.Flagstyle.IsFlagSet(1))
            {
                return;
            }

            EnumsConsts.eDatatypes datatype = DbHelper.Datatype((IMark)mark);

            // With black_if_new, an unsaved mark (Id 0) gets black0 on yellow0 whatever its
            // current colours, and the Color1 branch below is skipped.
            if (black_if_new && ((IMark)mark).Id == 0)
            {
                mark.Color1 = black0;
                mark.Color2 = yellow0;
            }
            else if ((mark.Color1 == 0) || (mark.Color1 == black0) || (mark.Color1.Color2Alpha() == 0))
            {
                //Set Color1

                switch (datatype)
                {
                    // Datatypes not listed, such as Map or Project, keep their Color1 unchanged.
                    case EnumsConsts.eDatatypes.Poi:
                        mark.Color1 = HelperX.Argb2Color(255, 100, 100, 255);
                        break;

                    case EnumsConsts.eDatatypes.Waypoint:
                    case EnumsConsts.eDatatypes.RouteWP:
                        mark.Color1 = HelperX.Argb2Color(255, 255, 0, 0);
                        break;

                    case EnumsConsts.eDatatypes.Route:
                        mark.Color1 = HelperX.Argb2Color(255, 0, 255, 0);
                        break;

                    case EnumsConsts.eDatatypes.Track:
                        mark.Color1 = HelperX.Argb2Color(255, 0, 0, 255);
                        break;
                }

                // Color2 is replaced when it is zero, white0, yellow0 or transparent: route
                // waypoints and POIs get a transparent colour, and the rest opaque white. A new
                // waypoint with no colours thus ends up red on white.
                if ((mark.Color2 == 0) || (mark.Color2 == white0) || (mark.Color2 == yellow0) || (mark.Color2.Color2Alpha() == 0))
                {
                    if (datatype == EnumsConsts.eDatatypes.RouteWP || datatype == EnumsConsts.eDatatypes.Poi)
                    {
                        mark.Color2 = HelperX.Argb2Color(0, 0, 0, 0);
                    }
                    else
                    {
                        mark.Color2 = HelperX.Argb2Color(255, 255, 255, 255);
                    }
                }
            }

            // A size of 0 becomes 100; sizes are otherwise left as they are.
            if (mark.Size1 == 0)
            {
                mark.Size1 = 100;
            }

            // A symbol that starts with "http" is cleared, so the next step can give it a built-in
            // default symbol.
            if (mark.Symbol != null && mark.Symbol.StartsWith("http", StringComparison.CurrentCultureIgnoreCase))
            {
                mark.Symbol = string.Empty;
            }

            if (String.IsNullOrEmpty(mark.Symbol))
            {
                // Only waypoints, route waypoints and POIs receive a default symbol; other
                // datatypes may keep an empty one.
                switch (datatype)
                {
                    case EnumsConsts.eDatatypes.Waypoint:
                        mark.Symbol = "g16a_square";
                        break;

                    case EnumsConsts.eDatatypes.RouteWP:
                        mark.Symbol = "g16a_circle";
                        break;

                    case EnumsConsts.eDatatypes.Poi:
                        mark.Symbol = "g16a_flag";
                        break;
                }
            }
        }
    }
}
