/*
 * Keeps a cache of open SQLite-backed ViewModels keyed by file path, so a database file is opened
 * once and then reused until it is disposed or removed. At construction it opens or creates one
 * standard database for each DefaultDbs.DbType value, seeding their categories. Methods that copy,
 * move, change the read-only flag of, delete or send a database close its cached ViewModel before
 * touching the file, then reopen it, re-key it or drop it. Paths that contain the app-files marker
 * are mapped to real locations under the database folder and back. NativeMapOverlayMac lets a
 * dashboard panel stand in as an IMarkEx, wrapping a Waypoint named after the panel's element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Linq;
using LanraVia.Db;
using LanraVia.Files;
using LanraVia;
using LanraVia.Diagnose;
using Eto.Drawing;
using Eto.Forms;
using SQLite;
using System.Runtime.CompilerServices;
using static LanraVia.Globals;
using GC = LanraVia.Globals.GC;
using LanraVia.Cyterix;
using SylaNor.Maps.Dashboard;
using LanraVia.Maps;
using LanraVia.Localization;
using LanraVia.Geo;
using QvxItinero;
using QvxAppShared;
using QvxAppShared.Native;
using System.Net.Http;
using static LanraVia.Db.EnumsConsts;
using System.Runtime.InteropServices;

namespace Pe
{

	public class DbManager : IDbOperations, IAllDatatabases
	{
		/// <summary>
		/// Keyed by the exact path string given to OpenDatabase, so every lookup, close and re-key
		/// elsewhere must use that same string.
		/// </summary>
		ObjectCache<string, ViewModel> _openedDbs;
		IFileOperations _fileOperations;
		string _pathQvDb;
		string _pathExternDb;
		string _pathDbTemp;
		ViewModel _projectionsDb;

		/// <summary>
		/// The paths are stored before CreateStandardDbs runs because GetPath reads _pathExternDb,
		/// and SQLite is initialised first because opening the standard databases creates
		/// connections.
		/// </summary>
		public DbManager(string qvDb, string externDb, string dbTemp, IFileOperations fileOperations, IDiagnose diag)
		{
			_openedDbs = new ObjectCache<string, ViewModel>();
			SQLiteConnection.InitForQv(diag);

			_pathQvDb = qvDb;
			_pathExternDb = externDb;
			_pathDbTemp = dbTemp;
			_fileOperations = fileOperations;

			CreateStandardDbs();
		}


		void CreateStandardDbs()
		{
			foreach (DefaultDbs.DbType standardDb in Enum.GetValues(typeof(DefaultDbs.DbType)))
				StandardDb(standardDb);
		}

		/// <summary>
		/// Returns a new list, so callers can change it without touching the cache.
		/// </summary>
		public List<ViewModel> AllDbs { get => _openedDbs.Values.ToList(); }

		// IAllDatatabases: the program's data folder, its package folder and the files in them.
		IEnumerable<ViewModel> IAllDatatabases.AllDBs => AllDbs;
		public string RootFolder => QvxApp.HomeDir;
		public string RootFolderPackages => QvxApp.PackageRoot;
		public string FilenameInData(string file) => Path.Combine(RootFolder, file);
		public SQLiteConnectionEx OpenNewSqliteDb(string file) => new SQLiteConnectionEx(file, true);
		/// <summary>
		/// With create set, a missing folder is created first; the result is always a fresh
		/// existence check.
		/// </summary>
		public bool GetDirExist(string path, bool create = false)
		{
			if (create && !_fileOperations.DirectoryExists(path))
				Directory.CreateDirectory(path);
			return _fileOperations.DirectoryExists(path);
		}
		public List<string> GetFiles(string path) => _fileOperations.GetFiles(path, "*").Select(f => f.LocalPathFile).ToList();
		public bool GetFileExists(string file) => _fileOperations.FileExists(file);
		public void DeleteFile(string file) => File.Delete(file);
		/// <summary>
		/// Directory.Delete without the recursive flag throws IOException for a non-empty folder,
		/// which gives false here; other exceptions are not caught.
		/// </summary>
		public bool DeleteFolder(string path)
		{
			try
			{
				Directory.Delete(path);
				return true;
			}
			catch (IOException)
			{
				return false;
			}
		}
		/// <summary>
		/// The stream is opened synchronously and wrapped in a finished task; the caller owns it
		/// and must dispose it.
		/// </summary>
		public Task<Stream> GetWriteFileStream(string file) => Task.FromResult<Stream>(File.Create(file));
		public Task<Stream> GetReadFileStream(string file) => Task.FromResult<Stream>(File.OpenRead(file));
		public void SetFileLastWriteTime(string file, DateTime time) => File.SetLastWriteTime(file, time);
		public void Import(string file) => OpenDatabase(file);


		/// <summary>
		/// A cached database of this type is returned as is; otherwise it is opened with autoclose
		/// off, flagged as standard and given its default categories. Online-map content is seeded
		/// and a connection source added only on this first open.
		/// </summary>
		public ViewModel StandardDb(DefaultDbs.DbType standardDb)
		{
			var db = _openedDbs.Values.FirstOrDefault(s => s.DbType == standardDb);

			if (db == null)
			{
				var name = DefaultDbs.GetDbNameAndProperties(standardDb, out eDatatypes datatypes,
					out List<Categorie> categories, out string nameInternet);

				// create is true only when neither the named file nor the internet-named file
				// exists in the external folder.
				var path = GetPath(name, nameInternet, out bool create);

				db = OpenDatabase(path, false, datatypes, false);
				db.DbType = standardDb;
				db.IsStandardDb = true;

				foreach (var cat in categories)
					db.GetOrCreateCategorie(cat.Name, cat.Datatype, out _);

				if (standardDb == DefaultDbs.DbType.OnlineMapsPois)
				{
					OnlineMapsPois.CheckCreateContent(db, create, out string addResult);

					// A non-empty addResult means content was added, and the user is told which.
					if (!string.IsNullOrEmpty(addResult))
						Helper.ShowMessage(string.Format(AppResources.OnlineMapsAdded, AppResources.DbOnlineMapsPois, addResult),
							MessageBoxType.Information);
				}

				if (create)
					QvxApp.ConnectionManager?.AddConnectionSourceFromDb();
			}

			return db;
		}

		/// <summary>
		/// Prefers the file for name, then the one for nameInternet, else returns the name path for
		/// a new file. Example: if "A" plus the suffix is missing but "B" plus the suffix exists,
		/// the B path is returned with create false.
		/// </summary>
		string GetPath(string name, string nameInternet, out bool create)
		{
			var path = Path.Combine(_pathExternDb, name + GC.QVMAP_SUFFIX);
			var pathName2 = Path.Combine(_pathExternDb, nameInternet + GC.QVMAP_SUFFIX);

			if (File.Exists(path))
			{
				create = false;
				return path;
			}

			if (!string.IsNullOrEmpty(nameInternet) && File.Exists(pathName2))
			{
				create = false;
				return pathName2;
			}

			create = true;
			return path;
		}


		/// <summary>
		/// Binds the mark to the standard database and ensures its category exists. The command
		/// manager is told only about a newly created category, and IdCat is set afterwards from
		/// the category actually stored.
		/// </summary>
		public async Task CheckStandardDbAndTable(IMarkEx markex, DefaultDbs.DbType dbtype, Categorie table)
		{
			markex.Viewmodel = StandardDb(dbtype);
			var catnew = markex.Viewmodel.GetOrCreateCategorie(table.Name, table.Datatype, out bool create);

			if (create)
				await QvxApp.CommandManager.UpdateAfterNew(new Selection(new CatEx(catnew, markex.Viewmodel)), false);

			markex.Mark.IdCat = catnew.Id;
		}


		void DeleteDbFolder(string folder)
		{
			try
			{
				// Every cached database whose path lies under the folder is closed before the
				// folder is removed, so no open file blocks the delete.
				var folderPrefix = folder.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
				// The trailing separator keeps folder "d/a" from matching files under "d/ab".
				// ToList takes a snapshot because CloseDb removes entries while the loop runs.
				foreach (var pair in _openedDbs.Where(p => p.Key.StartsWith(folderPrefix, StringComparison.OrdinalIgnoreCase)).ToList())
				{
					CloseDb(pair.Key);
				}

				// Each matched file has already been moved to the trash by CloseDb before the
				// folder itself goes.
				Recycle.MoveToTrash(folder);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Opens the path directly if it exists; otherwise it opens the first database in the
		/// external folder whose path contains the given text, ignoring case, or returns null.
		/// </summary>
		ViewModel ConnectOpenedDB(string path)
		{
			if (File.Exists(path))
				return OpenDatabase(path);

			var fileExt = _fileOperations.GetFiles(_pathExternDb, "*" + GC.QVMAP_SUFFIX).FirstOrDefault(f => f.LocalPathFile.ContainsCaseInvariant(path));

			if (fileExt != null)
				return OpenDatabase(fileExt.LocalPathFile);

			return null;
		}

		/// <summary>
		/// Disposes and uncaches the database if open, then moves the file to the trash bin whether
		/// it was cached or not.
		/// </summary>
		void CloseDb(string pathFile)
		{
			try
			{
				if (_openedDbs.ContainsKey(pathFile))
				{
					_openedDbs[pathFile].Dispose();
					_openedDbs.RemoveItem(pathFile);
				}

				_fileOperations.DeleteToTrashbin(pathFile);
			}
			catch (Exception)
			{
				throw;
			}
		}

		/// <summary>
		/// Opened lazily on first read, forced writable, and kept in this field as well as in the
		/// cache.
		/// </summary>
		public ViewModel ProjectionsDb
		{
			get
			{
				if (_projectionsDb == null)
				{
					_projectionsDb = OpenDatabase(GC.PROJECTIONS, true, eDatatypes.ProjParams);
				}
				return _projectionsDb;
			}
		}

		/// <summary>
		/// Returns null for an empty path, a file whose content is not a database, or a failing
		/// open. typeHint, forceWritable and autoclose only apply when a new ViewModel is made; a
		/// cached one comes back with its first settings.
		/// </summary>
		public ViewModel OpenDatabase(string path, bool forceWritable = false,
   			eDatatypes typeHint = eDatatypes.Waypoint, bool autoclose = true)
		{
			if (string.IsNullOrEmpty(path))
				return null;

			// A disposed entry is dropped so the branch below opens the file again.
			if (_openedDbs.ContainsKey(path) && _openedDbs[path].IsDisposed)
				_openedDbs.RemoveItem(path);

			if (!_openedDbs.ContainsKey(path))
			{
				if (Filetypes.MatchContent(path, Subtype.Database))
				{
					// A file the file system marks read-only is opened read-only unless forceWritable
					// is set.
					bool openReadonly = !forceWritable && _fileOperations.GetFileProperties(path).ReadOnly;

					try
					{
						var viewmodel = new ViewModel(new SQLiteConnectionEx(path, openReadonly) { AutoClose = autoclose }, path, Path.GetFileNameWithoutExtension(path), typeHint);
						_openedDbs.AddItem(path, viewmodel);
					}
					catch (Exception)
					{
						return null;
					}
				}
				else
					return null;
			}

			return _openedDbs[path];
		}

		/// <summary>
		/// Returns null for maps without caching. POI layers get a Poi hint and all other maps a
		/// Trackpoint hint.
		/// </summary>
		public ViewModel GetTileCache(MapItem mapitem)
		{
			if (!mapitem.UseCache)
				return null;

			var name = GetTileCacheName(mapitem);
			return OpenDatabase(name, false, mapitem.IsPoiLayer ? eDatatypes.Poi : eDatatypes.Trackpoint);
		}

		public string GetTileCacheName(MapItem mapitem)
		{
			// The name goes through StringAZ_09, then the cache version suffix is appended, and
			// the file is placed in the temp folder.
			var filename = mapitem.Name.StringAZ_09(false) + mapitem.CacheFileVersionSuffix;
			var name = Path.Combine(_pathDbTemp, filename + GC.QVMAP_SUFFIX);
			return name;
		}


		/// <summary>
		/// Writes the waypoints with autoclose off and puts each one into a category made from its
		/// name and type. The ViewModel is then disposed and opened again writable, and that second
		/// open works because OpenDatabase drops disposed entries. Every waypoint is then pointed
		/// at the new ViewModel.
		/// </summary>
		public ViewModel CreateSaveTempDb(string name, List<IMarkEx> waypoints)
		{
			var viewmodel = OpenDatabase(name, autoclose: false);
			viewmodel.IsTemp = true;
			viewmodel.GetCategories(false);

			foreach (var wp in waypoints)
			{
				var cat = viewmodel.GetOrCreateCategorie(wp.GetCatName2(), wp.Datatype, out bool create);
				wp.Mark.IdCat = cat.Id;
				wp.Viewmodel = viewmodel;
				wp.Save(true);
			}

			viewmodel.Dispose();

			viewmodel = OpenDatabase(name, true);
			viewmodel.IsTemp = true;
			waypoints.ForEach(w => w.Viewmodel = viewmodel);

			return viewmodel;
		}

		/// <summary>
		/// A null uid or empty path gives null with an empty errorMessage; a missing database or
		/// mark gives null with a formatted message.
		/// </summary>
		public IMarkEx CreateFromUid(UID uid, out string errorMessage)
		{
			errorMessage = string.Empty;

			if (uid == null)
				return null;

			if (string.IsNullOrEmpty(uid.Path))
				return null;

			var path = ToRealPath(uid.Path);

			var db = _openedDbs.ContainsKey(path) ? _openedDbs[path] : ConnectOpenedDB(path);

			if (db == null)
			{
				errorMessage = string.Format(AppResources.DbNotFoundError, uid.Path);
				return null;
			}

			var mark = db.GetMark(uid.Id, uid.Datatype);

			if (mark != null)
				return DbHelper.NewMarkEx(mark, db);
			else
			{
				errorMessage = string.Format(AppResources.MarkNotFoundError, uid.Datatype, uid.Id,
					Path.GetFileNameWithoutExtension(uid.Path));
				return null;
			}
		}

		/// <summary>
		/// Only FileEx and FolderEx items are deleted, and other items are skipped; the result is
		/// true if at least one of them was found.
		/// </summary>
		public bool DeleteDbs(Selection sel)
		{
			bool hasDeleted = false;

			foreach (var wp in sel)
			{
				if (wp is FileEx)
				{
					CloseDb(wp.Mark.Source);
					hasDeleted = true;
				}
				else if (wp is FolderEx)
				{
					DeleteDbFolder(wp.Mark.Source);
					hasDeleted = true;
				}
			}

			return hasDeleted;
		}

		/// <summary>
		/// The source is closed before the file operation so it is not held open. A move keeps the
		/// same ViewModel under the new key and reopens it; a copy opens the new file as a separate
		/// cached database.
		/// </summary>
		public bool CopyDb(string oldDb, string newDb, bool move)
		{
			if (_fileOperations.FileExists(newDb))
			{
				Helper.ShowMessage(AppResources.MessageFileExists + GC.NEW_LINE + newDb, MessageBoxType.Information);
				return false;
			}

			ViewModel viewModel = _openedDbs.GetItem(oldDb);

			if (viewModel != null)
				viewModel.Close();

			_fileOperations.CopyFile(oldDb, newDb, move);

			if (move)
			{
				if (viewModel != null)
				{
					_openedDbs.RemoveItem(oldDb);
					_openedDbs.AddItem(newDb, viewModel);
					viewModel.ReOpen(newDb);
				}
			}
			else
				OpenDatabase(newDb, false, eDatatypes.Waypoint | eDatatypes.Folder | eDatatypes.Route);

			return true;
		}


		/// <summary>
		/// The file is closed while its read-only attribute changes, then reopened in the matching
		/// mode.
		/// </summary>
		public void SetReadonly(string path, bool ro)
		{
			ViewModel viewModel = _openedDbs.GetItem(path);

			if (viewModel != null)
				viewModel.Close();

			_fileOperations.SetReadonly(path, ro);

			if (viewModel != null)
				viewModel.ReOpen(path, ro);
		}


		/// <summary>
		/// Cached files in the selection are closed, but stay cached, before the destination sends
		/// them.
		/// </summary>
		public async Task Send(Selection selection, IExternalDataProvider dest)
		{
			foreach (var seli in selection)
			{
				if (seli is FileEx && _openedDbs.ContainsKey(seli.Mark.Source))
				{
					_openedDbs[seli.Mark.Source].Close();
				}
			}

			await dest.Send(selection);
		}

		/// <summary>
		/// Removes every occurrence of the app-files marker, drops one leading separator and places
		/// the rest under the database folder. Paths without the marker come back unchanged.
		/// </summary>
		public string ToRealPath(string path)
		{
			if (string.IsNullOrEmpty(path))
				return path;

			if (!path.ContainsCaseInvariant(GC.QV_APP_FILES_DIR))
				return path;

			var tmp = path.Replace(GC.QV_APP_FILES_DIR, "");

			if (tmp.StartsWith(Path.DirectorySeparatorChar.ToString()))
				tmp = tmp.Substring(1);

			return Path.Combine(_pathQvDb, tmp);
		}

		/// <summary>
		/// Inverse of ToRealPath for paths under the database folder, matched ignoring case; all
		/// other paths come back unchanged.
		/// </summary>
		public string ToQvmPath(string realpath)
		{
			if (string.IsNullOrEmpty(realpath))
				return realpath;

			if (!realpath.StartsWith(_pathQvDb, StringComparison.CurrentCultureIgnoreCase))
				return realpath;

			var tmp = realpath.Replace(_pathQvDb, "");

			if (tmp.StartsWith(Path.DirectorySeparatorChar.ToString()))
				tmp = tmp.Substring(1);

			return GC.QV_APP_FILES_DIR + tmp;
		}
	}

	/// <summary>
	/// The mark gets its name from the panel's element, and most IMarkEx members are left at
	/// defaults.
	/// </summary>
	public class NativeMapOverlayMac : IMarkEx
	{
		IDashPanel _dashPanel;

		public IDashPanel DashPanel { get => _dashPanel; set => _dashPanel = value; }

		public NativeMapOverlayMac(IDashPanel dp)
		{
			DashPanel = dp;
			Mark = new Waypoint { Name =  dp.Element.ToString() };
		}

		public eDatatypes Datatype { get; }
		public IMark Mark { get; set; }
		public ViewModel Viewmodel { get; set; }
		public bool IsReadOnly { get; }
		public Segments Track { get; set; }
		public LocationArea BoundingBox { get; }
		public VectorMap VectorMap { get; set; }
		public bool Hidden { get; set; } = false;
		public string Name2 { get; set; }
		public bool NeedRecalc { get; set; } = false;
		public long ID { get; set; } = 0;
		public LocationVector Vector { get; set; } = null;
		public IMarkEx Clone => null;
		public Coordinate Startpoint => default;
		public MouseHit MouseHit { get; set; }

		/// <summary>
		/// Does nothing, so the overlay's vector start never changes.
		/// </summary>
		public void SetVectorStart(Coordinate position)
		{
			return;
		}

		/// <summary>
		/// If obj is not an IMarkEx or has no mark, the name is compared with null, and
		/// string.CompareTo then returns 1.
		/// </summary>
		public int CompareTo(object obj)
		{
			// Compares with the name of the other object's mark.
			return Mark.Name.CompareTo((obj as IMarkEx)?.Mark?.Name);
		}

		/// <summary>
		/// Returns without writing anything, so overlays are never stored in a database.
		/// </summary>
		public void Save(bool overwrite = false)
		{
			return;
		}
	}
}
