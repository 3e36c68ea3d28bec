/*
 * Wraps a ProjParams with the view model it belongs to, so generic mark code can save it, clone it
 * and ask whether it is read-only; it has no points, start point or area.
 */
using System;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A projection (proj4 parameters) of the projections database.
    /// </summary>
    public class ProjParamsEx : IMarkEx
    {
        public ProjParamsEx(ProjParams projparams, ViewModel viewmodel)
        {
            Mark = projparams;
            Viewmodel = viewmodel;
        }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }
        /// <summary>
        /// Without a view model the mark counts as writable.
        /// </summary>
        public bool IsReadOnly => Viewmodel?.IsReadOnly ?? false;
        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.ProjParams;
        public string Name2 { get; set; }
        public long ID { get; set; }
        public bool NeedRecalc { get; set; }
        /// <summary>No points.</summary>
        public Segments Track { get; set; }
        public Coordinate Startpoint => null;
        public LocationArea BoundingBox => null;
        /// <summary>
        /// The clone shares this view model.
        /// </summary>
        public IMarkEx Clone => new ProjParamsEx((ProjParams)Mark.Clone, Viewmodel);

        public void Save(bool full_save)
        {
            // full_save makes no difference here, and nothing happens without a view model.
            Viewmodel?.SaveMark(Mark);
        }
    }
}
