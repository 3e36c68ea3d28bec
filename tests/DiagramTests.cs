/*
 * Builds a three-point track at latitude 48, 0.01° of longitude and 10 minutes apart, and checks
 * how Diagram maps it onto a 600×200 pixel plot, which axis labels it makes and what it finds
 * under a cursor. The culture is set to invariant first so labels use "." and ":".
 */
using System.Globalization;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Xy;
using Xunit;

// J17: the altitude profile diagram of a track.
public class DiagramTests
{
    static TrackEx Track()
    {
        var t0 = new DateTime(2026, 5, 1, 8, 0, 0);
        var seg = new Segment
        {
            new Trackpoint { Lat = 48, Lon = 11.00, Alt = 500, Datetime = t0 },
            new Trackpoint { Lat = 48, Lon = 11.01, Alt = 520, Datetime = t0.AddMinutes(10) },
            new Trackpoint { Lat = 48, Lon = 11.02, Alt = 510, Datetime = t0.AddMinutes(20) },
        };
        return new TrackEx(new Track { Name = "T" }) { Track = new Segments { seg } };
    }

    [Fact]
    public void J17_AltitudeOverDistance_PointsLabelsAndCursor()
    {
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var diagram = new Diagram(50, 600, 200, 30);
        var curve = new Curve(Track(), XAxisMode.Distance, YAxisMode.Altitude, false);

        // Altitudes 500..520 padded 3 % each side (499.4..520.6) onto 200 px; distance onto 600 px.
        var points = diagram.GetCurvePoints(curve);
        // The points are equally spaced, so the distances fall at 0, 300 and 600 px.
        Assert.Equal(new[] { 0f, 300f, 600f }, points.GetColumn(0).Select(v => (float)Math.Round(v, 1)));
        // Y grows with altitude: (500 − 499.4) / 21.2 × 200 ≈ 5.7, and 520 gives 194.3.
        Assert.Equal(new[] { 5.7f, 194.3f, 100f }, points.GetColumn(1).Select(v => (float)Math.Round(v, 1)));

        var labelsY = diagram.GetLabelsY(curve);
        Assert.True(labelsY[0].IsDescription);
        Assert.StartsWith("Altitude", labelsY[0].Label);
        // After the description come labels every 5 m, from 495 to 525, covering the padded range.
        Assert.Equal(new[] { "495.0", "500.0", "505.0", "510.0", "515.0", "520.0", "525.0" }, labelsY.Skip(1).Select(l => l.Label));
        var labelsX = diagram.GetLabelsX(curve);
        Assert.Equal("Distance " + Units.DistText, labelsX[0].Label);
        Assert.Equal(4, labelsX.Count - 1);

        // A cursor half way between the first two points; one past the last point finds nothing.
        var info = diagram.GetCurvePointInfo(curve, 150, 0);
        Assert.True(info.Ok);
        // At x 150 the altitude is interpolated halfway between 500 and 520, giving 510, with Pos1
        // 1 and longitude 11.005.
        Assert.Equal((510.0, 1, 11.005), (Math.Round(info.Y, 1), info.Pos1, Math.Round(info.Coordinate.Longitude, 3)));
        // x 601 is past the 600 px width, so nothing is found.
        Assert.False(diagram.GetCurvePointInfo(curve, 601, 0).Ok);

        // Over the clock time, labels every 5 minutes.
        curve.ModeX = XAxisMode.Time;
        // In time mode the 20 minutes are labelled every 5 minutes.
        Assert.Equal(new[] { "08:00", "08:05", "08:10", "08:15", "08:20" }, diagram.GetLabelsX(curve).Skip(1).Select(l => l.Label));
    }
}
