/*
 * LocationArea stores a rectangle as four edges (North, South, West, East), in WGS84 degrees by
 * default or in pixels when Unit says so. An empty area starts with inverted sentinel edges, so
 * the first point or area joined sets every edge, and IsValid checks for those sentinels.
 * Constructors build areas from bounding boxes, points, radii, lists and strings, and the Join
 * overloads grow them point by point or area by area. The Quad properties split an area into four
 * children one Level deeper; RecursiveFindQuad walks that quadtree to find the tile holding a
 * point at a given level.
 */
using LanraVia.Db;
using static LanraVia.Geo.Units;
using LanraVia.Cyterix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace LanraVia.Geo
{
	/// <summary>
	/// All edges are public mutable fields, so callers may move or invert them directly; Level
	/// starts at 0 and Unit at CoordinateWgs84 unless a constructor or initializer sets them.
	/// </summary>
	public class LocationArea
	{
		/// <summary>
		/// North starts at the lowest double and South at the highest (likewise East and West), so
		/// any real value passed to Join replaces each of them on the first call.
		/// </summary>
		public double North = double.MinValue;
		public double South = double.MaxValue;
		public double West = double.MaxValue;
		public double East = double.MinValue;

		public double Factor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public eUnits Unit
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		} = eUnits.CoordinateWgs84;

		/// <summary>
		/// True when both extents are below 1e8. On an empty area East - West is MinValue -
		/// MaxValue, which overflows to negative infinity; Math.Abs turns that into infinity, so
		/// IsDef is false. World (360 x 180) gives true.
		/// </summary>
		public bool IsDef
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Width < 100000000 && Height < 100000000;
			}
		}

		/// <summary>
		/// Only a WGS84 area spanning more than 359 by 179 degrees counts, so World (360 x 180) is
		/// global and Q1 (90 x 90) is not.
		/// </summary>
		public bool IsGlobal
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (Unit == eUnits.CoordinateWgs84 && Width > 359 && Height > 179);
			}
		}

		#region Properties

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public bool FullyCovering
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		#endregion

		public LocationArea()
		{
		}

		/// <summary>
		/// Y1 becomes north and X0 west; Unit stays at the WGS84 default.
		/// </summary>
		public LocationArea(BoundingBox boundingbox)
		{
			North = boundingbox.Y1;
			South = boundingbox.Y0;
			West = boundingbox.X0;
			East = boundingbox.X1;
		}

		/// <summary>
		/// Makes a zero-sized area at the point, so Width and Height are 0 and IsSinglePoint is
		/// true.
		/// </summary>
		public LocationArea(Coordinate center)
		{
			North = center.Latitude;
			South = center.Latitude;
			West = center.Longitude;
			East = center.Longitude;
		}

		public LocationArea(Coordinate center, double radius_meter)
		{
			// A radius of zero or less, or above 5,000,000 m, gives the whole world instead of a
			// computed box.
			if (radius_meter > 5_000_000 || radius_meter <= 0)
			{
				North = 90;
				South = -90;
				West = -180;
				East = 180;
				return;
			}
			// c1 lies on course -45 and supplies North and West; c2 lies on course 135 and
			// supplies South and East.
			Coordinate c1 = Calculations.CalcPointDistCourse(center, radius_meter, -45);
			Coordinate c2 = Calculations.CalcPointDistCourse(center, radius_meter, 180 - 45);
			North = c1.Latitude;
			South = c2.Latitude;
			West = c1.Longitude;
			East = c2.Longitude;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsValid(LocationArea area)
		{
			// False for null or when any edge still holds its starting sentinel, for example an
			// area built from a string without exactly four parts.
			return area != null && area.North != double.MinValue && area.South != double.MaxValue && area.West != double.MaxValue && area.East != double.MinValue;
		}

		/// <summary>
		/// Expects north, west, south, east order; an array shorter than four elements throws
		/// IndexOutOfRangeException.
		/// </summary>
		public LocationArea(double[] values) : this(values[0], values[1], values[2], values[3])
		{
		}

		/// <param name="north">North.</param>
		/// <param name="west">West.</param>
		/// <param name="south">South.</param>
		/// <param name="east">East.</param>
		public LocationArea(double north, double west, double south, double east)
		{
			North = north;
			South = south;
			West = west;
			East = east;
		}

		public LocationArea(string n_w_s_e)
		{
			// Parses "north;west;south;east". Any other part count leaves the sentinels in place,
			// so IsValid returns false, and a null string throws.
			string[] values = n_w_s_e.Split(';');
			if (values.Length == 4)
			{
				North = Units.StringToDouble(values[0]);
				West = Units.StringToDouble(values[1]);
				South = Units.StringToDouble(values[2]);
				East = Units.StringToDouble(values[3]);
			}
		}

		/// <summary>
		/// Same north, west, south, east order that the array constructor reads, so the two
		/// round-trip.
		/// </summary>
		public double[] ToArray
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new double[] { North, West, South, East }; }
		}

		public LocationArea Clone()
		{
			// Every field is a value type or a string, so changing the copy's edges leaves this
			// area unchanged.
			return (LocationArea)this.MemberwiseClone();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// Pixel output truncates to int; for example West 10.7 prints as l=10.
			if (Unit == eUnits.CoordinatePixel)
				return "l=" + ((int)West) + " t=" + ((int)North) + ", w=" + ((int)Width) + " h=" + ((int)Height);
			return string.Format("w={0} h={1}",Width,Height);
		}

		public string ToStringNWSE
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Semicolon order matches what the string constructor parses, so the result can be
				// read back into an area.
				return Units.FormatDouble5US(North) + ";" + Units.FormatDouble5US(West) + ";" + Units.FormatDouble5US(South) + ";" + Units.FormatDouble5US(East);
			}
		}

		public string ToStringInfo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Labels come from localized resources, so the text changes with the UI language;
				// it is meant for display, not parsing.
				return string.Format(Localization.AppResources.CoordinatesNorth + " {0}, " + Localization.AppResources.CoordinatesWest + " {1}, " + Localization.AppResources.CoordinatesSouth + " {2}, " + Localization.AppResources.CoordinatesEast + " {3}", new object[]
				{
					Units.FormatDouble2US(North),
					Units.FormatDouble2US(West),
					Units.FormatDouble2US(South),
					Units.FormatDouble2US(East)
				});
			}
		}

		/// <summary>
		/// OpenLayers (Browser) order: left, bottom, right, top (west, south, east, north)
		/// </summary>
		public string ToStringOpenLayersBounds
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Units.FormatDouble5US(West) + "," + Units.FormatDouble5US(South) + "," + Units.FormatDouble5US(East) + "," + Units.FormatDouble5US(North);
			}
		}

		public string ToStringNWL
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Units.FormatDouble5US(North) + "  " + Units.FormatDouble5US(West) + "  " + Level.ToString();
			}
		}

		public string ToStringNWS
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return Units.FormatDouble1US(North) + "_ " + Units.FormatDouble1US(West) + "_ " + Units.FormatDouble1US(Width);
			}
		}

		public string ToStringNWSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// The geographic branch prints the GL viewport sizes, which stay 0 until a caller
				// sets them.
				if (Unit == eUnits.CoordinatePixel)
					return "top=" + North + Environment.NewLine + "left=" + West + Environment.NewLine + " lv=" + Level + " size=" + Width.ToString("0");
				return "n=" + Units.FormatDouble5US(North) + "  w=" + Units.FormatDouble5US(West) + "  " + Level.ToString() + "  " +
					this.WidthInGlViewport.ToString("0") + "  " + this.HeightInGlViewport.ToString("0");

			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LocationArea(CoordinateList coolist)
		{
			if (coolist == null || coolist.Count == 0)
				return;
			// The whole area takes the first coordinate's Unit; Join reads only latitude and
			// longitude, so later coordinates' units are ignored.
			Unit = coolist[0].Unit;
			foreach (var coo in coolist)
			{
				Join(coo);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LocationArea(params Coordinate[] coolist)
		{
			if (coolist == null || coolist.Length == 0)
				return;
			Unit = coolist[0].Unit;
			foreach (var coo in coolist)
			{
				Join(coo);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LocationArea(List<IMarkPoint> pointlist)
		{
			if (pointlist == null || pointlist.Count == 0)
				return;
			// Unlike Join, Min/Max keep points at exactly 0. Any exception is swallowed, leaving
			// the edges assigned before the failure and the sentinels for the rest.
			try
			{
				South = pointlist.Min(p => p.Lat);
				North = pointlist.Max(p => p.Lat);
				West = pointlist.Min(p => p.Lon);
				East = pointlist.Max(p => p.Lon);
			}
			catch (Exception)
			{
				// ignore
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LocationArea(List<LocationArea> locationarealist)
		{
			if (locationarealist == null || locationarealist.Count == 0)
				return;
			// Unit and Level come from the first area; invalid areas in the list are skipped by
			// Join(LocationArea).
			Unit = locationarealist[0].Unit;
			Level = locationarealist[0].Level;
			foreach (var la in locationarealist)
			{
				Join(la);
			}
		}

		public LocationArea(ListLatLon pointlist)
		{
			if (pointlist == null || pointlist.Count == 0)
				return;
			foreach (var item in pointlist)
			{
				Join(item.Lat, item.Lon);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Join(double lat, double lon)
		{
			// Any point with latitude or longitude exactly 0 is skipped, so a point such as (0,
			// 10) does not widen the area.
			if (lat == 0 || lon == 0)
				return;
			// Each edge is compared on its own; against the sentinels, the first accepted point
			// sets all four edges.
			if (lat > North)
				North = lat;
			if (lat < South)
				South = lat;
			if (lon > East)
				East = (lon);
			if (lon < West)
				West = lon;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Join(Coordinate coo)
		{
			Join(coo.Latitude, coo.Longitude);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Join(LocationArea area)
		{
			// Produces the union of both boxes; an invalid or null area leaves this one unchanged.
			if (!IsValid(area))
				return;
			if (area.North > this.North)
				this.North = area.North;
			if (area.South < this.South)
				this.South = area.South;
			if (area.East > this.East)
				this.East = area.East;
			if (area.West < this.West)
				this.West = area.West;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ExpandDegree(double degree)
		{
			// Moves every edge outward by the same amount (inward if negative) without clamping;
			// Clip can bring the result back into range.
			this.North += degree;
			this.South -= degree;
			this.West -= degree;
			this.East += degree;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ExpandDegree(double horizontal, double vertical)
		{
			this.North += vertical;
			this.South -= vertical;
			this.West -= horizontal;
			this.East += horizontal;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ExpandTile(double tilesize_ns, double tilesize_ew)
		{
			// Snaps each edge outward to a multiple of the tile size, leaving exact multiples
			// alone. With size 10, North 43 gives (4+1)*10 = 50, and North -43 gives (-4+1)*10 -
			// 10 = -40, because the int cast truncates toward zero and the negative branch makes
			// up for it.
			if ((North % tilesize_ns) != 0)
			{
				var calc = ((int)(North / tilesize_ns) + 1) * tilesize_ns;
				North = (North < 0) ? (calc - tilesize_ns) : calc;
			}
			if ((South % tilesize_ns) != 0)
			{
				var calc = ((int)(South / tilesize_ns)) * tilesize_ns;
				South = (South < 0) ? (calc - tilesize_ns) : calc;
			}
			if ((East % tilesize_ew) != 0)
			{
				var calc = ((int)(East / tilesize_ew) + 1) * tilesize_ew;
				East = (East < 0) ? (calc - tilesize_ew) : calc;
			}
			if ((West % tilesize_ew) != 0)
			{
				var calc = ((int)(West / tilesize_ew)) * tilesize_ew;
				West = (West < 0) ? (calc - tilesize_ew) : calc;
			}

			// Only latitude is clamped here; longitude may go beyond ±180.
			if (North > 90) North = 90;
			if (South < -90) South = -90;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Clip()
		{
			// Clamps each edge into the world range on its own, without swapping inverted edges.
			if (North > 90) North = 90;
			if (South < -90) South = -90;
			if (East > 180) East = 180;
			if (West < -180) West = -180;
		}

		/// <summary>
		/// Gets or sets the level.
		/// </summary>
		/// <value>The level.</value>
		public int Level
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LocationArea Scale(double factor, bool equalmax = false)
		{
			// awidth is half the growth. For example, width 10 with factor 2 gives 5, so the new
			// width is 20. The result copies Unit only, not Level or Name.
			var awidth = (this.Width * factor - this.Width) / 2;
			var aheight = (this.Height * factor - this.Height) / 2;
			if (equalmax)
			{
				// equalmax applies the larger margin to all four sides, so the smaller extent
				// grows more than the factor.
				var max = Math.Max(awidth, aheight);
				return new LocationArea(
					this.North + max, this.West - max, this.South - max, this.East + max)
				{ Unit = this.Unit };
			}

			return new LocationArea(
				this.North + aheight, this.West - awidth, this.South - aheight, this.East + awidth)
			{ Unit = this.Unit };
		}

		/// <summary>
		/// Gets the northeast.
		/// </summary>
		/// <value>The northeast.</value>
		public Coordinate Northeast
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new Coordinate(this.North, this.East, Unit); }
		}

		/// <summary>
		/// Gets the northwest.
		/// </summary>
		/// <value>The northwest.</value>
		public Coordinate Northwest
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new Coordinate(this.North, this.West, Unit); }
		}

		/// <summary>
		/// Gets the North Center.
		/// </summary>
		/// <value>The North Center.</value>
		public Coordinate NortCenter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new Coordinate(this.North, (this.East + this.West) / 2, Unit); }

		}

		/// <summary>
		/// Gets the southeast.
		/// </summary>
		/// <value>The southeast.</value>
		public Coordinate Southeast
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new Coordinate(this.South, this.East, Unit); }
		}

		/// <summary>
		/// Gets the southwest.
		/// </summary>
		/// <value>The southwest.</value>
		public Coordinate Southwest
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new Coordinate(this.South, this.West, Unit); }
		}

		/// <summary>
		/// Gets the South Center.
		/// </summary>
		/// <value>The South Center.</value>
		public Coordinate SouthCenter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new Coordinate(this.South, (this.East + this.West) / 2, Unit); }
		}

		/// <summary>
		/// Gets the West Center.
		/// </summary>
		/// <value>The West Center.</value>
		public Coordinate WestCenter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new Coordinate((this.North + this.South) / 2, this.West, Unit); }
		}

		/// <summary>
		/// Gets the East Center.
		/// </summary>
		/// <value>The East Center.</value>
		public Coordinate EastCenter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new Coordinate((this.North + this.South) / 2, this.East, Unit); }
		}

		/// <summary>
		/// Descends from World, whose Level is 0, through quads to the one at parentlevel
		/// containing this area's Center. Levels count up from 0, so parentlevel should be 0 or
		/// more.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LocationArea GetParentTile(int parentlevel)
		{
			// Reset so _count counts only the RecursiveFindQuad calls of this search.
			_count = 0;
			var parent = RecursiveFindQuad(LocationArea.World, this.Center, parentlevel);
			parent.Level = parentlevel;
			return parent;
		}

		/// <summary>
		/// Searches down from this area, so its Level must not exceed needlevel for a match to be
		/// possible.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LocationArea FindTilePointLevel(Coordinate coo, int needlevel)
		{
			_count = 0;
			var p = RecursiveFindQuad(this, coo, needlevel);
			// The returned quad is assigned the requested level explicitly; RecursiveFindQuad
			// returns null when the point is outside, and that null is passed on to the caller.
			if (p != null)
				p.Level = needlevel; // wichtig
			return p;
		}

		int _count = 0;

		[MethodImpl(MethodImplOptions.NoInlining)]
		private LocationArea RecursiveFindQuad(LocationArea area, Coordinate coo, int level)
		{
			_count++;

			if (area.IsPointIn(coo, 0))
			{
				// An area already at the target level is returned as it is, without further
				// splitting.
				if (area.Level == level)
					return area;

				foreach (var q in area.Quads)
				{
					LocationArea t = RecursiveFindQuad(q, coo, level);
					if (t != null)
						return t;
				}
			}

			return null;
		}

		public Coordinate Center
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new Coordinate((this.North + this.South) / 2, (this.East + this.West) / 2, Unit); }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				Coordinate c = this.Center;
				var dla = value.Latitude - c.Latitude;
				var dlo = value.Longitude - c.Longitude;
				this.North += dla;
				this.South += dla;
				this.West += dlo;
				this.East += dlo;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public List<LocationArea> GetTilesAtSize(double sizedegree)
		{
			// Works on a clone, so this area is not snapped.
			LocationArea area = this.Clone();
			area.ExpandTile(sizedegree, sizedegree);

			List<LocationArea> retarea = new List<LocationArea>();
			double lon = area.West;
			double lat = area.South;

			// Emits tiles column by column from west to east, each column south to north. N 43, W
			// 5, S 41, E 12 at size 5 snaps to N 45, S 40, W 5, E 15 and yields two tiles.
			for (; lon < area.East; lon += sizedegree)
			{
				for (lat = area.South; lat < area.North; lat += sizedegree)
				{
					retarea.Add(new LocationArea(lat + sizedegree, lon, lat, lon + sizedegree));
				}
			}
			return retarea;
		}

		public static LocationArea MaxPixel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new LocationArea(Int32.MaxValue, 0, 0, Int32.MaxValue) { Name = "MaxPixel", Unit = eUnits.CoordinatePixel }; }
		}
		/// <summary>
		/// Valid by IsValid because no edge equals its sentinel, but Width overflows to infinity,
		/// so IsDef is false.
		/// </summary>
		public static LocationArea Universe
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new LocationArea(double.MaxValue, double.MinValue, double.MinValue, double.MaxValue) { Name = "Universe" }; }
		}
		/// <summary>
		/// Level 0 by default; GetParentTile uses it as the root of the quadtree.
		/// </summary>
		public static LocationArea World
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new LocationArea(90, -180, -90, 180) { Name = "World" }; }
		}

		public static LocationArea Q1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new LocationArea(90, 0, 0, 90) { Name = "Europe Hemi" }; }
		}

		public static LocationArea Calibrating
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new LocationArea(10, 0, 0, 10) { Name = "Calibrating" }; }
		}

		[Obsolete("use Width instead")]
		public double WidthInDegree
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Math.Abs(East - West); }
		}

		[Obsolete("use Width instead")]
		public double HeightInDegree
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Math.Abs(North - South); }
		}
		public double Width
		{
			// Absolute value, so an area with swapped edges still reports a positive width.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Math.Abs(East - West); }
		}
		public double Height
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Math.Abs(North - South); }
		}
		double SignedWidth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return East - West; }
		}
		double SignedHeight
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return North - South; }
		}

		#region Quad

		/// <summary>
		/// Each quad covers half the width and height, one Level deeper, and keeps Unit but not
		/// Name. For World, QuadNorthWest is N 90, W -180, S 0, E 0.
		/// </summary>
		public LocationArea QuadNorthWest
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new LocationArea(this.North, this.West, this.South + this.Height / 2, this.West + this.Width / 2) { Level = this.Level + 1, Unit = this.Unit }; }
		}

		public LocationArea QuadSouthWest
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new LocationArea(this.South + this.Height / 2, this.West, this.South, this.West + this.Width / 2) { Level = this.Level + 1, Unit = this.Unit }; }
		}

		public LocationArea QuadNorthEast
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new LocationArea(this.North, this.West + this.Width / 2, this.South + this.Height / 2, this.East) { Level = this.Level + 1, Unit = this.Unit }; }
		}

		public LocationArea QuadSouthEast
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return new LocationArea(this.South + this.Height / 2, this.West + this.Width / 2, this.South, this.East) { Level = this.Level + 1, Unit = this.Unit }; }
		}

		/// <summary>
		/// The order NW, SW, NE, SE decides which quad RecursiveFindQuad picks for a point on a
		/// shared border.
		/// </summary>
		public List<LocationArea> Quads
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return new List<LocationArea>() { QuadNorthWest, QuadSouthWest, QuadNorthEast, QuadSouthEast };
			}
		}

		public string LevelKey
		{
			// Level in two digits, then North and West times 1e7 rounded. Level 3, North 45.5,
			// West -7.25 gives "03_455000000_-72500000".
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Level.ToString("00") + "_" + (North * 1E7).ToString("0") + "_" + (West * 1E7).ToString("0"); }
		}

		/// <summary>
		/// Only read in the shown code; it stays 0 unless set from outside.
		/// </summary>
		public int WidthInGlViewport
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}
		public int HeightInGlViewport
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get;
			[MethodImpl(MethodImplOptions.NoInlining)]
			set;
		}

		public string ToStringGlSize
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return string.Format("{0}x{1}", WidthInGlViewport, HeightInGlViewport); }
		}

		public double RadiusInMeter
		{
			// Half-diagonal from the metric width and height: 6000 m by 8000 m gives sqrt(3000² +
			// 4000²) = 5000 m.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Math.Sqrt(Math.Pow(this.WidthInMeter / 2.0, 2.0) + Math.Pow(this.HeightInMeter / 2.0, 2.0)); }
		}

		public double DiagonalInMeter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Returns -1 for any unit other than WGS84, because the distance calculation
				// applies to geographic coordinates only.
				if (this.Unit != eUnits.CoordinateWgs84)
					return -1;
				return Calculations.CalcDistanceMeter(Northwest, Southeast);
			}
		}

		/// <summary>
		/// Gets the width
		/// </summary>
		/// <value>The width gps meter.</value>
		public double WidthInMeter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (this.Unit != eUnits.CoordinateWgs84)
					return -1;
				// Measured along the center latitude, so the same degree width gives fewer meters
				// farther from the equator.
				return Calculations.CalcDistanceMeter(new Coordinate(this.Center.Latitude, this.West), new Coordinate(this.Center.Latitude, this.East));
			}
		}


		/// <summary>
		/// Gets the heigth
		/// </summary>
		/// <value>The height gps meter.</value>
		public double HeightInMeter
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (this.Unit != eUnits.CoordinateWgs84)
					return -1;
				// Measured along the center longitude from the north edge to the south edge.
				return Calculations.CalcDistanceMeter(new Coordinate(this.North, this.Center.Longitude), new Coordinate(this.South, this.Center.Longitude));
			}
		}

		#endregion

		public bool IsSinglePoint
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Width == 0 && Height == 0; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsPointIn(Coordinate coo, double delta = 0)
		{
			// A null coordinate, or one whose IsOk is false, is treated as outside.
			if (coo == null)
				return false;
			return coo.IsOk && IsPointIn(coo.Latitude, coo.Longitude, delta);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsPointIn(double Latitude, double Longitude, double delta = 0)
		{
			// Borders are inclusive, and delta widens all four sides by the same amount in the
			// area's units.
			return Longitude >= West - delta && Longitude <= East + delta && Latitude >= South - delta && Latitude <= North + delta;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsIntersecting(LocationArea otherarea)
		{
			if (otherarea == null)
				return false;
			// Areas that only touch at an edge count as intersecting, because each test uses
			// strict comparisons.
			if (otherarea.South > this.North) return false;
			if (otherarea.North < this.South) return false;
			if (otherarea.West > this.East) return false;
			if (otherarea.East < this.West) return false;

			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool IsFullyIn(LocationArea otherarea)
		{
			// Checks that this area lies inside the other; equal edges are allowed, so an area is
			// fully inside itself.
			if (otherarea == null)
				return false;
			if (this.South < otherarea.South) return false;
			if (this.North > otherarea.North) return false;
			if (this.West < otherarea.West) return false;
			if (this.East > otherarea.East) return false;

			return true;
		}
	}
}
