/*
 * Throttles progress messages and estimates the remaining time from the rate between successive
 * calls. The state is static, so all callers share one report timer and one rate sample.
 */
using System;
using System.Runtime.CompilerServices;

namespace LanraVia
{
  public class ReportProgressHelper
  {
    static int _lastPercent = -99;
    static DateTime _lastReport;
    static DateTime _lastRemaining;
    static long _lastCurrent = long.MaxValue;


    [MethodImpl(MethodImplOptions.NoInlining)] public static bool NewProgress(int percent, int min_seconds = 2)
    {
      var now = DateTime.Now;
      // The first call passes, since _lastReport starts at DateTime.MinValue and -99 differs from
      // any ordinary percent.
      if ((now - _lastReport).TotalSeconds > min_seconds && Math.Abs(percent - _lastPercent) >= 1)
      {
        _lastReport = now;
        _lastPercent = percent;
        return true;
      }
      return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] static TimeSpan CalcTimeRemaining(long current, long total)
    {
      double add_sec = 0;
      // The first call gives zero, because _lastCurrent starts at long.MaxValue. Readings of 1000
      // and then 3000 two seconds later, with a total of 10000, give 1000 per second and 7 seconds
      // left.
      if (current > _lastCurrent)
      {
        var timedif = DateTime.Now - _lastRemaining;
        double speed = (current - _lastCurrent) / timedif.TotalSeconds; // bytes/sec
        add_sec = (total - current) / speed;    // add seconds
      }
      _lastRemaining = DateTime.Now;
      _lastCurrent = current;
      return new TimeSpan(0, 0, (int)add_sec);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] public static string TimeRemaining(long current, long total)
    {
      string retval = string.Empty;

      var timeremaining = ReportProgressHelper.CalcTimeRemaining(current, total);
      if (timeremaining.TotalSeconds > 0)
        retval = ", " + Geo.Units.ToStringDuration(timeremaining) + " ";

      return retval;
    }
  }
}
