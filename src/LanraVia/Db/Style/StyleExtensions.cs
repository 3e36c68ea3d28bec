/*
 * Converts percentage style sizes to drawing sizes and back, and builds SingleStyle render
 * descriptors from a mark's IMarkStyle fields. The three static base values set what 100 percent
 * means for symbols, lines and fonts; each conversion scales by that base, so changing a base
 * rescales every style built afterwards. The To*Style builders return null when the size or colour
 * they need is zero, and otherwise fill a fresh SingleStyle. The helper region serializes, copies,
 * clears and compares style fields, and fills in default colours and sizes.
 */
using LanraVia.Cyterix;
using System.Runtime.CompilerServices;

namespace LanraVia.Db.Style
{
	public static class StyleExtensions
	{
		/// <summary>
		/// Pixel size of a symbol at style size 100; together with LINE100 and FONT100 it is read
		/// on every conversion, so setting it affects later calls only.
		/// </summary>
		public static float SYMBOL100 { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 32f;
		public static float LINE100 { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 6f;
		public static float FONT100 { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = 11f;

		#region Extensions

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float StyleSizeToSymbolPixel(this int percent)
		{
			// Example: percent 150 with the base of 32 gives 150 * 32 / 100 = 48 pixels.
			return percent * SYMBOL100 / 100f;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int SymbolPixelToStyleSize(this float pixel)
		{
			// Inverse of StyleSizeToSymbolPixel, truncated toward zero: 48 px gives 150, but 10 px
			// gives 31.25, stored as 31, so a round trip can lose up to one percent.
			return (int)(pixel * 100f / SYMBOL100);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float StyleSizeToLinePixel(this int percent)
		{
			return percent * LINE100 / 100f;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int LinePixelToStyleSize(this float pixel)
		{
			return (int)(pixel * 100f / LINE100);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public static float StyleSizeToFont(this int percent)
		{
			return percent * FONT100 / 100f;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static int FontToStyleSize(this float fontsize)
		{
			return (int)(fontsize * 100f / FONT100);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SingleStyle ToInnerLineStyle(this IMark mark, float factor = 1f)
		{
			IMarkStyle st = mark as IMarkStyle;
			// A zero width or a zero colour means the mark has no inner line, and the caller
			// receives null.
			if (st.Size1 == 0 || st.Color1 == 0)
				return null;

			// With Size1 100 and the base of 6, the width is 6 * factor; Draworder 100 places it
			// one step above the outline built by ToOutlineLineStyle.
			return new SingleStyle
			{
				Color = st.Color1,
				Size = st.Size1.StyleSizeToLinePixel() * factor,
				Flagstyle = 0,
				Draworder = 100,
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SingleStyle ToOutlineLineStyle(this IMark mark, float factor = 1f)
		{
			IMarkStyle st = mark as IMarkStyle;
			// The outline uses Color2, so it is skipped when Color2 is zero, even if Color1 is
			// set.
			if (st.Size1 == 0 || st.Color2 == 0)
				return null;

			// Twice the inner width: Size1 100 gives 12 against the inner line's 6, with Draworder
			// 99.
			return new SingleStyle
			{
				Color = st.Color2,
				Size = st.Size1.StyleSizeToLinePixel() * 2f * factor,
				Flagstyle = 0,
				Draworder = 99,
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SingleStyle ToLineLabelStyle(this IMark mark, float factor = 1f)
		{
			IMarkStyle st = mark as IMarkStyle;
			// No label when the text size is zero, or when flag 2 is set in Flagstyle.
			if (st.Size2 == 0)
				return null;
			if (((int)st.Flagstyle).IsFlagSet(2))
				return null;

			// Black text with a white Size2 of 2 * factor; Flagstyle 4 marks it as a line label,
			// and Draworder keeps its default.
			return new SingleStyle
			{
				Color = HelperX.Rgb2Color(0, 0, 0),
				Color2 = HelperX.Rgb2Color(255, 255, 255),
				Size = st.Size2.StyleSizeToFont() * factor,
				Size2 = 2 * factor,
				Flagstyle = 4,
			};
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SingleStyle ToLabelStyle(this IMark mark, int draworder, float factor = 1f)
		{
			IMarkStyle st = mark as IMarkStyle;
			// Unlike ToLineLabelStyle, Flagstyle is not checked, the caller supplies the draw
			// order, and Flagstyle 2 is set instead of 4.
			if (st.Size2 == 0)
				return null;

			return new SingleStyle
			{
				Color = HelperX.Rgb2Color(0, 0, 0),
				Color2 = HelperX.Rgb2Color(255, 255, 255),
				Size = st.Size2.StyleSizeToFont() * factor,
				Size2 = 2 * factor,
				Flagstyle = 2,
				Draworder = draworder,
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SingleStyle ToIconStyle(this IMark mark, int draworder, byte[] png_image, float factor = 1f)
		{
			IMarkStyle st = mark as IMarkStyle;
			if (st.Size1 == 0)
				return null;

			// The PNG bytes go into Image; ImageSrc carries the key from GetStyleToString, which
			// changes whenever any style field differs.
			return new SingleStyle
			{
				Size = st.Size1.StyleSizeToSymbolPixel() * factor,
				Image = png_image, 
				ImageSrc = st.GetStyleToString(),
				Flagstyle = 3,
				Draworder = draworder,
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static SingleStyle ToIconStyle(this IMark mark, int draworder, object imagedata, float factor = 1f)
		{
			IMarkStyle st = mark as IMarkStyle;
			if (st.Size1 == 0)
				return null;

			// Same as the byte-array overload, except that the caller's object is stored in
			// ImageData and Image is left unset.
			return new SingleStyle
			{
				Size = st.Size1.StyleSizeToSymbolPixel() * factor,
				ImageData = imagedata,
				ImageSrc = st.GetStyleToString(),
				Flagstyle = 3,
				Draworder = draworder,
			};
		}

		#endregion Extensions

		#region Helper


		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetStyleToString(this IMarkStyle mark)
		{
			// Fields are appended in a fixed order (symbol, colours, sizes) and zero or empty ones
			// are skipped; Size1 100 appears as "64".
			string s = "";
			if (!string.IsNullOrEmpty(mark.Symbol))
				HelperX.AddToString(ref s, "_", mark.Symbol);
			if (mark.Color1 != 0)
				HelperX.AddToString(ref s, "_", mark.Color1.ToString("X4"));
			if (mark.Color2 != 0)
				HelperX.AddToString(ref s, "_", mark.Color2.ToString("X4"));
			if (mark.Size1 != 0)
				HelperX.AddToString(ref s, "_", mark.Size1.ToString("X2"));
			if (mark.Size2 != 0)
				HelperX.AddToString(ref s, "_", mark.Size2.ToString("X2"));
			// Flagstyle is always appended, even when it is zero.
			HelperX.AddToString(ref s, "_", mark.Flagstyle.ToString("X2"));

			return s;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CopyStyleToMark(this IMarkStyle source, IMark destmark)
		{
			source.CopyStyleToStyle(destmark as IMarkStyle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CopyStyleToStyle(this IMarkStyle source, IMarkStyle deststyle)
		{
			// A null destination is ignored; CopyStyleToMark reaches this case when the mark does
			// not implement IMarkStyle.
			if (deststyle == null)
				return;

			deststyle.Color1 = source.Color1;
			deststyle.Color2 = source.Color2;
			deststyle.Size1 = source.Size1;
			deststyle.Size2 = source.Size2;
			deststyle.Symbol = source.Symbol;
			deststyle.Flagstyle = source.Flagstyle;
			// The destination receives the result of Clone instead of the source's MarkStyleEx
			// instance; it becomes null when the source has none.
			deststyle.MarkStyleEx = source.MarkStyleEx?.Clone;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ClearStyle(this IMarkStyle source)
		{
			// Every field of source is overwritten with the values of a newly constructed
			// MarkStyle.
			MarkStyle emptystyle = new MarkStyle();
			emptystyle.CopyStyleToStyle(source);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsEmpty(this IMarkStyle style)
		{
			// A style counts as empty when it lacks either a symbol or a symbol size.
			return string.IsNullOrEmpty(style.Symbol) || style.Size1 == 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSame(this IMarkStyle style, IMarkStyle otherstyle)
		{
			// Size2 and MarkStyleEx are not compared, so styles that differ only in those fields
			// count as the same.
			return otherstyle != null && style.Color1 == otherstyle.Color1 && style.Color2 == otherstyle.Color2 && style.Size1 == otherstyle.Size1 && style.Symbol == otherstyle.Symbol && style.Flagstyle == otherstyle.Flagstyle;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetDefaultStyle(this IMarkStyle markstyle, bool black_if_new = false)
		{
			if (markstyle == null)
				return;

			// Sizes are filled in before the flag check, so marks with flag 1 set still get 100
			// for zero sizes.
			if (markstyle.Size1 == 0)
				markstyle.Size1 = 100;
			if (markstyle.Size2 == 0)
				markstyle.Size2 = 100;

			if (((int)markstyle.Flagstyle).IsFlagSet(1)) // Smb Handling
				return; // Everything has been set up by imported file

			int blackcolor = HelperX.Argb2Color(255, 10, 10, 10);
			int whitecolor = HelperX.Argb2Color(255, 250, 250, 250);
			int yellowcolor = HelperX.Argb2Color(255, 250, 210, 0);
			// Id 0 takes the black and yellow scheme and skips all other colour defaults.
			if (black_if_new && ((IMark)markstyle).Id == 0) // new record
			{
				markstyle.Color1 = blackcolor;
				markstyle.Color2 = yellowcolor;
				return;
			}

			// Colour defaults apply only when Color1 is zero, the near-black value, or fully
			// transparent.
			if (markstyle.Color1 == 0 || markstyle.Color1 == blackcolor || HelperX.Color2Alpha(markstyle.Color1) == 0)
			{
				if (markstyle is Waypoint || markstyle is RouteWaypoint)
				{
					if (!string.IsNullOrEmpty(markstyle.Symbol))
					{
						// A waypoint that already has a symbol is flagged for symbol handling
						// instead of receiving default colours, so later calls return early at the
						// flag check.
						markstyle.Flagstyle |= 1; // Smb Handling
						return;
					}
				}

				DefaultStyles.ApplyDefaultStyle((IMark)markstyle);
			}
		}
		
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void SetDefaultStyle_old(this IMarkStyle mark, bool black_if_new)
		{
			if (mark == null)
				return;

			// Here the flag check runs before the size defaults, so flagged marks keep zero sizes.
			if (((int)mark.Flagstyle).IsFlagSet(1)) // Smb handling
				return; // Everything has been set up by imported file

			var dt = DbHelper.Datatype((IMark)mark);
			int blackcolor = HelperX.Argb2Color(255, 10, 10, 10);
			int whitecolor = HelperX.Argb2Color(255, 250, 250, 250);
			int yellowcolor = HelperX.Argb2Color(255, 250, 210, 0);

			if (black_if_new && ((IMark)mark).Id == 0) // new record
			{
				mark.Color1 = blackcolor;
				mark.Color2 = yellowcolor;
			}
			else if (mark.Color1 == 0 || mark.Color1 == blackcolor || HelperX.Color2Alpha(mark.Color1) == 0)
			{
				switch (dt)
				{
					case EnumsConsts.eDatatypes.Poi: mark.Color1 = HelperX.Argb2Color(255, 0x64, 0x64, 255); break;
					case EnumsConsts.eDatatypes.Waypoint:
					case EnumsConsts.eDatatypes.RouteWP: mark.Color1 = HelperX.Argb2Color(255, 255, 0, 0); break;
					case EnumsConsts.eDatatypes.Route: mark.Color1 = HelperX.Argb2Color(255, 0, 255, 0); break;
					case EnumsConsts.eDatatypes.Track: mark.Color1 = HelperX.Argb2Color(255, 0, 0, 255); break;
				}

				// Color2 is replaced when it is zero, white, yellow or transparent: RouteWP and
				// Poi get fully transparent, and all other types get opaque white.
				if (mark.Color2 == 0 || mark.Color2 == whitecolor || mark.Color2 == yellowcolor || HelperX.Color2Alpha(mark.Color2) == 0)
				{
					if (dt == EnumsConsts.eDatatypes.RouteWP || dt == EnumsConsts.eDatatypes.Poi)
						mark.Color2 = HelperX.Argb2Color(0, 0, 0, 0);
					else
						mark.Color2 = HelperX.Argb2Color(255, 255, 255, 255);
				}
			}

			if (mark.Size1 == 0)
				mark.Size1 = 100;
			if (mark.Size2 == 0)
				mark.Size2 = 100;

			// The default symbol depends on the datatype; Route and Track keep an empty symbol.
			if (string.IsNullOrEmpty(mark.Symbol))
				switch (dt)
				{
					case EnumsConsts.eDatatypes.Waypoint:
						mark.Symbol = "g16a_square"; break;
					case EnumsConsts.eDatatypes.RouteWP:
						mark.Symbol = "g16a_circle"; break;
					case EnumsConsts.eDatatypes.Poi:
						mark.Symbol = "g16a_flag"; break;
				}
		}
		#endregion Helper
	}
}
