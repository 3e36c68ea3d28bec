using System.Collections.Generic;
using System.Threading.Tasks;

namespace Pe
{
    /// <summary>
    /// The tile preparer of a map layer (tU7): its jobs, one per area, and how many are unfinished and busy.
    /// </summary>
    public interface NU4
    {
        Task DoJob(PUQ job);
        ICollection<PUQ> zGmK();
        int mGmE();
        int GGm3();
    }
}
