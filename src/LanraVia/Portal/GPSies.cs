using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LanraVia.Db;

namespace LanraVia.Portal
{
    /// <summary>
    /// GPSies track portal. The portal's search service no longer exists, so a search answers with an error; tracks
    /// found earlier keep their GPX address (Source), whose download FullDataDownloaded takes in.
    /// </summary>
    public class GPSies : IOnlinePortal
    {
        public string Description => "GPSies";

        public List<Category> Categories => null;

        public Task<SearchResults> Search(SearchJob thissearch)
            => Task.FromResult(new SearchResults { ErrorMessage = "GPSies: no search service", Tag = thissearch.Tag });

        /// <summary>Takes the points of the first track of the downloaded GPX into the mark; null, or the error text.</summary>
        internal static string FullDataDownloaded(IMarkEx markex, string data)
        {
            try
            {
                var track = new LanraVia.Xml.GpxManager(data).Marks.OfType<TrackEx>().FirstOrDefault();
                if (track == null)
                    return "GPSies: no track in the download";
                if (markex is RouteEx route)
                    (route.Mark as Route).Navitrack = track.Track[0].ToBlob();
                else
                    markex.Track = track.Track;
                return null;
            }
            catch (System.Exception ex)
            {
                return HelperX.CreateExeptionMessage(ex);
            }
        }
    }
}
