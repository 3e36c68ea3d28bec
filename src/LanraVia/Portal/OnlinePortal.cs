/*
 * Picks an online search provider for a chosen server, fetches the full data of marks that were
 * loaded only in part, and searches the local database. CreateInstance maps an eServer value to a
 * provider object and the matching eSearchWhere value. DownloadFullData first looks for a stored
 * copy of the mark, and downloads only if none is found. The downloaded text goes to
 * FullDataDownloaded, which picks the GPSies or EasyRoutes parser by the source host and reports
 * the outcome through the progress callback. LocalDatabaseSearch wraps each stored record of the
 * requested data type, and can first narrow route and track queries to an area.
 */
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LanraVia.Db;
using LanraVia.Localization;
using LanraVia.Portal;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Xml.Serialization;
using static LanraVia.Db.EnumsConsts;

namespace LanraVia.Portal
{
	public class OnlinePortal
	{

		public enum eServer
		{
			easyROUTES,
			OSM_Pois,
			GPSies,
			GeoNamesOrg,
			Google,
			GooglePois,
			Wikidata,
		}

		/// <summary>
		/// Enum.GetNames orders names by underlying value, and the members take the default values
		/// 0 to 6, so index i names (eServer)i.
		/// </summary>
		public static string[] Servers => Enum.GetNames(typeof(eServer));

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static IOnlinePortal CreateInstance(eServer server, out eSearchWhere searchwhere)
		{
			IOnlinePortal ret = null;
			// Every declared member has its own case, so this Nominatim value and the null return
			// are only reached for an eServer value outside the declared members.
			searchwhere = eSearchWhere.Nominatim;
			switch (server) {
				case eServer.OSM_Pois:
					ret = new OsmPoisOverpass();
					searchwhere = eSearchWhere.OsmOverpass;
					break;
				case eServer.GPSies:
					ret = new GPSies();
					searchwhere = eSearchWhere.GPSies;
					break;
				case eServer.easyROUTES:
					ret = new EasyRoutes();
					searchwhere = eSearchWhere.easyROUTES;
					break;
				case eServer.GeoNamesOrg:
					ret = new GeoNamesOrg();
					searchwhere = eSearchWhere.GeoNamesOrg;
					break;
				case eServer.Google:
					ret = new GoogleGeocode();
					searchwhere = eSearchWhere.GoogleGeocode;
					break;
				case eServer.GooglePois:
					ret = new GooglePlaces();
					searchwhere = eSearchWhere.GooglePlaces;
					break;
				case eServer.Wikidata:
					ret = new Wikidata();
					searchwhere = eSearchWhere.Wikidata;
					break;
				default:
					break;
			}

			return ret;
		}

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static async Task<bool> DownloadFullData(
			IMarkEx markex,
			ViewModel viewmodel,
			ReportProgressDelegate reportaction)
		{
			try {
				// Only a mark whose Flags equal exactly 0x00010000 and that has a Source is
				// handled; any other flag combination skips to the true result below.
				if (markex.Mark.Flags == 0x00010000 && !string.IsNullOrEmpty(markex.Mark.Source)) {
					// is in database wo loaded full?
					IMark datafound = viewmodel.FindFirstMark(markex.Mark.Name, markex.Datatype);
					// A record with the same name and data type replaces the partial mark, so no
					// download happens and the method returns true.
					if (datafound != null) {
						markex.Mark = datafound;
						markex.Viewmodel = viewmodel;
					}
					else {
						reportaction(AppResources.MessageDownloadFull + "\n" + markex.Mark.Name, eReportStatus.Busy, 0);
						var result = await HelperWeb.DownloadAsyncResult(markex.Mark.Source, HelperWeb.eWhat.text);
						if (result.IsOk) {
							markex.Viewmodel = viewmodel;
							markex.Viewmodel.SetDefaultCategorieIfNull(markex.Mark);
							// The parser's outcome becomes the result; a failed download is
							// reported below and returns false.
							return FullDataDownloaded(markex, result.ResultAsString, reportaction);
						}
						reportaction(result.ErrorMessage, eReportStatus.Error, 0);
						return false;

					}
				}

				return true;
			}
			catch (Exception ex) {
				reportaction("DownloadFullData: " + ex.Message, eReportStatus.Error, 0);
			}

			return false;
		}
		/// <summary>
		/// This overload reports nothing. Only the GPSies branch clears Source and Flags, so that
		/// mark no longer meets the download condition in DownloadFullData; the tourenfahrer.de
		/// branch leaves both unchanged.
		/// </summary>
		public static void FullDataDownloaded(IMarkEx markex, string data)
		{
			if (markex.Mark.Source.ToLower().Contains("gpsies.com")) {
				GPSies.FullDataDownloaded(markex, data);
				markex.Mark.Source = null;
				markex.Mark.Flags = 0;
			}
			else if (markex.Mark.Source.ToLower().Contains("tourenfahrer.de")) {
				EasyRoutes.FullDataDownloaded(markex as RouteEx, data);
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(
			System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static bool FullDataDownloaded(IMarkEx markex, string data, ReportProgressDelegate reportaction)
		{
			// ret holds the parser's error text, and null or empty means success. A source that
			// matches neither host leaves ret null, so it is reported as Done and returns true.
			string ret = null;
			if (markex.Mark.Source.ToLower().Contains("gpsies.com")) {
				ret = GPSies.FullDataDownloaded(markex, data);
			}
			else if (markex.Mark.Source.ToLower().Contains("tourenfahrer.de")) {
				ret = EasyRoutes.FullDataDownloaded(markex as RouteEx, data);
			}

			if (string.IsNullOrEmpty(ret)) {
				reportaction("", eReportStatus.Done, 0);
				return true;
			}

			reportaction(ret, eReportStatus.Error, 0);
			return false;
		}


	}

	/// <summary>
	/// Search across the user's own stored data. Any Datatype not handled below returns an empty
	/// result.
	/// </summary>
	class LocalDatabaseSearch : IOnlinePortal
	{

		public string Description => $"Search in my qmvs";
		public List<Category> Categories => null;

		async Task<SearchResults> IOnlinePortal.Search(SearchJob thissearch)
		{
			SearchResults ret = new SearchResults();
			try {
				if (thissearch.Datatype == EnumsConsts.eDatatypes.Waypoint) {
					foreach (Waypoint waypoint in thissearch.Viewmodel
						.GetWaypoints(0, null, thissearch.Phrase))
						ret.Marks.Add(
							new WaypointEx(waypoint, thissearch.Viewmodel));
				}
				else if (thissearch.Datatype == EnumsConsts.eDatatypes.Route) {
					// When an area is given, the area filter is joined into thissearch.Phrase, so
					// the job's phrase is changed. If no route lies in the area, the empty result
					// is returned before any query runs and before Tag is copied.
					if (thissearch.PointsInArea != null) {
						string filter = thissearch.Viewmodel
							.GetParentsIdInArea<RouteWaypoint>(thissearch.PointsInArea);

						if (!string.IsNullOrEmpty(filter))
							thissearch.Phrase = HelperSql.CombineWhere(
								thissearch.Phrase, filter);
						else
							return ret;
					}

					foreach (Route mark in thissearch.Viewmodel
						.GetRoutes(0, null, thissearch.Phrase))
						ret.Marks.Add(new RouteEx(mark, thissearch.Viewmodel));
				}
				else if (thissearch.Datatype == EnumsConsts.eDatatypes.Track) {
					if (thissearch.PointsInArea != null) {
						string filter = thissearch.Viewmodel
							.GetParentsIdInArea<Trackpoint>(thissearch.PointsInArea);
						if (!string.IsNullOrEmpty(filter)) {
							thissearch.Phrase = HelperSql.CombineWhere(
								thissearch.Phrase, filter);
						}
						else
							return ret;
					}
					foreach (Track mark in thissearch.Viewmodel.GetTracks(0, null, thissearch.Phrase))
						ret.Marks.Add(
							new TrackEx(mark, thissearch.Viewmodel));
				}
				else if (thissearch.Datatype == EnumsConsts.eDatatypes.Map) {
					foreach (MapItem mark in thissearch.Viewmodel
						.GetMaps(0, null,
							thissearch.Phrase)) {
						ret.Marks.Add(
							new MapEx(mark,
								thissearch.Viewmodel));
					}
				}
				else if (thissearch.Datatype == EnumsConsts.eDatatypes.Categorie) {
					foreach (Categorie mark in thissearch.Viewmodel.GetCategories(0, null,
						thissearch.Phrase))
						ret.Marks.Add(
							new CatEx(mark, thissearch.Viewmodel));
				}
			}
			catch (Exception ex) {
				// An exception ends the search, but any marks already added stay in the result
				// next to the error message.
				ret.ErrorMessage = ex.Message;
			}

			// Copying the job's Tag lets the caller match this result to the search that produced
			// it.
			ret.Tag = thissearch.Tag;
			return ret;
		}
	}

}
