/*
 * Maps point-of-interest groups to localized selection labels, portal categories, and
 * comma-separated tag terms, and turns those terms into sets of map style ids used to decide which
 * POIs are drawn. The static dictionaries are built lazily by Init, which every key or filter
 * lookup calls first. GetStylePoiFilter splits a group's terms, asks the VectorMap for matching
 * styles, and caches the resulting id set per tag string. UsePoi then applies either that set or a
 * zoom threshold, depending on what the caller put into CurrentlyVisiblePois.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanraVia.Cyterix
{
    public class Pois
    {
        #region Static

        /// <summary>
        /// Flags enum whose named groups each occupy one bit, from bit 1 to bit 12; All is 0 and
        /// None is -1, which has every bit set.
        /// </summary>
        [Flags]
        public enum PoiGroup
        {
         All = 0,
	    None = -1,

  	    Petrol = 1 << 1,
	    Camping = 1 << 2,
	    Accommodation = 1 << 3,
	    Eating_Drinking = 1 << 4,
	    Health = 1 << 5,
	    Money = 1 << 6,
	    Public_Transport = 1 << 7,
	    Shopping = 1 << 8,
	    Toilet = 1 << 9,
	    Parking = 1 << 10,
	    Police = 1 << 11,
        E_Charging = 1 << 12,
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<PoiGroup> GetForSelection(bool including_all)
        {
            // Enum.GetValues returns every declared member, including All and None, so both
            // sentinels must be stripped or kept explicitly below.
            List<PoiGroup> result = new List<PoiGroup>((PoiGroup[])Enum.GetValues(typeof(PoiGroup)));
            result.Remove(PoiGroup.None);
            // With including_all false the list holds only the twelve real groups; with true, All
            // is kept as an extra entry.
            if (!including_all)
                result.Remove(PoiGroup.All);
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<string> GetForSelectionString(List<PoiGroup> poigroups)
        {
            List<string> result = new List<string>();

            // Labels come back in the same order as the input list, so an index in one list
            // matches the same index in the other.
            foreach (var p in poigroups)
                result.Add(LanraVia.Localization.LocalizedStrings.LocalizeEnum(p));

            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<LanraVia.Portal.Category> GetCategories()
        { 
            // All comes first, then the groups in enum order; each Key is the enum name, so Parse
            // can turn a Key back into its PoiGroup.
            return new List<LanraVia.Portal.Category>
            {
            new LanraVia.Portal.Category 
            { 
                Key = PoiGroup.All.ToString(),
                Label = Localization.LocalizedStrings.LocalizeEnum(PoiGroup.All),
                Icon = "osm16_poi"
            },

                                                    new LanraVia.Portal.Category
            { 
                Key = PoiGroup.Petrol.ToString(),
                Label = Localization.LocalizedStrings.LocalizeEnum(PoiGroup.Petrol),
                Icon = "amenity=fuel"
            },

                new LanraVia.Portal.Category
            { 
                Key = PoiGroup.Camping.ToString(),
                Label = Localization.LocalizedStrings.LocalizeEnum(PoiGroup.Camping),
                    Icon = "tourism=camp_site"
            },
                new LanraVia.Portal.Category
            { 
                Key = PoiGroup.Accommodation.ToString(),
                Label = Localization.LocalizedStrings.LocalizeEnum(PoiGroup.Accommodation),
                    Icon = "tourism=hotel"
            },
                new LanraVia.Portal.Category
            { 
                Key = PoiGroup.Eating_Drinking.ToString(),
                Label = Localization.LocalizedStrings.LocalizeEnum(PoiGroup.Eating_Drinking),
                    Icon = "amenity=restaurant"
            },
                new LanraVia.Portal.Category
            { 
                Key = PoiGroup.Health.ToString(),
                Label = Localization.LocalizedStrings.LocalizeEnum(PoiGroup.Health),
                    Icon = "amenity=hospital"
            },
                new LanraVia.Portal.Category
            { 
                Key = PoiGroup.Money.ToString(),
                Label = Localization.LocalizedStrings.LocalizeEnum(PoiGroup.Money),
                    Icon = "amenity=bank"
            },
                new LanraVia.Portal.Category
            { 
                Key = PoiGroup.Public_Transport.ToString(),
                Label = Localization.LocalizedStrings.LocalizeEnum(PoiGroup.Public_Transport),
                    Icon = "amenity=bus_station"
            },
                new LanraVia.Portal.Category
            { 
                Key = PoiGroup.Shopping.ToString(),
                Label = Localization.LocalizedStrings.LocalizeEnum(PoiGroup.Shopping),
                    Icon = "shop=supermarket"
            },
                new LanraVia.Portal.Category
            { 
                Key = PoiGroup.Toilet.ToString(),
                Label = Localization.LocalizedStrings.LocalizeEnum(PoiGroup.Toilet),
                    Icon = "amenity=toilets"
            },
                new LanraVia.Portal.Category
            { 
                Key = PoiGroup.Parking.ToString(),
                Label = Localization.LocalizedStrings.LocalizeEnum(PoiGroup.Parking),
                    Icon = "amenity=parking"
            },
                new LanraVia.Portal.Category
            { 
                Key = PoiGroup.Police.ToString(),
                Label = Localization.LocalizedStrings.LocalizeEnum(PoiGroup.Police),
                    Icon = "amenity=police"
            },
                new LanraVia.Portal.Category
            { 
                Key = PoiGroup.E_Charging.ToString(),
                Label = Localization.LocalizedStrings.LocalizeEnum(PoiGroup.E_Charging),
                    Icon = "amenity=charging_station"
            },


            };
        }

#region mapping of string <-> enum values
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static PoiGroup Parse(string poigroup)
        {
            PoiGroup po;
            // Enum.TryParse is case-sensitive here, so a Key from GetCategories round-trips but
            // "petrol" does not; a null or unknown string makes TryParse return false.
            if (Enum.TryParse<PoiGroup>(poigroup, out po))
                return po;

            // Unparseable input maps to the None sentinel rather than throwing.
            return PoiGroup.None;
        }


        /// <summary>
        /// Comma-separated tag terms per group, filled once by Init; the indexer users below throw
        /// KeyNotFoundException for any value not added there, such as a combination of flags.
        /// </summary>
        static Dictionary<PoiGroup, string> _poiGroupKeys;
        /// <summary>
        /// Style id sets keyed by the exact tag string they were built from; entries are added and
        /// never removed.
        /// </summary>
        static Dictionary<string, HashSet<int>> _poiFilterIdsCache;
        /// <summary>
        /// Exclusion terms passed with every style query, so styles matching "l_roads=" are left
        /// out of every group's filter.
        /// </summary>
        static string[] _poiFilerMustNotContain;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void Init()
        {
            // The null check on _poiGroupKeys is the only guard, so the whole block runs on the
            // first call and is skipped afterwards.
            if (_poiGroupKeys == null)
            {
                _poiFilterIdsCache = new Dictionary<string, HashSet<int>>();
                _poiGroupKeys = new Dictionary<PoiGroup, string>();

                // These city and town terms are appended to every group below, so town and city
                // styles fall inside each group's filter and stay visible.
                string ts = ",place=city,place=town";
                ts = ts + ",icon=town_,icon=town_";

                // All maps to an empty string and None to null; GetStylePoiFilter returns early
                // for All, so this empty string is not split by the group overload.
                _poiGroupKeys.Add(PoiGroup.All, "");
                _poiGroupKeys.Add(PoiGroup.None, null);

                _poiGroupKeys.Add(PoiGroup.Petrol, "amenity=fuel,petrol,diesel,gas" + ts);

                _poiGroupKeys.Add(PoiGroup.Camping, "camp,hut" + ts);

                _poiGroupKeys.Add(PoiGroup.Accommodation, "hotel,hostel,motel,lodge,ressort,resort,guest,chalet,bed,breakfast" + ts);

                _poiGroupKeys.Add(PoiGroup.Health, "hospital,pharma,emergency,rescue,doctor,medical,clinic,dentist" + ts);

                _poiGroupKeys.Add(PoiGroup.Money, "bank,atm,bureau_de_change" + ts);

                _poiGroupKeys.Add(PoiGroup.Eating_Drinking, "restaurant,bistro,food,cafe,coffee,amenity=bar,drinking,biergarten,amenity=pub" + ts);

                _poiGroupKeys.Add(PoiGroup.Public_Transport, "aerodrome,airport,bus_stop,bus_station,tram_stop,railway=halt,railway=stop,light_rail,tram,subway,ferry_terminal" + ts);

                _poiGroupKeys.Add(PoiGroup.Shopping, "shop,grocery,bakery,butchery" + ts);

                _poiGroupKeys.Add(PoiGroup.Toilet, "ablutions,abattoir,wc,toilet" + ts);

                _poiGroupKeys.Add(PoiGroup.Parking, "parking" + ts);

                _poiGroupKeys.Add(PoiGroup.Police, "police,control,emergency,customs,immigration,border,security" + ts);

                _poiGroupKeys.Add(PoiGroup.E_Charging, "charging" + ts);

                _poiFilerMustNotContain = new string[] { "l_roads=" };
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetKeys(PoiGroup poigroup)
        {
            Init();

            // Returns the raw term list from Init, for example "parking" followed by the shared
            // town and city terms for Parking.
            return _poiGroupKeys[poigroup];
        }
#endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static HashSet<int> GetStylePoiFilter(PoiGroup poigroup, VectorMap vmap)
        {
            // A null result means no style filter at all; UsePoi then falls back to showing POIs
            // by zoom.
            if (poigroup == PoiGroup.All)
                return null;

            Init();

            return GetStylePoiFilter(_poiGroupKeys[poigroup], vmap);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static HashSet<int> GetStylePoiFilter(string tagstring, VectorMap vmap)
        {
            Init();

            // The cache key is the tag string alone, not the map, so a later call with another
            // VectorMap and the same string gets the set built for the first one.
            if (!_poiFilterIdsCache.ContainsKey(tagstring))
            {
                HashSet<int> hs = new HashSet<int>();
                // Each comma-separated term is passed separately, for example "bank", "atm",
                // "bureau_de_change" and the town terms for Money.
                var sr = vmap.GetStylesContainingTags(tagstring.Split(','), _poiFilerMustNotContain);
                foreach (var s in sr)
                    hs.Add(s.Id);

                // An empty set is cached too when no style matches, so the map is not queried
                // again for that string.
                _poiFilterIdsCache.Add(tagstring, hs);
            }

            // The same HashSet instance is returned on every call for this string, so any change a
            // caller makes to it is seen by later callers.
            return _poiFilterIdsCache[tagstring];
        }

        /// <summary>
        /// Carries the caller's current filter and zoom levels into UsePoi; only StyleIdsFilter and
        /// DisplayZoom are read in this class.
        /// </summary>
        public class CurrentlyVisiblePois
        {
            /// <summary>
            /// The null-conditional makes a null filter compare as false, so this is true only for
            /// a non-null set with at least one id.
            /// </summary>
            public bool HasPoiFilter { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return (StyleIdsFilter?.Count > 0); } }
            public HashSet<int> StyleIdsFilter { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set; }
            public float QueryZoom { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set; }
            public float DisplayZoom { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get; [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] set; }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool UsePoi(Poi poi, CurrentlyVisiblePois current)
        {
            // A null filter selects zoom-based display: with DisplayZoom 14, a POI with Z 12 is
            // used and one with Z 15 is not.
            if (current.StyleIdsFilter == null)
            {
                if (current.DisplayZoom >= poi.Z)
                    return true;
            }
            else if (current.StyleIdsFilter.Contains(poi.StyleId))
            {
                // With a filter set, zoom is ignored and only style membership counts; an empty
                // but non-null set lets no POI through, even though HasPoiFilter reports false for
                // it.
                return true;
            }

            // Reached when the zoom check fails in the unfiltered case or the style id is missing
            // from the filter.
            return false;
        }

#endregion


    }
}
