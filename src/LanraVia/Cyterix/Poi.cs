/*
 * Point item on the vector map, holding a label, a free-text Info, a position and style data. It
 * is the source for waypoints built by ToWP and the target of ToPoi. Alt and Symbol carry the
 * SQLite [Ignore] attribute, so SQLite does not map them to columns; they live only in memory,
 * filled for example by ToPoi. Z and Alt are separate fields, and only Alt is copied to and from
 * waypoints.
 */
using System.Runtime.CompilerServices;
using SQLite;

namespace LanraVia.Cyterix
{
    public class Poi : IVectorMapItem
	{
		long id;
		string label, info;
		float lat, lon, ele;
		int flags, styleid;
		float alt;
		string symbol;

		public long Id
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return id; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { id = value; }
		}
		public string Label
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return label; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { label = value; }
		}
		public string Info
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return info; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { info = value; }
		}
		public float Lat
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return lat; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { lat = value; }
		}
		public float Lon
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return lon; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { lon = value; }
		}
		/// <summary>
		/// Backed by ele, not by alt; the waypoint conversions read and write Alt instead.
		/// </summary>
		public float Z
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return ele; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { ele = value; }
		}
		public int Flags
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return flags; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { flags = value; }
		}
		public int StyleId
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return styleid; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { styleid = value; }
		}
		/// <summary>
		/// Ignored by SQLite mapping, so a Poi loaded from a table has Alt at 0.
		/// </summary>
		[Ignore]
		public float Alt
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return alt; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { alt = value; }
		}
		/// <summary>
		/// Also ignored by SQLite. ToWP may replace this with a Base64 icon string from the render
		/// theme.
		/// </summary>
		[Ignore]
		public string Symbol
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return symbol; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { symbol = value; }
		}
	}
}
