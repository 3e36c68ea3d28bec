using System;
using SQLite;

namespace LanraVia.Db
{
    /// <summary>
    /// A member of a project, a row of the table ProjectItem: IdCat is the project's Id, Source the UID string of the
    /// mark it stands for.
    /// </summary>
    public class ProjectItem
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [Indexed]
        public int IdCat { get; set; }
        [Indexed]
        public bool Deleted { get; set; }
        public string Name { get; set; }
        public string Source { get; set; }
        public DateTime Modified { get; set; }
    }
}
