/*
 * Wraps a Categorie row so a category can be listed and handled like the other items of a view
 * model. It has no coordinates or track. Saving writes the row back through the view model, and
 * GetAllItems loads the category's marks according to its datatype and wraps each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A category (table) of a database.
    /// </summary>
    public class CatEx : IMarkEx
    {
        public CatEx(Categorie categorie, ViewModel viewmodel)
        {
            Mark = categorie;
            Viewmodel = viewmodel;
        }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }
        public bool IsReadOnly => Viewmodel?.IsReadOnly ?? false;
        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.Categorie;
        public string Name2 { get; set; }
        public long ID { get; set; }
        public bool NeedRecalc { get; set; }
        /// <summary>No points.</summary>
        public Segments Track { get; set; }
        public Coordinate Startpoint => null;
        public LocationArea BoundingBox => null;
        /// <summary>
        /// The copy of the row has Id and IdCat reset to 0 and shares this item's view model.
        /// </summary>
        public IMarkEx Clone => new CatEx((Categorie)Mark.Clone, Viewmodel);

        public void Save(bool full_save)
        {
            Viewmodel?.SaveMark(Mark);
        }

        /// <summary>The marks of the category (not those marked as deleted), each as its IMarkEx.</summary>
        public Selection GetAllItems()
        {
            var cat = (Categorie)Mark;
            IEnumerable<IMark> marks;
            switch (cat.Datatype)
            {
                // Each query filters by the category's Id and leaves out rows flagged as deleted.
                case EnumsConsts.eDatatypes.Waypoint: marks = Viewmodel.GetWaypoints(cat.Id, null, "Deleted=0"); break;
                case EnumsConsts.eDatatypes.Route: marks = Viewmodel.GetRoutes(cat.Id, null, "Deleted=0"); break;
                case EnumsConsts.eDatatypes.Track: marks = Viewmodel.GetTracks(cat.Id, null, "Deleted=0"); break;
                case EnumsConsts.eDatatypes.Map: marks = Viewmodel.GetMaps(cat.Id, null, "Deleted=0"); break;
                // A category of any other datatype gives an empty selection.
                default: marks = new IMark[0]; break;
            }
            return new Selection(marks.Select(m => m.NewMarkEx(Viewmodel)));
        }
    }
}
