/*
 * Runs the app's searches: each public Seach method checks its inputs, registers one or more jobs
 * on a MultiSearch, awaits AsyncSearchAllJobs for the merged SearchResults, sorts it, and returns
 * it. Invalid input returns early with a SearchResults carrying only a localized ErrorMessage, so
 * callers check HasError rather than catch exceptions. The region filter decides which center and
 * radius the jobs get and, in most methods, the sort order. SortResult maps an eSortResult value
 * to one of the nested comparers and sorts the mark list in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Localization;

namespace LanraVia.Portal
{
    public class SearchTools
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<SearchResults> SeachAddressOnline(
            string searchtext, 
            eSearchRegion regionfilter,
            int radiusmeter,
            Coordinate cursorlocation, 
            Coordinate mylocation,
            eSearchWhere use_this_server = eSearchWhere.GoogleGeocode)
        {
            // Whitespace-only text is rejected here, before any job is created.
            if (string.IsNullOrWhiteSpace(searchtext))
                return new SearchResults { ErrorMessage = AppResources.FindSpecFilter };// "specify something"
            var ms = new MultiSearch();
            eSortResult sort = eSortResult.None;
            // Region values other than the three handled below add no job, so the search then runs
            // with an empty job list.
            if (regionfilter == eSearchRegion.Worldwide)
            {
                sort = eSortResult.Name;
                // A worldwide search has no center or radius, so its results are ordered by name.
                ms.AddPortalSearch(use_this_server, searchtext);
            }
            else
            {
                if (regionfilter == eSearchRegion.RadiusAroundMapCursor)
                {
                    // The cursor must be valid before a radius job is added; otherwise the caller
                    // gets the set-cursor message.
                    if (!cursorlocation.IsOk)
                        return new SearchResults { ErrorMessage = AppResources.MessageSetCursor};
                    sort = eSortResult.Distance;
                    ms.AddPortalSearch(use_this_server, searchtext, cursorlocation, radiusmeter);

                }
                else if (regionfilter == eSearchRegion.RadiusAroundMyLocation)
                {
                    if (!mylocation.IsOk)
                        return new SearchResults { ErrorMessage = AppResources.TextNoGpsPosition };
                    sort = eSortResult.Distance;
                    ms.AddPortalSearch(use_this_server, searchtext, mylocation, radiusmeter);
                }
            }
            var res = await ms.AsyncSearchAllJobs();
            SortResult(res, sort);
            return res;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<SearchResults> SeachDatabasesLocal(
            string searchtext, eSearchRegion regionfilter, int radiusmeter, Coordinate cursorlocation, Coordinate mylocation,
            eSearchDbFieldsFlags searchdbflags, eSearchInWhichDbs whichdbs, IAllDatatabases allmydata)
        {
            var ms = new MultiSearch();
            eSortResult sort= eSortResult.None;

            // searchquery is a filter fragment passed to AddDatabaseSearch; it stays empty when no
            // special database selection applies.
            string searchquery = "";
            // Rejection needs all three conditions; for example, Destinations with empty text and
            // a worldwide region passes.
            if (whichdbs == eSearchInWhichDbs.None && regionfilter == eSearchRegion.Worldwide && string.IsNullOrEmpty(searchtext))
            {
                return new SearchResults { ErrorMessage = AppResources.FindSpecFilter };// "specify something"
            }
            else 
            { 
                if (whichdbs == eSearchInWhichDbs.Destinations)
                {
                    // Formats to " ([flags]&2048)=2048 ", selecting rows whose flags value has
                    // that bit set.
                    searchquery = string.Format(" ([flags]&{0})={0} ", 2048);
                    sort= eSortResult.LastUsed;
                }
                else if (whichdbs == eSearchInWhichDbs.Favourites)
                {
                    searchquery += " [rating]>0 ";
                    sort= eSortResult.Rating;
                }
                LocationArea radar = null;
                Coordinate center = null;
                // For radius regions, radar is the circular area around the chosen point and
                // center is taken from it; for any other region, both stay null.
                if (regionfilter == eSearchRegion.RadiusAroundMapCursor)
                {
                    if (cursorlocation.IsOk)
                    {
                        radar = new LocationArea(cursorlocation, radiusmeter);
                        center = radar.Center;
                        sort = eSortResult.Distance;
                    }
                    else
                        return new SearchResults { ErrorMessage = AppResources.MessageSetCursor };
                }
                else if (regionfilter == eSearchRegion.RadiusAroundMyLocation)
                {
                    if (mylocation.IsOk)
                    {
                        radar = new LocationArea(mylocation, radiusmeter);
                        sort = eSortResult.Distance;
                        center = radar.Center;
                    }
                    else
                        return new SearchResults { ErrorMessage = AppResources.TextNoGpsPosition };
                }
                else 
                    sort = eSortResult.Name;

                // Database jobs need the caller's database collection, so the MultiSearch is built
                // with allmydata at this point.
                ms = new MultiSearch(allmydata);

                if (whichdbs == eSearchInWhichDbs.Qmvs)
                {
                    // For Qmvs no map instance is passed, and center is null when no radius region
                    // was chosen.
                    await ms.AddVectormapSearch(null, searchtext, center, radiusmeter, null, searchdbflags);
                }
                else
                {
                    // AllDBs is copied into a list because AddDatabaseSearch takes a List of
                    // ViewModel.
                    List<ViewModel> vml = allmydata.AllDBs.ToList();
                    ms.AddDatabaseSearch(vml, searchtext, searchquery, center, whichdbs, searchdbflags, radar, radiusmeter);
                }
            }
            var res = await ms.AsyncSearchAllJobs();
            SortResult(res, sort);
            return res;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<SearchResults> SeachMap(
            string searchtext,              // what
            eSearchRegion regionfilter,     // where 
            int radiusmeter,                // how far away 
            Coordinate cursorlocation,      // map center
            Coordinate mylocation,          // used for distance calcs
            eSearchInWhichDbsMappage whichdbsmap,
            eSearchDbFieldsFlags searchdbflags,     // in what database fields (Name or full address)
            eSearchInWhichDbs whichdbs,         // Destinations, or Favourites, or Qmvs
            LocationArea visarea,               // current view-box on map
            List<ViewModel> searchindbs,        // in sql databases 
            List<IMarkEx> loadedqmvs)           // Qmvs already loaded
        {
            // Only null or empty text is rejected here; whitespace text passes on to the jobs.
            if (string.IsNullOrEmpty(searchtext))
                return new SearchResults { ErrorMessage = AppResources.FindAddressHint1 };// "specify something"
            var ms = new MultiSearch();
            eSortResult sort= eSortResult.Distance;
            // Worldwide sets the radius to 0, while CurrentMapDetail uses half the view width,
            // e.g. a 3000 m wide view gives 1500 m; other regions keep the radius the caller
            // passed.
            if (regionfilter == eSearchRegion.Worldwide)
                radiusmeter = 0;
            else if (regionfilter == eSearchRegion.CurrentMapDetail)
                radiusmeter = (int)(visarea.WidthInMeter / 2);
            // The cheap Contains test runs before IsWhat3Word, and a match replaces all map,
            // database and online jobs with one What3Words lookup.
            if (searchtext.Contains(".") && What3Words.IsWhat3Word(searchtext))
            {
                ms.AddPortalSearch(eSearchWhere.What3WordsForward, searchtext, visarea.Center, radiusmeter);
            }
            else
            {
                // The page flags can be combined, and each set flag adds its own jobs to the same
                // MultiSearch.
                if (whichdbsmap.HasFlag(eSearchInWhichDbsMappage.CurrentMap))
                {
                    // The foreach casts every loaded item to MapEx, so an element of another type
                    // throws InvalidCastException; hidden maps and items without a vector map are
                    // skipped.
                    foreach (MapEx item in loadedqmvs)
                    {
                        if ((item.Hidden == false) && (item.VectorMap != null))
                        {
                            await ms.AddVectormapSearch(item.VectorMap, searchtext, visarea.Center, radiusmeter, null, searchdbflags);
                        }
                    }
                }
                if (whichdbsmap.HasFlag(eSearchInWhichDbsMappage.LocalDbs))
                {
                    ms.AddDatabaseSearch(searchindbs, searchtext, "", visarea.Center, whichdbs, searchdbflags);
                }
                if (whichdbsmap.HasFlag(eSearchInWhichDbsMappage.OnlinePortal))
                {
                    ms.AddPortalSearch(eSearchWhere.GoogleGeocode, searchtext, visarea.Center, radiusmeter);
                }
            }
            var res = await ms.AsyncSearchAllJobs();
            SortResult(res, sort);
            // The suffix says the search was around the device position when IsCoordinatesClose
            // finds it near the view center, and around the map center otherwise; mylocation is
            // null-checked here first.
            if (mylocation != null && mylocation.IsOk
                && Coordinate.IsCoordinatesClose(mylocation, visarea.Center, 0.0001, 1))
            {
                res.Suffix = " " + AppResources.FindAreaLocation;
            }
            else
                res.Suffix = " " + AppResources.AroundMapCenter;
            return res;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static async Task<SearchResults> SeachPortalOnline(
            string searchtext,
            eSearchRegion regionfilter,
            int radiusmeter,
            Coordinate cursorlocation,
            Coordinate mylocation,
            string portaluserid,
            string portalcategorie,
            eSearchWhere portalwhere)
        {
            var ms = new MultiSearch();
            eSortResult sort = eSortResult.Distance;
            // Worldwide is handled like the cursor radius here, so it also requires a valid cursor
            // and uses the given radius.
            if (regionfilter == eSearchRegion.RadiusAroundMapCursor || regionfilter == eSearchRegion.Worldwide)
            {
                if (!cursorlocation.IsOk)
                    return new SearchResults { ErrorMessage = AppResources.MessageSetCursor };
                ms.AddPortalSearch(portalwhere, searchtext, cursorlocation, radiusmeter, portalcategorie, portaluserid);
            }
            else if (regionfilter == eSearchRegion.RadiusAroundMyLocation)
            {
                if (!mylocation.IsOk)
                    return new SearchResults { ErrorMessage = AppResources.TextNoGpsPosition };
                ms.AddPortalSearch(portalwhere, searchtext, mylocation, radiusmeter, portalcategorie, portaluserid);
            }
            var res = await ms.AsyncSearchAllJobs();
            SortResult(res, sort);
            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SortResult(SearchResults result, eSortResult sort)
        {
            // With no marks and no address there is nothing to order; an address with no marks
            // reaches Sort on an empty list, which does nothing.
            if (!result.HasResult)
                return;
            // None and any unlisted value leave the order produced by AsyncSearchAllJobs, and
            // List.Sort is not stable, so equal keys may change places.
            if (sort == eSortResult.Distance)
                result.Marks.Sort(new SortDist());
            else if (sort == eSortResult.LastUsed)
                result.Marks.Sort(new SortLastUsed());
            else if (sort == eSortResult.Rating)
                result.Marks.Sort(new SortRating());
            else if (sort == eSortResult.Name)
                result.Marks.Sort(new SortName());
            else if (sort == eSortResult.Scale)
                result.Marks.Sort(new SortScale());
        }

        /// <summary>
        /// Sorts nearest first; a mark without a vector compares equal to every other mark, so such
        /// marks can end up anywhere in the list.
        /// </summary>
        private class SortDist : Comparer<IMarkEx>
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override int Compare(IMarkEx x, IMarkEx y)
            {
                if (x.Vector != null && y.Vector != null)
                    return x.Vector.Distance.CompareTo(y.Vector.Distance);
                return 0;
            }
        }

        /// <summary>
        /// The arguments are swapped, so the most recently modified mark comes first.
        /// </summary>
        private class SortLastUsed : Comparer<IMarkEx>
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override int Compare(IMarkEx x, IMarkEx y)
            {
                return y.Mark.Modified.CompareTo(x.Mark.Modified);
            }
        }

        /// <summary>
        /// Same descending order as SortLastUsed, but keyed on the creation time.
        /// </summary>
        private class SortCreated : Comparer<IMarkEx>
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override int Compare(IMarkEx x, IMarkEx y)
            {
                return y.Mark.Created.CompareTo(x.Mark.Created);
            }
        }

        /// <summary>
        /// The arguments are swapped, so the highest rating comes first.
        /// </summary>
        private class SortRating : Comparer<IMarkEx>
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override int Compare(IMarkEx x, IMarkEx y)
            {
                return y.Mark.Rating.CompareTo(x.Mark.Rating);
            }
        }

        /// <summary>
        /// Orders by ascending Scale; the as casts yield null for marks that are not MapItem, so
        /// this ordering only works on lists made of MapItem marks.
        /// </summary>
        private class SortScale : Comparer<IMarkEx>
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override int Compare(IMarkEx x, IMarkEx y)
            {
                MapItem mix = x.Mark as MapItem;
                MapItem miy = y.Mark as MapItem;
                return mix.Scale.CompareTo(miy.Scale);
            }
        }

        /// <summary>
        /// String.Compare is culture-sensitive and orders a null name before any non-null name.
        /// </summary>
        private class SortName : Comparer<IMarkEx>
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override int Compare(IMarkEx x, IMarkEx y)
            {
                return String.Compare(x.Mark.Name, y.Mark.Name);
            }
        }

    }
}
