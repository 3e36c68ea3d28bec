/*
 * Keeps one AreaJob per area key for a single layer and renders each job's tile image, driven by
 * the background TilePreparerLoop through GetJobs, DoJob and the count methods. SetAreas keeps the
 * job set in step with the areas it is given, cancelling dropped jobs and waking the loop for new
 * ones. Rerender, also fired by a five-minute timer for server-backed maps, marks every job
 * unfinished again. Rendered images are cached by the area's LevelKey so later jobs with the same
 * key skip rendering, and each job that changes what is shown requests a delayed layer render.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using LanraVia;
using LanraVia.Db;
using LanraVia.Geo;
using QvxAppShared;
using SylaNor.Maps;
using SylaNor.Maps.Scene;
using SylaNor.Maps.Source;
using SylaNor.Maps.World;
using Size = Eto.Drawing.Size;

namespace Pe {

   public class LayerTilePreparer : NU4, IDisposable {

      /// <summary>
      /// Keyed by the same keys as the areas passed to SetAreas; a ConcurrentDictionary because the
      /// background loop reads it through GetJobs and the counts while SetAreas and Dispose change
      /// it.
      /// </summary>
      ConcurrentDictionary<string, AreaJob> jobs;
      sUd layer;
      IMapControlQvx1 mapControl;
      ObjectCache<string, TileImage> imageCache;
      Timer refreshTimer;


      public LayerTilePreparer(sUd layer, IMapControlQvx1 mapControl) {
          this.jobs = new ConcurrentDictionary<string, AreaJob>();
          this.layer = layer;
          this.mapControl = mapControl;
          this.imageCache = new ObjectCache<string, TileImage>(500, "TilePreparer-Badge-" + this.layer.MarkEx.Mark.Name);
          if (this.layer.MarkEx is MapEx && (this.layer.MarkEx.Mark as MapItem).UseServerAuto) {
              // 300000 ms is five minutes, used both as the first delay and as the period between
              // Rerender calls.
              int num = 300000;
              this.refreshTimer = new Timer(new TimerCallback(this.OnRefreshTimer), null, num, num);
          }
      }

      /// <summary>
      /// Stops the refresh timer, then cancels each job's token so renders in progress see the
      /// request, and empties the job set.
      /// </summary>
      public void Dispose() {
         refreshTimer?.Dispose();
         foreach (KeyValuePair<string, AreaJob> kw in jobs) 
            kw.Value?.GetCancellation()?.Cancel();
         jobs.Clear();
      }


      void OnRefreshTimer(object state) {
          this.Rerender();
      }

      void WakeTilePreparerLoop() {
          IMapControlQvx1 imapControlQvx = this.mapControl;
          (imapControlQvx as WorldGlobeOGL).TilePreparerLoop.Wake();
      }


      public ICollection<AreaJob> GetJobs() {
          return this.jobs.Values;
      }

      public async Task DoJob(AreaJob job) {

         if (job.GetCancellation().IsCancellationRequested)
            return;

         if (this.mapControl.Layer.Basemap == null)
            return;

         if (job.GetFinished())
            return;

         if (job.Busy)
            return;

         job.Busy = true;
         // flag records whether what the layer shows has changed: a new or cached image was set,
         // or an existing image was dropped.
         bool flag;
         if (this.layer.Visible) {
            TileImage image;
            if (this.imageCache.TryGetValue(job.GetArea().LevelKey, out image)) {
               job.Image = image;
               flag = true;
            } else {
               Size originalTilePixelSize = this.mapControl.Layer.Basemap.OriginalTilePixelSize;
               GraphicsRendererImg32OpenCv img32 = new GraphicsRendererImg32OpenCv(originalTilePixelSize.Width, originalTilePixelSize.Height, QvxApp.Settings.Maps.TileSegmentCount, true);
               img32.NeedBackground = this.layer.NeedsBackground();
               try {
                  // Exceptions from rendering are swallowed; the outcome is judged afterwards only
                  // by whether the image is empty or the job was cancelled.
                  await this.layer.RenderAsync(job.GetArea(), img32, null, job.GetCancellation().Token);
               } catch (Exception) {
               }
               if (img32.Image.IsEmpty() || job.GetCancellation().Token.IsCancellationRequested) {
                  flag = (job.Image != null);
                  job.Image = null;
               } else {
                  job.Image = img32.Image;
                  if (QvxApp.Settings.Maps.TestDebug.UseInternalCaches) {
                     this.imageCache.AddItem(job.GetArea().LevelKey, job.Image);
                  }
                  flag = true;
               }
            }
         } else {
            // For a hidden layer nothing is rendered and the image is kept; a render is requested
            // only if the job still holds an image.
            flag = (job.Image != null);
         }
         if (flag) {
            this.mapControl.RequestRender(eRenderLoopFlags.LayerDirty | eRenderLoopFlags.Delayed);
         }
         // SetFinished(true) is set before Busy is cleared and the loop is woken, so the next pass sees
         // both.
         job.SetFinished(true);
         job.Busy = false;
         this.WakeTilePreparerLoop();
      }

      /// <summary>
      /// Example: with jobs A and B and areas {B, C}, A is removed and its token cancelled, B is
      /// kept as it is, and C is added with a fresh token, so num is 1 and the loop is woken.
      /// </summary>
      public void SetAreas(Dictionary<string, LocationArea> areas) {
          int num = 0;
          foreach (KeyValuePair<string, AreaJob> keyValuePair in this.jobs) {
              if (!areas.ContainsKey(keyValuePair.Key)) {
                  AreaJob removedJob;
                  this.jobs.TryRemove(keyValuePair.Key, out removedJob);
                  removedJob.GetCancellation().Cancel();
              }
          }
          foreach (KeyValuePair<string, LocationArea> keyValuePair2 in areas) {
              if (!this.jobs.ContainsKey(keyValuePair2.Key)) {
                  AreaJob newJob = new AreaJob();
                  newJob.SetArea(keyValuePair2.Value);
                  newJob.SetCancellation(new CancellationTokenSource());
                  this.jobs.TryAdd(keyValuePair2.Key, newJob);
                  num++;
              }
          }
          if (num > 0) {
              // PreparingStarted is called only when no job is busy.
              if (this.GetBusyCount() == 0) {
                  this.layer.PreparingStarted();
              }
              this.WakeTilePreparerLoop();
          }
      }

      /// <summary>
      /// Forces a full re-render: the cache is cleared and every job is reset with SetFinished(false).
      /// </summary>
      public void Rerender() {
          this.ClearCache();
          foreach (AreaJob job in this.jobs.Values) {
              job.SetFinished(false);
          }
          this.layer.PreparingStarted();
          this.WakeTilePreparerLoop();
      }

      public void ClearCache() {
          this.imageCache.Clear();
      }

      /// <summary>
      /// Returns null both for an unknown key and for a job whose image is not ready yet or was
      /// dropped.
      /// </summary>
      public TileImage GetImage(string key) {
          if (this.jobs.ContainsKey(key)) {
              return this.jobs[key].Image;
          }
          return null;
      }

      public int GetJobCount() {
          return this.jobs.Count;
      }

      /// <summary>
      /// The loop uses this and GetBusyCount to decide whether the layer still has work and whether
      /// it may start another job.
      /// </summary>
      public int GetUnfinishedCount() {
          return this.jobs.Count((KeyValuePair<string, AreaJob> j) => !j.Value.GetFinished());
      }

      public int GetBusyCount() {
          return this.jobs.Count((KeyValuePair<string, AreaJob> j) => j.Value.Busy);
      }
   }
}
