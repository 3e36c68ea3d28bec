/*
 * Describes one search request: which kinds of objects to find (eWhat), which sources to ask
 * (eWhere) and how to narrow matches (eFilter), all three being bit flags that can be combined. An
 * instance carries the query text, radius and centre, plus settings for the search screen such as
 * visible pickers and result columns, which are kept out of JSON. Static presets each build a
 * fresh, ready-made instance, and the two smart presets chain a wider SecondTry. Static helpers
 * map a single eWhat or eWhere value to picker options, a datatype to eWhat, and source flags to a
 * portal object or an eSearchWhere list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Portal;
using System.Runtime.CompilerServices;
using LanraVia.Localization;

namespace LanraVia.Search
{
    /// <summary>
    /// Only the properties without JsonIgnore (What, Where, Filter, Category, TextToSearch,
    /// RadiusMeter, Lat, Lon) are written by Json.NET, so a saved search keeps the query but not
    /// its screen setup or SecondTry.
    /// </summary>
    public class SearchParameter
    {
        /// <summary>
        /// Members are distinct single bits apart from the three composites, so What can hold
        /// several kinds at once and is tested with HasFlag.
        /// </summary>
        [Flags]
        public enum eWhat
        {
            Tables = 16,
            Maps = 32,
            Wps = 64,
            Tracks = 128,
            Routes = 256,
            Projects = 512,
            Pois = 1024,
            PlaceOrAddress = 2048,
            Coordinates = 32768,
            Tours = 1048576,
            Packages = 33554432,

            /// <summary>
            /// 35904 is 64 + 1024 + 2048 + 32768, that is Wps, Pois, PlaceOrAddress and Coordinates
            /// together.
            /// </summary>
            PlacesSmart = 35904, 
            /// <summary>
            /// Equals 480: maps, waypoints, tracks and routes, but neither Tables nor Projects.
            /// </summary>
            MyDataSmart = 32 + 64 + 128 + 256, 

            /// <summary>
            /// Equals 1008, the six local object kinds; Pois, places, coordinates, tours and
            /// packages lie outside it.
            /// </summary>
            All = 16 + 32 + 64 + 128 + 256 + 512, 
        }

        /// <summary>
        /// Each named source is a distinct bit, so sources combine without overlap; None is 0, and
        /// HasFlag(None) is true for any value.
        /// </summary>
        [Flags]
        public enum eWhere
        {
            None = 0,
            DbCurrent = 2,
            DbsCurrentConnection = 4,
            DbsAllConnections = 8,
            TableCurrent = 16,

            CyterixCurrent = 1024,
            CyterixAll = 2048,

            QvDownloadPortal= 1 << 23,  

            /// <summary>
            /// Written as products and out of numeric order: Nominatim is 1 &lt;&lt; 20, Overpass 1
            /// &lt;&lt; 21, easyROUTES 1 &lt;&lt; 22, then GPSies 1 &lt;&lt; 24 and each later
            /// member doubles up to Wikidata at 1 &lt;&lt; 29.
            /// </summary>
            OsmNominatim = 1024*1024,
            easyROUTES = 1024 * 1024 * 4,
            OsmOverpass = 1024 * 1024 * 2,
            GPSies = 1024*1024 * 16,
            GeoNamesOrg = 1024 * 1024 * 16 * 2,
            GoogleGeocoding = 1024 * 1024 * 16 * 4 ,
            MicrosoftMaps = 1024 * 1024 * 16 * 8,
            GooglePlaces = 1024 * 1024 * 16 * 16,
            Wikidata = 1024 * 1024 * 16 * 16 * 2,

            /// <summary>Scopes the licence rules name (Pe.uh7.irS): a country's or a city's data.</summary>
            country = 1 << 30,
            /// <summary>
            /// city takes the lowest bit, which no other member uses.
            /// </summary>
            city = 1,
        }

        /// <summary>
        /// Single-bit flags starting at 1 &lt;&lt; 1; no member is 0, so an empty filter has no
        /// named value.
        /// </summary>
        [Flags]
        public enum eFilter
        {
            MapDetail = 1 << 1,
            MyLocation = 1 << 2,
            Cursor = 1 << 3,

            Name = 1 << 10,
            Info = 1 << 11,

            DeletedObjects = 1 << 12,
            MultiAddressCommaSep = 1 << 13,

            NoOnlineMaps = 1 << 14,
        }

        /// <summary>
        /// Defaults give a smart places search by name within 1000 m; Where starts at 0, which is
        /// None.
        /// </summary>
        public eWhat What { get; set; } = eWhat.PlacesSmart;
        public eWhere Where { get; set; }
        public eFilter Filter { get; set; } = eFilter.Name;
        public Portal.Category Category { get; set; }

        public string TextToSearch { get; set; } = "";
        public int RadiusMeter { get; set; } = 1000;
        public double Lat { get; set; }
        public double Lon { get; set; }
        
        public enum eSearchResult
        {
            Ok = 0,
            NoResults = 1,
            InsufficentParameter = 2,
        }

        /// <summary>
        /// A wider follow-up search; only PlacesSmartSearch and MyDataSmartSearch set it, and the
        /// nested instance leaves its own SecondTry null, so the chain ends after one step.
        /// </summary>
        [JsonIgnore]
        public SearchParameter SecondTry { get; private set; }

        public enum eResultColumns
        {
            IconName = 0,
            IconNameStatus = 1,
            MapScale = 2,
            DbSource = 3,
            Location = 4,
            DateDeleted = 5,
        }

        /// <summary>
        /// Private setters on these screen properties mean only the presets below, through object
        /// initializers inside the class, can change them; the default columns are status icon,
        /// location and source database.
        /// </summary>
        [JsonIgnore]
        public List<eResultColumns> ResultColumns { get; private set; } = new List<eResultColumns>() { eResultColumns.IconNameStatus, eResultColumns.Location, eResultColumns.DbSource };

        /// <summary>
        /// -1 is the default; only Tours sets it, to 0, the index of its single result column.
        /// </summary>
        [JsonIgnore]
        public int FillColumn { get; private set; } = -1;


        [JsonIgnore]
        public List<eWhat> WhatPickerOptions { get; private set; } = new List<eWhat>() { eWhat.PlacesSmart, eWhat.MyDataSmart, eWhat.PlaceOrAddress, eWhat.Pois, eWhat.Coordinates, eWhat.Maps, eWhat.Wps, eWhat.Routes, eWhat.Tracks };

        /// <summary>
        /// Enum.GetValues returns every member sorted by value, so this default includes None, city
        /// and country as well as the search sources.
        /// </summary>
        [JsonIgnore]
        public List<eWhere> WherePickerOptions { get; private set; } = ((eWhere[])Enum.GetValues(typeof(eWhere))).ToList() ;

        [JsonIgnore]
        public List<eFilter> FilterPickerOptions { get; private set; } = ((eFilter[])Enum.GetValues(typeof(eFilter))).ToList();

        [JsonIgnore]
        public bool WhatPickerOptionsVisible { get; private set; } = true;
        [JsonIgnore]
        public bool WherePickerOptionsVisible { get; private set; } = true;
        [JsonIgnore]
        public bool FilterPickerOptionsVisible { get; private set; } = true;
        [JsonIgnore]
        public bool TextToSearchVisible { get; private set; } = true;

        [JsonIgnore]
        public bool AutoRun { get; private set; } = false;
        [JsonIgnore]
        public string Hint { get; private set; } = "";

        /// <summary>
        /// Reading builds a new Coordinate from Lat and Lon each time, so changing the returned
        /// object does not move the search; setting copies both parts back. JsonIgnore keeps the
        /// centre from being written twice.
        /// </summary>
        [JsonIgnore]
        public Geo.Coordinate Center
        {
            get => new Coordinate(Lat, Lon);
            set { Lat = value.Latitude; Lon = value.Longitude; }
        }


        /// <summary>
        /// True when any local kind is set, even mixed with others; the default PlacesSmart
        /// contains the Wps bit, so a new instance gives true.
        /// </summary>
        [JsonIgnore]
        public bool IsLocalMarks => What.HasFlag(eWhat.Maps) || What.HasFlag(eWhat.Wps) || What.HasFlag(eWhat.Tracks) || What.HasFlag(eWhat.Routes) || What.HasFlag(eWhat.Projects) || What.HasFlag(eWhat.Tables);
        /// <summary>
        /// Needs What to be exactly Pois; PlacesSmart also contains the Pois bit but gives false
        /// here.
        /// </summary>
        [JsonIgnore]
        public bool IsCyterixPois => What == eWhat.Pois;
        [JsonIgnore]
        public IMarkEx SelectInResults { get; set; } = null;


        /// <summary>
        /// Each preset is an expression-bodied property, so every read returns a new instance that
        /// callers may change without affecting later reads. This one locks Where and Filter to
        /// deleted objects in all connections and hides those pickers, leaving only the kind picker
        /// open.
        /// </summary>
        public static SearchParameter DeletedItems => new SearchParameter()
        {
            AutoRun = true,
            Hint = AppResources.TextTrashbin,

            ResultColumns = new List<eResultColumns>() { eResultColumns.IconNameStatus, eResultColumns.DbSource, eResultColumns.DateDeleted },

            What = eWhat.All,
            WhatPickerOptions = new List<eWhat>() { eWhat.All, eWhat.Wps, eWhat.Tracks, eWhat.Routes, eWhat.Maps, eWhat.Projects, eWhat.Tables },
            WhatPickerOptionsVisible = true,

            Where = eWhere.DbsAllConnections,
            WherePickerOptions = new List<eWhere>() { eWhere.DbsAllConnections },
            WherePickerOptionsVisible = false,

            Filter = eFilter.DeletedObjects,
            FilterPickerOptions = new List<eFilter>() { eFilter.DeletedObjects },
            FilterPickerOptionsVisible = false,
        };


        /// <summary>
        /// Restricts the search to maps with MapDetail and Name fixed and hidden, while the user
        /// may still widen or narrow the database scope.
        /// </summary>
        public static SearchParameter AutoMap => new SearchParameter()
        {
            AutoRun = true,
            Hint = AppResources.FindOtherMapsHint,

            ResultColumns = new List<eResultColumns>() { eResultColumns.IconNameStatus, eResultColumns.MapScale, eResultColumns.DbSource },

            What = eWhat.Maps,
            WhatPickerOptions = new List<eWhat>() { eWhat.Maps },
            WhatPickerOptionsVisible = false,

            Where = eWhere.DbsCurrentConnection,
            WherePickerOptions = new List<eWhere>() { eWhere.TableCurrent, eWhere.DbCurrent, eWhere.DbsCurrentConnection, eWhere.DbsAllConnections },
            WherePickerOptionsVisible = true,

            Filter = eFilter.MapDetail | eFilter.Name,
            FilterPickerOptions = new List<eFilter>() { eFilter.MapDetail, eFilter.Name },
            FilterPickerOptionsVisible = false,
        };

        /// <summary>
        /// Fills its one result column and offers the two tour portals as sources.
        /// </summary>
        public static SearchParameter Tours => new SearchParameter()
        {
            AutoRun = true,
            Hint = AppResources.FindOtherMapsHint,

            ResultColumns = new List<eResultColumns>() { eResultColumns.IconNameStatus },
            FillColumn = 0,

            What = eWhat.Tours,
            WhatPickerOptions = new List<eWhat>() { eWhat.Tours },
            WhatPickerOptionsVisible = false,

            Where = eWhere.DbCurrent,
            WherePickerOptions = new List<eWhere>() { eWhere.easyROUTES, eWhere.GPSies },
            WherePickerOptionsVisible = true,

            Filter = eFilter.MapDetail | eFilter.Name,
            FilterPickerOptions = new List<eFilter>() { eFilter.MapDetail, eFilter.Name },
            FilterPickerOptionsVisible = true,
        };


        /// <summary>
        /// Every picker list is empty and hidden, so only the text field is left for the user.
        /// </summary>
        public static SearchParameter FindTables => new SearchParameter()
        {
            AutoRun = true,
            Hint = "Find table",

            ResultColumns = new List<eResultColumns>() { eResultColumns.IconNameStatus, eResultColumns.DbSource },

            What = eWhat.Tables,
            WhatPickerOptions = new List<eWhat>() {},
            WhatPickerOptionsVisible = false,

            Where = eWhere.DbsAllConnections,
            WherePickerOptions = new List<eWhere>() { },
            WherePickerOptionsVisible = false,

            Filter = eFilter.Name,
            FilterPickerOptions = new List<eFilter>() {  },
            FilterPickerOptionsVisible = false,
        };

        /// <summary>
        /// The first pass uses the current connection and the current Cyterix. SecondTry widens this to
        /// all connections and Nominatim, narrows What to waypoints, POIs and places, and also
        /// matches Info.
        /// </summary>
        public static SearchParameter PlacesSmartSearch => new SearchParameter()
        {
            What = eWhat.PlacesSmart,  
            Where = eWhere.DbsCurrentConnection | eWhere.CyterixCurrent |  eWhere.GoogleGeocoding  ,
            Filter = eFilter.Name,

            SecondTry = new SearchParameter()
            {
                What = eWhat.Wps | eWhat.Pois | eWhat.PlaceOrAddress,
                Where = eWhere.DbsAllConnections | eWhere.CyterixCurrent | eWhere.OsmNominatim | eWhere.GoogleGeocoding,
                Filter = eFilter.Name | eFilter.Info,
            }
        };

        /// <summary>
        /// Same kinds and filters on both passes; the retry only widens the scope from the current
        /// connection to all connections.
        /// </summary>
        public static SearchParameter MyDataSmartSearch => new SearchParameter()
        {
            What = eWhat.MyDataSmart,
            Where = eWhere.DbsCurrentConnection,
            Filter = eFilter.Name | eFilter.Info,

            SecondTry = new SearchParameter()
            {
                What = eWhat.MyDataSmart,
                Where = eWhere.DbsAllConnections,
                Filter = eFilter.Name | eFilter.Info,
            }
        };



        // never null
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<eWhere> GetWhere(eWhat what)
        {
            // Matches exact values only: a combined value such as All (1008) or Wps | Pois hits no
            // case and falls to default, which returns every eWhere member.
            switch (what)
            {
                case eWhat.MyDataSmart:
                // An empty list for the smart modes and for Coordinates means no source choice is
                // offered.
                case eWhat.PlacesSmart: return new List<eWhere>();
                case eWhat.Tables:
                case eWhat.Maps:
                case eWhat.Wps:
                case eWhat.Tracks:
                case eWhat.Routes:
                case eWhat.Projects: return new List<eWhere>() { eWhere.TableCurrent, eWhere.DbCurrent, eWhere.DbsCurrentConnection, eWhere.DbsAllConnections };
                case eWhat.Pois: return new List<eWhere>() {
                    eWhere.CyterixCurrent,
                    eWhere.OsmOverpass,
                    eWhere.GeoNamesOrg,
                    eWhere.GooglePlaces,eWhere.Wikidata,
                };
                case eWhat.PlaceOrAddress:  return new List<eWhere>() {  eWhere.OsmNominatim, eWhere.GoogleGeocoding};
                case eWhat.Tours: return new List<eWhere>() { eWhere.easyROUTES, eWhere.GPSies };
                case eWhat.Packages: return new List<eWhere>() { eWhere.QvDownloadPortal, eWhere.easyROUTES };
                case eWhat.Coordinates: return new List<eWhere>();

                default: return ((eWhere[])Enum.GetValues(typeof(eWhere))).ToList();
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<eFilter> GetFilter(eWhat what)
        {
            // Also an exact match; Tables, Wps and every unlisted combination get the default five
            // filters, without NoOnlineMaps.
            switch (what)
            {
                case eWhat.MyDataSmart:
                case eWhat.Coordinates:
                case eWhat.PlacesSmart: return new List<eFilter>();
                // Place and address searches offer no Name or Info filter but can split
                // comma-separated addresses.
                case eWhat.PlaceOrAddress: return new List<eFilter>() { eFilter.MapDetail, eFilter.MultiAddressCommaSep , eFilter.Cursor, eFilter.MyLocation };
                case eWhat.Maps: return new List<eFilter>() { eFilter.MapDetail, eFilter.Name, eFilter.Info,  eFilter.Cursor, eFilter.MyLocation , eFilter.NoOnlineMaps};
                
                default: return new List<eFilter>() { eFilter.MapDetail, eFilter.Name, eFilter.Info, eFilter.Cursor, eFilter.MyLocation };
            }

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static eWhat GetWhat(Db.EnumsConsts.eDatatypes datatype)
        {
            switch (datatype)
            {
                case Db.EnumsConsts.eDatatypes.Route: return eWhat.Routes;
                case Db.EnumsConsts.eDatatypes.Track: return eWhat.Tracks;
                case Db.EnumsConsts.eDatatypes.Waypoint: return eWhat.Wps;
                case Db.EnumsConsts.eDatatypes.Map: return eWhat.Maps;
                // Any other datatype returns default(eWhat), which is 0, matches no member and
                // makes every HasFlag test on a nonzero flag false.
                default: return default;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IOnlinePortal GetIOnlinePortal(eWhere where)
        {
            // Creates a new portal object on each call; only these five single sources have one,
            // so combined flags, Nominatim, Wikidata or GoogleGeocoding give null.
            switch (where)
            {
                case eWhere.OsmOverpass: return new OsmPoisOverpass();
                case eWhere.GPSies: return new GPSies();
                case eWhere.easyROUTES: return new EasyRoutes();
                case eWhere.GeoNamesOrg: return new GeoNamesOrg();
                case eWhere.GooglePlaces: return new GooglePlaces();
                default: return null;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<eSearchWhere> GetSearchWhichPortal(eWhere where)
        {
            // The else-if chain adds at most one entry, chosen by the order of the checks rather
            // than by bit value. For PlacesSmartSearch's first pass (DbsCurrentConnection |
            // CyterixCurrent | GoogleGeocoding) the result is [GoogleGeocode]; its SecondTry also
            // has OsmNominatim, so it gives [Nominatim] only.
            List<eSearchWhere> list = new List<eSearchWhere>();
            if (where.HasFlag( eWhere.OsmNominatim )) list.Add(eSearchWhere.Nominatim);
            else if (where.HasFlag(eWhere.OsmOverpass)) list.Add(eSearchWhere.OsmOverpass);
            else if (where.HasFlag(eWhere.GPSies)) list.Add(eSearchWhere.GPSies);
            else if (where.HasFlag(eWhere.easyROUTES)) list.Add(eSearchWhere.easyROUTES);
            else if (where.HasFlag(eWhere.GeoNamesOrg)) list.Add(eSearchWhere.GeoNamesOrg);
            else if (where.HasFlag(eWhere.GoogleGeocoding)) list.Add(eSearchWhere.GoogleGeocode);
            else if (where.HasFlag(eWhere.Wikidata)) list.Add(eSearchWhere.Wikidata);
            else if (where.HasFlag(eWhere.GooglePlaces)) list.Add(eSearchWhere.GooglePlaces);
            else if (where.HasFlag(eWhere.MicrosoftMaps)) list.Add(eSearchWhere.HERE);
            // With no online flag set, for example DbsAllConnections alone, the list comes back
            // empty.
            return list;
        }

    }
}
