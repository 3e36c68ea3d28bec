/*
 * Turns the points of a track or route into an x/y profile and maps it onto the pixel areas of a
 * diagram. CreateCurve walks every point once, computing x (point index, cumulative meters, or
 * seconds since the first point) and y (altitude or speed). It stores these values together with
 * padded min/max bounds, a y number format and the axis captions. The public methods scale the
 * stored values into a DiagramPart with fx = Width/(maxX-minX) and fy = Height/(maxY-minY),
 * measuring y upward from _y0. Setting ModeX, ModeY or YStart0 reruns CreateCurve, so the bounds
 * always match the current modes.
 */
using System;
using System.Collections.Generic;
using LanraVia.Geo;
using LanraVia.Db;
using LanraVia.Localization;
using System.Runtime.CompilerServices;

namespace LanraVia.Xy
{
    public class Curve
    {
        private Segments _segments;
        /// <summary>
        /// Row 0 holds x and row 1 holds y, with one column per point in the order CreateCurve
        /// visits them. That column index also addresses _segments.GetPoint.
        /// </summary>
        private double[,] _graphPoints;

        private string _formatY;
        private XAxisMode _modeX;
        private YAxisMode _modeY;
        private DateTime _t0;
        /// <summary>
        /// Lower y bound after padding and the YStart0 adjustment; a y value equal to it maps to
        /// pixel 0.
        /// </summary>
        private double _y0;

        private double _minX;
        private double _minY;
        private double _maxX;
        private double _maxY;
        private bool _yStarts0;
        public IMark Mark { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]private set; }

