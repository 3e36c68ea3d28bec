/*
 * Creates navigation engines for router database (.qmr) files. The route-based overload finds the
 * file through RouterDbFactory and falls back to NaviNone when the file is missing. The path-only
 * overload first checks the file's leading version byte against ITINERO_ROUTERDB_VERSION. Version
 * mismatches and missing files surface as exceptions with localized hint texts.
 */
using Itinero;
using Itinero.Navigation.Language;
using Itinero.Osm.Vehicles;
using Itinero.Profiles;
using LanraVia;
using LanraVia.Db;
using LanraVia.Localization;
using LanraVia.Navi;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using Route = LanraVia.Db.Route;

namespace QvxItinero
{
	public static class HelperItinero
	{
		/// <summary>
		/// Format version expected in the first byte of a .qmr file.
		/// </summary>
		public const int ITINERO_ROUTERDB_VERSION = 9;

		public static INavi CreateItineroNavi(Route route, List<LanraVia.Db.RouteWaypoint> rwps, string defaultqmrfile)
		{
			string qmrfile = RouterDbFactory.FindFile(route.Profile?.RouterDb, OptionFlags.EngineOnroadQMR, defaultqmrfile);

			// A missing file yields an engine that does no routing instead of an exception.
			if (!File.Exists(qmrfile))
			{
				return new NaviNone();
			}

			// With a stored route and its waypoints, the constructor restores the saved result, so
			// no recalculation is needed.
			if (route != null && rwps != null)
			{
				return new NaviItinero(qmrfile, route, rwps);
			}
			return new NaviItinero(qmrfile);
		}

		private static int GetVersion(string qmrfile)
		{
			try
			{
				// ReadByte returns -1 for an empty file, and any open or read failure yields 0.
				// Both values fall below the expected version.
				using (FileStream qmrfilestream = File.OpenRead(qmrfile))
				{
					//qmr file starts with version number as 1 byte
					return qmrfilestream.ReadByte();
				}
			}
			catch (Exception ex)
			{
			}
			return 0;
		}
		public static INavi CreateItineroNavi(string qmrfile)
		{
			try
			{
				if (File.Exists(qmrfile))
				{
					int v = GetVersion(qmrfile);
					// An older or unreadable file, for example one with version 8 or -1, leads to
					// a hint to update the data package.
					if (v < ITINERO_ROUTERDB_VERSION) { throw new Exception(string.Format(LanraVia.Localization.AppResources.ItineroHintUpdatePackage, Path.GetFileName(qmrfile), v.ToString())); }
					// A newer file, for example version 10, needs a newer application instead.
					if (v > ITINERO_ROUTERDB_VERSION) { throw new Exception(string.Format(LanraVia.Localization.AppResources.ItineroHintUpdateApp, Path.GetFileName(qmrfile), v.ToString(), ITINERO_ROUTERDB_VERSION.ToString())); }
					return new NaviItinero(qmrfile);
				}
				else
				{
					throw new FileNotFoundException(LanraVia.Localization.AppResources.TextNotFound + "\n" + qmrfile);
				}
			}
			catch (Exception ex)
			{
				// The bare throw rethrows with the stack trace intact.
				throw;
			}

		}
	}
}
