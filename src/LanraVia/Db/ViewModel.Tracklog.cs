using System;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>The GPS track log (CurrentLocation): the track the positions are written to while logging.</summary>
    public partial class ViewModel
    {
        Track _onlineTrack;
        bool _onlineTrackEachDay;

        /// <summary>With eachday, the log track of an earlier day is ended, so the next point starts today's track.</summary>
        public void NeedNewOnlineTrack(bool eachday)
        {
            _onlineTrackEachDay = eachday;
            if (eachday && _onlineTrack != null && _onlineTrack.Created.ToLocalTime().Date != DateTime.Now.Date)
                _onlineTrack = null;
        }

        /// <summary>The log track (named name): the one in use, else the stored one of that name (of today, when a track
        /// per day is wanted), else with create a new one; null when there is none and create is false.</summary>
        public Track GetOnlineTrack(string name, bool create)
        {
            if (_onlineTrack == null)
            {
                var stored = FindFirstMark(name, EnumsConsts.eDatatypes.Track) as Track;
                if (stored != null && (!_onlineTrackEachDay || stored.Created.ToLocalTime().Date == DateTime.Now.Date))
                    _onlineTrack = stored;
                else if (create)
                {
                    _onlineTrack = new Track { Name = name, Created = DateTime.UtcNow, Modified = DateTime.UtcNow, StartTime = DateTime.UtcNow };
                    SetDefaultCategorieIfNull(_onlineTrack);
                    SaveMark(_onlineTrack);
                }
            }
            return _onlineTrack;
        }

        /// <summary>Appends the position to the track (firstpoint: it starts a new run); with save it is stored at once,
        /// together with the track's point count.</summary>
        public Trackpoint AddTrackPoint(Track track, Coordinate location, bool firstpoint, bool save)
        {
            var point = new Trackpoint
            {
                IdParent = track.Id,
                Pos = GetNewPos(track),
                Lat = location.Latitude,
                Lon = location.Longitude,
                Alt = location.Altitude,
                Speed = location.Speed,
                Course = location.Course,
                Datetime = location.Datetime.Year > 1 ? location.Datetime : DateTime.UtcNow,
                Fp = firstpoint,
            };
            if (save)
            {
                SavePoint(point);
                track.CountPoints++;
                track.Modified = DateTime.UtcNow;
                SaveMark(track);
            }
            return point;
        }
    }
}
