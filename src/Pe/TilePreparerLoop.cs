/*
 * Runs one background task that repeatedly wakes, walks the map control's layers and drives each
 * layer's LayerTilePreparer through its pending jobs. Wake releases the wait early so new work
 * starts at once. Stop cancels the loop and releases the wait so it can exit.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanraVia.Geo;
using QvxAppShared;
using SylaNor.Maps;
using SylaNor.Maps.Scene;
using SylaNor.Maps.Source;
using Size = Eto.Drawing.Size;

namespace Pe {


	/// <summary>
	/// Background loop that prepares tiles for every layer. It starts in the constructor and runs
	/// until Stop is called.
	/// </summary>
	public class TilePreparerLoop {

		AutoResetEvent wakeEvent;
		/// <summary>
		/// Cancelled only by Stop; its token is checked at the top of each pass.
		/// </summary>
		CancellationTokenSource cancellation;

		IMapControlQvx1 mapControl;

		public TilePreparerLoop( IMapControlQvx1 mapControl) {
         this.mapControl = mapControl;
         StartLoop();
		}

		public void Stop() { 
	
         cancellation.Cancel();
         wakeEvent.Set();
	   }

		public void Wake() {
         wakeEvent.Set();
      }

    private void StartLoop() {

      this.wakeEvent = new AutoResetEvent(false);
        this.cancellation = new CancellationTokenSource();
        CancellationToken token = this.cancellation.Token;
        Task.Run(async delegate () {
           while (!token.IsCancellationRequested) {
              // Waits for Wake or Stop, but at most 10 seconds, so a pass runs at least that often
              // even when no signal arrives.
              this.wakeEvent.WaitOne(TimeSpan.FromSeconds(10.0));
              if (this.mapControl.Layer.Basemap != null) {
                 // For any layer with unfinished jobs, FullyCovering is cleared on the area of
                 // every one of its jobs, finished or not.
                 foreach (sUd layer in (ConcurrentBag<sUd>)this.mapControl.Layer) {
                    if (layer.TilePreparer.GetUnfinishedCount() > 0) {
                       foreach (AreaJob job in layer.TilePreparer.GetJobs())
                          job.GetArea().FullyCovering = false;
                    }
                 }
                 // Layers with the highest DrawOrder go first. While GetBusyCount is at
                 // MaxConcurrentTileJobs, the remaining jobs are skipped and wait for a later
                 // pass.
                 IOrderedEnumerable<sUd> source = ((IEnumerable<sUd>)this.mapControl.Layer).OrderByDescending(l => l.DrawOrder);
                 foreach (sUd v in source) {
                    if (v.TilePreparer.GetUnfinishedCount() > 0) {
                       // The unfinished jobs are copied to a list first, so this pass works on a
                       // fixed set even if the job dictionary changes meanwhile.
                       List<AreaJob> list = v.TilePreparer.GetJobs().Where(j => !j.GetFinished()).ToList();
                       foreach (AreaJob pendingJob in list) {
                          if (v.TilePreparer.GetBusyCount() >= QvxApp.Settings.Maps.MaxConcurrentTileJobs)
                             continue;
                          await v.TilePreparer.DoJob(pendingJob);
                       }
                       // JobsFinished is reported only for a layer that had unfinished jobs at the
                       // start of this pass and has none left after it.
                       if (v.TilePreparer.GetUnfinishedCount() == 0)
                          v.JobsFinished();
                    }
                 }
              }
           }
        }, token).ContinueWith(delegate (Task task) {
           // The continuation runs however the loop task ends and passes the task to
           // HelperSystem.ReportFault under a name ending in ".TilePreparerLoop".
           HelperSystem.ReportFault(task, nameof(QvxApp) + ".TilePreparerLoop");
        });
    }
   }
}
