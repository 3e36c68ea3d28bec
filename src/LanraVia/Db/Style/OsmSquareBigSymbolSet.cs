using System.Runtime.CompilerServices;

namespace LanraVia.Db.Style
{
    /// <summary>
    /// Only the name and resource prefix differ from the base set; the symbol list and datatypes
    /// come from OsmSymbolSet.
    /// </summary>
    internal class OsmSquareBigSymbolSet : OsmSymbolSet
    {
        private readonly string _name = "OSM filled";
        /// <summary>
        /// Symbol names are appended directly to this prefix, so the trailing dot is part of every
        /// resource key.
        /// </summary>
        private readonly string _resourceId = "square.big.";
        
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
    }
}
