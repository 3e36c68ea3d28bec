using System.Runtime.CompilerServices;

namespace LanraVia.Db.Style
{
    /// <summary>
    /// Same shape as the filled set, differing only in display name and resource prefix.
    /// </summary>
    internal class OsmClassicBigSymbolSet : OsmSymbolSet
    {
        private readonly string _name = "OSM classic";
        /// <summary>
        /// The trailing dot separates prefix and symbol name in the resulting resource key.
        /// </summary>
        private readonly string _resourceId = "classic.big.";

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
