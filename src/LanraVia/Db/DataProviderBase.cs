using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanraVia.Db
{
    /// <summary>What every device or cloud storage does with marks pasted or dropped onto it (IExternalDataProvider
    /// builds on it).</summary>
    public interface DataProviderBase
    {
        /// <summary>Uploads the marks to the provider.</summary>
        Task Send(List<IMarkEx> marks);
    }
}
