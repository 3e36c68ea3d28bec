/*
 * Describes one map symbol by id, display name, resource name and two alternative names, and
 * decides whether a symbol string from a mark style refers to it.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace LanraVia.Db.Style
{
    public class Symbol
    {
        private short _id;
        private string _name;
        private string _resource;
        private string _altName1;
        private string _altName2;

        /// <summary>
        /// Only the display name is trimmed, so name must not be null; the resource and alternative
        /// names default to empty strings and are kept as given.
        /// </summary>
        public Symbol(short id, string name, string resource = "", string alternativenme1 = "", string alternativenme2 = "")
        {
            Id = id;
            Name = name.Trim();
            Resource = resource;
            AltName1 = alternativenme1;
            AltName2 = alternativenme2;
        }

        /// <summary>
        /// Tries the resource, both alternative names and the display name in that order, each
        /// through EqualCaseInvariant, and only then looks for the resource as a file name inside a
        /// path. The first hit returns true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool Match(Symbol symbol, string markstyle_symbol)
        {
            // A symbol without a resource, or an empty query, never matches, even when a name
            // would.
            if (String.IsNullOrEmpty(symbol?.Resource) || String.IsNullOrEmpty(markstyle_symbol))
            {
                return false;
            }

            // Prüfen, ob Resource identisch ist. Kommt eigentlich nie vor
            if (symbol.Resource.EqualCaseInvariant(markstyle_symbol))
            {
                return true;
            }

            // Prüfen, ob der Name im Mark-Style identisch ist
            if (symbol.AltName1.EqualCaseInvariant(markstyle_symbol))
            {
                return true;
            }

            // Prüfen, ob der Name im Mark-Style identisch ist
            if (symbol.AltName2.EqualCaseInvariant(markstyle_symbol))
            {
                return true;
            }

            // Prüfen, ob der Name im Mark-Style identisch ist
            if (symbol.Name.EqualCaseInvariant(markstyle_symbol))
            {
                return true;
            }

            // Prüfen, ob die Resource im Markstyle auftaucht.
            // Ist das in der Mitte eines Pfades, sonst Quatsch!!!
            if (markstyle_symbol.Contains(symbol.Resource))
            {
                // Stops partial hits: "icons/g16a_bar.png" contains g16a_bar and its file name is
                // g16a_bar, so it matches. "icons/g16a_barrier.png" also contains g16a_bar but
                // gives g16a_barrier and falls through. The Contains test is case-sensitive.
                string filename = Path.GetFileNameWithoutExtension(markstyle_symbol);
                if (symbol.Resource.EqualCaseInvariant(filename))
                {
                    return true;
                }
            }

            return false;
        }

        public short Id
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _id;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _id = value;
        }
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _name;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _name = value;
        }

        public string Resource
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _resource;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _resource = value;
        }

        public string AltName1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _altName1;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _altName1 = value;
        }

        public string AltName2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => _altName2;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => _altName2 = value;
        }
    }
}
