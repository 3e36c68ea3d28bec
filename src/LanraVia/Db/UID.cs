/*
 * Identifies an item in the data tree by a path, a type, a category id, an item id and, for track
 * points and route waypoints, a parent id. Create(IMarkEx) builds one from a displayed mark.
 * ToString and Create(string, ...) turn it into a pipe-separated string and back. Parent and
 * IsChildOf walk and test the chain from connection or folder, through database, category and
 * item, down to point.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using SQLite;

namespace LanraVia.Db
{
  public class UID
  {
    public string Path = string.Empty;
    public int IdParent = 0;
    public int IdCat = 0;
    public int Id = 0;
    /// <summary>
    /// When this runtime mark ID is nonzero and shared, it alone decides IsEqual. ToString appends
    /// it only when Id and IdCat are both zero.
    /// </summary>
    public long IdTmp = 0;    
    public EnumsConsts.eDatatypes Datatype = EnumsConsts.eDatatypes.None;

    /// <summary>
    /// Returns a new instance on every read, so callers can change it without affecting other
    /// users.
    /// </summary>
    public static UID Empty { [MethodImpl(MethodImplOptions.NoInlining)] get { return new UID(); } }
    /// <summary>
    /// A uid counts as valid when it has a path or its type's numeric value is positive.
    /// </summary>
    public bool IsValid { [MethodImpl(MethodImplOptions.NoInlining)] get { return !String.IsNullOrEmpty(Path) || Datatype > 0; } }

    //should return true if uid is a parent to this uid
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsChildOf(UID otheruid)
    {
      // The other path must occur, ignoring case, inside this path. The one exception is that any
      // path containing "Cache" counts as a child of a GpsDevice.
      if (otheruid.Path != null && !Path.ContainsCaseInvariant(otheruid.Path))
      {
        if (Path.Contains("Cache") && otheruid.Datatype == EnumsConsts.eDatatypes.GpsDevice) //BugFix #06050620
          return true;
        return false;
      }
      // A category parent needs an exact path match, not just containment.
      if (otheruid.IdCat != 0 && !otheruid.Path.Equals(Path)) return false;
      if (otheruid.IdCat != 0 && IdCat != 0 && otheruid.IdCat != IdCat) return false;
      // Example: a track point with IdParent 7 is a child of a track uid with Id 7, but not of one
      // with Id 8.
      if (IdParent != 0 && otheruid.Id != IdParent) return false; //special rule for (Track|Route)Points
      return true;
    }
    //should return true if two uids represent the same item
    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsEqual(UID otheruid)
    {
      // Without a shared IdTmp, the path is compared ignoring case, and every id and the type must
      // match exactly.
      if (this.IdTmp != 0 && otheruid?.IdTmp == this.IdTmp) return true;
      return otheruid != null && String.Equals(otheruid.Path, Path, System.StringComparison.CurrentCultureIgnoreCase)
        && otheruid.IdParent == IdParent && otheruid.IdCat == IdCat && otheruid.Id == Id
        && otheruid.Datatype == Datatype;
    }

    //convert uid to string for intent usage
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString()
    {
      // Example: path "a", type value 3, Id 0, IdCat 0, IdParent 0 and IdTmp 42 give
      // "a|3|0|0|0|42". Create(string) reads only the first five fields, so IdTmp is not restored.
      if (Id == 0 && IdCat == 0 && IdTmp != 0) //hack for main app, simplifies communication
        return Path + "|" + ((int)Datatype).ToString() + "|" + IdCat.ToString() + "|" + Id.ToString() +"|" + IdParent.ToString()+ "|" + this.IdTmp.ToString();
      return Path + "|" + ((int)Datatype).ToString() + "|" + IdCat.ToString() + "|" + Id.ToString() + "|" + IdParent.ToString();
    }
    //string representation with path relative to qumappen
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string ToStringRelativePath(IDbOperations dboperations)
    {      
      // This overwrites Path on the instance itself, so the uid keeps the converted path after the
      // call.
      Path = dboperations.ToQvmPath(Path);
      return ToString();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static UID Create(IMarkEx markex)
    {
      var mark = markex.Mark;
      var viewmodel = markex.Viewmodel;
      var uid = new UID();
      uid.IdTmp = markex.ID;
      uid.Datatype = mark.Datatype();
      if (uid.Datatype == EnumsConsts.eDatatypes.Connection)
        uid.Path = "external:" + mark.Name;
      else if (uid.Datatype == EnumsConsts.eDatatypes.Folder)
        uid.Path = mark.Source;
      else if (uid.Datatype == EnumsConsts.eDatatypes.Database)
      {
        // A database from an external provider gets a path under "external:". Parent later maps
        // its directory to a Connection.
        if (markex.ExternalDataProvider() != null)
          uid.Path = System.IO.Path.Combine("external:", mark.Source, mark.Name);
        else
          uid.Path = mark.Source;
      }
      else if (uid.Datatype == EnumsConsts.eDatatypes.Categorie)
      {
        uid.Path = viewmodel?.Path;
        // A category stores its id as both IdCat and Id, matching the category uid that Parent
        // builds for items.
        uid.IdCat = mark.Id;
        uid.Id = mark.Id;
      }
      else if (uid.Datatype == EnumsConsts.eDatatypes.GpsDevice) //hack fix #06040716
      {
        // If the device has a source, the uid becomes a Database uid over that path. Otherwise the
        // path is "gpsdevices:" plus the name.
        if (!string.IsNullOrEmpty(mark.Source)) //device is known from a cache db
        {
          uid.Datatype = EnumsConsts.eDatatypes.Database;
          uid.Path = mark.Source;
        }
        else //device not connected
          uid.Path = "gpsdevices:" + mark.Name;
      }
      else if (uid.Datatype == EnumsConsts.eDatatypes.Trackpoint)
      {
        uid.Path = viewmodel?.Path;
        uid.Id = mark.Id;
        uid.IdParent = (mark as IMarkPoint).IdParent;
        // The category comes from the parent track found by IdParent. If no track is found, IdCat
        // stays 0.
        var parent = viewmodel.GetTrack(uid.IdParent);
        if (parent != null)
          uid.IdCat = parent.IdCat; //parent of the parent is the category
      }
      else if (uid.Datatype == EnumsConsts.eDatatypes.RouteWP)
      {
        uid.Path = viewmodel?.Path;
        uid.Id = mark.Id;
        uid.IdParent = (mark as IMarkPoint).IdParent;
        var parent = viewmodel.GetRoute(uid.IdParent);
        if (parent != null) uid.IdCat = parent.IdCat; //parent of the parent is the category
      }
      else
      {
        // Without a view model, the path falls back to the mark's Source, or to its Name when
        // Source is null.
        if (viewmodel == null)
          uid.Path = markex.Mark.Source ?? markex.Mark.Name;
        else
          uid.Path = viewmodel.Path;
        uid.IdCat = mark.IdCat;
        uid.Id = mark.Id;
      }
      return uid;
    }

    public UID Parent {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // For a root path, GetDirectoryName returns null. p.StartsWith then throws, and this catch
        // returns Empty.
        try
        {
          switch (Datatype)
          {
            case EnumsConsts.eDatatypes.Trackpoint: return new UID() { Path = Path, Datatype = EnumsConsts.eDatatypes.Track, IdCat = IdCat, Id = IdParent };
            case EnumsConsts.eDatatypes.RouteWP: return new UID() { Path = Path, Datatype = EnumsConsts.eDatatypes.Route, IdCat = IdCat, Id = IdParent };
            case EnumsConsts.eDatatypes.Folder:
            case EnumsConsts.eDatatypes.Database:
              var p = System.IO.Path.GetDirectoryName(Path);
              // A directory starting with "external:" becomes a Connection; any other directory
              // becomes a Folder.
              return new UID() { Path = p, Datatype = p.StartsWith("external:") ? EnumsConsts.eDatatypes.Connection : EnumsConsts.eDatatypes.Folder };
            case EnumsConsts.eDatatypes.Connection: return Empty;
            case EnumsConsts.eDatatypes.GpsDevice: return new UID() { Path = "gpsdevices:", Datatype = EnumsConsts.eDatatypes.Folder };
            case EnumsConsts.eDatatypes.Waypoint:
            case EnumsConsts.eDatatypes.Route:
            case EnumsConsts.eDatatypes.Track:
            case EnumsConsts.eDatatypes.Map:
            // An item's parent is its category, with Id set to the item's IdCat.
            case EnumsConsts.eDatatypes.Project: return new UID() { Path = Path, Id = IdCat, IdCat = IdCat, Datatype = EnumsConsts.eDatatypes.Categorie };
            case EnumsConsts.eDatatypes.Categorie: return new UID() { Path = Path, Datatype = EnumsConsts.eDatatypes.Database };
            default: return Empty;
          }
        }
        catch (Exception) { return Empty; }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static UID Create(String uidstring, IDbOperations dboperations)
    {
      // A null or empty string gives null, not an empty UID.
      if (String.IsNullOrEmpty(uidstring)) return null;
      var uid = new UID();
      try
      {
        // Parse errors are swallowed. For example, too few fields or a non-numeric type leave the
        // fields set so far and still return the uid.
        var parts = uidstring.Split('|');
        uid.Path = dboperations.ToRealPath(parts[0]); //path can be realtive to qumappen
        uid.Datatype = (EnumsConsts.eDatatypes)int.Parse(parts[1]);
        int.TryParse(parts[2], out uid.IdCat);
        int.TryParse(parts[3], out uid.Id);
        int.TryParse(parts[4], out uid.IdParent);
      }
      catch (Exception) { }
      return uid;
    }
  }
}
