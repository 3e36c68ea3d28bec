/*
 * Defines the built-in symbol catalog for waypoints and route waypoints. It is a fixed list of
 * display names paired with resource names, and the SymbolSet lookups search it.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace LanraVia.Db.Style
{
    /// <summary>
    /// Each SymbolSet property is overridden with a constant field, and the lookup methods come
    /// from the base class.
    /// </summary>
    internal class StandardSymbolSet : SymbolSet
    {
        private readonly string _name = "Standard";
        private readonly string _resourceId = "g16a_";
        /// <summary>
        /// The flags are combined, so the set applies to both waypoint kinds.
        /// </summary>
        private readonly EnumsConsts.eDatatypes _suitableForDatatypes = EnumsConsts.eDatatypes.Waypoint | EnumsConsts.eDatatypes.RouteWP;
        /// <summary>
        /// Every entry has id 0, so MarkstyleToId returns 0 for any listed resource and
        /// IdToMarkstyle(0) returns the first entry, g16a_airport. The Symbol constructor trims the
        /// padded display names, so "Airport       " is stored as Airport. Not every resource
        /// begins with the g16a_ prefix, as the g64_, osm16_ and flag entries show.
        /// </summary>
        private readonly List<Symbol> _symbols= new List<Symbol>()
        {
            new Symbol(0, "Airport       ", "g16a_airport"),
            new Symbol(0, "Anchor        ", "g16a_anchor"),
            new Symbol(0, "Arrow2        ", "g16a_arrow2"),
            new Symbol(0, "Arrow64       ", "g64_arrow2"),
            new Symbol(0, "Bank          ", "g16a_bank"),
            new Symbol(0, "Bar           ", "g16a_bar"),
            new Symbol(0, "Beach         ", "g16a_beach"),
            new Symbol(0, "Bridge        ", "g16a_bridge"),
            new Symbol(0, "Building      ", "g16a_building"),
            new Symbol(0, "Campground    ", "g16a_campground"),
            new Symbol(0, "Cemetery      ", "g16a_cemetery"),
            new Symbol(0, "Church        ", "g16a_church"),
            new Symbol(0, "Circle        ", "g16a_circle"),
            new Symbol(0, "Fishingarea   ", "g16a_fishingarea"),
            new Symbol(0, "Flag          ", "g16a_flag"),
            new Symbol(0, "Fuel          ", "g16a_fuel"),
            new Symbol(0, "Geocache      ", "g16a_geocache"),
            new Symbol(0, "Geocachefound ", "g16a_geocachefound"),
            new Symbol(0, "Lodging       ", "g16a_lodging"),
            new Symbol(0, "Movietheater  ", "g16a_movietheater"),
            new Symbol(0, "Parking       ", "g16a_parking"),
            new Symbol(0, "Residence     ", "g16a_residence"),
            new Symbol(0, "Restaurant    ", "g16a_restaurant"),
            new Symbol(0, "Shipwreck     ", "g16a_shipwreck"),
            new Symbol(0, "Shopping      ", "g16a_shopping"),
            new Symbol(0, "Skull         ", "g16a_skull"),
            new Symbol(0, "Square        ", "g16a_square"),
            new Symbol(0, "Stadium       ", "g16a_stadium"),
            new Symbol(0, "Tower         ", "g16a_tower"),
            new Symbol(0, "Tunnel        ", "g16a_tunnel"),
            new Symbol(0, "Zoo           ", "g16a_zoo"),
            new Symbol(0, "Default Way", "osm16_way"),
            new Symbol(0, "Default Node","osm16_node"),
            new Symbol(0, "TF Hotel","TF_Icon_22px"),
            new Symbol(0, "Flag, green","fahne_gruen"),
            new Symbol(0, "Flag, blue","fahne_blau"),
            new Symbol(0, "Flag, dest","fahne_ziel"),
        };


        /// <summary>
        /// Name des Symbol-Sets
        /// </summary>
        public override string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _name;
        }

        /// <summary>
        /// Resource-Id (z.B. g16a_)
        /// Angehängt wird dann der Name des Symbols.
        /// </summary>
        public override string ResourceId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _resourceId;
        }

        public override EnumsConsts.eDatatypes SuitableForDatatypes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _suitableForDatatypes;
        }

        /// <summary>
        /// Returns the same list instance on every call, so changes made by callers affect every
        /// later lookup on this set.
        /// </summary>
        public override List<Symbol> Symbols
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _symbols;
        }
    }
}
