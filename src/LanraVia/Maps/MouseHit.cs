/*
 * Records the line index and point index of a mouse hit, together with a last index that
 * IsLastPoint compares against.
 */
using System.Runtime.CompilerServices;

namespace LanraVia.Maps
{
  public class MouseHit
  {
    private int? __LineIdx;

    public int? LineIdx
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return __LineIdx; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { __LineIdx = value; }
    }

    private int? __PointIdx;

    public int? PointIdx
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return __PointIdx; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { __PointIdx = value; }
    }

    private int? __IdxLast;

    public int? IdxLast
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return __IdxLast; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { __IdxLast = value; }
    }


    public bool IsFirstPoint
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return PointIdx.HasValue && PointIdx == 0; }
    }

    public bool IsLastPoint
    {
      // This is false when IdxLast is null, since lifted equality with a null operand fails.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return PointIdx.HasValue && PointIdx == IdxLast; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool HasLineIdx(MouseHit mousehit)
    {
      // Null-safe: this is true only for a non-null hit whose LineIdx is set and is 0 or more.
      if (mousehit != null && mousehit.LineIdx != null && mousehit.LineIdx >= 0) return true;
      return false;
    }

  }
}
