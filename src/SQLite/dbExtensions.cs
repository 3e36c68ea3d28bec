using System;
using System.Collections.Generic;
using System.Threading;
using LanraVia.Db;
using LanraVia;


namespace SQLite
{
    class SQLiteConnectionWithLock : SQLiteConnection
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SQLiteConnectionWithLock(SQLiteConnectionString connectionString, SQLiteOpenFlags openFlags)
            : base (connectionString.DatabasePath, openFlags, connectionString.StoreDateTimeAsTicks)
        {
        }

        readonly object _lockPoint = new object();

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IDisposable Lock()
        {
            // The returned object holds the monitor on _lockPoint until it is disposed, so use it
            // in a using block. Monitor.Exit must run on the thread that called Lock.
            return new LockWrapper(_lockPoint);
        }

        private class LockWrapper : IDisposable
        {
            object _lockPoint;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public LockWrapper(object lockPoint)
            {
                _lockPoint = lockPoint;
                // Monitor is reentrant, so a thread that already holds this lock can call Lock
                // again without blocking. Each Lock needs its own Dispose.
                Monitor.Enter(_lockPoint);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            public void Dispose()
            {
                Monitor.Exit(_lockPoint);
            }
        }
    }


    /// <summary>
    /// LanraVia wrapper for SQLiteConnection
    /// ( internal use. )
    /// </summary>
    public class SQLiteConnectionEx : IDisposable
    {
        SQLiteConnection _nativeConnection;
        SQLiteOpenFlags _flags;
        bool _readonly;
        bool _hasDeleted;
        object _lock = new object();

        /// <summary>
        /// Ctor. Creates a SQLite database file from the given file path. 
        /// </summary>
        /// <param name="databasePath">filepath. Will be created it it doens't exist</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SQLiteConnectionEx(string databasePath, bool open_readonly)
        {
            _readonly = open_readonly;
            if (open_readonly)
            {
                _flags = SQLiteOpenFlags.ReadOnly;
            }
            else
            {
                _flags = SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create;
            }

            DatabasePath = databasePath;
            ReOpen();
            // Files whose path ends in "qvmdb" (any case) get a deleted-row condition injected
            // into GetCounts and Query. This is set after ReOpen, so it only reflects the path.
            _hasDeleted = DatabasePath.EndsWithCaseInvariant("qvmdb");
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public  string CreateBackup()
        {
            return "";
        }



        /// <summary>
        /// Connect ( or reconnect ) to database
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool ReOpen()
        {
            if (IsNotOpen)
            {
                lock (_lock)
                {
                    // The third argument stores DateTime values as ticks.
                    _nativeConnection = new SQLiteConnection(DatabasePath, _flags, true);
                    // The program's SQL writes some text values in double quotes; this SQLite build reads them as names only unless allowed.
                    SQLitePCL.raw.sqlite3_db_config(_nativeConnection.Handle, 1013 /* SQLITE_DBCONFIG_DQS_DML */, 1, out _);
                }
            }
            return IsOpen;
        }

        /// <summary>
        /// Name - Filename without Extension
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // For example, "maps/area.qvmdb" gives "area".
                return System.IO.Path.GetFileNameWithoutExtension(DatabasePath);
            }
        }

