/*
 * Converts map items (Poi, Line) into database waypoints and back, and derives display names from
 * item labels. Labels are newline-separated lines, each either "key=value" or a bare value.
 * BuildNameFromLabel joins the values of all lines, while GetLabelK picks the values of one key.
 * ToWP for a Poi falls back to a name built from Info when the label yields nothing. It can also
 * replace the symbol with an icon rendered by the theme.
 */
using System.Runtime.CompilerServices;
using LanraVia.Db;
using LanraVia.Localization;
using System;
using Newtonsoft.Json;

namespace LanraVia.Cyterix
{
	public static class CyterixHelper
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Poi ToPoi(this LanraVia.Db.Waypoint wp, long id)
		{
			// The casts narrow the waypoint coordinates to float.
			return new Poi
			{
				Id = id,
				Label = wp.Name, Info = wp.Info,
				Lat = (float)wp.Lat, Lon = (float)wp.Lon, Alt = (float)wp.Alt,
				Symbol = wp.Symbol
			};
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LanraVia.Db.Waypoint ToWP(this Poi poi, string url_moreinfo, RenderThemeEx rendertheme = null)
		{
			string tagFresh = "";
			if (!string.IsNullOrEmpty(url_moreinfo))
			{
				tagFresh = LanraVia.Localization.AppResources.MoreInfosOnline + "=" + url_moreinfo;
			}
			// Passing "" as the default lets the check below detect a label that produced no name.
			var w = new LanraVia.Db.Waypoint
			{
				Name = poi.BuildNameFromLabel(""),
				Info = new Qmf.TagsList(tagFresh).ToInfo(poi.Info),
				Lat = poi.Lat,
				Lon = poi.Lon,
				Alt = poi.Alt,
				Symbol = poi.Symbol
			};

			//Fallback, auto generate name when empty
			if (w.Name == "")
			{
				w.Name = poi.BuildNameFromTags(poi.Info, "Poi");
			}

			if (rendertheme != null)
			{
				// Symbol is overwritten even when the theme returns nothing. The AppendedIcon flag
				// is set only when a Base64 icon string results.
				w.Symbol = rendertheme.GetStyleIconPoi(poi).ArrayToBase64String();
				if (!string.IsNullOrEmpty(w.Symbol))
				{
					w.Flagstyle = (int)Db.Waypoint.WPSymbolStyle.AppendedIcon;
				}
			}

			return w;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static LanraVia.Db.Waypoint ToWP(this Cyterix.Line line, string taglist, string url_moreinfo)
		{
			// taglist is a by-value parameter, so the appended link entry stays local to this
			// call.
			if (!string.IsNullOrEmpty(url_moreinfo))
			{
				HelperX.AddToString(ref taglist, ",", LanraVia.Localization.AppResources.MoreInfosOnline + "=" + url_moreinfo);
			}
			// The waypoint is placed at the line's first point, which reading LatLons decodes from
			// Coords on first use. Alt and Symbol stay at their defaults.
			var w = new LanraVia.Db.Waypoint
			{
				Name = BuildNameFromLabel(line, "Way"),
				Info = new Qmf.TagsList(taglist).ToInfo(""),
				Lat = line.LatLons.FirstPoint.Lat,
				Lon = line.LatLons.FirstPoint.Lon,
			};
			return w;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string BuildNameFromLabel(this LanraVia.Cyterix.IVectorMapItem item, string default_when_empty = "No Name")
		{
			string name = "";
			if (!string.IsNullOrEmpty(item.Label))
			{
				var lines = item.Label.Split('\n');
				foreach (string s in lines)
				{
					// A line with exactly one '=' contributes its value and a line without '='
					// contributes itself. Lines with two or more '=' are skipped.
					var pair = s.Split('=');
					if (pair.Length == 2)
					{
						HelperX.AddToString(ref name, ", ", pair[1]);
					}
					else if (pair.Length == 1)
					{
						HelperX.AddToString(ref name, ", ", pair[0]);
					}
				}
			}

			if (string.IsNullOrEmpty(name))
			{
				name = default_when_empty;
			}

			return name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string BuildNameFromTags(this LanraVia.Cyterix.IVectorMapItem item, string tags,
			string default_when_empty = "No Name")
		{
			string name = "";
			if (!string.IsNullOrEmpty(tags))
			{
				name = tags.Ellipse(20, true, true);
			}

			if (string.IsNullOrEmpty(name))
			{
				name = default_when_empty;
			}

			return name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void ClearPoiInfo(this Poi poi)
		{
			// Strips "Label," prefixes, then spaces the commas. An existing ", " first becomes ",
			// " and the last Replace brings it back to ", ". For example, "a,b" becomes "a, b".
			poi.Info = poi.Info.Replace(poi.Label + ",", "");
			poi.Info = poi.Info.Replace(",", ", ");
			poi.Info = poi.Info.Replace("  ", " ");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetLabelK(this IVectorMapItem item, string k)
		{
			return GetLabelK(item.Label, k);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetLabelK(string itemlabel, string k)
		{
			//k is key
			if (string.IsNullOrEmpty(itemlabel))
			{
				return null;
			}
			// A label with no '=' is treated as a single plain value and returned whole, whatever
			// the key.
			if (!itemlabel.Contains("="))
			{
				return itemlabel;
			}

			if (string.IsNullOrEmpty(k))
			{
				return itemlabel;
			}

			var headers = itemlabel.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);

			string retVal = "";
			foreach (string h in headers)
			{
				string comp = k;
				// This is a prefix match, so k="name" also collects "name:en=..." lines. For
				// example, "name=A\nname:en=B" gives "A / B".
				if (h.StartsWith(comp))
				{
					// If a matching line has no '=', IndexOf returns -1, keylen becomes 0 and the
					// whole line is taken as the value.
					int keylen = h.IndexOf("=") + 1;
					string info = h.Substring(keylen);
					// The duplicate check is a substring test, so "Main" is skipped once "Main St"
					// is already collected. When no line matches, "" is returned rather than null.
					if (!retVal.Contains(info))
					{
						if (!string.IsNullOrEmpty(retVal))
						{
							retVal += " / ";
						}
						retVal += info;
					}
				}
			}
			return retVal;
		}
	}
}
