/*
 * Turns each incoming position into app state: the Location setter skips near-duplicate fixes,
 * updates travelled distance and inclination, stores the fix in settings, adds trackpoints through
 * Viewmodel and queues the fix for timed sharing through a REST client. Events report new
 * locations, status changes, saved trackpoints and share attempts. IsOk gates all of this
 * processing. IsFirstpoint marks where a tracklog segment starts and stops distance being added.
 */
using LanraVia.Db;
using LanraVia.Geo;
using System;

namespace LanraVia.Geo
{
    public class CurrentLocation
    {
        /// <summary>
        /// Must be assigned before tracklogging stores a point, because AddPosToTracklog calls it
        /// directly.
        /// </summary>
        public ViewModel Viewmodel;
        public delegate void NewLocationDelegate(Coordinate newlocation);
        public event NewLocationDelegate OnNewLocation;
        public delegate void NewStatusDelegate(eStatus newstatus);
        public event NewStatusDelegate OnNewStatus;
        public delegate void NewTrackpointSavedDelegate();
        public event NewTrackpointSavedDelegate OnNewTrackpointSaved;
        AppSettings _settings;
        public delegate void LocationSharedDelegate();
        public event LocationSharedDelegate OnLocationShared;
        /// <summary>
        /// Grows only by distances measured while IsFirstpoint is false, so the step to the first
        /// point of a run is not counted.
        /// </summary>
        double _distanceTravelledMeter;
        public double DistanceTravelledMeter
        {
            get { return _distanceTravelledMeter; }
            set { _distanceTravelledMeter = value; }
        }
        Live.Azure.AzureRestClient _shareClient;
        public Live.Azure.AzureRestClient ShareClient
        {
            get
            {
                // Created on first use, then reused for every share call.
                if (_shareClient == null)
                {
                    _shareClient = new Live.Azure.AzureRestClient();
                }
                return _shareClient;
            }
        }

        public enum eStatus
        {
            Importing = -4,
            Disabled = -3,
            Mock = -2,
            Error = -1,
            Unknown = 0,
            NoData = 1,
            Connecting = 2,
            Ok = 3,
        }
        Helper.Timer _shareTimer;
        int _timerIntervall;
        private bool _isFirstpoint = true;
        public CurrentLocation(AppSettings Settings)
        {
            _settings = Settings;
            // Starting from the last saved location lets the first new fix be measured against it.
            _location = Settings.MyLastLocation;
            _lastloc = _location;
            _status = eStatus.Unknown;
            this.Importing = false;
        }
        eStatus _status;
        public eStatus Status
        {
            get { return _status; }
            set
            {
                // The event fires only on a real change, so setting the same status twice notifies
                // once.
                if (this._status != value)
                {
                    this._status = value;
                    if (OnNewStatus != null)
                    {
                        OnNewStatus(_status);
                    }
                }
            }
        }
        Coordinate _location;
        Coordinate _newlocation = null;
        Coordinate _lastloc;
        public Coordinate Location
        {
            get { return _location; }
            set
            {
                // Fixes that Coordinate.IsCoordinatesClose rates as close to the current one only
                // refresh its timestamp and raise no event.
                if (!Coordinate.IsCoordinatesClose(_location, value, 1e-05, 1d))
                {
                    _location = value;
                    if (IsOk)
                    {
                        var dist = Calculations.CalcDistanceMeter(_lastloc, _location);

                        // A jump over 10 km faster than 300 m/s is treated as a new start. For
                        // example, 15000 m in 30 s is 500 m/s, so it is kept out of
                        // DistanceTravelledMeter.
                        if (dist > 10000)
                        {
                            if (Calculations.CalSpeedMeterSec(_lastloc, _location, dist) > 300)
                            {
                                IsFirstpoint = true;
                            }
                            _location.More.Inclination = 0;
                        }
                        else
                        {
                            // Grade in percent, computed only between 1 m and 1 km. For example, a
                            // 5 m drop over 200 m gives floor(2.5) = 2.
                            if (dist < 1000 && dist > 1)
                            {
                                var h = _lastloc.Altitude - _location.Altitude;
                                _location.More.Inclination = (int)Math.Abs(Math.Floor(h / dist * 100));
                            }
                        }
                        if (!IsFirstpoint)
                        {
                            DistanceTravelledMeter += dist;
                        }
                        // Updated on every accepted fix, including first points, so the next
                        // distance is measured from here.
                        _lastloc = _location;

                        _settings.MyLastLocation = _location;
                        // TracklogResolutionNewPosition decides whether the fix moved far enough
                        // for a new trackpoint.
                        if (_settings.TracklogActive && Calculations.TracklogResolutionNewPosition(_location, _settings.TracklogResolution))
                        {
                            AddPosToTracklog();
                        }
                        if (_settings.ShareMyLocation)
                        {
                            // Only the newest unsent fix is kept, and the timer sends whichever
                            // one is pending.
                            _newlocation = _location;
                            // The timer is rebuilt whenever the setting's interval in milliseconds
                            // changes. For example, 30 seconds becomes 30000.
                            if (_shareTimer == null || _timerIntervall != _settings.ShareIntervallSeconds * 1000)
                            {
                                _timerIntervall = _settings.ShareIntervallSeconds * 1000;
                                _shareTimer = new Helper.Timer(x => UpdateAllShared(), null, 0, _timerIntervall);
                            }
                        }
                    }//end if
                    if (OnNewLocation != null)
                    {
                        OnNewLocation(_location);
                    }
                }
                else
                {
                    _location.Datetime = value.Datetime;
                }
            }
        }

