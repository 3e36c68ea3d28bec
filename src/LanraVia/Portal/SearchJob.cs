using System.Runtime.CompilerServices;

using LanraVia.Db;
using LanraVia.Geo;
using LanraVia.Cyterix;
using static LanraVia.Db.EnumsConsts;

namespace LanraVia.Portal
{
    /// <summary>
    /// One query for one source; SearchWhere picks the service and the remaining fields are read
    /// according to it.
    /// </summary>
    public class SearchJob
    {
        public string Phrase;
        public string Key;
        /// <summary>
        /// Default cap on hits for one job.
        /// </summary>
        public int MaxResults = 50;
        public string UserId;
        public string Where;            // west, east, northamerica, europe, worldwide, custom
        public Coordinate Center;       // in WGS84
        public double Radius_meter;
        /// <summary>
        /// When an area is set it takes the place of Center and Radius_meter.
        /// </summary>
        public LocationArea PointsInArea;       // if area set then center and radius ir empty
        public ViewModel Viewmodel;             // FileName=null if sqlite
        public eDatatypes Datatype;             // title-, adress, etc
        public VectorMap Vectormap;             // if search in cyterix
        public int ZoomLevel;                       // on map detail level like scanning only on level >=14 
        /// <summary>
        /// Set internally so the request address can be kept with the job.
        /// </summary>
        internal string Url;                        // to save
        internal eSearchWhere SearchWhere;    // which service to search in
        public object Tag;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SearchJob(eSearchWhere searchwhere)
        {
            SearchWhere = searchwhere;
        }
    }
}
