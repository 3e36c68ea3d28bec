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

        /// <summary>Links the marks of the selection into the project: a ProjectItem each, holding the mark's UID.</summary>
        public void Add(Selection selection)
        {
            foreach (var markex in selection)
            {
                var uid = UID.Create(markex);
                Viewmodel.SaveMark(new ProjectItem { IdCat = Mark.Id, Name = markex.Mark.Name, Source = _dbOperations != null ? uid.ToStringRelativePath(_dbOperations) : uid.ToString(), Created = DateTime.UtcNow });
            }
        }

        /// <summary>A new project in the projects category of the destination, named after the source, linking its marks.</summary>
        public static void CreateNewProject(Selection source_selection, Selection dest_selection)
        {
            var project = new ProjectEx(new Project { IdCat = dest_selection.Categorie.Id, Name = source_selection.ToString(), Created = DateTime.UtcNow }, dest_selection.DestViewmodel, null);
            project.Save(true);
            project.Add(source_selection);
        }
    }
}
