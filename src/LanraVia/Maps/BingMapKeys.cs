/*
 * Declares an empty class with only a do-nothing public constructor.
 */
using System.Runtime.CompilerServices;

namespace LanraVia.Maps
{
  public class BingMapKeys
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    public BingMapKeys()
    {

    }
  }
}
