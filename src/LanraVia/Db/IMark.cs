using System;

namespace LanraVia.Db
{
    /// <summary>
    /// A record of a database (waypoint, track, route, map, project ...): the columns every mark table has.
    /// </summary>
    public interface IMark
    {
        int Id { get; set; }
        /// <summary>Id of the category (table) the mark belongs to.</summary>
        int IdCat { get; set; }
        /// <summary>Soft-deleted: kept in the file until restored or purged.</summary>
        bool Deleted { get; set; }
        string Name { get; set; }
        string Info { get; set; }
        int Flags { get; set; }
        DateTime Modified { get; set; }
        DateTime Created { get; set; }
        /// <summary>A copy that is not yet stored (Id and IdCat 0).</summary>
        IMark Clone { get; }
        Links Links { get; set; }
        string Source { get; set; }
        string Summary { get; set; }
        bool Visible { get; set; }
        bool Selected { get; set; }
        int Rating { get; set; }
        int Layer { get; set; }
        DateTime DatetimeLocal { get; }
    }
}
