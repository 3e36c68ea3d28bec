/*
 * Runs every job on one background task. A subclass starts it with RunLoop, which calls InitLoop
 * on that task; each ReportNewJob wakes the loop to run RenderJob and blocks the caller until
 * ReportJobDone signals. A failure in the loop is stored and releases a waiting caller, and that
 * call and every later one throw InvalidOperationException.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace LanraVia
{
  // same thread for all jobs qued and handeld over ReportNewJob
  public class SameThreadLoopJobs<TReturn> : IDisposable where TReturn : class
  {

    CancellationTokenSource _cancelTokenSource = null;
    AutoResetEvent _signalLoop;
    AutoResetEvent _signalJob;
    volatile Exception _loopError;

    [MethodImpl(MethodImplOptions.NoInlining)] public void Dispose()
    {
      StopLoop();
    }

    [MethodImpl(MethodImplOptions.NoInlining)] public virtual TReturn DoJob(params object[] parameter)
    {
      return null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)] protected virtual void InitLoop()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)] protected virtual void CancelLoop()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)] protected virtual void RenderJob()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)] protected void ReportNewJob()
    {
      // Checking before signalling makes a caller fail at once when the loop has already stopped.
      if (_loopError != null) throw new InvalidOperationException("Job loop has stopped.", _loopError);
      _signalLoop.Set();
      // Blocks until RenderJob, or code it leads to, calls ReportJobDone, or until the loop fails.
      _signalJob.WaitOne();
      if (_loopError != null) throw new InvalidOperationException("Job loop has stopped.", _loopError);
    }

    [MethodImpl(MethodImplOptions.NoInlining)] protected void ReportJobDone()
    {
      _signalJob.Set();
    }

    [MethodImpl(MethodImplOptions.NoInlining)] protected void RunLoop()
    {
      _cancelTokenSource = new CancellationTokenSource(); // alow to cancel app
      var canceltoken = _cancelTokenSource.Token;

      _signalLoop = new AutoResetEvent(false);
      _signalJob = new AutoResetEvent(false);
      _loopError = null;
      Task.Run(() =>
      {
        try
        {
          InitLoop();
          do
          {
            // StopLoop sets this event after cancelling, so RenderJob still runs once more before
            // the loop sees the token and calls CancelLoop.
            _signalLoop.WaitOne(); // check for new job
            RenderJob();
          }
          while (!canceltoken.IsCancellationRequested);

          CancelLoop();
        }
        catch (Exception ex)
        {
          _loopError = ex;
          _signalJob.Set(); // release a caller waiting in ReportNewJob
          throw;
        }
      }, canceltoken).ContinueWith(t => { });
    }

    [MethodImpl(MethodImplOptions.NoInlining)] protected void StopLoop()
    {
      _cancelTokenSource?.Cancel();
      _signalLoop?.Set(); // just to free loop-task
    }
  }
}
