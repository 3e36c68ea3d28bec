/*
 * Fetches the latest position of a shared satellite tracker and turns it into a waypoint. Each
 * source key names a password and a share id, and is parsed into an InReachSource that is cached
 * per key so that its LastCheck time spaces out requests. ReadData downloads the share feed as
 * KML, and only the extended data of the last placemark that has any is kept. RecordToWp builds a
 * new waypoint from that data. UpdateWpFromRecord refreshes an existing waypoint only when the
 * reported time has changed.
 */
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Live.InReach.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace LanraVia.Live.InReach
{
    public class InReach : ILiveLocation
    {
        /// <summary>
        /// Holds the parsed parts of a source key and the time of its last download; Source
        /// rebuilds the key in its three-part form.
        /// </summary>
        private class InReachSource
        {
            internal string Source => eLiveLocationServer.InReach.ToString() + "," + Password + "," + MapshareId;

            internal DateTime LastCheck;

            internal string Password;

            internal string MapshareId;

            internal bool Valid;

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal InReachSource(string key)
            {
                // The password and share id cannot contain commas, because any extra comma changes
                // the part count and the key becomes invalid.
                string[] args = key.Split(',');
                if (args.Length == 3)
                {
                    // A three-part key must start with the enum name, for example "InReach,pw,abc"
                    // gives Password "pw" and MapshareId "abc"; a three-part key with any other
                    // first part falls through to invalid.
                    if (args[0] == eLiveLocationServer.InReach.ToString())
                    {
                        this.MapshareId = args[2];
                        this.Password = args[1];
                        this.Valid = true;
                        return;
                    }
                }
                // The two-part form is "password,mapshareid" with no prefix.
                if (args.Length == 2)
                {
                    this.MapshareId = args[1];
                    this.Password = args[0];
                    this.Valid = true;
                    return;
                }
                this.Valid = false;
            }
        }

        /// <summary>
        /// The cache is keyed by the raw key string, so two spellings of the same source get
        /// separate entries and separate throttle timers.
        /// </summary>
        private Dictionary<string, InReachSource> _allSources = new Dictionary<string, InReachSource>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private InReachSource GetInReachSource(string key)
        {
            // Entries are created on first use and never removed, so LastCheck survives between
            // calls for the same key.
            if (!this._allSources.ContainsKey(key))
            {
                this._allSources.Add(key, new InReachSource(key));
            }

            return this._allSources[key];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<bool> UpdateWaypoint(WaypointEx wpex, ReportProgressDelegate reportprogress)
        {
            try
            {
                reportprogress?.Invoke("Updating InReach " + wpex.Mark.Name, eReportStatus.Busy);

                Waypoint wp = wpex.Mark as LanraVia.Db.Waypoint;
                var source = GetInReachSource(wp.Source);

                // A default DateTime has year 1, so ReadData asks for the unfiltered feed.
                var records = await this.ReadData(new DateTime(), source, reportprogress);
                // A null result from ReadData, such as a throttled call, makes this return false
                // without changing the waypoint.
                return this.UpdateWpFromRecord(wp, records);
            }
            catch (Exception ex)
            {
                reportprogress?.Invoke(HelperX.CreateExeptionMessage(ex), eReportStatus.Error);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<List<Waypoint>> GetAllShared(string key, ReportProgressDelegate reportprogress)
        {
            List<Waypoint> res = new List<Waypoint>();
            // This source is built directly rather than taken from the cache, so its LastCheck
            // starts at the minimum value and the first read is never throttled here.
            var source = new InReachSource(key);

            if (!source.Valid)
            {
                reportprogress?.Invoke("Username, password wrong syntax", eReportStatus.Error);
            }
            else
            {                                
                var records = await this.ReadData(new DateTime(), source, reportprogress);

                // RecordToWp caches the key separately, and later updates are throttled through
                // that cached entry.
                LanraVia.Db.Waypoint wp = this.RecordToWp(records, key, 0);
                if (wp != null) res.Add(wp);
            }
            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetLabel(Waypoint wp)
        {
            string res = wp.Name + " " + Units.ToStringAge(wp.Datetime);
            if (wp.Tag is kmlDocumentFolderPlacemarkData[] mTag)
            {
                // A placemark counts as an emergency only when its "In Emergency" value is exactly
                // "True".
                bool EMERGENCY = mTag.First(e => e.name == "In Emergency")?.value == "True";
                if (EMERGENCY) res += " EMERGENCY";
            }
            return res;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private async Task<kmlDocumentFolderPlacemarkData[]> ReadData(DateTime fromdate, InReachSource conn, ReportProgressDelegate reportprogress)
        {
            try
            {
                int MIN_SECS = 120;//call inreach max once every 2 minutes
                // LastCheck starts at DateTime.MinValue, so the first call for a source always
                // goes through.
                var diffsecs = DateTime.UtcNow - conn.LastCheck;
                if (diffsecs.TotalSeconds < MIN_SECS)
                {
                    // For example, if the last check was 45 seconds ago, this reports "75 sec till
                    // next check" and returns null.
                    reportprogress?.Invoke(string.Format("{0} sec till next check", (MIN_SECS - diffsecs.TotalSeconds).ToString("0")), eReportStatus.DoneClear);
                    return null;
                }

                // The time is stored before the download, so a failed request also starts the
                // two-minute wait.
                conn.LastCheck = DateTime.UtcNow;

                string url;
                // Only dates after 2010 add the d1 start filter, written in the "u" format with
                // the space replaced by "T".
                if (fromdate.Year > 2010)
                {
                    string fd = fromdate.ToString("u").Replace(" ", "T");
                    url = "https://inreach.garmin.com/feed/share/{0}?d1=" + fd;
                }
                else
                {
                    url = "https://inreach.garmin.com/feed/Share/{0}";
                }

                string inreach_url = System.Uri.EscapeUriString(string.Format(url, conn.MapshareId));
                // The password is joined with the fixed user name "user" and passed as the
                // credentials string of the download.
                string base64credentials = "user:" + conn.Password;

                HelperWeb.DownloadResult dw = await HelperWeb.DownloadAsyncResult(inreach_url, HelperWeb.eWhat.text, base64credentials);

                if (!dw.IsOk)
                {
                    reportprogress?.Invoke(dw.ErrorMessage, eReportStatus.Error);
                    return null;
                }

                Exception exout;
                var kml = HelperX.DeserialiseXmlString<kml>(dw.ResultAsString, out exout);
                if (kml == null) throw new Exception("Error: no kml returned.");


                // Placemarks without extended data are skipped, and the last remaining one is
                // taken as the latest report.
                var placemarks = kml.Document.Folder?.Placemark?.Where(pm => pm.ExtendedData != null);
                if (placemarks != null)
                {
                    kmlDocumentFolderPlacemarkData[] data = placemarks.Last().ExtendedData;

                    reportprogress?.Invoke("", eReportStatus.Done);

                    return data;
                }

                kmlDocumentFolderPlacemarkData[] udata = kml.Document.Folder?.Placemark?.LastOrDefault()?.ExtendedData;
                reportprogress?.Invoke("", eReportStatus.Done);
                return udata;
            }
            catch (Exception ex)
            {
                reportprogress?.Invoke(ex.Message, eReportStatus.Error);
                return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private LanraVia.Db.Waypoint RecordToWp(kmlDocumentFolderPlacemarkData[] data, string key, int idcat)
        {
            if (data != null)
            {
                Waypoint wp = new Waypoint();

                wp.IdCat = idcat;
                wp.Flags = eWaypointFlag.Persisted | eWaypointFlag.Favourite;
                wp.Symbol = "g16a_arrow2";
                // The key is stored in its normalised three-part form, so a two-part key becomes
                // prefixed with the enum name.
                wp.Source = this.GetInReachSource(key).Source;
                wp.Color1 = HelperX.Argb2Color(255, 255, 0, 0);

                this.UpdateWpFromRecord(wp, data);

                return wp;
            }
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool UpdateWpFromRecord(Waypoint existing_wp, kmlDocumentFolderPlacemarkData[] data)
        {
            if(data == null) return false;

            // The stored Datetime was given the same one-second offset when it was set, so an
            // unchanged feed time compares equal and nothing is updated.
            DateTime iDateTime = Units.StringToDateTime(data.First(e => e.name == "Time UTC")?.value).AddSeconds(1);//add a second because of the rounding
            if (iDateTime != existing_wp.Datetime)
            {
                string iName = data.First(e => e.name == "Map Display Name")?.value;
                string iName1 = data.First(e => e.name == "Name")?.value;

                // The map display name is preferred, and the plain name is used when it is null or
                // empty.
                existing_wp.Name = (!string.IsNullOrEmpty(iName) ? iName : iName1).Trim();
                existing_wp.Info = GetInfo(data);
                existing_wp.Lat = Units.StringToDouble(data.First(e => e.name == "Latitude")?.value);
                existing_wp.Lon = Units.StringToDouble(data.First(e => e.name == "Longitude")?.value);
                existing_wp.Alt = Units.StringToDouble(data.First(e => e.name == "Elevation")?.value);
                existing_wp.Speed = Units.StringToDouble(data.First(e => e.name == "Velocity")?.value);
                existing_wp.Course = Units.StringToDouble(data.First(e => e.name == "Course")?.value);
                existing_wp.Datetime = iDateTime;
                // The raw data is kept in Tag so that GetLabel can check the emergency flag later.
                existing_wp.Tag = data;

                return true;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string GetInfo(kmlDocumentFolderPlacemarkData[] data)
        {
            string EMERGENCY = data.First(e => e.name == "In Emergency")?.value;
            string iInfo = data.First(e => e.name == "Text")?.value;
            string iType = data.First(e => e.name == "Event")?.value;

            // For example, an emergency "Msg" event with text "Help" gives "EMERGENCY Msg Help";
            // when all parts are empty, Trim leaves an empty string.
            return ((EMERGENCY == "True" ? "EMERGENCY " : "") + iType + " " + iInfo).Trim();
        }
    }
}

namespace LanraVia.Live.InReach.Xml
{
    /// <summary>
    /// Maps the root element of the KML 2.2 namespace for the XML serializer, which ReadData uses
    /// to read the downloaded feed.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace ="http://www.opengis.net/kml/2.2")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace ="http://www.opengis.net/kml/2.2", IsNullable =false)]
    public class kml
    {
        private kmlDocument documentField;

        public kmlDocument Document
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => this.documentField;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => this.documentField = value;
        }
    }
}
