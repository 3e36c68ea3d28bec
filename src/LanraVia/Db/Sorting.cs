/*
 * Maps the sort modes to localized menu labels, from such a label back to a mode, and to an SQL
 * ORDER BY clause over [Name] or [DateTime]. TryParse accepts labels made by ModeLabel because it
 * matches on the start of the text, which ignores the " (*)" marker.
 */
using LanraVia.Localization;
using System;
using System.Runtime.CompilerServices;

namespace LanraVia.Db
{
  public class Sorting
  {
    public enum Mode { None, NameAZ, NameZA, TimeNewest, TimerOldest };

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string ModeLabel(Mode mode, Mode current)
    {
      var s = "";
      // Mode.None matches no case and leaves an empty label. It still gets the marker when it is
      // the current mode.
      switch (mode)
      {
        case Mode.NameAZ: s = AppResources.SortAZ;
          break;
        case Mode.NameZA: s = AppResources.SortZA;
          break;
        case Mode.TimeNewest: s = AppResources.SortNewer;
          break;
        case Mode.TimerOldest: s = AppResources.SortOlder;
          break;
      }
      if (mode == current) s += " (*)";
      return s;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool TryParse(String modelabel, out Mode mode)
    {
      // The checks run in this order and the first prefix match wins.
      if (modelabel.StartsWith(AppResources.SortAZ)) mode = Mode.NameAZ;
      else if (modelabel.StartsWith(AppResources.SortZA)) mode = Mode.NameZA;
      else if (modelabel.StartsWith(AppResources.SortNewer)) mode = Mode.TimeNewest;
      else if (modelabel.StartsWith(AppResources.SortOlder)) mode = Mode.TimerOldest;
      else { mode = Mode.None; return false; }
      return true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string OrderBy(Mode sort)
    {
      if (sort == Mode.NameAZ) return "ORDER BY [Name] ASC";
      if (sort == Mode.NameZA) return "ORDER BY [Name] DESC";
      if (sort == Mode.TimeNewest) return "ORDER BY [DateTime] DESC";
      if (sort == Mode.TimerOldest) return "ORDER BY [DateTime] ASC";
      // None and any other value give an empty string, so callers can append the result and get no
      // clause.
      return string.Empty;
    }
  }
}
