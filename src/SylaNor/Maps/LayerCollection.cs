using System.Collections.Concurrent;
using Pe;

namespace SylaNor.Maps
{
    /// <summary>
    /// The layers of a map control; the basemap (Basemap) is the one whose tiles set the size of every layer's images.
    /// </summary>
    public class LayerCollection : ConcurrentBag<sUd>
    {
        public sUd Basemap { get; set; }
    }
}
