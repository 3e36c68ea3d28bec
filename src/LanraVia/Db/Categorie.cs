/*
 * Holds one category row of a database, which marks reference through IdCat, with its datatype,
 * display and timestamp fields. Links are stored as XML in LinksXml, and Clone gives a copy
 * detached from the database.
 */
using System;
using SQLite;

namespace LanraVia.Db
{
    /// <summary>
    /// A category (table) of a database, a row of the table Categorie: its marks carry IdCat = Id; Datatype says
    /// which kind of marks it holds.
    /// </summary>
    public class Categorie : IMark
    {
        [PrimaryKey, AutoIncrement]
        public int Id { get; set; }
        [Indexed]
        public int IdCat { get; set; }
        [Indexed]
        public bool Deleted { get; set; }
        [Indexed]
        public string Name { get; set; }
        public string Info { get; set; }
        public EnumsConsts.eDatatypes Datatype { get; set; }
        public bool IsActive { get; set; }
        public int Flags { get; set; }
        public DateTime Modified { get; set; }
        public DateTime Created { get; set; }
        public string Source { get; set; }
        public string Summary { get; set; }
        /// <summary>
        /// New rows start visible.
        /// </summary>
        public bool Visible { get; set; } = true;
        public int Rating { get; set; }
        public int Layer { get; set; }
        public string LinksXml { get; set; }
        [Ignore]
        public bool Selected { get; set; }
        [Ignore]
        public Links Links
        {
            // Links is not a stored column: setting it serializes into LinksXml, which is what the
            // table keeps.
            get { return Links.Create(LinksXml); }
            set { LinksXml = value?.ToXml(); }
        }
        [Ignore]
        public DateTime DatetimeLocal => Created.ToLocalTime();

        [Ignore]
        public IMark Clone
        {
            get
            {
                // Id and IdCat are zeroed so inserting the copy gets a new auto-increment Id; all
                // other fields are shallow-copied.
                var c = (Categorie)MemberwiseClone();
                c.Id = 0;
                c.IdCat = 0;
                return c;
            }
        }
    }
}
