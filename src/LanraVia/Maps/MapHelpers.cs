/*
 * Provides a static helper that merges the bounding boxes of marks into one map area, plus a
 * command enum.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LanraVia.Db;
using LanraVia.Geo;

namespace LanraVia.Maps
{
  public class MapHelpers
  {
    /// <summary>
    /// convert mark extension boundingbox to map locationarea
    /// </summary>
    /// <param name="markex"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static LocationArea MarksBoundingbox(List<IMarkEx> markex)
    {
      // Each mark's box is joined into this fresh area, so an empty list returns it unchanged.
      LocationArea boundingbox = new LocationArea();
      foreach (var e in markex)
      {
        boundingbox.Join(e.BoundingBox);
      }
      return boundingbox;
    }



    public enum Commands
    {
      None,
      Toggle2D3D,
      Is3D,
      GetIMapControlLanravia1,
      FindLayer,
    };

  }
}
