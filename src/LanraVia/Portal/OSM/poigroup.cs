/*
 * Declares a type with two string-taking constructors that keep nothing.
 */
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Localization;

namespace LanraVia.Portal.OSM
{
  public class poigroup
  {
    public poigroup(string group)
    { }
    public poigroup(string name, string description, string kv)
    { }
  }
}
