/*
 * Vector line item whose geometry is stored as a raw byte array and decoded into a ListLatLon only
 * when first read. The decoded list is cached and reused on later reads.
 */
using System.Runtime.CompilerServices;

namespace LanraVia.Cyterix
{
    public class Line : IVectorMapItem
	{
		long id;
		string label;
		byte[] coords;
		int flags, styleid;
		/// <summary>
		/// Cache for LatLons, filled lazily from Coords.
		/// </summary>
		ListLatLon _latlons;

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
		public byte[] Coords
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return coords; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { coords = value; }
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
		public ListLatLon LatLons
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The Coords setter does not clear this cache, so after the first read the list
				// stays until LatLons is assigned. Assigning null makes the next read decode
				// Coords again.
				if (_latlons == null)
				{
					_latlons = ListLatLon.CreateFromBytes(Coords);
				}

				return _latlons;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				_latlons = value;
			}
		}
	}
}
