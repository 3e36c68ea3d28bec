using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LanraVia.Geo;
using LanraVia.Localization;

namespace LanraVia.Db.Statistic
{
  /// <summary>
  /// Advanced statistics for Tracks and Routes.
  /// </summary>
  public class Statistics
  {
    /// <summary>
    /// Possible statistics for the tracks.
    /// </summary>
    public static Dictionary<EnumsConsts.eStatisticFlags, string> TrackStatFlagsLabels { [MethodImpl(MethodImplOptions.NoInlining)] get; } =
      new Dictionary<EnumsConsts.eStatisticFlags, string>
      {
        { EnumsConsts.eStatisticFlags.Length, AppResources.TextLength },
        { EnumsConsts.eStatisticFlags.CountPoints, AppResources.TextCount },
        { EnumsConsts.eStatisticFlags.Area, AppResources.TextArea }
      };

    /// <summary>
    /// Possible statistics for routes.
    /// </summary>
    public static Dictionary<EnumsConsts.eStatisticFlags, string> RouteStatFlagsLabels { [MethodImpl(MethodImplOptions.NoInlining)] get; } =
      new Dictionary<EnumsConsts.eStatisticFlags, string>
      {
        { EnumsConsts.eStatisticFlags.Length, AppResources.TextLength },
        { EnumsConsts.eStatisticFlags.CountPoints, AppResources.TextCount },
        { EnumsConsts.eStatisticFlags.Duration, AppResources.TextDuration }
      };

    /// <summary/>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Statistics()
    {
    }

    /// <summary>
    /// Make a deep copy of a statistics object.
    /// </summary>
    /// <returns>Other statistics with the same content.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Statistics Clone()
    {
      // All members are int or double, so the memberwise copy is fully independent of the source.
      return (Statistics)this.MemberwiseClone();
    }

    /// <summary>
    /// Get the wanted label
    /// </summary>
    /// <param name="markex">The object with Markstyle</param>
    /// <returns>The wanted content of the label</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public string Label(IMarkEx markex)
    {
      // Only marks that carry a style can have a label; anything else, including a null mark,
      // gives an empty text.
      if (!(markex?.Mark is IMarkStyle style))
        return string.Empty;

      var msy = style.MarkStyleEx;

      if (!msy.LabelStatsShow)
        return string.Empty;

      // Area takes precedence: when its flag is set, no other flag is shown.
      if (msy.LabelStatsFlags.HasFlag(EnumsConsts.eStatisticFlags.Area))
      {
        return this.Area.ToStringArea(false);
      }

      if (msy.LabelStatsFlags > 0)
      {
        // Any other flag combination is shown as the values of the mark, a line each.
        return StatsManager.GetLabel(markex);
      }

      return string.Empty;
    }

    /// <summary>
    /// Adds the statistic of an other object
    /// </summary>
    /// <param name="othermore">statistic to join with</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Join(Statistics othermore)
    {
      // Minimum and maximum combine as the extremes of both sides.
      this.SpeedMin = HelperX.MinIfNotNull(this.SpeedMin, othermore.SpeedMin);
      this.SpeedMax = Math.Max(this.SpeedMax, othermore.SpeedMax);
      // Averages are the plain mean of the two sides, unweighted by duration or point count: 4 m/s
      // and 6 m/s give 5 m/s, even if one side lasted ten times longer.
      this.SpeedAvg = (this.SpeedAvg + othermore.SpeedAvg) / 2;
      this.SpeedAvgMoving = (this.SpeedAvgMoving + othermore.SpeedAvgMoving) / 2;

      this.AltMin = HelperX.MinIfNotNull(this.AltMin, othermore.AltMin);
      this.AltMax = Math.Max(this.AltMax, othermore.AltMax);

      // Climbs, descents, times and area are sums, so joining an empty statistic leaves them
      // unchanged.
      this.AltSumUp = this.AltSumUp + othermore.AltSumUp;
      this.AltSumDown = this.AltSumDown + othermore.AltSumDown;

      this.TimeMoving = this.TimeMoving + othermore.TimeMoving;
      this.TimePaused = this.TimePaused + othermore.TimePaused;

      this.HeartbeatsMin = HelperX.MinIfNotNull(this.HeartbeatsMin, othermore.HeartbeatsMin);
      this.HeartbeatsMax = Math.Max(this.HeartbeatsMax, othermore.HeartbeatsMax);
      // Integer averages truncate: 71 and 72 give 71.
      this.HeartbeatsAvg = (this.HeartbeatsAvg + othermore.HeartbeatsAvg) / 2;
      this.StepsMin = HelperX.MinIfNotNull(this.StepsMin, othermore.StepsMin);
      this.StepsMax = Math.Max(this.StepsMax, othermore.StepsMax);
      this.StepsAvg = (this.StepsAvg + othermore.StepsAvg) / 2;
      this.Area = this.Area + othermore.Area;
    }

    /// <summary>
    /// Minimum speed in m/s
    /// </summary>
    public double SpeedMin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Maximum speed in m/s
    /// </summary>
    public double SpeedMax { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Average speed in m/s over the whole duration
    /// </summary>
    public double SpeedAvg { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Average speed while moving
    /// </summary>
    public double SpeedAvgMoving { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Summed altitude of all climbs
    /// </summary>
    public double AltSumUp { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Summed altitude of all descents
    /// </summary>
    public double AltSumDown { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Lowest altitude
    /// </summary>
    public double AltMin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Highest altitude
    /// </summary>
    public double AltMax { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Seconds of moving (Track only)
    /// </summary>
    public double TimeMoving { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Seconds of paused (Track only)
    /// </summary>
    public double TimePaused { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Lowest heartbeat per minute
    /// </summary>
    public int HeartbeatsMin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Highest heartbeat per minute
    /// </summary>
    public int HeartbeatsMax { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Average heartbeats per minute
    /// </summary>
    public int HeartbeatsAvg { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Lowest steps per minute
    /// </summary>
    public int StepsMin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Highest steps per minute
    /// </summary>
    public int StepsMax { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Average steps per minute
    /// </summary>
    public int StepsAvg { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Area in km²
    /// </summary>
    public double Area { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
  }
}
