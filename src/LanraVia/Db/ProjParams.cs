/*
 * Holds one projection record as a plain property bag with no sqlite-net attributes, and Clone
 * gives a shallow copy that is detached from the original's Id and category.
 */
using System;

namespace LanraVia.Db
{
    /// <summary>
    /// A projection of the projections database (Info: its proj4 parameters).
    /// </summary>
    public class ProjParams : IMark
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
        /// <summary>
        /// Local time of the last change (Modified), not of creation.
        /// </summary>
        public DateTime DatetimeLocal => Modified.ToLocalTime();

        public IMark Clone
        {
            get
            {
                // The copy is shallow: Links and the strings are shared with the original, and
                // only Id and IdCat are cleared.
                var c = (ProjParams)MemberwiseClone();
                c.Id = 0;
                c.IdCat = 0;
                return c;
            }
        }
    }
}
