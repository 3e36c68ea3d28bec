using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A mark (waypoint, track, route, map ...) together with the database it lives in.
    /// </summary>
    public interface IMarkEx
    {
        /// <summary>The record itself.</summary>
        IMark Mark { get; set; }
        /// <summary>The database the mark is stored in; null for a mark that only lives in memory.</summary>
        ViewModel Viewmodel { get; set; }
        bool IsReadOnly { get; }
        EnumsConsts.eDatatypes Datatype { get; }
        /// <summary>A second name part (e.g. the source it came from), used to name its table.</summary>
        string Name2 { get; set; }
        /// <summary>A temporary id of a mark not (yet) in a database.</summary>
        long ID { get; set; }
        /// <summary>The points of a track or route as segments; null for marks without points.</summary>
        Segments Track { get; set; }
        Coordinate Startpoint { get; }
        /// <summary>The area the mark covers.</summary>
        LocationArea BoundingBox { get; }
        /// <summary>A copy of the mark that is not yet stored, in the same database.</summary>
        IMarkEx Clone { get; }
        /// <summary>Stores the mark (full_save: with its points) in its database.</summary>
        void Save(bool full_save);
        /// <summary>The route line is out of date.</summary>
        bool NeedRecalc { get; set; }
        /// <summary>Distance and direction from a reference point (e.g. a search centre) to the mark.</summary>
        LocationVector Vector { get => _vectors.TryGetValue(this, out var v) ? v : null; set => _vectors.AddOrUpdate(this, value); }
        /// <summary>Sets Vector from coo to the mark's start point.</summary>
        void SetVectorStart(Coordinate coo) { if (Startpoint != null) Vector = new LocationVector(coo, Startpoint); }
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IMarkEx, LocationVector> _vectors = new System.Runtime.CompilerServices.ConditionalWeakTable<IMarkEx, LocationVector>();
    }
}
