using System;
using System.Threading;

namespace LanraVia.Helper
{
    /// <summary>
    /// A timer that calls back on a pool thread after dueTime, then every period milliseconds, until disposed.
    /// </summary>
    public class Timer : IDisposable
    {
        readonly System.Threading.Timer _timer;

        public Timer(TimerCallback callback, object state, int dueTime, int period)
        {
            _timer = new System.Threading.Timer(callback, state, dueTime, period);
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
