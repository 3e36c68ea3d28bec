
/*
 * Holds one name/value metadata row, plus the SQL that creates the metadata table with a unique
 * index on name.
 */
namespace LanraVia.Tiles
{
    public class MapBoxMeta
    {
        public string name { get; set; }
        public string value { get; set; }
        public static string CreateTableCommand { get { return "CREATE TABLE IF NOT EXISTS metadata (name text, value text);"; } }
        public static string CreateIndexCommand { get { return "CREATE UNIQUE INDEX IF NOT EXISTS name on metadata (name);"; } }
    }
}
