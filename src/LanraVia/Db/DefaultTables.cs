/*
 * Tracks which table receives new items of each datatype, keeping a UID string per datatype in
 * DefaultTablesUid, keyed by the datatype's int value. Init must run before any other member: it
 * stores the database operations and the new-table callback, then makes sure Waypoint, Track,
 * Route, Map and Project each have an entry. Missing entries are filled by creating or fetching a
 * category in the MyData database. Later lookups resolve the stored UID through
 * IDbOperations.CreateFromUid and fall back to ReCreate when that fails.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LanraVia.Db
{
  public class DefaultTables
  {
    /// <summary>
    /// Init stores the caller's dictionary reference, so later changes to the defaults show up in
    /// that same dictionary.
    /// </summary>
    public static Dictionary<int, string> DefaultTablesUid { get; private set; } = null;
    static IDbOperations _dbOperations;
    static Action<Selection> _notifynewaction;

    //******************************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Init(Dictionary<int, string> defaulttablesuid,
                            IDbOperations dboperations, Action<Selection> notifynewaction)
    {
      _dbOperations = dboperations;
      _notifynewaction = notifynewaction;
      DefaultTablesUid = defaulttablesuid;

      // A null dictionary becomes empty, so all five datatypes are then created.
      if (DefaultTablesUid == null)
        DefaultTablesUid = new Dictionary<int, string>();

      //make sure there is at least 1 table for each datatype
      var dtcreate = new Action<EnumsConsts.eDatatypes>(dt=>
      {
        if (!DefaultTablesUid.ContainsKey((int)dt))
          ReCreate(dt);
      });

      dtcreate(EnumsConsts.eDatatypes.Waypoint);
      dtcreate(EnumsConsts.eDatatypes.Track);
      dtcreate(EnumsConsts.eDatatypes.Route);
      dtcreate(EnumsConsts.eDatatypes.Map);
      dtcreate(EnumsConsts.eDatatypes.Project);
    }

    //******************************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    static IMarkEx ReCreate(EnumsConsts.eDatatypes dt)
    {
      var mydb = _dbOperations.StandardDb(DefaultDbs.DbType.MyData);
      var idcat = mydb.GetOrCreateCategorie(null, dt, out bool isnew);
      var newcat = new CatEx(idcat, mydb);

      // The callback from Init is called only when the category was newly created, not when an
      // existing one was returned.
      if (isnew)
        _notifynewaction(new Selection(newcat));

      var newuid = UID.Create(newcat).ToString();
      // Overwrites any entry whose UID could not be resolved.
      DefaultTablesUid[(int)dt] = newuid;
      return newcat;
    }

    //******************************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    static IMarkEx GetDefaultCatex(EnumsConsts.eDatatypes dt)
    {
      if (DefaultTablesUid.TryGetValue((int)dt, out string uidstring))
      {
        // The error message is dropped; a null result falls through to ReCreate.
        var table = _dbOperations.CreateFromUid(UID.Create(uidstring, _dbOperations), out string errmsg);
        if (table != null)
          return table;
      }

      return ReCreate(dt); //should not happen...
    }

    //******************************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static IMarkEx SetNewDefaultTable(IMarkEx markex)
    {
      // markex must wrap a Categorie; otherwise the as-cast yields null and the property access
      // throws.
      var dt = (markex.Mark as Categorie).Datatype;
      // The old default is resolved before its entry is overwritten, so its IsActive flag can be
      // cleared; the caller gets it back.
      var oldtable = GetDefaultTableForMenu(dt);
      (oldtable.Item2.Mark as Categorie).IsActive = false;

      DefaultTablesUid[(int)dt] = UID.Create(markex).ToString();
      (markex.Mark as Categorie).IsActive = true;
      return oldtable.Item2;
    }

    //******************************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AssignDefaultViewmodelAndCat(Selection selection)
    {
      // Resolves the default table for the selection's datatype and moves the selection into it.
      var newtable = GetDefaultCatex(selection.Datatype);
      AssignViewmodelAndCat(selection, new Selection(newtable));
    }

    //******************************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void AssignViewmodelAndCat(Selection selection, Selection destcategorieselection)
    {
      // Every item takes the destination's viewmodel and the Id of the destination's first item as
      // its category.
      foreach (var markex in selection)
      {
        markex.Viewmodel = destcategorieselection.DestViewmodel;
        markex.Mark.IdCat = destcategorieselection.MarkFirstItem.Id;
      }
    }

    //******************************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool Match(IMarkEx cat)
    {
      var dt = (cat.Mark as Categorie).Datatype;

      if (DefaultTablesUid.TryGetValue((int)dt, out string uidstring))
      {
        var defaultuid = UID.Create(uidstring, _dbOperations);
        var catuid = UID.Create(cat);

        // True only if this category is the stored default for its datatype.
        return (defaultuid.IsEqual(catuid));
      }

      // Also false when Init never registered that datatype.
      return false;//there is supposed to be in any case - shouldn't happen
    }

    //******************************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Tuple< string, IMarkEx > GetDefaultTableForMenu(EnumsConsts.eDatatypes dt)
    {
      IMarkEx defaulttable = GetDefaultCatex(dt);

      // The label is "Table for new " followed by the datatype's display text from DbHelper.
      return new Tuple< string, IMarkEx >(
        "Table for new " + DbHelper.DatatypesToString(dt), defaulttable);
    }
  }
}
