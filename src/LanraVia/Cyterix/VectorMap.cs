using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SQLite;

namespace LanraVia.Cyterix
{
    /// <summary>
    /// A Cyterix vector map: a SQLite file (.cyterix) with its lines, points of interest and tiles, the style table
    /// (StyleTags: the id each item carries as StyleId and the OSM tags it stands for) and the imported render themes
    /// (RenderTheme). Tables are named after their record classes.
    /// </summary>
    public partial class VectorMap
    {
        readonly SQLiteConnectionEx _connection;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VectorMap(SQLiteConnectionEx connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// Opens the file for reading (again, after an auto-close); true when it is open and holds a style table, i.e.
        /// is a vector map.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Task<bool> OpenForRead()
        {
            return Task.Run(() => _connection.ReOpen() && _connection.GetTables().Any(t => t.name == nameof(StyleTags)));
        }

        /// <summary>Stores a render theme in the map; an earlier theme of the same name is replaced.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddRenderTheme(RenderTheme rendertheme)
        {
            _connection.RunInTransaction(() =>
            {
                _connection.CreateTable<RenderTheme>();
                _connection.Execute($"DELETE FROM [{nameof(RenderTheme)}] WHERE [Name]=?", rendertheme.Name);
                _connection.Insert(rendertheme);
            });
        }

        /// <summary>
        /// The styles whose tags contain any of the given texts (e.g. "amenity=fuel" or "camp") and none of the texts
        /// they must not contain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerable<StyleTags> GetStylesContainingTags(string[] tags, string[] mustnotcontain)
        {
            var args = new List<object>();
            var any = new List<string>();
            foreach (var tag in tags)
            {
                any.Add("instr([Tags], ?) > 0");
                args.Add(tag);
            }
            string sql = $"SELECT * FROM [{nameof(StyleTags)}] WHERE ({string.Join(" OR ", any)})";
            foreach (var not in mustnotcontain ?? new string[0])
            {
                sql += " AND instr([Tags], ?) = 0";
                args.Add(not);
            }
            return _connection.Query<StyleTags>(sql, false, args.ToArray()).ToList();
        }
    }
}
