namespace SQLite
{
    using SQLite;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Linq;

    public class UndoRedo
    {
        SQLiteConnection _connection;
        /// <summary>
        /// Start an undoredo based on an existing connection.
        /// </summary>
        /// <param name="connection">The database connection</param>
        [MethodImpl(MethodImplOptions.NoInlining)] public UndoRedo(SQLiteConnection connection)
        {
            _connection = connection;
            InstallUndo();
        }
        /// <summary>
        /// Adds a record to the undo log to define the start of an undo block.
        /// Without this all undo would be on a by record basis.
        /// An undo block ensures all of the changes made on a single step of
        /// the appliation's functionality are undone at once.
        /// </summary>
        /// <param name="action">The name of the action that starts the block.</param>
        [MethodImpl(MethodImplOptions.NoInlining)] public void StartBlock(string action)
        {
            // Single quotes are doubled because the action name is placed inside a quoted SQL
            // literal; a null action formats as an empty block name.
            string command = string.Format( Undolog.AddRecordCommand, action?.Replace("'", "''"));
            _connection.Execute( command);
        }
        /// <summary>
        /// Undo the last block of the application.
        /// </summary>
        /// <returns>The success of the undo.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] public UndoStatus Undo()
        {
            var undos = GetUndolog();
            var record = undos.LastOrDefault();
                if (record != null)
                {
            // Capture is switched off so the reversing command below does not fire a trigger and
            // log a fresh undo record of itself.
            DeActivate();
                    try
                    {
                        this._connection.Execute( record.UndoCommand);
                        // The executed record is deleted so the next call reaches the change recorded
                        // before it.
                        this._connection.Execute( string.Format( Undolog.DeleteCommand, record.rowid));
                    }
                    finally
                    {
                        Activate();
                    }

                    // The status is the code the trigger stored: 1 for an insert, 2 for an update,
                    // 3 for a delete.
                    return (UndoStatus)record.Status;
                }
            // Inactive is returned when there are no change records to undo.
            return UndoStatus.Inactive;
        }
        /// <summary>
        /// Lists the non executed undo log records.
        /// </summary>
        /// <returns>A list of undorecords.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] IEnumerable<Undolog> GetUndolog()
        {
            // Only rows with Status above zero are change records; row 1 and block markers are
            // stored with Status 0.
            var undos = this._connection.Query<Undolog>( Undolog.SelectCommand);
            return undos;
        }
        /// <summary>
        /// Counts the available undo records.
        /// </summary>
        /// <returns>The number of undos.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] int GetCountUndos()
        {
            int count = this._connection.ExecuteScalar<int>( Undolog.CountCommand);
            return count;
        }
        /// <summary>
        /// Is there something to undo?
        /// </summary>
        /// <returns>True if able to do.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] bool CanUndo()
        {
            return GetCountUndos() > 0;
        }
        /// <summary>
        /// Let the trigger capture changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] void Activate()
        {
            // Row 1 acts as the switch: with Status 0, min(Status) is at least 0 and the triggers
            // record changes.
            string command = string.Format( Undolog.ActivateCommand, 0);
            this._connection.Execute( command);
        }
        /// <summary>
        /// Stop the trigger from capturing changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] void DeActivate()
        {
            // Setting row 1 to -1 makes min(Status) negative, so every trigger's WHEN clause fails
            // and nothing is logged.
            this._connection.Execute( string.Format( Undolog.ActivateCommand, -1));
        }
        /// <summary>
        /// Creates a table to store undo records. For the waypoint table, if present,
        /// a trigger is put on its insert update and delete commands to record information
        /// on how to undo the excecution of those commands.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] void InstallUndo()
        {
            this._connection.Execute( Undolog.CreateCommand);
            // With no change records, a Status 0 row is added so the table holds a row for the
            // switch commands to update.
            if (GetCountUndos() == 0)
            {
                this._connection.Execute( string.Format( Undolog.AddRecordCommand, ""));
            }
            else
            {
                // Resets the switch to 0 in case capture was left off, for example by an Undo that
                // stopped before reactivating.
                Activate();
            }
            var tables = this._connection.GetTables().ToList();
            // The match is exact and case sensitive, so triggers go only on a table named
            // Waypoint.
            TableItem t = tables.Find(x => x.name=="Waypoint");
            if(t != null)
            {
                // Column info is read once here; because the triggers use IF NOT EXISTS, they keep
                // this column list until they are dropped.
                List<SQLiteConnection.ColumnInfo> columns = this._connection.GetTableInfo(t.name);
                this._connection.Execute( BuildTriggerInsertCommand(t.name));
                this._connection.Execute( BuildTriggerUpdateCommand(columns, t.name));
                this._connection.Execute( BuildTriggerDeleteCommand(columns, t.name));
            }
        }

        /// <summary>
        /// Defines a record that is stored prior to the execution of a command.
        /// </summary>
        public class Undolog
        {

