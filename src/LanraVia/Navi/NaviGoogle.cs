/*
 * Builds a Google Directions request from the stations and turns its JSON answer into the route
 * line and the direction list that NaviOnline works with. Request sends the first station as
 * origin, the last as destination and the inner ones as waypoints, with the travel mode taken from
 * the profile. Parse checks the answer's status, decodes the first route's overview polyline into
 * the track, then walks each leg's steps. It keeps running meter and second totals so every
 * direction carries its distance and time from the start. It expects leg i to begin at
 * stations[i].
 */
using System.Collections.Generic;
using System.Linq;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Navi.Profiles;
using Newtonsoft.Json.Linq;

namespace LanraVia.Navi
{
    /// <summary>The Google Directions online routing engine.</summary>
    public class NaviGoogle : NaviOnline
    {
        const string BASEURL = "https://maps.googleapis.com/maps/api/directions/json?origin={0}&destination={1}&waypoints={2}&mode={3}&key=YOUR_GOOGLE_API_KEY";

        public NaviGoogle(Route route, List<RouteWaypoint> rwps) : base(route, rwps)
        {
        }

        protected override string Service => "Google";

        /// <summary>
        /// Walking is checked before bicycle, and any other profile drives; with only two stations
        /// Skip(1).Take(0) leaves the waypoints empty, and with A, B, C only B goes into waypoints.
        /// </summary>
        protected override string Request(List<RouteWaypoint> stations, Profile profile)
            => string.Format(BASEURL, LatLon(stations[0]), LatLon(stations.Last()), string.Join("|", stations.Skip(1).Take(stations.Count - 2).Select(LatLon)),
                profile.IsWalking ? "walking" : profile.IsBicycle ? "bicycling" : "driving");

        protected override List<RouteWaypoint> Parse(JObject answer, List<RouteWaypoint> stations, Segment track)
        {
            // A status other than OK throws the service's error_message, or the bare status when
            // that is missing.
            if ((string)answer["status"] != "OK")
                throw new System.Exception((string)answer["error_message"] ?? (string)answer["status"]);
            var route = answer["routes"][0];
            // Only routes[0] and its overview line are used; the steps' own polylines are not
            // read.
            GooglePoly.DecodePolyline((string)route["overview_polyline"]["points"]).ForEach(track.Add);

            // Each leg starts at its station; the first step's instruction is the station's, each further step a turn.
            var directions = new List<RouteWaypoint>();
            double meters = 0, seconds = 0;
            var legs = route["legs"].ToList();
            for (int i = 0; i < legs.Count; i++)
            {
                foreach (var step in legs[i]["steps"])
                {
                    // The first step of leg 0 gives the Start and the first step of each further
                    // leg an Intermediate; a step without a maneuver goes through ToManeuver(null)
                    // and becomes Straight.
                    if (step == legs[i]["steps"].First)
                        Station(directions, stations[i], i == 0 ? eManeuver.Start : eManeuver.Intermediate, (string)step["html_instructions"], meters, seconds);
                    else
                        Turn(directions, (double)step["start_location"]["lat"], (double)step["start_location"]["lng"], ToManeuver((string)step["maneuver"]), (string)step["html_instructions"], meters, seconds);
                    // Totals grow only after the direction is made, so each one holds the distance
                    // up to its step's start: steps of 200 m and 300 m put 200 on the second.
                    meters += (double)step["distance"]["value"];
                    seconds += (double)step["duration"]["value"];
                }
            }
            // A null info keeps the destination's own Info, and its totals cover all steps.
            Station(directions, stations.Last(), eManeuver.Destination, null, meters, seconds);
            return directions;
        }
    }
}
