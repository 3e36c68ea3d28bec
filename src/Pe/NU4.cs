using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pe
{
    /// <summary>
    /// The tile preparer of a map layer (LayerTilePreparer): its jobs, one per area, and how many are unfinished and busy.
    /// </summary>
    public interface NU4
    {
        Task DoJob(PUQ job);
        ICollection<PUQ> GetJobs();
        int GetUnfinishedCount();
        int GetBusyCount();
    }
}
