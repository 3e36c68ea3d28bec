using System.Linq;
using System.Threading.Tasks;
using CoreLocation;
using LanraVia.Db;
using LanraVia.Geo;
using QvxAppShared.Native;
using SylaNor.Maps.Dashboard;

namespace QvxAppShared
{
    /// <summary>
    /// The GPS position: the location service's fixes become the program's CurrentLocation (track log into
    /// GpsOnlineLogs, sharing, as its settings say), which hands each to the active map's GPS panel and to the guidance
    /// of the route being followed, whose status goes to the navigation panel.
    /// </summary>
    public partial class QvxApp
    {
        public static CurrentLocation CurrentLocation { get; private set; }
        /// <summary>The route being followed: AppSettings.ActiveRouteID in GpsOnlineLogs (its table Active route); null when none.</summary>
        public static RouteEx ActiveRoute { get; private set; }
        static CLLocationManager _locationManager;

        /// <summary>
        /// Makes the position at the start; the location service starts when the main window shows and the start's
        /// backup reminder has ended.
        /// </summary>
        void StartLocation()
        {
            var gpsonline = DatabaseFactory.StandardDb(DefaultDbs.DbType.GpsOnline);
            CurrentLocation = new CurrentLocation(AppSettings) { Viewmodel = gpsonline };
            CurrentLocation.OnNewLocation += NewLocation;
            _locationManager = new CLLocationManager();
            _locationManager.LocationsUpdated += (s, e) =>
            {
                CurrentLocation.Status = CurrentLocation.eStatus.Ok;
                foreach (var location in e.Locations)
                    CurrentLocation.Location = AppConverters.ToCoordinate(location);
            };
            // After the explorer's Shown handler (HostExplorer runs first): the backup closes the databases it zips.
            MainWindow.Shown += async (s, e) =>
            {
                await _startBackup;
                ActiveRoute = await LoadActiveRoute(gpsonline, AppSettings.ActiveRouteID);
                _locationManager.StartUpdatingLocation();
            };
        }

        /// <summary>The active route with its stations, calculated when its engine has no result kept.</summary>
        static async Task<RouteEx> LoadActiveRoute(ViewModel gpsonline, int id)
        {
            var route = id == 0 ? null : gpsonline.GetRoute(id);
            if (route == null)
                return null;
            var routeex = new RouteEx(route, gpsonline);
            if (!routeex.Navi.Status.ResultOk)
                await routeex.CalculateAsync(null);
            return routeex;
        }

        static void NewLocation(Coordinate newlocation)
        {
            var panels = MapsManager.Active.Panels;
            _ = panels.OfType<GpsCurrentPanel>().First().AddInfo(newlocation);
            if (ActiveRoute != null)
                _ = panels.OfType<NaviInstructionsPanel>().First().AddInfo(ActiveRoute.Navi.ProcessNewLocation(newlocation), newlocation);
        }
    }
}
