/*
 * Builds a Bing Maps Routes request from the route's stations and profile, and turns the JSON
 * answer into a route line and a list of stations and turns. Request uses walking or driving mode,
 * optimizing by distance for the shortest vehicle profile and by time otherwise. Parse fills the
 * given track with path points and returns the directions, each carrying the distance and time
 * already covered.
 */
using System.Collections.Generic;
using System.Linq;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Navi.Profiles;
using Newtonsoft.Json.Linq;

namespace LanraVia.Navi
{
    /// <summary>The Bing Maps Routes online routing engine.</summary>
    public class NaviBing : NaviOnline
    {
        const string BASEURL = "https://dev.virtualearth.net/REST/v1/Routes/{0}?{1}&optimize={2}&routePathOutput=Points&key=YOUR_BING_MAPS_KEY";

        public NaviBing(Route route, List<RouteWaypoint> rwps) : base(route, rwps)
        {
        }

        protected override string Service => "Bing";

        protected override string Request(List<RouteWaypoint> stations, Profile profile)
            => string.Format(BASEURL, profile.IsWalking ? "Walking" : "Driving", string.Join("&", stations.Select((s, i) => "wp." + i + "=" + LatLon(s))),
                profile.HasFlag(OptionFlags.VehicleShortest) ? "distance" : "time");

        protected override List<RouteWaypoint> Parse(JObject answer, List<RouteWaypoint> stations, Segment track)
        {
            // A missing or non-200 statusCode throws with the first errorDetails entry, or
            // statusDescription when there is none.
            if ((int?)answer["statusCode"] != 200)
                throw new System.Exception((string)answer["errorDetails"]?.FirstOrDefault() ?? (string)answer["statusDescription"]);
            // Only the first resource of the first resource set is read.
            var route = answer["resourceSets"][0]["resources"][0];
            foreach (var c in route["routePath"]["line"]["coordinates"])
                track.Add(new Trackpoint { Lat = (double)c[0], Lon = (double)c[1] });

            // A leg departs from its station; arriving at an inner station is told by the next leg's departure.
            var directions = new List<RouteWaypoint>();
            double meters = 0, seconds = 0;
            var legs = route["routeLegs"].ToList();
            for (int i = 0; i < legs.Count; i++)
            {
                foreach (var item in legs[i]["itineraryItems"])
                {
                    string type = (string)item["instruction"]["maneuverType"], text = (string)item["instruction"]["text"];
                    var p = item["maneuverPoint"]["coordinates"];
                    // Leg i's departure is station i: Start when i is 0, Intermediate otherwise.
                    // RoadNameChange counts as Straight.
                    if (type == "DepartStart")
                        Station(directions, stations[i], i == 0 ? eManeuver.Start : eManeuver.Intermediate, text, meters, seconds);
                    else if (type == "ArriveFinish")
                        Station(directions, stations.Last(), eManeuver.Destination, text, meters, seconds);
                    else if (type != "ArriveIntermediate")
                        Turn(directions, (double)p[0], (double)p[1], type == "RoadNameChange" ? eManeuver.Straight : ToManeuver(type), text, meters, seconds);
                    // Totals grow after the entry is added, so items of 1.2 km then 0.5 km give
                    // entries at 0 m and 1200 m.
                    meters += (double)item["travelDistance"] * 1000;
                    seconds += (double)item["travelDuration"];
                }
            }
            return directions;
        }
    }
}
