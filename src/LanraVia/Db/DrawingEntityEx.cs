/*
 * Wraps a DrawingEntity record together with the database it belongs to, so it can be handled as
 * an IMarkEx. It has no start point or area, and saving hands the record to that database's
 * SaveMark.
 */
using System;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A shape of a drawing.
    /// </summary>
    public class DrawingEntityEx : IMarkEx
    {
        public DrawingEntityEx(DrawingEntity entity, ViewModel viewmodel)
        {
            Mark = entity;
            Viewmodel = viewmodel;
        }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }
        /// <summary>
        /// Without a database, the entity counts as editable.
        /// </summary>
        public bool IsReadOnly => Viewmodel?.IsReadOnly ?? false;
        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.DrawingEntity;
        public string Name2 { get; set; }
        public long ID { get; set; }
        public bool NeedRecalc { get; set; }
        /// <summary>No points.</summary>
        public Segments Track { get; set; }
        public Coordinate Startpoint => null;
        public LocationArea BoundingBox => null;
        /// <summary>
        /// The copy stays with the same database, and its record has Id and IdCat 0
        /// (MarkItem.Clone).
        /// </summary>
        public IMarkEx Clone => new DrawingEntityEx((DrawingEntity)Mark.Clone, Viewmodel);

        public void Save(bool full_save)
        {
            // full_save is not used here. Without a database nothing happens.
            Viewmodel?.SaveMark(Mark);
        }
    }
}
