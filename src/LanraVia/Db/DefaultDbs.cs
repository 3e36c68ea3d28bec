/*
 * Describes the built-in databases and the tables each one starts with. GetDbNameAndProperties
 * turns a DbType into the database name, the datatype flags it accepts, a list of seed tables
 * built by GetTable, and the same name in the other language. AlternativeName supplies that
 * other-language name by comparing the given name with the German and English resource strings and
 * returning the counterpart. This lets a database created under one UI language be matched under
 * the other.
 */
using LanraVia.Db;
using System.Collections.Generic;
using System.Text;
using LanraVia.Localization;
using System.Runtime.CompilerServices;

namespace LanraVia.Db
{
  public class DefaultDbs
  {
    //******************************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    static string AlternativeName(string dbname)
    {
      // Only German and English are paired, so a name from any other resource language finds no
      // counterpart.
      var culturede = new System.Globalization.CultureInfo("de");
      var cultureen = new System.Globalization.CultureInfo("en");

      string myde = AppResources.ResourceManager.GetString("DbMyData", culturede);
      string myen = AppResources.ResourceManager.GetString("DbMyData", cultureen);

      // Example: if dbname equals the German DbMyData string, the English one is returned, and the
      // reverse. If a resource has the same text in both cultures, the first check matches and the
      // same string comes back.
      if (dbname == myde)
        return myen;
      if (dbname == myen)
        return myde;

      string shared1 = AppResources.ResourceManager.GetString("DbSharedLocations", culturede);
      string shared2 = AppResources.ResourceManager.GetString("DbSharedLocations", cultureen);

      if (dbname == shared1)
        return shared2;
      if (dbname == shared2)
        return shared1;

      string osm1 = AppResources.ResourceManager.GetString("DbOnlineMapsPois", culturede);
      string osm2 = AppResources.ResourceManager.GetString("DbOnlineMapsPois", cultureen);

      if (dbname == osm1)
        return osm2;
      if (dbname == osm2)
        return osm1;

      string mymps1 = AppResources.ResourceManager.GetString("DbMyMaps", culturede);
      string mymps2 = AppResources.ResourceManager.GetString("DbMyMaps", cultureen);

      if (dbname == mymps1)
        return mymps2;
      if (dbname == mymps2)
        return mymps1;

      // Empty when dbname matches none of the four pairs.
      return "";
    }

    //******************************************************************************
    public enum DbType
    {
      /// <summary>
      /// Numbering starts at 1, so default(DbType), which is 0, matches no case in
      /// GetDbNameAndProperties and gets an empty name with no tables.
      /// </summary>
      MyData = 1, GpsOnline, SharedLocations, OnlineMapsPois, MyMaps
    };

    //******************************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetDbNameAndProperties(DefaultDbs.DbType dbtype,
      out EnumsConsts.eDatatypes flags, out List<Categorie> tables, out string alternativename)
    {
      // Set before the switch so every path assigns the out value; GpsOnline and the fallback
      // leave it empty.
      alternativename = "";
      switch (dbtype)
      {
        case DefaultDbs.DbType.GpsOnline:
          tables = new List<Categorie>() { GetTable(DefaultDbs.TableType.ActiveRoute),
                        GetTable(DefaultDbs.TableType.Mobs), GetTable(DefaultDbs.TableType.Tracklogs) };
          flags = EnumsConsts.eDatatypes.None;
          // The name is the same in every language, so no alternative name is produced.
          return "GpsOnlineLogs";//don't internationalise
        case DefaultDbs.DbType.MyData:
          tables = new List<Categorie>();
          // MyData accepts all datatypes but gets no seed tables here; DefaultTables.ReCreate adds
          // one category per datatype to this database when needed.
          flags = EnumsConsts.eDatatypes.All;
          alternativename = AlternativeName(AppResources.DbMyData);
          return AppResources.DbMyData;
        case DefaultDbs.DbType.SharedLocations:
          tables = new List<Categorie>() { GetTable(DefaultDbs.TableType.SharedTracklogs),
                                              GetTable(DefaultDbs.TableType.SharedLocations) };
          flags = EnumsConsts.eDatatypes.None;
          alternativename = AlternativeName(AppResources.DbSharedLocations);
          return AppResources.DbSharedLocations;
        case DefaultDbs.DbType.OnlineMapsPois:
          tables = new List<Categorie>();
          flags = EnumsConsts.eDatatypes.None;
          alternativename = AlternativeName(AppResources.DbOnlineMapsPois);
          return AppResources.DbOnlineMapsPois;
        case DefaultDbs.DbType.MyMaps:
          tables = new List<Categorie>();
          flags = EnumsConsts.eDatatypes.Map;
          alternativename = AlternativeName(AppResources.DbMyMaps);
          return AppResources.DbMyMaps;
      }
      // Reached for values outside the enum, such as 0 or an unchecked cast.
      tables = new List<Categorie>();
      flags = EnumsConsts.eDatatypes.None;
      return "";
    }

    //******************************************************************************
    public enum TableType { Tracklogs = 1, Mobs, ActiveRoute, SharedLocations,
      SharedTracklogs, Packages
    };

    //******************************************************************************
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Categorie GetTable(DefaultDbs.TableType tabletype)
    {

      // Each call builds a new Categorie, so callers never share one instance.
      switch (tabletype)
      {
        case DefaultDbs.TableType.ActiveRoute:
          return new Categorie() { Datatype = EnumsConsts.eDatatypes.Route, Name = "Active route" };
        case DefaultDbs.TableType.Mobs:
          return new Categorie() { Datatype = EnumsConsts.eDatatypes.Waypoint, Name = "Mob locations" };
        case DefaultDbs.TableType.SharedLocations:
          // Only the Shared and Packages names come from resources; the other names are fixed
          // English text.
          return new Categorie() { Datatype = EnumsConsts.eDatatypes.Waypoint, Name = AppResources.TextShared };
        case TableType.Packages:
          return new Categorie() { Datatype = EnumsConsts.eDatatypes.Map, Name = AppResources.TextPackages };
        // SharedTracklogs and Tracklogs produce identical Track categories named "Tracklogs".
        case TableType.SharedTracklogs:
        case TableType.Tracklogs:
          return new Categorie() { Datatype = EnumsConsts.eDatatypes.Track, Name = "Tracklogs" };
      }

      // Null for any other value; GetDbNameAndProperties passes only handled values.
      return null;
    }
  }
}
