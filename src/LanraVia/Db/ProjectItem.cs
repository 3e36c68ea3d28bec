using System;
using SQLite;

namespace LanraVia.Db
{
    /// <summary>
    /// A member of a project, a row of the table ProjectItem: IdCat is the project's Id, Source the UID string of the
    /// mark it stands for.
    /// </summary>
    public class ProjectItem : IMark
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
        public DateTime Created { get; set; }

        [Ignore]
        public string Info { get; set; }
        [Ignore]
        public int Flags { get; set; }
        [Ignore]
        public string Summary { get; set; }
        [Ignore]
        public bool Visible { get; set; } = true;
        [Ignore]
        public bool Selected { get; set; }
        [Ignore]
        public int Rating { get; set; }
        [Ignore]
        public int Layer { get; set; }
        [Ignore]
        public Links Links { get; set; }
        [Ignore]
        public DateTime DatetimeLocal => Created.ToLocalTime();

        [Ignore]
        public IMark Clone
        {
            get
            {
                var c = (ProjectItem)MemberwiseClone();
                c.Id = 0;
                c.IdCat = 0;
                return c;
            }
        }
    }
}
