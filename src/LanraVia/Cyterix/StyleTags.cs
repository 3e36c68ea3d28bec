using System.Runtime.CompilerServices;
using SQLite;

namespace LanraVia.Cyterix
{
    /// <summary>
    /// Row of a vector map's style table: a style id, which lines, points and tiles carry as StyleId, and the OSM tags it
    /// stands for, comma-separated key=value pairs (e.g. "highway=primary,layer=1").
    /// </summary>
    public class StyleTags
    {
        [PrimaryKey]
        public int Id { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        public string Tags { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
