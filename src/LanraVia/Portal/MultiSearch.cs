/*
 * Collects search jobs for online portals, vector map files and local databases, then runs them
 * one after another and merges what they find. Each Add method queues a SearchJob, and most of
 * them also overwrite the shared center (some also the radius). After every job the center sets
 * each hit's start vector, and the radius goes to PrepareStatus, so whichever Add call ran last
 * decides these for all results. CreateServer maps a job's SearchWhere to the IOnlinePortal that
 * runs it. AsyncSearchJob runs a single job, and the static SearchAddress and SearchHighway use it
 * directly without any queue.
 */
using LanraVia.Db;
using LanraVia.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using LanraVia.Geo;
using System.Threading.Tasks;
using LanraVia.Cyterix;

namespace LanraVia.Portal
    {
    /// <summary>
    /// Search in offline and online data. Compare to SearchEngine, works Async.
    /// This class encapsulates all Jobs, collects the findings and sets their distance from the start.
    /// It uses SearchJob's to describe where and what to search.
    /// </summary>
    public class MultiSearch
        {
        /// <summary>
        /// Only read when AddVectormapSearch gets a null map; that call needs the instance to be
        /// built with a non-null database set.
        /// </summary>
        private  IAllDatatabases _allMyData;
        private List<SearchJob> _jobs;
        /// <summary>
        /// Shared by all jobs: the last Add call that sets it wins, and AsyncSearchAllJobs measures
        /// every hit's start distance from it.
        /// </summary>
        private Coordinate _center;
        /// <summary>
        /// Only set by AddVectormapSearch and the six-argument AddPortalSearch; stays 0 if neither
        /// was called.
        /// </summary>
        private int _radiusMeter;

        /// <summary>
        /// Cap for online jobs, and also the threshold for MaybeMoreHits: a job that returns 20
        /// marks is flagged as possibly having more.
        /// </summary>
        private int _maxHitsOnline = 20;
        /// <summary>
        /// With int.MaxValue as the cap, MaybeMoreHits in practice never becomes true for local
        /// jobs.
        /// </summary>
        private int _maxHitsOffline = int.MaxValue; // all local

        public MultiSearch(IAllDatatabases allmydata = null)
            {
            _jobs = new List<SearchJob>();
            _center = null;
            _allMyData = allmydata;
            }

        public int CountJobs => _jobs.Count;


        /// <summary>
        /// A GeoNamesOrg radius is multiplied by ten, so 500 m becomes 5000 m. This overload sets
        /// the center but not the radius passed to PrepareStatus, and it does not set MaxResults.
        /// </summary>
        public void AddRadiusSearch(eSearchWhere where, string query, Coordinate center, int radius_meter, string categorie = null, string userid = null)
            {
            if (where == eSearchWhere.GeoNamesOrg) // more map points then other portals
                radius_meter *= 10;

            _center = center;
            _jobs.Add(new SearchJob(where) { Key = categorie, Phrase = query, Center = _center, Radius_meter = radius_meter, UserId = userid });
            }


        /// <summary>
        /// Helper, adds a search in a vector map, or in all vector maps of all databases if vecmap is null
        /// </summary>
        /// <param name="vecmap"></param>
        /// <param name="query"></param>
        /// <param name="center"></param>
        /// <param name="radius_meter"></param>
        /// <param name="where"></param>
        /// <param name="flags"></param>
        public async Task AddVectormapSearch(VectorMap vecmap, string query, Coordinate center, int radius_meter, string where, eSearchDbFieldsFlags flags)
            {
            // With no map given, this recurses once for each vector map of each database that has
            // maps; no job is added for the null map itself.
            if (vecmap == null)  // search in all maps
                {
                foreach (ViewModel vm in _allMyData.AllDBs)
                    {
                    if (vm.HasMaps)
                        {
                        // Only vector map files (url ending in .cyterix) become jobs; every matching
                        // map of every database gets its own connection and search job.
                        foreach (MapItem map in vm.GetMaps(0, null, " url LIKE \"%.cyterix\"").ToList())
                            {
                            // Each map file gets its own new SQLite connection and is opened for
                            // reading before the recursive call queues it. The VectorMap then
                            // stays with its job as the search server.
                            string n = _allMyData.FilenameInData(map.Url);
                            SQLite.SQLiteConnectionEx con = _allMyData.OpenNewSqliteDb(n);
                            vecmap = new VectorMap(con);
                            await vecmap.OpenForRead();
                            await AddVectormapSearch(vecmap, query, center, radius_meter, where, flags);
                            }
                        }
                    }
                return;
                }

            // Without any field flag only "ways" is searched; with Name and Info set the key
            // becomes "pois_name,pois_info".
            string fields = "ways";
            List<string> f = new List<string>();
            if (flags.HasFlag(eSearchDbFieldsFlags.Name))
                f.Add("pois_name");
            if (flags.HasFlag(eSearchDbFieldsFlags.Info))
                f.Add("pois_info");
            if (flags.HasFlag(eSearchDbFieldsFlags.Style))
                f.Add("key_value");
            if (flags.HasFlag(eSearchDbFieldsFlags.Ways))
                f.Add("ways");

            if (f.Count > 0)
                fields = string.Join(",", f);

            _radiusMeter = radius_meter;
            _center = center;

            // No server object is created for Cyterix jobs; CreateServer returns this job's
            // Vectormap as the server.
            _jobs.Add(new SearchJob(eSearchWhere.Cyterix) { Key = fields, Phrase = query, Where = where, Center = _center, MaxResults = _maxHitsOffline , Radius_meter = radius_meter, Vectormap = vecmap });
            }


        /// <summary>
        /// Cyterix is ignored here because only AddVectormapSearch supplies the vector map it
        /// needs, and None has no server in CreateServer.
        /// </summary>
        public void AddPortalSearch(eSearchWhere where, string query, Coordinate center, int radius_meter, string categorie = null, string userid = null)
            {
            if (where == eSearchWhere.Cyterix)
                return;

            if (where == eSearchWhere.None)
                return;

            _radiusMeter = radius_meter;
            _center = center;
            _jobs.Add(new SearchJob(where) { Key = categorie, Phrase = query, Center = _center, MaxResults = _maxHitsOnline, Radius_meter = radius_meter, UserId = userid });
            }

        /// <summary>
        /// Sets neither center nor radius, so hits are measured from whatever center an earlier Add
        /// call set, if any.
        /// </summary>
        public void AddPortalSearch(eSearchWhere where, string query)
            {
            _jobs.Add(new SearchJob(where) { Phrase = query, MaxResults = _maxHitsOnline });
            }



        /// <summary>
        /// Builds one SQL condition and queues one job per selected data type for each database. A
        /// null list queues nothing and leaves the center unchanged.
        /// </summary>
        public void AddDatabaseSearch(List<ViewModel> dbs, string find, string andfilter, Coordinate center, eSearchInWhichDbs whichdbs, eSearchDbFieldsFlags flags, LocationArea area = null, int radius_meter = 0)
			{
			// seach some database

			if (dbs == null)
				return;

			_center = center;
			string process = "";

            List<string> or = new List<string>();
			
			if (!string.IsNullOrWhiteSpace(find))
				{
				// Single quotes are doubled for the SQL literal, so O'Neil becomes O''Neil.
				string findescaped = find.Replace("'", "''");

				// Flags of 0 fall back to a name search.
				if (flags.HasFlag(eSearchDbFieldsFlags.Name) || flags ==0)
                    or.Add(string.Format(" [name] LIKE '%{0}%' ", findescaped));

                if (flags.HasFlag(eSearchDbFieldsFlags.Info))
                    or.Add(string.Format(" [info] LIKE '%{0}%' ", findescaped));

				// With SqlWhere, find is itself an SQL condition, so it is added as given.
				if (flags.HasFlag(eSearchDbFieldsFlags.SqlWhere))
					or.Add(find);

                // Search text combined with no usable field flag queues no jobs at all.
                if (or.Count == 0)
                    return;

                // For Name and Info with "park" this gives "( [name] LIKE '%park%'  OR  [info]
                // LIKE '%park%' ) ".
                process = "("+ string.Join(" OR ", or.ToArray())+") ";
                }

	// oline maps dont have PointsInArea
            if (whichdbs.HasFlag(eSearchInWhichDbs.Maps))
                {
                // Maps whose url starts with http are left out; the condition is joined to the
                // others with AND.
                if (flags.HasFlag(eSearchDbFieldsFlags.NoOnlinemaps))
                    {
                        string sql_online_maps = string.Format(" [url] NOT LIKE 'http%' ");
                        HelperX.AddToString(ref process, " AND ", sql_online_maps);
                    }
                }


         

            if (!string.IsNullOrWhiteSpace(andfilter))
				{
				HelperX.AddToString(ref process, " AND ", andfilter);
				}

			string wparea = null, maparea = null;
			if (area != null)
				{
				// Waypoints and maps use different column names for the area test, so each filter goes
				// to its own job; tracks and routes have their own test (PointsInArea).
				if (whichdbs.HasFlag(eSearchInWhichDbs.Wps))
                    {
                    // The comma replacement turns decimal commas from the current culture into
                    // points, e.g. 47,5 becomes 47.5 in the BETWEEN bounds.
                    string sql_wp_filter_area = string.Format("[Lat] BETWEEN {0} AND {1} AND [Lon] BETWEEN {2} AND {3}",
                                   area.South, area.North, area.West, area.East).Replace(",", ".");
                    wparea = sql_wp_filter_area;
                    
                    }
                if(whichdbs.HasFlag(eSearchInWhichDbs.Maps))
                    {
                    // A map matches when its bounds overlap the area: its south edge lies below
                    // the area's north edge, its north edge above the area's south edge, and
                    // likewise for west and east. Values are formatted by Units.FormatDouble5US
                    // rather than by culture.
                    string sql_filter_area = string.Format(" AreaSouth < {0} AND  AreaNorth > {1} AND  AreaWest  < {2} AND  AreaEast  > {3} ",
                              Units.FormatDouble5US(area.North), Units.FormatDouble5US(area.South), Units.FormatDouble5US(area.East), Units.FormatDouble5US(area.West));
                    maparea = sql_filter_area;
                    }
                }




            // its case insensitive
            if (process.Contains("LIKE"))
                process += " COLLATE NOCASE";


            // Waypoints, favourites and destinations share a single waypoint job. Waypoint and map
            // jobs get their area condition added through HelperSql.CombineWhere, while route and
            // track jobs get the area as PointsInArea.
            foreach (var vm in dbs)
				{
				// --- SEARCH POINTS AND ROUTES
				if (whichdbs.HasFlag(eSearchInWhichDbs.Wps) || whichdbs.HasFlag(eSearchInWhichDbs.Favourites) || whichdbs.HasFlag(eSearchInWhichDbs.Destinations))
					{
					_jobs.Add(new SearchJob(eSearchWhere.Database) { Viewmodel = vm, Datatype = EnumsConsts.eDatatypes.Waypoint, MaxResults = _maxHitsOffline, Radius_meter = radius_meter, Phrase = HelperSql.CombineWhere(process, wparea) });
					}

				if (whichdbs.HasFlag(eSearchInWhichDbs.Routes))
					{
					_jobs.Add(new SearchJob(eSearchWhere.Database) { Viewmodel = vm, Datatype = EnumsConsts.eDatatypes.Route, MaxResults = _maxHitsOffline, Radius_meter = radius_meter, PointsInArea = area, Phrase = process });
					}

				if (whichdbs.HasFlag(eSearchInWhichDbs.Tracks))
					{
					_jobs.Add(new SearchJob(eSearchWhere.Database) { Viewmodel = vm, Datatype = EnumsConsts.eDatatypes.Track, MaxResults = _maxHitsOffline, Radius_meter = radius_meter, PointsInArea = area,  Phrase = process });
					}

				if (whichdbs.HasFlag(eSearchInWhichDbs.Maps))
					{
					_jobs.Add(new SearchJob(eSearchWhere.Database) { Viewmodel = vm, Datatype = EnumsConsts.eDatatypes.Map, MaxResults = _maxHitsOffline, Radius_meter = radius_meter, Phrase = HelperSql.CombineWhere(process, maparea) });
					}
                if (whichdbs.HasFlag(eSearchInWhichDbs.Categories))
                    {
                    // Category jobs get no radius and no area filter.
                    _jobs.Add(new SearchJob(eSearchWhere.Database) { Viewmodel = vm, Datatype = EnumsConsts.eDatatypes.Categorie, MaxResults = _maxHitsOffline, Phrase = process });
                    }
                }
		    }
        

        /// <summary>
        /// Runs the jobs in queue order, one at a time. The first result collects the later ones
        /// through Join. The job list is never cleared, so a second call runs the same jobs again.
        /// </summary>
        public async Task<SearchResults> AsyncSearchAllJobs(ReportProgressDelegate reportprogress = null)
            {          
            SearchResults res1 = null;
            foreach (SearchJob job in _jobs)
                {
                SearchResults res2 = await AsyncSearchJob(job, reportprogress);
                // A job that reached its MaxResults is marked as possibly cut off.
                res2.MaybeMoreHits = res2.Marks.Count >= job.MaxResults;

                // --- and store the result;
                if (res1 == null)
                    res1 = res2;
                else
                    res1.Join(res2);

                // --- If it is a common search with startpoint the the start distance to search center.
                if (res2.HasResult && _center != null)
                    foreach (var mark in res2.Marks)
                        mark.SetVectorStart(_center);


                // The first job reporting an error stops the loop; results gathered so far are
                // still returned.
                if (!res2.NoError)
                    break;
                }


            // With no jobs queued, an empty result is still returned, marked done.
            if (res1 == null)
                res1 = new SearchResults();

            res1.Done = true;
            // Receives the radius from the last Add call that set it, or 0.
            res1.PrepareStatus(_radiusMeter);

            return res1;
            }


        /// <summary>
        /// Searches the address at a coordinate.
        /// </summary>
        /// <param name="coordinate"></param>
        /// <param name="zoomlevel"></param>
        /// <param name="progress"></param>
        public static async Task<Address> SearchAddress(Coordinate coordinate,  int zoomlevel, ReportProgressDelegate progress = null)
            {
            // called from mapcontrol, "Search Address at crosshair"

            if (Coordinate.IsCoordinateOk(coordinate))
                {
                // Progress is only reported for a valid coordinate; an invalid one returns null at
                // once.
                progress?.Invoke(AppResources.TextAddress, eReportStatus.Busy, 0);


                // A reverse Nominatim job needs only the center and the zoom level.
                SearchJob so = new SearchJob(eSearchWhere.NominatimReverse) {Center = coordinate,  Phrase = null , ZoomLevel = zoomlevel };

                SearchResults res = await MultiSearch.AsyncSearchJob(so);

                progress?.Invoke("", eReportStatus.Done, 0);
                if (res.HasResult)
                    return res.Address;
                }

            return null;
            }





        /// <summary>
        /// Searches the highway of OSM near a coordinate
        /// </summary>
        /// <param name="coordinate"></param>
        /// <param name="zoomlevel"></param>
        /// <returns></returns>
        public static async Task<IMark> SearchHighway(Coordinate coordinate, int zoomlevel)
            {
            // called from mapcontrol, "Find highway"

            if (Coordinate.IsCoordinateOk(coordinate))
                {
                // A fixed 150 m radius around the point; the Key value is used as it stands, and
                // the first mark found is returned.
                SearchJob so = new SearchJob(eSearchWhere.OsmOverpass) {Center = coordinate, Radius_meter = 150, Key = "wayatpoiont", ZoomLevel = zoomlevel};
                SearchResults res2 = await MultiSearch.AsyncSearchJob(so);

                if (res2.HasResult)
                    return res2.Marks.First().Mark;
                }

            return null;
            }

        /// <summary>
        /// GoogleGeocodeForward is served by forward Nominatim as well. HERE comes from a platform
        /// factory, and any value not listed, None included, gives null.
        /// </summary>
        public static IOnlinePortal CreateServer(SearchJob job)
            {
            // -------------
            // if we use new server, here extend it.
            IOnlinePortal server = null;

            if (job.SearchWhere == eSearchWhere.GoogleGeocodeForward || job.SearchWhere == eSearchWhere.Nominatim)
                server = new Nominatim(false);
            else if (job.SearchWhere == eSearchWhere.NominatimReverse)
                server = new Nominatim(true);
            else if (job.SearchWhere == eSearchWhere.Database)
                server = new LocalDatabaseSearch();
            else if (job.SearchWhere == eSearchWhere.OsmOverpass)
                server = new OsmPoisOverpass();
            else if (job.SearchWhere == eSearchWhere.GPSies)
                server = new GPSies();
            else if (job.SearchWhere == eSearchWhere.easyROUTES)
                server = new EasyRoutes();
            else if (job.SearchWhere == eSearchWhere.TourenfahrerDB)
                server = new TourenfahrerDatabase();
            else if (job.SearchWhere == eSearchWhere.Wikidata)
                server = new Wikidata();
            else if (job.SearchWhere == eSearchWhere.GeoNamesOrg)
                server = new GeoNamesOrg();
            else if (job.SearchWhere == eSearchWhere.GoogleGeocode)
                server = new GoogleGeocode();
            else if (job.SearchWhere == eSearchWhere.GooglePlaces)
                server = new GooglePlaces();
            else if (job.SearchWhere == eSearchWhere.HERE)
                server = PlatformDependant.CreateHereGeocoder();
            else if(job.SearchWhere == eSearchWhere.Cyterix)     // maps only
                server = job.Vectormap;
            else if( job.SearchWhere == eSearchWhere.What3WordsForward )
                server = new What3Words(false);
            else if (job.SearchWhere == eSearchWhere.What3WordsReverse)
                server = new What3Words(true);



            return server;
            }


        /// <summary>
        /// Returns null when CreateServer finds no server for the job's SearchWhere.
        /// </summary>
        public static async Task<SearchResults> AsyncSearchJob(SearchJob job, ReportProgressDelegate reportprogress = null)
            {
            // single search

            IOnlinePortal server = CreateServer(job);

            if (server != null)
               return await server.Search(job);

            return null;
            }
        }
    }
