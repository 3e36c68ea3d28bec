using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanraVia.Portal
{
    /// <summary>An online search portal (geocoder) the program can ask.</summary>
    public interface IOnlinePortal
    {
        /// <summary>Text shown for the portal.</summary>
        string Description { get; }
        /// <summary>The categories (search keys) the portal offers; null when it has none.</summary>
        List<Category> Categories { get; }
        /// <summary>Runs one search job; errors come back in SearchResults.ErrorMessage.</summary>
        Task<SearchResults> Search(SearchJob thissearch);
    }
}
