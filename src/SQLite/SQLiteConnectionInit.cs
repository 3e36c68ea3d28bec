using LanraVia.Diagnose;

namespace SQLite
{
    /// <summary>
    /// The program's start-up of SQLite.
    /// </summary>
    public static class SQLiteConnectionInit
    {
        extension(SQLiteConnection)
        {
            /// <summary>
            /// Loads the native SQLite library (sqlite-net's start) and notes its version in the program's diagnostics.
            /// </summary>
            public static void InitForQv(IDiagnose diag)
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(SQLiteConnection).TypeHandle);
                diag?.AddEvent("SQLite", EventType.Info, "SQLite " + SQLitePCL.raw.sqlite3_libversion().utf8_to_string(), false);
            }
        }
    }
}
