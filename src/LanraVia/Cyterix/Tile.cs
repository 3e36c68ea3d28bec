/*
 * Map tile item carrying an encoded bitmap as bytes, its edges as four floats, and a separate
 * BoundingBox reference. No code here ties Top/Bottom/Left/Right to Boundingbox, so each must be
 * set on its own. Boundingbox starts as null until assigned, and any BoundingBox test on it needs
 * a non-null value. Label, Flags and StyleId mirror the same members on Poi and Line.
 */
using System.Runtime.CompilerServices;

namespace LanraVia.Cyterix
{
    public class Tile : IVectorMapItem
	{
		long id;
		byte[] bitmap;
		/// <summary>
		/// Plain edge values, kept apart from bbox and never checked for order.
		/// </summary>
		float top, bottom, left, right;
		/// <summary>
		/// Null until assigned; the tests in BoundingBox can only be reached through it once set.
		/// </summary>
		BoundingBox bbox;
		string label;
		int flags, styleid;

		public long Id
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return id; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { id = value; }
		}
		/// <summary>
		/// Raw image bytes, stored and returned as the same array reference without copying.
		/// </summary>
		public byte[] Bitmap
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return bitmap; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { bitmap = value; }
		}
		public float Top
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return top; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { top = value; }
		}
		public float Bottom
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return bottom; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { bottom = value; }
		}
		public float Left
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return left; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { left = value; }
		}
		public float Right
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return right; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { right = value; }
		}
		public BoundingBox Boundingbox
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return bbox; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { bbox = value; }
		}
		public string Label
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return label; }
			[MethodImpl(MethodImplOptions.NoInlining)] set { label = value; }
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
	}
}
