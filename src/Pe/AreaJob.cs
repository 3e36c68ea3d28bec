/*
 * Holds the state of one job over a location area: the area, its tile image, finished and busy
 * flags, and a cancellation source. Each is read and written through a getter and setter pair.
 */
using LanraVia.Geo;
using LanraVia;
using System.Threading;
using System.Timers;

namespace Pe
{
	public class AreaJob 
	{
	
		LocationArea area;
		public LocationArea GetArea() => area;
		public void SetArea( LocationArea a ) => area = a;
		TileImage image;
		public TileImage Image { get => image; set => image = value; }
		bool finished;
		public bool GetFinished() => finished;
		public void SetFinished( bool a ) => finished = a;
		bool busy;
		public bool Busy { get => busy; set => busy = value; }
		/// <summary>
		/// Nothing here ties this token source to the busy or finished flags, so callers set each
		/// one themselves.
		/// </summary>
		CancellationTokenSource cancellation;
		public CancellationTokenSource GetCancellation() => cancellation;
		public void SetCancellation(CancellationTokenSource a) => cancellation = a;

		public AreaJob()
		{
			mQk.HuenTz();
		}
        
	}
}
