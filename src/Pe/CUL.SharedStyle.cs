using System;
using System.Collections.Generic;
using System.Linq;
using SharpKml.Dom;

namespace Pe
{
	public partial class CUL
	{
		/// <summary>
		/// The shared style a placemark's styleUrl ("#id", or "file.kml#id") names: a Style with that id, or the
		/// style a StyleMap with that id gives for the normal state (its first pair when none is marked normal);
		/// null when the url names none.
		/// </summary>
		private Style xo2(Uri styleUrl, List<StyleSelector> styles, List<StyleSelector> styleMaps, int depth = 0)
		{
			if (styleUrl == null || depth > 4)
			{
				return null;
			}
			string url = styleUrl.OriginalString;
			string id = url.Substring(url.IndexOf('#') + 1);
			Style style = styles.FirstOrDefault((StyleSelector s) => s.Id == id) as Style;
			if (style != null)
			{
				return style;
			}
			if (!(styleMaps.FirstOrDefault((StyleSelector s) => s.Id == id) is StyleMapCollection map))
			{
				return null;
			}
			Pair pair = map.FirstOrDefault((Pair p) => p.State == StyleState.Normal) ?? map.FirstOrDefault();
			return xo2(pair?.StyleUrl, styles, styleMaps, depth + 1);
		}
	}
}
