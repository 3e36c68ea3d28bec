using System;
using System.Linq;
using System.Runtime.CompilerServices;
using LanraVia.Geo;
using LanraVia.Localization;

namespace LanraVia.Db.Statistic
{
  /// <summary>
  /// This interface implements all functions, similar needed for routes and tracks.
  /// </summary>
  public interface IStatistic
  {
    /// <summary>
    /// Length of track in meters
    /// </summary>
    double LengthMeters { get; set; }

    /// <summary>
    /// Duration of track in seconds
    /// </summary>
    double DurationSeconds { get; set; }

    /// <summary>
    /// Start time
    /// </summary>
    DateTime StartTime { get; set; }

    /// <summary>
    /// Count of points
    /// </summary>
    int CountPoints { get; set; }
    
    /// <summary>
    /// Heartbeat and step info
    /// </summary>
    Statistics Statistics { get; set; }

    /// <summary>
    /// Read the data from XML
    /// </summary>
    string StatisticsXml { get; set; }
  }

  /// <summary>
  /// Used to get a list from SQlite containing duration, length, count of points and start time
  /// </summary>
  public class StatsManager : IStatistic
  {
    /// <summary>
    /// True if mark is Route
    /// </summary>
    private bool isroute = false;

    /// <summary>
    /// True if mark is Track
    /// </summary>
    private bool istrack = false;

    /// <summary>
    /// Statistic result
    /// </summary>
    private Statistics statistics = new Statistics();