        /// <summary>
        /// Gets or sets the database path.
        /// </summary>
        /// <value>The database path.</value>
        public string DatabasePath
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get;
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is read only.
        /// </summary>
        /// <value><c>true</c> if this instance is read only; otherwise, <c>false</c>.</value>
        public bool IsReadOnly
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                // Read-only is derived from the open flags chosen in the constructor.
                return ((int)this._flags).IsFlagSet((int)SQLiteOpenFlags.ReadOnly);
            }
        }
        /// <summary>
        /// Gets a value indicating whether this instance is open.
        /// </summary>
        /// <value><c>true</c> if this instance is open; otherwise, <c>false</c>.</value>
        public bool IsOpen
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _nativeConnection != null;
            }
        }
        /// <summary>
        /// Gets a value indicating whether this instance is not open.
        /// </summary>
        /// <value><c>true</c> if this instance is not open; otherwise, <c>false</c>.</value>
        public bool IsNotOpen
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _nativeConnection == null;
            }
        }


        /// <summary>
        /// SQL Count(*) command on provided table name
        /// </summary>
        /// <returns>The counts.</returns>
        /// <param name="from_table">From table.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetCounts(string from_table)
        {
            return GetCounts(from_table, "");
        }

        /// <summary>
        /// SQL Count(*) command on provided table name
        /// </summary>
        /// <returns>The counts.</returns>
        /// <param name="from_table">From table.</param>
        /// <param name="where">Where condition</param>
        /// <param name="args">Arguments.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetCounts(string from_table, string where, params object[] args)
        {
            try
            {
                // The table name is quoted, but where is appended as raw text. It must be empty or
                // a complete clause such as "WHERE x = ?".
                var command = $"SELECT COUNT(*) FROM \"{from_table}\" {where}";

                var sql = (_hasDeleted) ? HelperSql.InjectDeletedCondition(command, false) : command;

                // COUNT returns a 64-bit value, which is narrowed to int.
                return (int)ExecuteScalar<long>(sql, args);
            }
            catch (Exception)
            {
                // Any failure, including a missing table, yields 0. So 0 does not tell an empty
                // table apart from an error.
                return (0);
            }
        }


        /// <summary>
        /// Sets the size of the cache for SQLite. Db needs to be reopened to take effect.
        /// </summary>
        /// <param name="pages">Cache size in pages. (1 Page = 4KB)</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetCacheSize(int pages)
        {
            if (this.ExecuteScalar<int>("PRAGMA cache_size ") != pages)
            {
                Execute("PRAGMA cache_size = " + pages);
                this.ExecuteScalar<int>("PRAGMA cache_size ");
            }
        }

        /// <summary>
        /// Sets the size of the page size for SQLite. Vacuums db
        /// </summary>
        /// <param name="sizebytes">page size 512 to 65536  and a power of 2</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void SetPageSize(int sizebytes)
        {
            if (this.ExecuteScalar<int>("PRAGMA page_size ") != sizebytes)
            {
                // For an existing file, a new page size is applied only when VACUUM rebuilds it.
                // VACUUM cannot run inside an open transaction.
                Execute("PRAGMA page_size = " + sizebytes);
                Execute("VACUUM");
                this.ExecuteScalar<int>("PRAGMA page_size ");
            }
        }

        /// <summary>
        /// Runs in transaction.
        /// </summary>
        /// <param name="action">Action.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void RunInTransaction(Action action)
        {
            AutoCloseReset();

            lock (_lock)
            {
                try
                {
                    // Nested call: the action joins the outer transaction, and only the outermost
                    // call commits. If the action throws here, the catch below rolls back the
                    // whole outer transaction, not just this part.
                    if (_nativeConnection.IsInTransaction)
                    {
                        action();

                    }
                    else
                    {
                        // Begin, action and commit run under _lock, so no other call on this
                        // wrapper can mix its statements into the transaction.
                        _nativeConnection.BeginTransaction();

                        action();

                        _nativeConnection.Commit();
                    }
                }

                catch (Exception)
                {
                    // Rollback is skipped when the connection is null. The exception is always
                    // rethrown after the rollback.
                    _nativeConnection?.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Cancels all running operations.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void CancelAllOperations()
        {
            if (IsNotOpen) return;

            try
            {
                // Errors from cancelling are ignored. Nothing is done when the connection is
                // closed.
                _nativeConnection.CancelAllOperations();
            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// Proper close of database file by
        /// calling sqlite3_close
        /// This releases all locks on the db file
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Dispose()
        {

            // Dispose is not final. Any later call that goes through AutoCloseReset opens the file
            // again.
            if (IsNotOpen) return;

            try
            {
                lock (_lock)
                {
                    // Close releases the file. Setting the field to null makes IsOpen false, which
                    // lets ReOpen create a new connection. If Close throws, the error is ignored
                    // and the field stays set.
                    _nativeConnection.Close();
                    _nativeConnection = null;
                }
                
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Execute
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Execute(string command, params object[] args)
        {
            // Null args become an empty array before anything reads or rewrites them.
            if (args == null) args = new object[] { };

            // Any command whose text contains "UPDATE ", in any letter case, is rewritten by
            // InjectModified. args is passed by ref, so the array sent to the native call may
            // differ from the caller's.
            if (command.ContainsCaseInvariant("UPDATE "))
            {
                command = HelperSql.InjectModified(command, ref args);
            }

            AutoCloseReset();

            lock (_lock)
            {
                return _nativeConnection.Execute(command, args);
            }
        }



        /// <summary>
        /// Execute scalar query
        /// </summary>
        /// <returns>The scalar.</returns>
        /// <param name="query">Query.</param>
        /// <param name="args">Arguments.</param>
        /// <typeparam name="T">Return type</typeparam>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public T ExecuteScalar<T>(string query, params object[] args)
        {
            if (args == null) args = new object[] { };

            AutoCloseReset();

            lock (_lock)
            {
                return _nativeConnection.ExecuteScalar<T>(query, args);
            }
        }



        /// <summary>
        /// Querys the simple on SQLiteConnection
        /// </summary>
        /// <returns>The simple.</returns>
        /// <param name="query">Query.</param>
        /// <param name="args">Arguments.</param>
        /// <typeparam name="T">The simple</typeparam>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IEnumerable<T> QuerySimple<T>(string query, params object[] args) where T : new()
        {
            


            AutoCloseReset();

            lock (_lock)
            {

                // Unlike Query, no deleted-row condition is injected here.
                if (typeof(T) == typeof(Trackpoint) && query.ContainsCaseInvariant("*"))
                {
                    var query_sql = query.Replace("*", Trackpoint.SqlSelectAll);

                    return _nativeConnection.DeferredQueryFAST<T>(query_sql, args);
                }

                if (typeof(T) == typeof(Waypoint) && query.ContainsCaseInvariant("*"))
                {
                    var query_sql = query.Replace("*", Waypoint.SqlSelectAll);

                    return _nativeConnection.DeferredQueryFAST<T>(query_sql, args);
                }


                return _nativeConnection.DeferredQuery<T>(query, args);
            }
        }


      

        /// <summary>
        /// Query on SQLiteConnection
        /// </summary>
        /// <returns>The query.</returns>
        /// <param name="query0">Query0.</param>
        /// <param name="args">Arguments.</param>
        /// <typeparam name="T">Generic type</typeparam>
        /// <param name="deleted">If set to <c>true</c> deleted.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IEnumerable<T> Query<T>(string query0, bool deleted = false, params object[] args) where T : new()
        {
            AutoCloseReset();

            try
            {
                lock (_lock)
                {
                    // deleted is passed to the condition injector only for files where _hasDeleted
                    // is true. Otherwise it is ignored.
                    var sql = (_hasDeleted) ? HelperSql.InjectDeletedCondition(query0, deleted) : query0;

                    // On this path every "*" in the SQL is replaced by the type's column list.
                    if (typeof(T) == typeof(Trackpoint) && sql.ContainsCaseInvariant("*"))
                    {
                        var query_sql = sql.Replace("*", Trackpoint.SqlSelectAll);

                        return _nativeConnection.DeferredQueryFAST<T>(query_sql, args);
                    }

                    if (typeof(T) == typeof(PoiMark) && sql.ContainsCaseInvariant("*"))
                    {
                        var query_sql = sql.Replace("*", PoiMark.SqlSelectAllPoi);

                        return _nativeConnection.DeferredQueryFAST<T>(query_sql, args);
                    }

                    if (typeof(T) == typeof(Waypoint) && sql.ContainsCaseInvariant("*"))
                    {
                        var query_sql = sql.Replace("*", Waypoint.SqlSelectAll);
                        return _nativeConnection.DeferredQueryFAST<T>(query_sql, args);
                    }


                    // DeferredQuery returns a lazy sequence. The lock and the catch below cover
                    // creating it, while rows are read when the caller enumerates it.
                    return _nativeConnection.DeferredQuery<T>(sql, args);

                }
            }
            catch (Exception )
            {
                // On failure the caller gets an empty list, not an exception.
                return new List<T>();
            }
        }



        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void CheckColumnExists(string name)
        {
        }


        /// <summary>
        /// Querys the vec on SQLiteConnection
        /// </summary>
        /// <returns>The vec.</returns>
        /// <param name="query">Query.</param>
        /// <param name="args">Arguments.</param>
        /// <typeparam name="T">The simple</typeparam>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IEnumerable<T> QueryVec<T>(string query, params object[] args) where T : new()
        {
            AutoCloseReset();

            
            // Runs without taking _lock, unlike the locked query methods.
            return _nativeConnection.DeferredQuery<T>(query, args);
        }

        /// <summary>
        /// Queries the vec lines.
        /// </summary>
        /// <returns>The vec lines.</returns>
        /// <param name="query">Query.</param>
        /// <param name="args">Arguments.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IEnumerable<LanraVia.Cyterix.Line> QueryVecLines(string query, params object[] args)
        {
            

            AutoCloseReset();
            return _nativeConnection.DeferredQueryLines(query, args);
        }

        /// <summary>
        /// Queries the vec pois.
        /// </summary>
        /// <returns>The vec pois.</returns>
        /// <param name="query">Query.</param>
        /// <param name="args">Arguments.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IEnumerable<LanraVia.Cyterix.Poi> QueryVecPois(string query, params object[] args)
        {
            

            AutoCloseReset();
            return _nativeConnection.DeferredQueryPois(query, args);
        }


        /// <summary>
        /// Gets the tables.
        /// </summary>
        /// <returns>The tables.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public IEnumerable<TableItem> GetTables()
        {
            AutoCloseReset();
            return _nativeConnection.GetTables();
        }

        /// <summary>
        /// Gets the table counts.
        /// </summary>
        /// <returns>The table counts.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int GetTableCounts()
        {
            AutoCloseReset();
            return _nativeConnection.GetTableCounts();
        }

        /// <summary>
        /// Table query on SQLiteConnection
        /// </summary>
        /// <returns>The table query.</returns>
        /// <typeparam name="T">Generic type</typeparam>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TableQuery<T> Table<T>() where T : new()
        {
            AutoCloseReset();

            return _nativeConnection.Table<T>();
        }




        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        int DoInsert(object item)
        {
            int r = 0;


            // Created is overwritten with local time on every insert, so any value the caller set
            // is lost.
            if (item is IMark)
            {
                (item as IMark).Created = DateTime.Now;
            }

            if (item is Trackpoint)
            {
                Trackpoint tp = (item as Trackpoint);

                r = _nativeConnection.Execute(Trackpoint.SqlInsertInto, tp.SqlInsertIntoArgs);

                // LastInsertRowid reads the connection's most recent insert. It is read inside the
                // caller's _lock so no other insert on this wrapper can run in between. The rowid
                // is a long and is narrowed to int.
                tp.Id = (int)SQLite3.LastInsertRowid(_nativeConnection.Handle);

                return r;
            }


            if (item is PoiMark)
            {

                PoiMark poi = (item as PoiMark);

                r = _nativeConnection.Execute(PoiMark.SqlInsertIntoPoi, poi.SqlInsertIntoArgsPoi);

                // The Id is set only when exactly one row was inserted. Otherwise poi.Id keeps its
                // old value.
                if (r == 1)
                {
                    poi.Id = (int)SQLite3.LastInsertRowid(_nativeConnection.Handle);
                }

                return r;
            }

            if (item is Waypoint)
            {
                Waypoint wpt = (item as Waypoint);


                r = _nativeConnection.Execute(Waypoint.SqlInsertInto, wpt.SqlInsertIntoArgs);

                wpt.Id = (int)SQLite3.LastInsertRowid(_nativeConnection.Handle);
                return r;
            }

            {
                // Other types go through the library's mapped Insert.
                r = _nativeConnection.Insert(item);
            }

            return r;
        }


        /// <summary>
        /// Insert the specified object.
        /// </summary>
        /// <param name="obj">>Object.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Insert(object obj)
        {
            AutoCloseReset();

            lock (_lock)
            {
                return DoInsert(obj);
            }
        }
        /// <summary>
        /// Insert all the specified objects.
        /// </summary>
        /// <param name="objects">Objects.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int InsertAll(System.Collections.IEnumerable objects)
        {
            int count = 0;
            AutoCloseReset();
            lock (_lock)
            {
                // RunInTransaction locks _lock again on this thread. C# lock is reentrant, so this
                // does not deadlock, and the whole batch runs in one transaction. If any insert
                // throws, none of the batch is kept.
                RunInTransaction(() =>
                {
                    foreach (var r in objects)
                    {
                        // count is the sum of the per-item results. For example, three Trackpoints
                        // each returning 1 give 3.
                        count += DoInsert(r);
                    }
                });
            }
            return count;
        }





        /// <summary>
        /// Update the specified obj.
        /// </summary>
        /// <param name="obj">Object.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Update(object obj)
        {
            AutoCloseReset();

            lock (_lock)
            {
                // This goes through the library's mapped Update, not Execute, so InjectModified is
                // not applied here.
                return _nativeConnection.Update(obj);
            }
        }

        /// <summary>
        /// Delete the specified object.
        /// </summary>
        /// <param name="obj">Object.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Delete<T>(T obj)
        {
            AutoCloseReset();

            lock (_lock)
            {
                return _nativeConnection.Delete(obj);
            }
        }

        /// <summary>
        /// Create the table
        /// </summary>
        /// <returns>The table.</returns>
        /// <typeparam name="T">Generic type</typeparam>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int CreateTable<T>()
        {
            AutoCloseReset();

            lock (_lock)
            {
                // CreateFlags.None creates the table from the mapped type with default options.
                return (int)_nativeConnection.CreateTable<T>(CreateFlags.None);
            }
        }

    
        private bool _AutoClose;
        /// <summary>
        /// If set to <c>true</c> this DBs connection is automatically closed after 60 secconds unused.
        /// </summary>
        /// <value><c>true</c> if auto close; otherwise, ( in lead mode ) <c>false</c>.</value>
        public bool AutoClose
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get { return _AutoClose; }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set { _AutoClose = value; }
        }

        DateTime _lastUpdate;
        int _intervallMilliseconds;
        LanraVia.Helper.Timer _autocloseTimer;

        /// <summary>
        /// Starts the auto close timer if AutoClose is set
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AutoCloseInit()
        {
            // AutoClose must be set before this call. Setting it later does not start the timer.
            if (!AutoClose) return;

            _lastUpdate = DateTime.Now;
            _intervallMilliseconds = 60000;
            // Ticks every 60 s, and a tick closes only after more than 60 s without access. So a
            // close happens 60 to 120 s after the last use. For example, with the last access at 5
            // s, the tick at 60 s sees 55 s idle and waits, and the tick at 120 s closes.
            _autocloseTimer = new LanraVia.Helper.Timer(TimerProcAutoClose, null, _intervallMilliseconds, _intervallMilliseconds);
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        void TimerProcAutoClose(Object status)
        {
            if ((DateTime.Now - _lastUpdate).TotalMilliseconds > _intervallMilliseconds && IsOpen)
            {
                // Dispose takes _lock, so a close from the timer waits for a running locked
                // operation to finish.
                Dispose();
            }

        }

        /// <summary>
        /// Autoclose timer last accessed
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AutoCloseReset()
        {
            _lastUpdate = DateTime.Now;

            // Every call that marks access also reopens a closed connection. This is how use after
            // an auto close keeps working.
            ReOpen();
        }

    }
}
