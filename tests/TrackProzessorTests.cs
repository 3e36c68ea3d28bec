using LanraVia;
using LanraVia.Db;
using LanraVia.Geo;
using Xunit;

// J11 track tools (TrackProzessor): reduce, join, revert, cut a track; a track to a route and back.
public class TrackProzessorTests
{
    // n points 74 m apart going east along 47 N, ids from 1, one minute apart
    static TrackEx Line(string name, int n, double lon0 = 11.0)
    {
        var seg = new Segment();
        for (int i = 0; i < n; i++)
            seg.Add(new Trackpoint { Id = i + 1, Lat = 47.0, Lon = lon0 + 0.001 * i, Datetime = new DateTime(2024, 5, 1, 10, i, 0, DateTimeKind.Utc), Fp = i == 0 });
        return new TrackEx(new Track { Name = name }) { Track = new Segments { seg } };
    }

    [Fact]
    public async Task J11_Reduce_Join_Revert_Cut()
    {
        var a = Line("a", 8);
        var said = await TrackProzessor.ReduceAsync(new Selection(a), TrackProzessor.ReduceMode.Fine, 0);
        Assert.Equal(2, a.Track.CountPoints);
        Assert.StartsWith("2 points, 0.53km", said);

        var joined = (TrackEx)await TrackProzessor.JoinTracksAsync(new Selection(new IMarkEx[] { a, Line("b", 3, 11.007) }));
        Assert.Equal(2, joined.Track.Count);
        Assert.Equal(5, joined.Track.CountPoints);
        Assert.StartsWith("Joined track", joined.Mark.Name);
        Assert.InRange(((Track)joined.Mark).LengthMeters, 675, 690);   // 7 * 76 m + 2 * 76 m

        // two segments with a gap: the reverted track has the same length
        var c = Line("c", 4);
        c.Track.Add(Line("c2", 4, 11.01).Track[0]);
        LanraVia.Db.Statistic.StatsManager.UpdateTrackStatistic(c);
        var length = ((Track)c.Mark).LengthMeters;
        await TrackProzessor.RevertTrack(new Selection(c));
        Assert.Equal(11.013, c.Track.FirstPoint.Longitude, 6);
        Assert.True(((Trackpoint)c.Track.GetPoint(0)).Fp);
        Assert.Equal(length, ((Track)c.Mark).LengthMeters, 3);

        var d = Line("d", 5);
        var second = TrackProzessor.Cut(d, (Trackpoint)d.Track.GetPoint(2));
        Assert.Equal(("d-1", 3), (d.Mark.Name, d.Track.CountPoints));
        Assert.Equal(("d-2", 3), (second.Mark.Name, second.Track.CountPoints));
        Assert.Equal(d.Track.LastPoint.Longitude, second.Track.FirstPoint.Longitude);
    }

    [Fact]
    public async Task J11_TrackToRoute_AndBack()
    {
        var routes = await TrackProzessor.ToRoute(new Selection(Line("t", 4)));
        var route = (RouteEx)routes.Single();
        Assert.Equal(4, route.RWPs.Count);
        Assert.True(route.Profile.IsOffroad);
        Assert.False(route.NeedRecalc);
        Assert.InRange(((Route)route.Mark).LengthMeters, 225, 230);

        var tracks = await TrackProzessor.ToTrack(routes);
        var track = (TrackEx)tracks.Single();
        Assert.Equal("t", track.Mark.Name);
        Assert.Equal(4, track.Track.CountPoints);
        // Too few points to reduce to two: the route's line is taken as it is.
        Assert.Equal(4, ((TrackEx)(await TrackProzessor.ToTrack(routes, 2)).Single()).Track.CountPoints);
    }
}
