using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using SQLite;

namespace LanraVia.Db
{
  class QvmdbVersion
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void WriteVersion(SQLiteConnectionEx conn)
    {
      // This is the schema version that CheckVersion treats as current.
      conn.Execute("PRAGMA user_version=" + 20007.ToString());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool CheckVersion(SQLiteConnectionEx conn, out bool isnewdb, out String cantusereason)
    {
      isnewdb = false;
      cantusereason = "";
      try
      {
        // A database with no tables is treated as new; the caller creates tables and the version
        // is not written here.
        if (conn.GetTableCounts() == 0) //isfresh or no userversion stored, so tables are created and current version number is stored
        {
          isnewdb = true;
          return true;
        }
        var actualversion = conn.ExecuteScalar<int>("PRAGMA user_version");
        if (actualversion == 20007)
          return true;
        //now check some rules if upgrade is possible, because the actual version of adapter is different from the version number stored in db

        //### projection.qvmdb can be ignored
        if (conn.DatabasePath.ContainsCaseInvariant("projections.qvmdb")) return true;

        //### poi-Datenbanken kann ignoriert werden
        if (conn.DatabasePath.EndsWithCaseInvariant(".poi")) return true;

        //### cyterix kann igoniert werden
        if (conn.DatabasePath.EndsWithCaseInvariant(".cyterix")) return true;


        //#### no upgrade possible if write-protected
        if (conn.IsReadOnly)
        {
          cantusereason = string.Format("CheckVersion: The db needs upgrade, but is write-protected: {0}, version is {1}.", Path.GetFileName(conn.DatabasePath), actualversion);
          return false;
        }
        //### no upgrade possible if storedversion is newer than actual
        if (actualversion > 20007)
        {
          cantusereason = string.Format("CheckVersion: The internal version of {0} is {1} and incompatible with this app-version.\nPlease update your app to the latest version.", Path.GetFileName(conn.DatabasePath), actualversion);
          return false;
        }
        //###this tool checks for new tables needed because of some new version
        var tables = conn.GetTables().ToList();
        // Only tables already present are recreated, which lets sqlite-net add new columns;
        // missing tables are not added.
        foreach (var table in tables)
        {
          switch (table.name)
          {
            case "Waypoint": conn.CreateTable<Waypoint>(); break;
            case "Track": conn.CreateTable<Track>(); break;
            case "Trackpoint": conn.CreateTable<Trackpoint>(); break;
            case "Route": conn.CreateTable<Route>(); break;
            case "RouteWaypoint": conn.CreateTable<RouteWaypoint>(); break;
            case "MapItem": conn.CreateTable<MapItem>(); break;
            // MapTile is left as it is.
            case "MapTile": break;//is obscolete, since it is replaced by external bitmap files
            case "Project": conn.CreateTable<Project>(); break;
            case "ProjectItem": conn.CreateTable<ProjectItem>(); break;
            case "Categorie": conn.CreateTable<Categorie>(); break;
            default: break;
          }
        }
        // The version is written only after every table update succeeded; an exception leaves the
        // old version.
        WriteVersion(conn);
        return true;
      }
      catch (Exception)
      {
        throw;
      }
    }
  }
}
