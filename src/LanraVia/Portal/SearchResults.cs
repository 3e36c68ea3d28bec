/*
 * Holds the merged outcome of one or more searches: the found marks, an optional address, an error
 * text, and flags for completion and truncation. Join folds another result into this one, while
 * PrepareStatus turns Done, the error, the mark count, the radius and MaybeMoreHits into one
 * localized status line. SortDistance fills each mark's distance vector before handing the list to
 * SearchTools.SortResult, whose distance ordering reads those vectors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

using LanraVia.Db;
using LanraVia.Localization;
using LanraVia.Geo;
using static LanraVia.Db.EnumsConsts;
using LanraVia.Cyterix;

namespace LanraVia.Portal
{
    public class SearchResults
    {
        public string ErrorMessage;
        public Address Address;
        public List<IMarkEx> Marks;
        public bool Done;
        public bool MaybeMoreHits;
        public string Status;
        public eSortResult Sort;
        public string Suffix;
        public object Tag;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SearchResults()
        {
            Sort = eSortResult.None;
            ErrorMessage = null;
            Address = null;
            // The constructor always creates this list, so HasResult and Join can read Marks.Count
            // without a null check.
            Marks = new List<IMarkEx>();
            Status = "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void Join(SearchResults result)
        {
            // Joins into "this" mark-list 
            if (result.Marks != null)
            {
                // Marks with ID 0 are always appended, so two ID-0 marks both stay, while a mark
                // with ID 7 is skipped if this list already holds ID 7; Exists scans the whole
                // list for each incoming mark.
                foreach (var mark in result.Marks)
                    if ((mark.ID == 0) || (Marks.Exists(x => x.ID == mark.ID) == false))
                        Marks.Add(mark);
            }

            // MaybeMoreHits is only ever raised here, never cleared, and a later non-empty error
            // overwrites an earlier one.
            if (result.MaybeMoreHits == true)
                MaybeMoreHits = true;
            if (string.IsNullOrEmpty(result.ErrorMessage) == false)
                ErrorMessage = result.ErrorMessage;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void PrepareStatus(int radius_meter)
        {
            // The resource is split on '|' and read by index: stat[0] while not Done, stat[1] for
            // no hits, stat[2] for one hit, stat[3] formatted with the count, stat[4] before the
            // radius.
            string[] stat = AppResources.FindHits.Split('|');
            if (!Done)
            {
                Status = stat[0];
                return;
            }
            if (NoError == false)
            {
                Status = this.ErrorMessage;
                return;
            }
            // For example, with Done set, no error, 12 marks and radius 5000, Status becomes
            // stat[3] formatted with 12, then a space, stat[4] and the Units text for 5000 meters.
            Status = Marks.Count == 0 ? 
                stat[1] 
                : 
                string.Format(Marks.Count == 1 ? stat[2] : stat[3], Marks.Count);
            if (radius_meter > 0)
            {
                Status += string.Format(" {0} {1}", stat[4], Units.ToStringDist(radius_meter));
            }
            if (MaybeMoreHits )
                Status += string.Format(AppResources.FindTooMuch, "");    //results limited. Zoom map")
        }

        public bool NoError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return string.IsNullOrEmpty(ErrorMessage);
            }
        }

        public bool HasError
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return (string.IsNullOrEmpty(ErrorMessage) == false);
            }
        }

        public bool HasResult
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // An address alone counts as a result even when no marks were found.
                return ((Marks.Count > 0) || (Address != null));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SortDistance(Coordinate center)
        {
            if (HasResult)
            {
                // set distance
                foreach (var m in Marks)
                {
                    // Each distance is measured from the given center and replaces any earlier
                    // vector, so SortDist compares current values.
                    m.Vector = new LocationVector(m.Coordinate(), center);
                }
                SearchTools.SortResult(this, eSortResult.Distance);
            }
        }
    }
}
