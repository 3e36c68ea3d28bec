using static LanraVia.Db.EnumsConsts;

namespace LanraVia.Db
{
    /// <summary>
    /// The content of the standard database of online maps and POI layers.
    /// </summary>
    public static class OnlineMapsPois
    {
        /// <summary>
        /// Makes the table of online maps when the database lacks it; addResult names what was added ("" for nothing).
        /// </summary>
        public static void CheckCreateContent(ViewModel db, bool created, out string addResult)
        {
            addResult = "";
            db.GetOrCreateCategorie(DbHelper.CategorieDefaultName(eDatatypes.Map), eDatatypes.Map, out bool made);
            if (made && !created)
                addResult = DbHelper.CategorieDefaultName(eDatatypes.Map);
        }
    }
}
