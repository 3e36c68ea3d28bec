using System;

namespace LanraVia.Db
{
    /// <summary>
    /// The IMark members of the marks that are no table of their own (connections, files, folders, devices,
    /// drawings): kept as they are set.
    /// </summary>
    public abstract class MarkItem : IMark
    {
        public int Id { get; set; }
        public int IdCat { get; set; }
        public bool Deleted { get; set; }
        public string Name { get; set; }
        public string Info { get; set; }
        public int Flags { get; set; }
        public DateTime Modified { get; set; }
        public DateTime Created { get; set; }
        public string Source { get; set; }
        public string Summary { get; set; }
        public bool Visible { get; set; } = true;
        public bool Selected { get; set; }
        public int Rating { get; set; }
        public int Layer { get; set; }
        public Links Links { get; set; }
        public DateTime DatetimeLocal => Modified.ToLocalTime();

        public IMark Clone
        {
            get
            {
                var c = (MarkItem)MemberwiseClone();
                c.Id = 0;
                c.IdCat = 0;
                return c;
            }
        }
    }
}
