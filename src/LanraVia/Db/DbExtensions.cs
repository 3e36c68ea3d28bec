/*
 * Static extension helpers over the IMark and IMarkEx types. They pull a coordinate, parent,
 * connection or data provider out of whichever concrete type sits behind an item, compare items by
 * id, category, viewmodel, name or source, and build deep copies. Most helpers branch on the
 * runtime type with is/as and return null or false when no case matches. Two static properties
 * hand out integer ids, one random and one counting up, and their state is shared by all callers
 * in the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using LanraVia.Geo;
using LanraVia.Db.Statistic;

namespace LanraVia.Db
{
	/// <summary>
	/// Extensions on the LanraVia.Db.IMark* interfaces.
	/// </summary>
	public static class DbExtensions
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Coordinate Coordinate(this IMark mark)
		{
			// Any mark that is not an IMarkPoint gives null instead of throwing.
			return (mark as IMarkPoint)?.Coordinate;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Coordinate Coordinate(this IMarkEx markex)
		{
			// A point mark gives its own coordinate; otherwise a WaypointEx falls back to its
			// Startpoint, and anything else gives null.
			return (markex.Mark as IMarkPoint)?.Coordinate ?? (markex as WaypointEx)?.Startpoint;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string UidString(this IMarkEx markex)
		{
			return Db.UID.Create(markex).ToString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IMarkEx Parent(this IMarkEx markex)
		{
			// Only IMarkPointEx wrappers have a parent; every other wrapper returns null.
			return (markex as IMarkPointEx)?.Parent;
		}

		/// <summary>
		/// A single Random instance serves every call, so calls made close together don't each get
		/// a fresh seed.
		/// </summary>
		private static Random _random = new Random();
		public static int NewRandomID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return _random.Next(); }
		}

		/// <summary>
		/// The counter is incremented before it is returned, so the first NewNextID is 1, then 2, 3
		/// and so on, counting from 1 again only in a new process.
		/// </summary>
		private static int _nextid = 0;
		public static int NewNextID
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { _nextid++; return _nextid; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string GetCatName2(this IMarkEx markex)
		{
			// Trim drops the joining space when either part is empty, so an empty Name2 yields
			// just the datatype text.
			return (markex.Name2 + " " + DbHelper.DatatypesToString(markex.Datatype)).Trim();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IMarkEx FirstPoint(this IMarkEx markex)
		{
			// Route and track results are new wrapper objects built on each call. A waypoint is
			// its own first point, and empty routes or tracks and all other types give null.
			if (markex is RouteEx)
			{
				var i = (markex as RouteEx).RWPs.FirstOrDefault();
				if (i!=null)
					return new RouteWaypointEx(i, markex as RouteEx);
			}
			else if (markex is TrackEx)
			{
				// The track yields only a coordinate, so the new Trackpoint holds that coordinate
				// and nothing else.
				var i = markex.Track.FirstPoint;
				if (i!=null)
					return new TrackpointEx(new Trackpoint { Coordinate = i }, markex as TrackEx);
			}
			else if (markex is WaypointEx)
			{
				return markex;
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IMarkEx LastPoint(this IMarkEx markex)
		{
			// Mirrors FirstPoint, using the last route waypoint or the last track coordinate.
			if (markex is RouteEx)
			{
				var i = (markex as RouteEx).RWPs.LastOrDefault();
				if (i!=null)
					return new RouteWaypointEx(i, markex as RouteEx);
			}
			else if (markex is TrackEx)
			{
				var i = markex.Track.LastPoint;
				if (i!=null)
					return new TrackpointEx(new Trackpoint { Coordinate = i }, markex as TrackEx);
			}
			else if (markex is WaypointEx)
			{
				return markex;
			}
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsPoiSource(this IMarkEx markex)
		{
			return (markex as MapEx)?.PoiSource!=null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsMapCalibrated(this IMarkEx markex)
		{
			// Precondition: the wrapped mark must be a MapItem.
			return (markex.Mark as MapItem).Calibration.IsCalibrated;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsChildOf(this IMarkEx childmarkex, IMarkEx parentmarkex)
		{
			// Items from different viewmodels are never related, whatever their ids.
			if (childmarkex.Viewmodel!=parentmarkex.Viewmodel)
				return false;

			// A file contains every item of its viewmodel. A category contains only items whose
			// IdCat equals its Id, and no other parent type contains anything.
			if (parentmarkex is FileEx)
				return true;

			if (parentmarkex is CatEx && childmarkex.Mark.IdCat==parentmarkex.Mark.Id)
				return true;

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsStandardDb(this IMark mark)
		{
			if (mark is FileItem)
				return (mark as FileItem).IsStandardDb;
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsEditable(this IMarkEx markex)
		{
			// Drawing entities are always editable; any other item must be writable and have a
			// positive Mark Id.
			if (markex is DrawingEntityEx)
				return true;

			return !markex.IsReadOnly && markex.Mark.Id>0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSame(this IMarkEx markex, IMarkEx othermarkex)
		{
			// Checks run from strongest to weakest: Equals, datatype, Mark Id with category and
			// viewmodel name, wrapper ID, and last a shared non-empty name or source. Once either
			// side has a positive Mark Id the later checks are skipped, so Ids 5 and 0 never match
			// even when the names do.
			if (markex?.Mark==null || othermarkex?.Mark==null)
				return false;
			if (markex.Equals(othermarkex))
				return true;
			if (markex.Datatype!=othermarkex.Datatype)
				return false;
			if (markex.Mark.Id>0 || othermarkex.Mark.Id>0)
				return markex.Mark.Id == othermarkex.Mark.Id && markex.Mark.IdCat == othermarkex.Mark.IdCat
					&& markex.Viewmodel.Name == othermarkex.Viewmodel?.Name;

			if (markex.ID>0 || othermarkex.ID>0)
				return markex.ID==othermarkex.ID;
			if (!string.IsNullOrEmpty(markex.Mark.Name) && markex.Mark.Name==othermarkex.Mark.Name)
				return true;
			if (!string.IsNullOrEmpty(markex.Mark.Source) && markex.Mark.Source == othermarkex.Mark.Source)
				return true;

			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSame(this IMark mark, IMark othermark)
		{
			if (mark==null || othermark==null)
				return false;

			// Positive ids must match together with name and category; without ids only a FileItem
			// can match, and only by Source.
			if (mark.Id>0 || othermark.Id>0)
				return mark.Id==othermark.Id && mark.Name==othermark.Name && mark.IdCat==othermark.IdCat;

			if (mark is FileItem)
				return mark.Source==othermark.Source;
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSame(this Selection selection, Selection otherselection)
		{
			if (selection==null || otherselection==null)
				return false;
			// Items are compared position by position, so the same items in a different order
			// count as different.
			if (selection.Count!=otherselection.Count)
				return false;
			for (int i=0; i<selection.Count; i++)
			{
				if (!selection[i].IsSame(otherselection[i]))
					return false;
			}
			return true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSame(this Db.ViewModel viewmodel, Db.ViewModel otherviewmodel)
		{
			if (viewmodel == null || otherviewmodel == null)
				return false;
			// Viewmodels are equal when their paths match, ignoring case.
			return viewmodel.Path.EqualCaseInvariant(otherviewmodel.Path);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IMarkEx FullClone(this IMarkEx markex)
		{
			// After Clone, the ID, a fully cloned mark and the same viewmodel instance are set
			// explicitly; the viewmodel is shared, not copied.
			IMarkEx newmarkex = markex.Clone;
			newmarkex.ID = markex.ID;
			newmarkex.Mark = markex.Mark.FullClone();
			newmarkex.Viewmodel = markex.Viewmodel;
			return newmarkex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IMark FullClone(this IMark mark)
		{
			// Id, IdCat and, for point marks, IdParent are copied onto the clone.
			IMark newmark = mark.Clone;
			newmark.Id = mark.Id;
			newmark.IdCat = mark.IdCat;
			if (newmark is IMarkPoint)
				(newmark as IMarkPoint).IdParent = (mark as IMarkPoint).IdParent;
			return newmark;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IMarkEx FullCloneFromDb(this IMarkEx markex)
		{
			// The mark is reloaded through the viewmodel by Id and datatype, so the result
			// reflects what GetMark returns for that Id, not the current in-memory values.
			return markex.Viewmodel.GetMark(markex.Mark.Id, markex.Datatype).NewMarkEx(markex.Viewmodel, null, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IMarkEx FullCloneWithPoints(this IMarkEx markex)
		{
			// A route also gets each waypoint fully cloned, and the first track segment is stored
			// as its Navitrack blob, which is null when there is no segment. A track gets a cloned
			// Track, and other types get only FullClone.
			var newmarkex = markex.FullClone();
			if (newmarkex is RouteEx)
			{
				(newmarkex as RouteEx).RWPs = (markex as RouteEx).RWPs.Select(r => r.FullClone() as RouteWaypoint).ToList();
				(newmarkex.Mark as Route).Navitrack = ((IEnumerable<Segment>)markex.Track).FirstOrDefault()?.ToBlob();
			}
			else if (newmarkex is TrackEx)
				newmarkex.Track = markex.Track.Clone;
			return newmarkex;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsSharedLocation(this IMarkEx markex)
		{
			// Non-waypoints return false before the Waypoint cast is used.
			return markex is WaypointEx && (markex.Mark as Waypoint).IsSharedLocation;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsTourNeedFullDownload(this IMarkEx markex)
		{
			// True only for tracks and routes whose Flags are exactly 65536 and whose Source is
			// not empty; any other flag value, even one with that bit set, gives false.
			if (markex is TrackEx || markex is RouteEx)
				if (markex.Mark.Flags==65536)
					return !string.IsNullOrEmpty(markex.Mark.Source);
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Connection Connection(this IMarkEx markex)
		{
			// A mark that is itself a Connection takes priority over a FolderItem's connection.
			if ((markex.Mark as Connection) != null)
				return markex.Mark as Connection;
			if (markex.Mark is FolderItem)
				return (markex.Mark as FolderItem).Connection;
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool IsQvma(this IMarkEx markex)
		{
			// The capabilities must be exactly download plus upload databases; a provider with
			// more or fewer flags does not count.
			return ((markex.Mark as GpsDevice)?.ExternalDataProvider?.Capabilities==(Capabilities.DownloadDatabases|Capabilities.UploadDatabases));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static IExternalDataProvider ExternalDataProvider(this IMarkEx markex)
		{
			// Checked in the order file item, connection wrapper, GPS device, and the first match
			// wins.
			if (markex.Mark is FileItem)
				return (markex.Mark as FileItem).ExternalDataProvider;
			if (markex is ConnectionEx)
				return (markex as ConnectionEx).ExternalDataProvider;
			if (markex.Mark is GpsDevice)
				return (markex.Mark as GpsDevice).ExternalDataProvider;
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CopyStatistics(this IStatistic source, IStatistic dest)
		{
			// Only count, start time, length and duration are copied; any other statistic values
			// on dest stay as they were.
			dest.CountPoints = source.CountPoints;
			dest.StartTime = source.StartTime;
			dest.LengthMeters = source.LengthMeters;
			dest.DurationSeconds = source.DurationSeconds;
		}
	}
}
