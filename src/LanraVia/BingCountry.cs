/*
 * Looks up the country and administrative regions for a coordinate through the Bing Maps REST
 * Locations service and stores them as that coordinate's default address text. GetCountry formats
 * the coordinate into a string key and answers from a static cache shared by all calls when it
 * can. Otherwise it downloads JSON, deserialises it into the nested Rootobject classes and joins
 * country, admin district and second admin district with ", ". Failure is signalled by returning
 * false, with the exception message kept in the static LastError, which each call clears first.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using static System.Environment;
using HelperWeb = LanraVia.HelperWeb;
using HelperX = LanraVia.HelperX;
using static LanraVia.Extensions;
using Newtonsoft.Json;
using System.Linq;
using System.Runtime.CompilerServices;

namespace LanraVia
{
    public class BingCountry
	{
		/// <summary>
		/// Maps the formatted coordinate string to the joined region text, so repeat lookups of the
		/// same formatted position skip the network.
		/// </summary>
		static ObjectCache<string, string> countrycache = new ObjectCache<string, string>();

		static string BASEURL = @"http://dev.virtualearth.net/REST/v1/Locations/List?{0}&key=YOUR_BING_MAPS_KEY";


		static string __LastError;
		public static string LastError { [MethodImpl(MethodImplOptions.NoInlining)] get { return __LastError; } [MethodImpl(MethodImplOptions.NoInlining)] private set { __LastError = value; } }

		///<Doc>
		/// Gibt das Land und die Regionen für den Ort zurück.
		/// Cached das Ergebnis je Ort.
		///</Doc>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static async Task<bool> GetCountry(LanraVia.Geo.Coordinate coo)
		{
			const string QUERY = @"http://dev.virtualearth.net/REST/v1/Locations/{0}?includeEntityTypes=AdminDivision1,AdminDivision2,CountryRegion&c={1}&key=YOUR_BING_MAPS_KEY";

			try
			{
				LastError = null;

				// q serves both as the location path in the URL and as the cache key, so
				// coordinates that format to the same text share one entry.
				var q = LanraVia.Geo.Units.FormatLatLon1US(coo);

				if (countrycache.TryGetValue(q, out string ausgabe))
				{
					coo.More.Address = new LanraVia.Geo.Address() { Default = ausgabe };
					return true;
				}


				// The second placeholder takes the response culture: "de" when HelperX.IsGerman is
				// set, otherwise "en".
				var url = String.Format(QUERY, q, HelperX.IsGerman ? "de" : "en");
				var result = await HelperWeb.DownloadAsyncResult(url, HelperWeb.eWhat.text);
				if (result.IsOk)
				{
					// Only the first resource of the first resource set is read; any further
					// matches are ignored.
					var addy = HelperX.DeserialiseJsonString<Rootobject>(result.ResultAsString).resourceSets.FirstOrDefault()?.resources.FirstOrDefault()?.address;

					// Starting empty, the parts are appended in this order, which fixes their
					// order in the stored text.
					ausgabe = String.Empty;
					HelperX.AddToString(ref ausgabe, ", ", addy.countryRegion);
					HelperX.AddToString(ref ausgabe, ", ", addy.adminDistrict);
					HelperX.AddToString(ref ausgabe, ", ", addy.adminDistrict2);

					// Only successful lookups reach the cache, so a failed download is tried again
					// on the next call.
					countrycache.AddItem(q, ausgabe);

					coo.More.Address = new LanraVia.Geo.Address() { Default = ausgabe };
					return true;
				}
				else
				{
					q = null;
				}
			}
			catch (Exception ex)
			{
				// Any exception, including one from deserialising the response, ends here and the
				// method returns false.
				LastError = HelperX.CreateExeptionMessage(ex, false, null);
			}

			return false;
		}


		/// <summary>
		/// Classes below mirror the JSON shape of the response so Newtonsoft can map keys to
		/// matching property names.
		/// </summary>
		public class Rootobject
		{
			public string authenticationResultCode { get; set; }
			public string brandLogoUri { get; set; }
			public string copyright { get; set; }
			public Resourceset[] resourceSets { get; set; }
			public int statusCode { get; set; }
			public string statusDescription { get; set; }
			public string traceId { get; set; }
		}

		public class Resourceset
		{
			public int estimatedTotal { get; set; }
			public Resource[] resources { get; set; }
		}

		public class Resource
		{
			public string __type { get; set; }
			public float[] bbox { get; set; }
			public string name { get; set; }
			public Point point { get; set; }
			public Address address { get; set; }
			public string confidence { get; set; }
			public string entityType { get; set; }
			public Geocodepoint[] geocodePoints { get; set; }
			public string[] matchCodes { get; set; }
		}

		public class Point
		{
			public string type { get; set; }
			public float[] coordinates { get; set; }
		}

		public class Address
		{
			public string adminDistrict { get; set; }
			public string adminDistrict2 { get; set; }
			public string countryRegion { get; set; }
			public string formattedAddress { get; set; }
		}

		public class Geocodepoint
		{
			public string type { get; set; }
			public float[] coordinates { get; set; }
			public string calculationMethod { get; set; }
			public string[] usageTypes { get; set; }
		}


	}
}
