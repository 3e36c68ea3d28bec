using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pe
{
    /// <summary>
    /// The tile preparer of a map layer (LayerTilePreparer): its jobs, one per area, and how many are unfinished and busy.
    /// </summary>
    public interface NU4
    {
        Task DoJob(AreaJob job);
        ICollection<AreaJob> GetJobs();
        int GetUnfinishedCount();
        int GetBusyCount();
    }
}
