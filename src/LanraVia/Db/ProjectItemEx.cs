using System;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A member of a project: the mark it stands for is found by its UID (Source).
    /// </summary>
    public class ProjectItemEx : IMarkEx
    {
        readonly IDbOperations _dbOperations;

        public ProjectItemEx(ProjectItem item, ViewModel viewmodel, IDbOperations dboperations)
        {
            Mark = item;
            Viewmodel = viewmodel;
            _dbOperations = dboperations;
        }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }
        public bool IsReadOnly => Viewmodel?.IsReadOnly ?? false;
        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.ProjectItem;
        public string Name2 { get; set; }
        public long ID { get; set; }
        public bool NeedRecalc { get; set; }
        /// <summary>No points.</summary>
        public Segments Track { get; set; }
        public Coordinate Startpoint => null;
        public LocationArea BoundingBox => null;
        public IMarkEx Clone => new ProjectItemEx((ProjectItem)Mark.Clone, Viewmodel, _dbOperations);

        public void Save(bool full_save)
        {
            Viewmodel?.SaveMark(Mark);
        }

        /// <summary>The mark this item stands for, or null when it is gone.</summary>
        public IMarkEx GetOriginalItem()
        {
            return _dbOperations?.CreateFromUid(UID.Create(Mark.Source, _dbOperations), out _);
        }
    }
}
