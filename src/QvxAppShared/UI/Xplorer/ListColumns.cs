using System.Collections.Generic;
using static LanraVia.Db.EnumsConsts;

namespace QvxAppShared.UI.Xplorer
{
    /// <summary>
    /// The columns the explorer's list shows per data type, as the settings keep them (XPlorer.ListDatatypeColumns).
    /// </summary>
    public class ListColumns
    {
        /// <summary>One column of the list: the mark's property it shows and its width (0: sized to fit).</summary>
        public class Column
        {
            public string Name { get; set; }
            public int Width { get; set; }
        }

        static Dictionary<eDatatypes, List<Column>> _columns = new Dictionary<eDatatypes, List<Column>>();

        /// <summary>
        /// Takes the columns kept in the settings; a data type with none shows the name column only.
        /// </summary>
        public static void CreateFromStrings(Dictionary<eDatatypes, List<Column>> columns)
        {
            _columns = columns ?? new Dictionary<eDatatypes, List<Column>>();
        }

        /// <summary>The columns of a data type.</summary>
        public static List<Column> For(eDatatypes datatype)
        {
            return _columns.TryGetValue(datatype, out var list) && list?.Count > 0 ? list : new List<Column> { new Column { Name = "Name" } };
        }
    }
}
