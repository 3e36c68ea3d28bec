/*
 * Builds an OSRM version 1 route request and reads its JSON answer into the route line and
 * directions. Request picks foot, bike or driving from the profile and joins the stations as
 * lon,lat pairs. It asks for the full geometry as GeoJSON together with steps. Parse checks the
 * answer code, fills the track from the geometry and walks each leg's steps. Departures become
 * stations, the last arrival becomes the destination and the other maneuvers become turns. Running
 * totals give each direction its distance and time from the start.
 */
using System.Collections.Generic;
using System.Linq;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Navi.Profiles;
using Newtonsoft.Json.Linq;

namespace LanraVia.Navi
{
    /// <summary>The OSRM online routing engine (route service, version 1).</summary>
    public class NaviOsrm : NaviOnline
    {
        const string BASEURL = "https://router.project-osrm.org/route/v1/{0}/{1}?overview=full&geometries=geojson&steps=true";

        public NaviOsrm(Route route, List<RouteWaypoint> rwps) : base(route, rwps)
        {
        }

        protected override string Service => "OSRM";

        /// <summary>
        /// The coordinate order here is longitude first, the reverse of the LatLon helper.
        /// </summary>
        protected override string Request(List<RouteWaypoint> stations, Profile profile)
            => string.Format(BASEURL, profile.IsWalking ? "foot" : profile.IsBicycle ? "bike" : "driving",
                string.Join(";", stations.Select(s => Units.FormatDouble5US(s.Lon) + "," + Units.FormatDouble5US(s.Lat))));

        protected override List<RouteWaypoint> Parse(JObject answer, List<RouteWaypoint> stations, Segment track)
        {
            // Any code other than "Ok" throws the service's message, or the bare code when that is
            // missing.
            if ((string)answer["code"] != "Ok")
                throw new System.Exception((string)answer["message"] ?? (string)answer["code"]);
            var route = answer["routes"][0];
            // Coordinates are [lon, lat], so index 0 is the longitude.
            foreach (var c in route["geometry"]["coordinates"])
                track.Add(new Trackpoint { Lon = (double)c[0], Lat = (double)c[1] });

            // OSRM gives no instruction text: it is made of the maneuver and the road's name.
            var directions = new List<RouteWaypoint>();
            double meters = 0, seconds = 0;
            var legs = route["legs"].ToList();
            for (int i = 0; i < legs.Count; i++)
            {
                foreach (var step in legs[i]["steps"])
                {
                    var m = step["maneuver"];
                    string type = (string)m["type"], modifier = (string)m["modifier"], name = (string)step["name"];
                    // Type "turn", modifier "left", name "Main St" give "turn left, Main St"; a
                    // missing modifier leaves "turn" after Trim.
                    string text = (type + " " + modifier).Trim() + (string.IsNullOrEmpty(name) ? "" : ", " + name);
                    // The depart of leg i is stations[i]. Arrivals of inner legs are skipped
                    // because the next leg's depart already adds that station. A maneuver location
                    // is [lon, lat], so the turn reads index 1 as latitude.
                    if (type == "depart")
                        Station(directions, stations[i], i == 0 ? eManeuver.Start : eManeuver.Intermediate, text, meters, seconds);
                    else if (type == "arrive" && i == legs.Count - 1)
                        Station(directions, stations.Last(), eManeuver.Destination, text, meters, seconds);
                    else if (type != "arrive")
                        Turn(directions, (double)m["location"][1], (double)m["location"][0], type.Contains("roundabout") || type == "rotary" ? eManeuver.RoundAbout : ToManeuver(modifier), text, meters, seconds);
                    // Distances are added after the direction, so each one holds the totals up to
                    // its step's start.
                    meters += (double)step["distance"];
                    seconds += (double)step["duration"];
                }
            }
            return directions;
        }
    }
}
