using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace LanraVia.Db.Style
{
    /// <summary>
    /// The Garmin-style icons (the PNG resources of the program named g16a_...), as the set named "Garmin"; each icon's
    /// name is the rest of its file name.
    /// </summary>
    internal class GarminSymbolSet : SymbolSet
    {
        List<Symbol> _symbols;

        public override string Name => "Garmin";

        public override string ResourceId => "g16a_";

        public override EnumsConsts.eDatatypes SuitableForDatatypes => EnumsConsts.eDatatypes.Waypoint | EnumsConsts.eDatatypes.RouteWP;

        public override List<Symbol> Symbols
        {
            get
            {
                if (_symbols == null)
                {
                    _symbols = typeof(GarminSymbolSet).GetTypeInfo().Assembly.GetManifestResourceNames()
                        .Where(r => r.EndsWith(".png") && r.Contains(ResourceId))
                        .Select(r => Path.GetFileNameWithoutExtension(r))
                        .Select(r => r.Substring(r.IndexOf(ResourceId)))
                        .Select(r => new Symbol(0, r.Substring(ResourceId.Length).Replace('_', ' '), r))
                        .ToList();
                }
                return _symbols;
            }
        }
    }
}