            /// <summary>
            /// The identifier id of the undo record.
            /// </summary>
            public int rowid { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
            /// <summary>
            /// The undo/redo/active status.
            /// </summary>
            public int Status { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
            /// <summary>
            /// The block of undo this record is part of.
            /// </summary>
            public string Block { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
            /// <summary>
            /// The time (before the execution) of the record.
            /// </summary>
            public DateTime TriggerTime { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
            /// <summary>
            /// The undo command. These are constructed by the triggers
            /// which execute prior to a command in the database. They store a reverse
            /// command so that when undo is performed the effect of that command
            /// will be reversed.
            /// </summary>
            public string UndoCommand { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
            /// <summary>
            /// The sql commands defined in this class.
            /// </summary>
            
            public static string CreateCommand = "CREATE  TABLE IF NOT EXISTS Undolog (" +
                "Status integer, Block text, TriggerTime TIMESTAMP DEFAULT CURRENT_TIMESTAMP " +
                "NOT NULL, UndoCommand text);";
            /// <summary>
            /// Status 0 keeps this row out of the Status&gt;0 queries, so it is never undone; the
            /// undo command is NULL.
            /// </summary>
            public static string AddRecordCommand = "INSERT INTO undolog VALUES(" +
                "0,'{0}',CURRENT_TIMESTAMP,NULL);";
            /// <summary>
            /// The switch always targets rowid 1, so it depends on the first row inserted into the
            /// table.
            /// </summary>
            public static string ActivateCommand = "UPDATE undolog SET Status='{0}' WHERE rowid=1;";
            public static string DeleteCommand = "DELETE FROM undolog WHERE rowid={0};";
            public static string SelectCommand = "SELECT rowid,* FROM Undolog WHERE Status>0;";
            public static string CountCommand = "SELECT count(*) FROM Undolog WHERE Status>0;";

        }
        /// <summary>
        /// Sets up trigger to capture the execution of an insert into command on the specified table.
        /// </summary>
        /// <param name="tablename">The table to monitor.</param>
        /// <returns>The command to create the trigger.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] string BuildTriggerInsertCommand(string tablename)
        {
            // AFTER INSERT stores a delete by the new rowid, e.g. inserting rowid 7 logs "DELETE
            // FROM Waypoint WHERE rowid=7".
            return string.Format(
                "CREATE  TRIGGER IF NOT EXISTS {0}_insert AFTER INSERT ON {0} \r\n" +
                "                                WHEN (SELECT min(Status) FROM undolog) >=0\r\n" +
                "                                BEGIN\r\n" +
                "                                  INSERT INTO undolog VALUES(1,NULL,CURRENT_TIMESTAMP,\r\n" +
                "                                                             'DELETE FROM {0} WHERE rowid='||new.rowid);\r\n" +
                "                                END;", tablename);
        }
        /// <summary>
        /// Sets up trigger to capture the execution of an update command on the specified table.
        /// </summary>
        /// <param name="columns">The list of column info entries</param>
        /// <param name="tablename">The table to monitor.</param>
        /// <returns>The command to create the trigger.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] string BuildTriggerUpdateCommand(List<SQLiteConnection.ColumnInfo> columns, string tablename)
        {
            // The logged command restores every non Id column to its old value on the same rowid.
            return string.Format(
                "CREATE  TRIGGER IF NOT EXISTS {0}_update AFTER UPDATE ON {0} \r\n" +
                "                                WHEN (SELECT min(Status) FROM undolog) >=0\r\n" +
                "                                BEGIN\r\n" +
                "                                  INSERT INTO undolog VALUES(2,NULL,CURRENT_TIMESTAMP,\r\n" +
                "                                                             'UPDATE {0} SET {1}\r\n" +
                "                                                              WHERE rowid='||old.rowid);\r\n" +
                "                                END;", tablename, GetSets( columns));
        }
        /// <summary>
        /// Sets up trigger to capture the execution of a delete command on the specified table.
        /// </summary>
        /// <param name="columns">The list of column info entries</param>
        /// <param name="tablename">The table to monitor.</param>
        /// <returns>The command to create the trigger.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)] string BuildTriggerDeleteCommand(List<SQLiteConnection.ColumnInfo> columns, string tablename)
        {
            return string.Format(
                "CREATE  TRIGGER IF NOT EXISTS {0}_delete AFTER DELETE ON {0} \r\n" +
                "                                WHEN (SELECT min(Status) FROM undolog) >=0\r\n" +
                "                                BEGIN\r\n" +
                "                                  INSERT INTO undolog VALUES(3,NULL,CURRENT_TIMESTAMP,\r\n" +
                "                                                             'INSERT INTO {0} ({1}) VALUES ({2})');\r\n" +
                "                                END;", tablename, GetNames(columns), GetValues(columns));
        }
        [MethodImpl(MethodImplOptions.NoInlining)] string GetValues(List<SQLiteConnection.ColumnInfo> columns)
        {
            // The old values as SQL literals, in the order of GetNames, e.g. "'||quote(old.Name)||'".
            return string.Join(",", columns.Where(c => c.Name != "Id").Select(c => "'||quote(old." + c.Name + ")||'"));
        }
        [MethodImpl(MethodImplOptions.NoInlining)] string GetSets(List<SQLiteConnection.ColumnInfo> columns)
        {
            // For varchar and blob columns, quote() wraps the old value so it is embedded in the
            // logged command as a valid SQL literal.
            string set_quote = "{0}='||quote(old.{0})||'";
            // Other column types are quoted too, so a NULL old value is written as NULL and does
            // not make the whole concatenation NULL.
            string set_normal = "{0}='||quote(old.{0})||'";
            // For a varchar column Name this yields "Name='||quote(old.Name)||'", which the
            // trigger joins into its logged string.
            var cis = columns.Select(c => string.Format(
                    c.ColumnType=="varchar" || c.ColumnType=="blob"? set_quote: set_normal, c.Name)
                ).ToList();
            // The Id column is excluded so the generated SET list never rewrites the key; the
            // comparison is ordinal and case sensitive.
            cis.RemoveAll(s => s.StartsWith("Id='", StringComparison.Ordinal));
            return string.Join(",", cis);
        }
        [MethodImpl(MethodImplOptions.NoInlining)] string GetNames(List<SQLiteConnection.ColumnInfo> columns)
        {
            var cis = columns.Select(c => c.Name).ToList();
            // Only the first column named exactly "Id" is removed, matching the exclusion in
            // GetSets.
            cis.Remove("Id");
            return string.Join(",", cis);
        }
    }
}
