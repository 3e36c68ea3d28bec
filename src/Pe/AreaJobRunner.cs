/*
 * Declares a runner over AreaJob items with an image size, a concurrency limit and a job
 * collection, each exposed through a getter. Start, Stop, SetAreas, DoJob and Dispose have empty
 * bodies, and GetImage returns null for any key.
 */
using System;
using System.Collections.Generic;
using LanraVia.Geo;
using System.Threading.Tasks;
using LanraVia;
using System.Collections;
using AppKit;
using SkiaSharp;

namespace Pe
{
	public class AreaJobRunner: NU4, IDisposable
	{
		readonly int imageWidth;
		readonly int imageHeight;
		readonly int maxConcurrentJobs;
		readonly ICollection<AreaJob> jobs;

		public AreaJobRunner()
		{
			mQk.HuenTz();
		}

		public int GetImageWidth() => imageWidth;
		public int GetImageHeight() => imageHeight;
		public int GetMaxConcurrentJobs() => maxConcurrentJobs;
		public ICollection<AreaJob> GetJobs() => jobs;
		/// <summary>
		/// Both counts return zero, whatever the jobs collection holds.
		/// </summary>
		public int GetUnfinishedCount() => 0;
		public int GetBusyCount() => 0;
        
		public void Dispose() {}
		public async Task DoJob(AreaJob a){}
		public TileImage GetImage(string a){ return null; }
		public void Start(){}
		public void Stop(){}
		public void SetAreas(Dictionary <string, LocationArea> a){}
	}

}