        private string _labelX;
        private string _labelY;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateCursor(ref CurvePointInfo cursor, DiagramPart graph)
        {
            // A cursor at data (0,0) is treated as unset and left unchanged, including its Ok
            // flag.
            if (cursor.X == 0 && cursor.Y == 0)
                return;

            double fy = graph.Height / (_maxY - _minY);
            double fx = graph.Width / (_maxX - _minX);

            // Recomputes the pixels from the cursor's stored data values, so the cursor follows a
            // new graph size or new bounds.
            cursor.UiY = (cursor.Y - _y0) * fy;
            cursor.UiX = cursor.X * fx;

            cursor.Ok = true;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public CurvePointInfo GetCurvePointInfoIndex(int index, DiagramPart graph)
        {
            CurvePointInfo info = new CurvePointInfo();

            // The index must lie in 0..n-1. It selects both the stored values and the source
            // point, so no interpolation happens here.
            info.Pos1 = index;

            double fy = graph.Height / (_maxY - _minY);
            double fx = graph.Width / (_maxX - _minX);

            info.X = _graphPoints[0, index];
            info.UiX = info.X * fx;

            info.Y = _graphPoints[1, index];
            info.UiY = (info.Y - _y0) * fy;

            info.Coordinate = _segments.GetPoint(index).Coordinate;

            info.LabelX = FormatX(info.X, false);
            info.LabelY = FormatY(info.Y, false);
            info.Ok = true;

            return info;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CurvePointInfo GetCurvePointInfo(double uix, DiagramPart graph)
        {
            CurvePointInfo info = new CurvePointInfo();

            double fy = graph.Height / (_maxY - _minY);
            double fx = graph.Width / (_maxX - _minX);
            // Inverts the x scaling. With Width 600 and an x range of 0..3600, pixel 150 becomes
            // 900 seconds.
            info.X = uix / fx;
            info.UiX = uix;

            int n = _graphPoints.GetLength(1);

            // Takes the first stored x greater than the target, which relies on x ascending. If no
            // point lies beyond the target, Ok stays false and the info carries only X and UiX.
            for (int i = 1; i < n; i++)
                if (_graphPoints[0, i] > info.X)
                {
                    // Fraction of the way from point i-1 to point i. With x values 100 and 200 and
                    // a target of 125, f is 0.25.
                    double f = (info.X - _graphPoints[0, i - 1]) / (_graphPoints[0, i] - _graphPoints[0, i - 1]);

                    info.Y = _graphPoints[1, i - 1] + (_graphPoints[1, i] - _graphPoints[1, i - 1]) * f;
                    info.UiY = (info.Y - _y0) * fy;

                    IMarkPoint p1 = _segments.GetPoint(i - 1);
                    IMarkPoint p2 = _segments.GetPoint(i);

                    double lat, lon, alt;

                    // Latitude, longitude and altitude are interpolated with the same fraction, so
                    // the map position matches the cursor's spot on the curve.
                    lat = p1.Lat + (p2.Lat - p1.Lat) * f;
                    lon = p1.Lon + (p2.Lon - p1.Lon) * f;
                    alt = p1.Alt + (p2.Alt - p1.Alt) * f;

                    info.Coordinate = new Coordinate(lat, lon, alt, 0, 0);

                    info.LabelX = FormatX(info.X, false);
                    info.LabelY = FormatY(info.Y, false);

                    // Pos1 is whichever neighbour is nearer. At f = 0.25 that is i-1.
                    if (f < 0.5)
                        info.Pos1 = i - 1;
                    else
                        info.Pos1 = i;

                    info.Ok = true;
                    break;
                }

            return info;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double[,] GetCurvePoints(DiagramPart graph)
        {
 
            double fx = graph.Width / (_maxX - _minX);
            double fy = graph.Height / (_maxY - _minY);

            int n = _graphPoints.GetLength(1);
            double[,] result = new double[2, n];

            for (int i = 0; i < n; i++)
            {
                // x is multiplied only and not shifted by _minX, so pixel 0 corresponds to data x
                // = 0.
                result[0, i] = _graphPoints[0, i] * fx;
                // y grows upward from _y0. The array is not flipped for top-down screens;
                // DiagramExtensions.Mirror can do that.
                result[1, i] = (_graphPoints[1, i] - _y0) * fy;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Segment GetCurveSegment(DiagramPart graph)
        {
            double fx = graph.Width / (_maxX - _minX);
            double fy = graph.Height / (_maxY - _minY);


            int n = _graphPoints.GetLength(1);
            Segment result = new Segment();

            for (int i = 0; i < n; i++)
            {
                Trackpoint tp;

                IMarkPoint p = _segments.GetPoint(i);

                // Trackpoint sources go through Clone before Lat/Lon are reassigned. Other point
                // types get a new Trackpoint that carries only their Coordinate.
                if (p is Trackpoint)
                    tp = (p as Trackpoint).Clone as Trackpoint;
                else
                {
                    tp = new Trackpoint();
                    tp.Coordinate = p.Coordinate;
                }

                // Lat and Lon are reused for pixel y and pixel x, so the result can be handled
                // like a track segment.
                tp.Lat = (_graphPoints[1, i] - _y0) * fy;
                tp.Lon = _graphPoints[0, i] * fx;

                result.Add(tp);
            }

            return result;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<AxisLabel> GetLabelsX(DiagramPart xaxis)
        {
            List<AxisLabel> list = new List<AxisLabel>();

            // The first entry is the axis caption. The tick labels follow it.
            list.Add(new AxisLabel() { Label = _labelX, IsDescription = true});

            double range;

            {
                range = _maxX - _minX;

                // Aims for about one label per 150 px; an axis 600 px wide gives 5 steps.
                double targetSteps = xaxis.Width / 150 + 1;

                float scale = 1;

                // Time axes pick steps in seconds under 4 minutes, in minutes under 4 hours, and
                // in hours beyond that, so ticks land on whole units. For example, a range of 3600
                // s on 600 px gives 60/5 = 12, which rounds to 10, so the step is 600 s.
                if (_modeX == XAxisMode.Time || _modeX == XAxisMode.Duratation)
                {
                    if (range < 240)
                        scale = 1;
                    else if (range < 14400)
                        scale = 60;
                    else
                        scale = 3600;
                }
                float stepsize = CalculateStepSize((float)range / scale, (float)targetSteps) * scale;

                // The int cast truncates toward zero. The check that follows steps back once for
                // negative values, so x never starts above _minX.
                float x = ((int)(_minX / stepsize)) * stepsize;

                if (x > _minX)
                    x -= stepsize;

                // Rounded up to a step multiple at or beyond _maxX. The outer labels can therefore
                // sit beyond the axis ends.
                float x2 = ((int)(_maxX / stepsize)) * stepsize;

                if (x2 < _maxX)
                    x2 += stepsize;

                // Label positions use i*kf without subtracting _minX, the same mapping as
                // GetCurvePoints.
                double kf = xaxis.Width / range;

                for (float i = x; i <= x2; i += stepsize)
                    list.Add(new AxisLabel() { UIPos = i * kf, Label = FormatX(i, true) });
                
            }
            return list;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<AxisLabel> GetLabelsY(DiagramPart yaxis)
        {
            List<AxisLabel> list = new List<AxisLabel>();

            list.Add(new AxisLabel() { Label = _labelY, IsDescription = true });


            double range = _maxY - _minY;

            // Aims for about one label per 60 px. For example, a y range of 97..203 on 300 px
            // gives 106/6 ≈ 17.7, which becomes a step of 20. The labels then run from 80 to 220,
            // and the first one falls below pixel 0.
            double targetSteps = yaxis.Height / 60 + 1;

            float stepsize = CalculateStepSize((float)range, (float)targetSteps);

            float y = ((int)(_minY / stepsize)) * stepsize;

            if (y > _minY)
                y -= stepsize;

            float y2 = ((int)(_maxY / stepsize)) * stepsize;

            if (y2 < _maxY)
                y2 += stepsize;

            double kf = yaxis.Height / range;

            for (float i = y; i <= y2; i += stepsize)
                list.Add(new AxisLabel() { UIPos = (i - _y0) * kf, Label = FormatY(i, true) });

            return list;
        }

        /// <summary>
        /// Each setter rebuilds all stored points, bounds and labels at once.
        /// </summary>
        public XAxisMode ModeX { [MethodImpl(MethodImplOptions.NoInlining)] get { return _modeX; } [MethodImpl(MethodImplOptions.NoInlining)]set { _modeX = value; CreateCurve(); } }

        public YAxisMode ModeY { [MethodImpl(MethodImplOptions.NoInlining)]get { return _modeY; }[MethodImpl(MethodImplOptions.NoInlining)]set { _modeY = value; CreateCurve(); } }

        public bool YStart0 { [MethodImpl(MethodImplOptions.NoInlining)]get { return _yStarts0; } [MethodImpl(MethodImplOptions.NoInlining)]set { _yStarts0 = value; CreateCurve(); } }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Curve(TrackEx trackex, XAxisMode modex, YAxisMode modey, bool ystars0)
        {
            // A null source leaves the curve without points, bounds or Mark, because CreateCurve
            // is not run.
            if (trackex == null)
                return;

            // Mark holds a clone of the source mark with Size1 set to 20.
            Mark = trackex.Mark.Clone;

            (Mark as IMarkStyle).Size1 = 20;
            _segments = trackex.Track;

            _modeX = modex;
            _modeY = modey;
            _yStarts0 = ystars0;
            CreateCurve();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Curve(RouteEx routex, XAxisMode modex, YAxisMode modey, bool ystars0)
        {
            // Mirrors the track constructor, but takes its points and mark from a route.
            if (routex == null)
                return;

            Mark = routex.Mark.Clone;

            (Mark as IMarkStyle).Size1 = 20;
            _segments = routex.Track;

            _modeX = modex;
            _modeY = modey;
            _yStarts0 = ystars0;
            CreateCurve();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CreateCurve()
        {
            Segments s = _segments;

            double x, y;
            double dm = 0;
            _t0 = new DateTime();

            // Sentinel extremes make the first point set both the minimum and the maximum.
            _minX = double.MaxValue;
            _minY = double.MaxValue;
            _maxX = double.MinValue;
            _maxY = double.MinValue;

            int n = s.CountPoints;

            // The nested loops must visit exactly CountPoints points to fill this array.
            _graphPoints = new double[2, n];

            int point = 0;
            // prev carries across segment boundaries, so distance keeps accumulating over gaps
            // between segments.
            IMarkPoint prev = null;

            foreach (Segment segment in s)
                foreach (IMarkPoint actual in segment)
                {
                    switch (_modeX)
                    {
                        case XAxisMode.Point:
                            x = point;
                            break;

                        case XAxisMode.Distance:
                            if (point == 0)
                                dm = 0;
                            else
                            {
                                double actualdist = Calculations.CalcDistanceMeter(prev.Coordinate, actual.Coordinate);
                                dm += actualdist;
                            }
                           
                            x = dm;
                           
                            break;

                        case XAxisMode.Time:
                        // Both time modes use seconds since the first point; they differ only in
                        // how FormatX shows the value.
                        case XAxisMode.Duratation:
                            // _t0 is reset above on every rebuild and set only in the time modes,
                            // so FormatX's Time case starts from the first point's timestamp.
                            if (point == 0)
                                _t0 = actual.Datetime;

                            x = (actual.Datetime - _t0).TotalSeconds;

                            break;

                        default:
                            x = 0;
                            break;
                    }
                    switch (_modeY)
                    {
                        case YAxisMode.Altitude:
                            y = actual.Alt;
                            break;

                        case YAxisMode.Speed:
                            y = actual.Speed;
                            break;

                        default:
                            y = 0;
                            break;
                    }

                    if (x > _maxX)
                        _maxX = x;

                    if (x < _minX)
                        _minX = x;

                    if (y > _maxY)
                        _maxY = y;

                    if (y < _minY)
                        _minY = y;

                    _graphPoints[0, point] = x;
                    _graphPoints[1, point] = y;
                    point++;

                    prev = actual;
                }

            // Widens a zero x range, for example a single point at x = 0, to 0..5 so that fx stays
            // finite.
            if (_maxX - _minX == 0)
            {
                _maxX = 5;
            }

            // A flat y profile at 100 becomes 99..102.
            if (_maxY == _minY)
            {
                _minY--;
                _maxY += 2;
            }
            else
            {
                // Otherwise each side gets 3% padding, so 100..200 becomes 97..203 and the curve
                // does not touch the borders.
                double l = (_maxY - _minY) * 0.03;
                _maxY += l;
                _minY -= l;


            }

            // YStart0 lowers the bottom to 0 only when every y value is positive.
            if (_yStarts0 && _minY > 0)
                _minY = 0;

            _y0 = _minY;

            double rangeY = _maxY - _minY;

            // Fewer decimals for wider ranges; a range of 106 shows integers, and a range of 6
            // shows two decimals.
            if (rangeY < 10)
                _formatY = "0.00";
            else if (rangeY < 100)
                _formatY = "0.0";
            else
                _formatY = "0";

            switch (_modeX)
            {
                case XAxisMode.Point:
                    _labelX = "Point";
                    break;

                case XAxisMode.Distance:
                    _labelX = AppResources.NaviDistance + " " + Units.DistText;
                    break;

                case XAxisMode.Time:
                    _labelX = AppResources.ParameterTime;
                    break;

                case XAxisMode.Duratation:
                    // The caption names hh:mm because FormatX prints durations as hours and
                    // minutes.
                    _labelX = AppResources.TextDuration + " hh:mm";
                    break;
            }

            switch (_modeY)
            {
                case YAxisMode.Altitude:
                    _labelY = AppResources.ParameterAlt + Environment.NewLine + Units.AltText;
                    break;

                case YAxisMode.Speed:
                    _labelY = AppResources.ParameterSpeed + "\n" + Units.SpeedText;
                    break;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string FormatX(double value, bool no_unit)
        {
            switch (_modeX)
            {
                case XAxisMode.Point:
                    return value.ToString("0");
              
                case XAxisMode.Distance:
                    // no_unit is passed through so axis ticks can omit the unit that the caption
                    // already shows.
                    return Units.ToStringDist(value, no_unit, false);

                case XAxisMode.Time:
                    DateTime t = _t0  + TimeSpan.FromSeconds(value);
                    // Adds the elapsed seconds to the first point's timestamp, giving wall-clock
                    // time.
                    return t.ToString("HH:mm");

                case XAxisMode.Duratation:
                    t = new DateTime();
                    // Counts from the default DateTime at midnight, so 5400 s prints as 01:30.
                    t = t + TimeSpan.FromSeconds(value);
                    return t.ToString("HH:mm");
            }

            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string FormatY(double value, bool no_unit)
        {
            // no_unit is not used, because the y unit appears only in the caption.
            return value.ToString(_formatY);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private float CalculateStepSize(float range, float targetSteps)
        {
            // Snaps range/targetSteps to 1, 2 or 5 times a power of ten. For example, 0.034 has
            // magnitude -2 and mantissa 3.4, which rounds to 3 and becomes 5, giving 0.05.
            float step = range / targetSteps;

            // Normalize the step size to a human-readable value
            float magnitude = (float)Math.Floor(Math.Log10(step));

            // Calculate the step size rounded to the nearest 1, 2, or 5
            float magnitudePow = (float)Math.Pow(10, magnitude);
            // Adding 0.5 before the int cast rounds the mantissa (1 to under 10) half up to an
            // integer from 1 to 10.
            float normalizedStep = (int)((step / magnitudePow) + 0.5);

            // Adjust the normalizedStep to the nearest 1, 2, or 5
            if (normalizedStep > 5)
                normalizedStep = 10;
            else if (normalizedStep > 2)
                normalizedStep = 5;
            else if (normalizedStep > 1)
                normalizedStep = 2;

            return normalizedStep * magnitudePow;
        }
    }
}
