using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace LanraVia.Cyterix
{
    /// <summary>
    /// The drawing instructions of one style id of a vector map: its tags and the single styles found for it, kept
    /// apart for ways (lines, areas), nodes (points of interest) and tiles.
    /// </summary>
    public class Style
    {
        List<SingleStyle> _way = new List<SingleStyle>();
        List<SingleStyle> _node = new List<SingleStyle>();
        List<SingleStyle> _tile = new List<SingleStyle>();

        public StyleTags Tags { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>True when no theme rule matched the tags and the styles are the defaults.</summary>
        public bool Unknown { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        /// <summary>All single styles: those of ways, then of nodes, then of tiles.</summary>
        public IEnumerable<SingleStyle> Styles
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return _way.Concat(_node).Concat(_tile); }
        }

        public bool HasWayStyles { [MethodImpl(MethodImplOptions.NoInlining)] get { return _way.Count > 0; } }
        public bool HasNodeStyles { [MethodImpl(MethodImplOptions.NoInlining)] get { return _node.Count > 0; } }
        public bool HasTileStyles { [MethodImpl(MethodImplOptions.NoInlining)] get { return _tile.Count > 0; } }

        /// <summary>Adds a single style for "way", "node" or "tile".</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddStyle(SingleStyle style, string way_node_tile)
        {
            if (way_node_tile == "way")
                _way.Add(style);
            else if (way_node_tile == "node")
                _node.Add(style);
            else
                _tile.Add(style);
        }

        /// <summary>Forgets the styles found (a new theme is set); the tags stay.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            _way.Clear();
            _node.Clear();
            _tile.Clear();
            Unknown = false;
        }
    }
}