    /// <summary>
    /// Length in meters
    /// </summary>
    public double LengthMeters { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Duration in seconds
    /// </summary>
    public double DurationSeconds { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Start time
    /// </summary>
    public DateTime StartTime { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// End time
    /// </summary>
    public DateTime EndTime { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// Count of points
    /// </summary>
    public int CountPoints { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    
    /// <summary>
    /// Info about heartbeats per minute and speeds
    /// </summary>
    public Statistics Statistics { [MethodImpl(MethodImplOptions.NoInlining)] get => this.statistics; [MethodImpl(MethodImplOptions.NoInlining)] set => this.statistics = value; }

    /// <summary>
    /// Info about heartbeats per minute and speeds as XML data
    /// </summary>
    public string StatisticsXml { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary/>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsManager()
    {
    }

    /// <summary>
    /// Copies and clones all statistics
    /// </summary>
    /// <param name="markex">The source object of the statistics</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsManager(IMarkEx markex)
    {
      // If the mark has no statistics, every value keeps its default.
      if (!(markex?.Mark is IStatistic other))
        return;

      this.LengthMeters = other.LengthMeters;
      this.DurationSeconds = other.DurationSeconds;
      this.StartTime = other.StartTime;
      this.CountPoints = other.CountPoints;

      // Cloned so later changes here do not alter the source mark's statistics.
      this.Statistics = other.Statistics.Clone();
    }

    /// <summary>
    /// Create a statistic manager object from other objects 
    /// </summary>
    /// <param name="segments"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsManager(Segments segments) : this(segments?.AllJoined()) { }

    /// <summary>
    /// Creates a statistik manager from a list of points
    /// </summary>
    /// <param name="points">List of points</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsManager(Segment points)
    {
      // A null segment leaves every value at its default.
      if (points == null)
        return;

      // statistics inits zero
      this.CountPoints = points.Count;
      this.LengthMeters = 0;
      this.DurationSeconds = 0;
      this.statistics = new Statistics();

      // Statistics only of there are any points
      if (this.CountPoints > 0)
      {
        // Start and end time
        this.StartTime = points[0].Datetime;
        this.EndTime = points[this.CountPoints - 1].Datetime;
        // Duration is the span from the first to the last timestamp in list order, pauses
        // included.
        this.DurationSeconds = (points[this.CountPoints - 1].Datetime - this.StartTime).TotalSeconds;

        // Area in km²
        this.statistics.Area = Geo.Clipping.CalcAreaKm2(points);

        // Inits per point
        this.isroute = (points[0].GetType() == typeof(RouteWaypoint));
        // Heart-rate and step figures are collected only when the first point is a Trackpoint.
        this.istrack = (points[0] as Trackpoint) != null;
        var last_osc = 0.0;

        var cHeartBeatsPerMin = 0;
        var cStepsPerMin = 0;
        // for each point
        for (var i = 0; i < this.CountPoints; i++)
        {
          // Number of point
          points[i].Pos = i + 1;

          // total distance used in each point
          if (i == 0)
          {
            // Each point stores the running path length, so the last point's value is the total
            // length.
            points[i].TotalMeters = 0;
          }
          else
          {
            var dist = Calculations.CalcDistanceMeter(points[i - 1].Coordinate, points[i].Coordinate);
            points[i].TotalMeters = points[i - 1].TotalMeters + dist;
          }

          // Duration in seconds
          points[i].TotalSeconds = (points[i].Datetime - points[0].Datetime).TotalSeconds;

          // Speeds
          this.statistics.SpeedMax = Math.Max(this.statistics.SpeedMax, points[i].Speed);
          this.statistics.SpeedMin = HelperX.MinIfNotNull(this.statistics.SpeedMin, points[i].Speed);

          // Altitude
          this.statistics.AltMax = Math.Max(this.statistics.AltMax, (int)points[i].Alt);
          // Altitude is truncated to whole meters before min and max: 12.9 counts as 12.
          this.statistics.AltMin = HelperX.MinIfNotNull(this.statistics.AltMin, (int)points[i].Alt);

          // Info about heart rate and steps are ok
          if (this.istrack)
          {
            var tp = (Trackpoint)points[i];
            this.statistics.HeartbeatsMax = Math.Max(this.statistics.HeartbeatsMax, tp.HeartBeatsPerMinute);
            this.statistics.HeartbeatsMin = HelperX.MinIfNotNull(this.statistics.HeartbeatsMin, tp.HeartBeatsPerMinute);
            this.statistics.StepsMax = Math.Max(this.statistics.StepsMax, tp.StepsPerMinute);
            this.statistics.StepsMin = HelperX.MinIfNotNull(this.statistics.StepsMin, tp.StepsPerMinute);
            cHeartBeatsPerMin = cHeartBeatsPerMin + tp.HeartBeatsPerMinute;
            cStepsPerMin = cStepsPerMin + tp.StepsPerMinute;
          }
        }

        // Length of path in meters
        this.LengthMeters = points.Last().TotalMeters;

        // Average
        if (cHeartBeatsPerMin > 0)
        {
          // Heartbeats per minute
          this.statistics.HeartbeatsAvg = cHeartBeatsPerMin / this.CountPoints;
        }

        // Integer division truncates: 60 + 61 + 62 = 183 over 3 points gives 61.
        if (cStepsPerMin > 0)
        {
          // Steps per minute
          this.statistics.StepsAvg = cStepsPerMin / this.CountPoints;
        }

        // calculate paused or moving
        for (var i = 0; i <= this.CountPoints - 2; i++)
        {
          var dist = Calculations.CalcDistanceMeter(points[i].Coordinate, points[i + 1].Coordinate);


          // For anything that is not a route, every point is cast to Trackpoint. Pairs whose
          // second point has Fp set count toward neither moving time nor altitude.
          if (!this.isroute && !((Trackpoint)points[i + 1]).Fp)
          {
            var timesec = (points[i + 1].Datetime - points[i].Datetime).TotalSeconds;

            var kmh = 0.0;
            // Zero or negative time steps count as speed 0 and go to paused time.
            if (timesec > 0)
              kmh = dist / timesec;

            // This is in m/s: 1000 m / 3600 s ≈ 0.278. For example, 50 m in 60 s is 0.83 m/s, so
            // the step counts as moving.
            var kmh_diff = 0.2776; //1km/h
            if (kmh >= kmh_diff)
            {
              this.statistics.TimeMoving = this.statistics.TimeMoving + timesec;
            }
            else
            {
              this.statistics.TimePaused = this.statistics.TimePaused + timesec;
            }

            // altitude
            var alt_diff = 10.0;
            // The reference altitude only moves after a change of more than 10 m. For example,
            // 100, 105, 112 adds one climb of 12 and resets the reference to 112, so jitter of a
            // few meters never adds up.
            if (i == 0)
              last_osc = points[i].Alt;
            var diff = points[i + 1].Alt - last_osc;
            var alt_diff_p = Math.Abs(diff);
            if (alt_diff_p > alt_diff)
            {
              last_osc = points[i + 1].Alt;
              if (diff < 0)
              {
                // hill down
                this.statistics.AltSumDown = this.statistics.AltSumDown + alt_diff_p;
              }
              else
              {
                // hill ip
                this.statistics.AltSumUp = this.statistics.AltSumUp + alt_diff_p;
              }
            }
          }

        }

        // speeds
        if (this.DurationSeconds > 0)
        {
          // Averaged over the whole duration, pauses included.
          this.statistics.SpeedAvg = LengthMeters / DurationSeconds;
        }
        if (this.statistics.TimeMoving > 0)
        {
          // Full length divided by moving time only, so this is at least SpeedAvg when any time
          // was paused.
          this.statistics.SpeedAvgMoving = LengthMeters / this.statistics.TimeMoving;
        }
      }
    }

    /// <summary>
    /// Join an other statistic
    /// </summary>
    /// <param name="otherstatistic">Statistic to join.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Join(StatsManager otherstatistic)
    {
      if (otherstatistic == null)
        return;

      // Before or after
      if (this.CountPoints == 0)
      {
        // overtake all
        this.StartTime = otherstatistic.StartTime;
        // An empty statistic takes the other's time span unchanged; otherwise the span is widened
        // to cover both.
        this.EndTime = otherstatistic.EndTime;
      }
      else if (otherstatistic.CountPoints > 0)
      {
        if (otherstatistic.StartTime < this.StartTime)
          this.StartTime = otherstatistic.StartTime;
        if (otherstatistic.EndTime > this.EndTime)
          this.EndTime = otherstatistic.EndTime;
      }

      this.LengthMeters += otherstatistic.LengthMeters;
      // Durations are summed, not taken from the combined span, so gaps between parts are not
      // counted.
      this.DurationSeconds += otherstatistic.DurationSeconds;
      this.CountPoints += otherstatistic.CountPoints;

      var priv = this.statistics;
      priv.Join(otherstatistic.Statistics);
    }

    /// <summary>
    /// Get a summary text
    /// </summary>
    public string Summary
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // With 0 or 1 point there are no lengths or speeds, so a short text is returned.
        if (this.CountPoints == 0)
        {
          return AppResources.TextEmpty;
        }

        if (this.CountPoints == 1)
        {
          return "One point at " + this.StartTime.ToLocalTime();
        }

        if (this.isroute)
        {
          return string.Format(AppResources.TextRouteSummary, this.CountPoints,
            this.LengthMeters.ToStringDist(false, false, false, false),
            this.DurationSeconds.ToStringDuration(), this.StartTime.ToLocalTime());
        }
        else
        {
          // A track without a time span shows dashes instead of times and speed; climbs and
          // descents are still shown.
          if (this.DurationSeconds == 0)
          {
            return
              string.Format(
                AppResources.TextTrackSummary, this.CountPoints,
                this.LengthMeters.ToStringDist(false, false, false, false),
                "-",
                "-") +
              ", " +
              string.Format(
                AppResources.TextTrackSummaryEx, "-", "-", "-",
                this.Statistics.AltSumUp.ToStringAlt(false),
                this.Statistics.AltSumDown.ToStringAlt(false));
          }
          else
          {
            return
              string.Format(
                AppResources.TextTrackSummary, this.CountPoints,
                this.LengthMeters.ToStringDist(false, false, false, false),
                this.DurationSeconds.ToStringDuration(),
                this.StartTime.ToLocalTime() + ", End " + this.EndTime.ToLocalTime()) +
              ", " +
              string.Format(
                AppResources.TextTrackSummaryEx, this.Statistics.TimeMoving.ToStringDuration(),
                this.Statistics.TimePaused.ToStringDuration(),
                this.Statistics.SpeedAvg.ToStringSpeed(false, true), this.Statistics.AltSumUp.ToStringAlt(false),
                this.Statistics.AltSumDown.ToStringAlt(false));
          }
        }
      }
    }

    /// <summary>
    /// Init the length in meters and the count of points from a
    /// "summary" string from database row
    /// </summary>
    /// <param name="mark">The mark to get the estimated data from</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public StatsManager(IMark mark)
    {
      // A missing summary leaves every value at zero.
      if (string.IsNullOrEmpty(mark.Summary))
        return;

      // Any parse failure leaves the values read so far and is otherwise ignored.
      try
      {
        // The summary is split on commas. For routes, the kilometers are at index 0 and the count
        // is at index 1, or at index 2 when there are three or more parts. For tracks, the count
        // is at index 0 and the kilometers at index 1. Kilometers are stored, so "2.5" becomes
        // 2500 m.
        var sp = mark.Summary.Split(new[] { ',' });
        if (mark is Route)
        {
          this.isroute = true;
          if (sp.Length == 2)
          {
            this.CountPoints = sp[1].StringToInt();
            this.LengthMeters = sp[0].StringToDouble() * 1000;
          }
          if (sp.Length >= 3)
          {
            this.CountPoints = sp[2].StringToInt();
            this.LengthMeters = sp[0].StringToDouble() * 1000;
          }
        }
        else if (mark is Track)
        {
          if (sp.Length >= 2)
          {
            this.CountPoints = sp[0].StringToInt();
            this.LengthMeters = sp[1].StringToDouble() * 1000;
          }
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Update a tracks statistic mostly used outside the main thread
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UpdateTrackStatistic(IMarkEx markex)
    {
      UpdateTrackStatistic(markex.Mark, markex.Track);
    }

    /// <summary>
    /// Update a mark statistic mostly used outside the main thread
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool UpdateTrackStatistic(IMark mark, Segments points)
    {
      var stattemp = new StatsManager(points);
      // Compared before the overwrite, so the result tells the caller whether the summary text
      // changed.
      var calcneeded = mark.Summary != stattemp.Summary;

      mark.Summary = stattemp.Summary;
      stattemp.CopyStatistics(mark as IStatistic);

      return calcneeded;
    }

    /// <summary/>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void UpdateTrackStatisticAddNewPoint(IMarkEx markex)
    {
      var stats = markex.Mark as IStatistic;
      // With fewer than 2 points there is no previous point to extend from, so everything is
      // recomputed.
      if (stats.CountPoints < 2)
      {
        UpdateTrackStatistic(markex);
      }
      else
      {
        // Only length, duration and count are extended from the last two points. Speeds, altitudes
        // and area keep their older values until a full update.
        var cnt = markex.Track.CountPoints;

        // Both points are in the same thread - so we can use this simple algorithm
        var lastpt = markex.Track.GetPoint(cnt - 2);
        var newpt = markex.Track.GetPoint(cnt - 1);

        var distance = Calculations.CalcDistanceMeter(lastpt.Coordinate, newpt.Coordinate);
        var timesec = (newpt.Datetime - lastpt.Datetime).TotalSeconds;

        stats.DurationSeconds += timesec;
        stats.LengthMeters += distance;
        stats.CountPoints = cnt;
      }

      // Summary update not by join, but reuse it
      markex.Mark.Summary = string.Format(AppResources.TextTrackSummary, stats.CountPoints, stats.LengthMeters.ToStringDist(false, false, false, false), stats.DurationSeconds.ToStringDuration(), markex.Track.FirstPoint.Datetime.ToLocalTime());
    }

    /// <summary>
    /// Get the label to show in the map if needed
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static string GetLabel(IMarkEx markex)
    {
      var txt = string.Empty;
      // The mark must implement both IMarkStyle and IStatistic, or the cast or access fails.
      var flags = ((IMarkStyle)markex.Mark).MarkStyleEx.LabelStatsFlags;
      var statistics = markex.Mark as IStatistic;

      // Each set flag adds its own line, in the order area, length, count, duration.
      if (flags.HasFlag(EnumsConsts.eStatisticFlags.Area))
      {
        HelperX.AddLine(ref txt, statistics.Statistics.Area.ToStringArea(false));
      }

      if (flags.HasFlag(EnumsConsts.eStatisticFlags.Length))
      {
        HelperX.AddLine(ref txt, statistics.LengthMeters.ToStringDist(false, false, false, false));
      }

      if (flags.HasFlag(EnumsConsts.eStatisticFlags.CountPoints))
      {
        HelperX.AddLine(ref txt, "#" + statistics.CountPoints);
      }

      if (flags.HasFlag(EnumsConsts.eStatisticFlags.Duration))
      {
        HelperX.AddLine(ref txt, statistics.DurationSeconds.ToStringDuration());
      }

      return txt;
    }
  }
}

namespace LanraVia.Db
{
  /// <summary>
  /// handle duplicate rows
  /// </summary>
  /// <param name="message">text to show the duplicate object</param>
  /// <param name="selection">select on duplicate row</param>
  /// <returns>How to handle the problem with the duplicate row(s)</returns>
  public delegate DuplicateConflicts.Solution HandleDuplicateDelegate(string message, Selection selection);
}
