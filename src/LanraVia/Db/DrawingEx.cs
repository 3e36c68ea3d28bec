/*
 * Wraps a Drawing record with its database and its shapes, the DrawingEntity list DREs. The start
 * point and bounds are computed from the shapes' segments on every read. Saving stores only the
 * Drawing record through the database.
 */
using System;
using System.Linq;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A drawing of a database.
    /// </summary>
    public class DrawingEx : IMarkEx
    {
        public DrawingEx(Drawing drawing, ViewModel viewmodel)
        {
            Mark = drawing;
            Viewmodel = viewmodel;
        }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }
        public bool IsReadOnly => Viewmodel?.IsReadOnly ?? false;
        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.Drawing;
        public string Name2 { get; set; }
        public long ID { get; set; }
        public bool NeedRecalc { get; set; }
        /// <summary>No points.</summary>
        public Segments Track { get; set; }
        /// <summary>The drawing's shapes.</summary>
        public System.Collections.Generic.List<DrawingEntity> DREs { get; set; } = new System.Collections.Generic.List<DrawingEntity>();
        /// <summary>The first point of the shapes and their bounds (none without shapes).</summary>
        public Coordinate Startpoint => Shapes.FirstPoint;
        /// <summary>
        /// A drawing with no shapes gives null here. Startpoint has no such check and reads
        /// Shapes.FirstPoint directly.
        /// </summary>
        public LocationArea BoundingBox => DREs.Count == 0 ? null : Shapes.BoundingBox;
        /// <summary>
        /// Rebuilt from DREs on every get, so it follows added or removed shapes. For example, two
        /// shapes give a Segments holding their two Segment values in list order.
        /// </summary>
        Segments Shapes
        {
            get
            {
                var shapes = new Segments();
                shapes.AddRange(DREs.Select(e => e.Segment));
                return shapes;
            }
        }
        /// <summary>
        /// The copy starts with a new, empty DREs list, so the shapes are not copied.
        /// </summary>
        public IMarkEx Clone => new DrawingEx((Drawing)Mark.Clone, Viewmodel);

        public void Save(bool full_save)
        {
            // Only the Drawing record is passed: full_save and the shapes in DREs are not used.
            Viewmodel?.SaveMark(Mark);
        }
    }
}
