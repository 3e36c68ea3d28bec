using System;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A project of a database.
    /// </summary>
    public class ProjectEx : IMarkEx
    {
        readonly IDbOperations _dbOperations;

        public ProjectEx(Project project, ViewModel viewmodel, IDbOperations dboperations)
        {
            Mark = project;
            Viewmodel = viewmodel;
            _dbOperations = dboperations;
        }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }
        public bool IsReadOnly => Viewmodel?.IsReadOnly ?? false;
        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.Project;
        public string Name2 { get; set; }
        public long ID { get; set; }
        public bool NeedRecalc { get; set; }
        /// <summary>No points.</summary>
        public Segments Track { get; set; }
        public Coordinate Startpoint => null;
        public LocationArea BoundingBox => null;
        public IMarkEx Clone => new ProjectEx((Project)Mark.Clone, Viewmodel, _dbOperations);

        public void Save(bool full_save)
        {
            Viewmodel?.SaveMark(Mark);
        }
    }
}
