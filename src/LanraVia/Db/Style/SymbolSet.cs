/*
 * Base for symbol catalogs. It translates between a mark style's symbol string, a symbol id and a
 * display name by searching Symbols, and it turns the catalog into waypoints. The properties are
 * virtual so subclasses supply the catalog.
 */
using LanraVia.Geo;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace LanraVia.Db.Style
{
    public class SymbolSet
    {
        private readonly string _resourceId;
        private readonly string _name;
        private readonly EnumsConsts.eDatatypes _suitable;
        private readonly List<Symbol> _symbole;

        public virtual string ResourceId => _resourceId;

        public virtual string Name => _name;

        public virtual EnumsConsts.eDatatypes SuitableForDatatypes => _suitable;

        public virtual List<Symbol> Symbols => _symbole;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public short MarkstyleToId(string symbol)
        {
            // This is an exact resource lookup, not the broader Symbol.Match. Find returns the
            // first hit, so among duplicates the earliest entry wins; with no hit the result is
            // 36.
            Symbol match = Symbols.Find(s => s.Resource.EqualCaseInvariant(symbol));
            if (match != null)
            {
                return match.Id;
            }

            // Standard-Ziel-Flag
            return 36;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string IdToMarkstyle(short id)
        {
            // The first symbol with this id wins, and an unknown id gives an empty string.
            Symbol match = Symbols.Find(s => s.Id == id);
            if (match != null)
            {
                return match.Resource;
            }

            return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string MarkstyleToName(string symbol)
        {
            // Null or empty input returns at once without searching.
            if (string.IsNullOrEmpty(symbol))
            {
                return string.Empty;
            }

            Symbol match = Symbols.Find(s => s.Resource.EqualCaseInvariant(symbol));
            if (match != null)
            {
                return match.Name;
            }

            return string.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string NameToMarkstyle(string name)
        {
            // Uses the full Symbol.Match, so a display name, an alternative name or a path ending
            // in the resource's file name each resolve to the resource.
            Symbol match = Symbols.Find(s => Symbol.Match(s, name));
            if (match != null)
            {
                return match.Resource;
            }

            return string.Empty;
        }

        /// <summary>
        /// Die Symbole in Waypoints umwandeln.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<Waypoint> ToWps()
        {
            
            // Select is deferred, so fresh Waypoint objects are built, one per symbol with size
            // 100, each time the result is enumerated.
            return Symbols.Select(
                s => 
                    new Waypoint()
                    {
                        Name = s.Name,
                        Symbol = s.Resource,
                        Size1 = 100
                    }
            );
        }
    }
}
