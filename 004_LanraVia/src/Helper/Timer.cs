using System.Threading;

namespace LanraVia.Helper
{
    /// <summary>A timer that calls back on a pool thread, first after dueTime ms, then every period ms.</summary>
    public class Timer
    {
        readonly System.Threading.Timer _timer;

        public Timer(TimerCallback callback, object state, int dueTime, int period)
        {
            _timer = new System.Threading.Timer(callback, state, dueTime, period);
        }
    }
}
