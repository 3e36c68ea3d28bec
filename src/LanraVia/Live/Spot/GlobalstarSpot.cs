/*
 * Fetches position messages for a shared tracker feed from a public web service and maps them onto
 * map waypoints. GetMessages downloads and deserialises the XML reply, and every caller goes
 * through it. GetAllShared builds one waypoint per message, while UpdateWaypoint refreshes one
 * waypoint whose Source string names the feed and messenger. Both store good replies in a static
 * per-feed cache, which UpdateWaypoint uses to throttle requests to one per 180 seconds. Each
 * message is kept on the waypoint's Tag so that GetLabel can rebuild its label later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Serialization;
using LanraVia.Db;
using LanraVia.Live.Spot.Xml;
using LanraVia.Geo;

namespace LanraVia.Live.Spot
{
    public class GlobalstarSpot : ILiveLocation
    {
        /// <summary>
        /// Keyed by feed id and shared by all instances; an entry is replaced only by a reply that
        /// has messages, so its answertime marks the last good download.
        /// </summary>
        private static Dictionary< string, response> _latest = new Dictionary<string, response>();
        public string LastError { get; set; }
        public static async Task<response> GetMessages(string glid,DateTime from_utc)
        {
            try
            {
                string url;

                // A default DateTime, as passed by both interface methods, has year 1, so it takes
                // the latest-messages branch; a real start time asks for the range from then until
                // now.
                if (from_utc.Year > 2000)
                {
                    string strformat = "https://api.findmespot.com/spot-main-web/consumer/rest-api/2.0/public/feed/{0}/message.xml?startDate={1}-0000&endDate={2}-0000";

                    // Format "s" yields yyyy-MM-ddTHH:mm:ss with no offset, and the template
                    // appends -0000 to both ends of the range.
                    string showflight_from = from_utc.ToString("s");
                    string showflight_to = System.DateTime.UtcNow.ToString("s");
                    url = String.Format(strformat, glid , showflight_from , showflight_to);
                }
                else
                {
                    url = String.Format("https://api.findmespot.com/spot-main-web/consumer/rest-api/2.0/public/feed/{0}/latest.xml", glid);
                }

                var download_result = await HelperWeb.DownloadAsyncResult(url, HelperWeb.eWhat.text);
                if (download_result.IsOk)
                {
                    response result;
                    Exception error;
                    // Failures are reported only through lasterror, which callers test for
                    // emptiness; exceptions, such as one from reversing a reply with no messages,
                    // end in the catch below.
                    result = HelperX.DeserialiseXmlString<response>(download_result.ResultAsString, out error);
                    result.answertime = DateTime.Now;
                    // On a service error the text and description are joined and the messages are
                    // left in reply order.
                    if (result.errors != null)
                        result.lasterror = result.errors.error?.text + " " + result.errors.error?.description;
                    else
                        Array.Reverse(result.feedMessageResponse.messages);// Reverse so most recent is first
                    return result;
                }
                else
                {
                    return new response() { lasterror = download_result.ErrorMessage};

                }
            }
            catch (Exception ex)
            {
                return new response() { lasterror = ex.Message };
            }
        }
        private class SpotSource
        {
            /// <summary>
            /// A parsed Source has the form "Spot,&lt;GLID&gt;,&lt;MessangerID&gt;"; the string
            /// constructor leaves both fields null unless there are exactly three parts and the
            /// first matches.
            /// </summary>
            internal string GLID,MessangerID;
            internal SpotSource(string glid,string messangerid)
            {
                this.GLID = glid;
                this.MessangerID = messangerid;
            }

            internal SpotSource(string mark_source)
            {
                string[] parts = mark_source.Split(new Char[] { ',' });
                if (parts.Length == 3)
                {
                    if (parts[0] == eLiveLocationServer.Spot.ToString())
                    {
                        this.GLID = parts[1];
                        this.MessangerID = parts[2];
                    }
                }
            }
            internal string Source { get { return eLiveLocationServer.Spot.ToString() + "," + this.GLID + "," + this.MessangerID; } }
        }

        /// <summary>
        /// Returns the message count, feed name and description on separate lines, or the error
        /// text if the fetch failed.
        /// </summary>
        public static async Task<string> TestConnection(string glid, DateTime from_utc)
        {
            response result = await GetMessages(glid, from_utc);
            if (String.IsNullOrEmpty(result.lasterror))
            {
                return result.feedMessageResponse.count.ToString() + " messages found for \n" +
                       result.feedMessageResponse.feed.name + "\n" +
                       result.feedMessageResponse.feed.description;
            }
            else
                return result.lasterror;
        }

        async Task<bool> ILiveLocation.UpdateWaypoint(WaypointEx wp, ReportProgressDelegate reportprogress)
        {
            try
            {
                reportprogress?.Invoke("Updating Spot " + wp.Mark.Name, eReportStatus.Busy, 0);

                // Extract the spot GLID and messageId

                SpotSource loc = new SpotSource(wp.Mark.Source);

                int refresh_limit_secs = 180;// Don't check for updates too frequently

                // With no cache entry the age is int.MaxValue, so a fetch always follows; e.g. an
                // entry 100 s old gives 80 sec till next check.
                double time_since_last_update_secs = _latest.ContainsKey(loc.GLID) ? (DateTime.Now - _latest[loc.GLID].answertime).TotalSeconds : int.MaxValue;
                if (time_since_last_update_secs < refresh_limit_secs)
                {
                    // Too soon to go again
                    reportprogress?.Invoke(String.Format("{0} sec till next check", (refresh_limit_secs - time_since_last_update_secs).ToString("0")), eReportStatus.DoneClear, 0);
                    return false;
                }

                if ((!_latest.ContainsKey(loc.GLID)) || time_since_last_update_secs >=refresh_limit_secs)
                {
                    response result = await GetMessages(loc.GLID, new DateTime() );
                    this.LastError = result.lasterror;
                    if (HasFeed(result))
                    {
                        // A failed fetch leaves the old entry and its old answertime, so the next
                        // call is past the limit and tries again at once.
                        _latest.Remove(loc.GLID);// Make sure clear out if we have a valid answer
                        _latest.Add(loc.GLID, result);
                    }
                }

                if (_latest.ContainsKey(loc.GLID) && HasFeed(_latest[loc.GLID]))
                {
                    // Messages were reversed to newest first, so the first match is this
                    // messenger's most recent position.
                    foreach (responseFeedMessageResponseMessage message in _latest[loc.GLID].feedMessageResponse.messages)
                    {
                        if (message.messengerId == loc.MessangerID)
                        {
                            reportprogress?.Invoke("", eReportStatus.Done, 0);// Nothing on status line
                            // Returns whether the waypoint actually changed, as decided by
                            // UpdateWpFromRecord.
                            return UpdateWpFromRecord(wp.Mark as Waypoint, message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                reportprogress?.Invoke(HelperX.CreateExeptionMessage(ex), eReportStatus.Error, 0);
            }
            reportprogress?.Invoke("ID not found on server", eReportStatus.Done, 0);
            return false;
        }

        private bool HasFeed(response response)
        {
            // count is parsed from the reply. A feed that reports zero messages is treated
            // the same as no feed.
            return (response!=null && response.feedMessageResponse != null && response.feedMessageResponse.count>0);
        }
        /// <summary>
        /// key is the feed id; returns null when the reply has no messages, and a good reply also
        /// fills the cache, so UpdateWaypoint calls within 180 s reuse it.
        /// </summary>
        async Task<List<Waypoint>> ILiveLocation.GetAllShared(string key, ReportProgressDelegate reportprogress)
        {
            response result = await GetMessages(key, new DateTime() );
            this.LastError = result.lasterror;
            if (HasFeed(result))
            {
                List< Waypoint> wps = new List<Waypoint>();
                foreach (responseFeedMessageResponseMessage message in result.feedMessageResponse.messages)
                {
                    wps.Add(RecordToWp(message,key,0));
                }
                _latest.Remove(key);// Make sure clear out if we have a valid answer
                _latest.Add(key, result);
                return wps;
            }
            else
            {
                reportprogress?.Invoke(this.LastError,eReportStatus.Done,0);
            }

            return null;

        }

        /// <summary>
        /// The Source written here is the same string UpdateWaypoint later parses to find this
        /// messenger again.
        /// </summary>
        private Waypoint RecordToWp(responseFeedMessageResponseMessage message, string key, int idcat)
        {
            Waypoint wp = new Waypoint()
            {
                IdCat = idcat,
                Flags = 6,
                Symbol = "g16a_arrow2",
                Source = new SpotSource(key, message.messengerId).Source,
                Color1 = HelperX.Argb2Color(255, 255, 0, 0)
            };
            // A new waypoint's Datetime differs from the message time, so this always fills in the
            // fields.
            UpdateWpFromRecord(wp, message);

            return wp;
        }
        /// <summary>
        /// The age is always shown; a battery state without GOOD and a message type without TRACK
        /// are appended, e.g. battery LOW and type OK give "name age LOW OK".
        /// </summary>
        public string GetLabel(Waypoint wp)
        {
            string wp_name = wp.Name + " " + Units.ToStringAge(wp.Datetime);

            // Tag holds a message only for waypoints filled by UpdateWpFromRecord; others get just
            // the name and age.
            responseFeedMessageResponseMessage message = wp.Tag as responseFeedMessageResponseMessage;
            if (message != null)
            {
                string mt = message.messageType;
                if (!message.batteryState.Contains("GOOD"))
                {
                    wp_name += " " + message.batteryState;
                }
                if (!mt.Contains("TRACK"))
                {
                    wp_name += " " + mt;
                }
            }
            return wp_name;
        }

        private bool UpdateWpFromRecord(Waypoint existing_wp, responseFeedMessageResponseMessage message)
        {
            // The time in seconds is cast to int before conversion.
            DateTime dtm = Calculations.ConvertUnixtime((int)message.unixTime);
            DateTime new_dtm = dtm.AddSeconds(1);// Required to keep unique
            // The stored time is compared with the message time plus one second, so a message that
            // was already applied leaves the waypoint alone and returns false.
            if (new_dtm != existing_wp.Datetime)
            {
                Coordinate c = new Coordinate(message.latitude, message.longitude, message.altitude);
                // Position is changed only for a coordinate the Coordinate type accepts, while
                // name, info and time are always updated.
                if (c.IsOk) existing_wp.Coordinate = c;

                existing_wp.Name = message.messengerName;
                existing_wp.Info = GetInfo(message);
                existing_wp.Datetime = new_dtm;

                // Needed for when we construct label back 

                existing_wp.Tag = message;

                return true;
            }
            else
                return false;

        }

        /// <summary>
        /// Joins type, an abnormal battery state and any text, e.g. "CUSTOM, LOW, at camp"; a GOOD
        /// battery and empty content are left out.
        /// </summary>
        private string GetInfo(responseFeedMessageResponseMessage message)
        {
            return
                message.messageType +
                (!message.batteryState.Contains("GOOD") ? ", " + message.batteryState : "") +
                (String.IsNullOrEmpty(message.messageContent) ? "" : ", " + message.messageContent);
        }

    }
}