        /// <summary>
        /// A share callback that does nothing while no fix is pending. OnLocationShared fires
        /// before and after the send. The fix is cleared only when the send succeeds, so a failed
        /// send is retried on a later tick with the newest fix.
        /// </summary>
        private async void UpdateAllShared()
        {
            if (_newlocation != null)
            {
                if (OnLocationShared != null)
                {
                    OnLocationShared();
                }

                var isok = await ShareClient.ShareMyLocation(_settings.ShareMyUID, _newlocation, 0, _settings.ShareMessage);
                if (isok)
                {
                    _newlocation = null;
                }

                if (OnLocationShared != null)
                {
                    OnLocationShared();
                }
            }

        }

        public Waypoint ToWaypointStart
        {
            get
            {
                return new Waypoint() { Name = "Start", Coordinate = Location, Datetime = DateTime.UtcNow, Visible = true };
            }
        }
        public bool TracklogActive
        {
            set
            {
                _settings.TracklogActive = value;
                // Turning logging on saves a point that opens a new segment. Turning it off saves
                // one last point that continues the current segment.
                if (value)
                {
                    IsFirstpoint = true;
                    if (IsOk)
                    {
                        AddPosToTracklog();
                    }
                }
                else
                {
                    IsFirstpoint = false;
                    if (IsOk)
                    {
                        AddPosToTracklog();
                    }
                }
            }
        }

        public bool IsFirstpoint { get => _isFirstpoint; set => _isFirstpoint = value; }

        void AddPosToTracklog()
        {
            // Order matters: the track is made sure to exist and fetched, then the point is added.
            // Clearing IsFirstpoint afterwards makes later points continue the same segment.
            Viewmodel.NeedNewOnlineTrack(_settings.GpsNewTracklogEachDay);
            Track tracl = Viewmodel.GetOnlineTrack(_settings.ShareMyID, true);
            Viewmodel.AddTrackPoint(tracl, Location, IsFirstpoint, true);
            IsFirstpoint = false;
            if (OnNewTrackpointSaved != null)
            {
                OnNewTrackpointSaved();
            }

        }
        bool _importing;
        public bool Importing
        {
            get { return _importing; }
            set
            {
                _importing = value;
            }
        }
        public bool IsOk
        {
            get
            {
                if (_settings.GpsActive)
                {
                    // Import mode and Mock status count as valid sources just like Ok, but
                    // GpsActive must be on and the coordinate must pass IsCoordinateOk.
                    if (Status == eStatus.Ok || Importing || Status == eStatus.Mock)
                    {
                        return Coordinate.IsCoordinateOk(Location);
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Sendet den Current-Speicher erneut, wenn IsOk
        /// </summary>
        public void ResendCurrentLocation()
        {
            // Re-raises OnNewLocation for the stored fix without changing distance, tracklog or
            // share state.
            if (IsOk)
            {
                if (OnNewLocation != null)
                {
                    OnNewLocation(_location);
                }
            }
        }
    }
}
