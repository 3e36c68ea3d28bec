/*
 * Builds, inspects, installs and removes map packages, which are zip archives. CreateSimple zips a
 * .cyterix and a .qmr file together with a serialized PackageInfo into a .qmp file. OpenPackage,
 * Info and UnpackFiles read such an archive into a per-package folder under the packages root.
 * CheckPackageStatus, GetInstalledFiles, GetInstalledMarkex and DeleteFiles look at what is
 * already installed. SetFolders derives the package name, XML name and folder from a path, and
 * each public call overwrites these shared fields. Info and UnpackFiles need OpenPackage to run
 * first, because they read the archive and folder it sets.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Xml.Serialization;
using LanraVia.Localization;
using LanraVia.Db;
using LanraVia.Cyterix;
using LanraVia.Portal;

namespace LanraVia.Packages
{
    public class PackageManager : IDisposable
    {
        /// <summary>
        /// Archive opened by OpenPackage, read by Info and UnpackFiles, and released by Dispose.
        /// </summary>
        ZipArchive _zip;
        IAllDatatabases _alldata;
        ReportProgressDelegate _reportProgress;                
        /// <summary>
        /// Filled on first access to Info and then reused; UnpackFiles stamps DateInstalled on it
        /// before writing it back out.
        /// </summary>
        PackageInfo _packageInfo;
        /// <summary>
        /// Optional catalog that SetFolders searches by Url to take a ModuleID as the folder name
        /// for .zip packages.
        /// </summary>
        List<QvFiles.File> _allfiles;
        string _packageFolder;
        string _packageName;
        string _packageXML;
        /// <summary>
        /// Values assigned by CheckPackageStatus.
        /// </summary>
        public enum eNewPackageStatus { NEW, INSTALLED, UPDATE, Link, ORDERED };

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PackageManager(IAllDatatabases alldata, ReportProgressDelegate reportprogress)
        {
            _alldata = alldata;
            _reportProgress = reportprogress;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // Nulling after disposal lets Dispose be called more than once.
            if (_zip != null)
            {
                _zip.Dispose();
                _zip = null;
            }
        }

        public string RootFolder
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _alldata.RootFolderPackages; }
        }

        public string XmlName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _packageXML; }
        }

        public List<QvFiles.File> AllFiles
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _allfiles; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _allfiles = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void SetFolders(string packagefile)
        {
            // Null when AllFiles is unset or no entry has this exact Url.
            var pfile = AllFiles?.FirstOrDefault(f => f.Url == packagefile);
            // Any other extension leaves the name and XML name from the previous call in place,
            // and only the folder is recomputed from them.
            switch (packagefile.Extension())
            {
                case ".qmp":
                    // For "alps.qmp" the name is "alps" passed through ToProperCase, and the XML
                    // name is that name plus ".xml".
                    _packageName = System.IO.Path.GetFileNameWithoutExtension(packagefile).ToProperCase();
                    _packageXML = $"{_packageName}.xml";
                    break;
                case ".zip":
                    _packageName = string.IsNullOrEmpty(pfile?.ModuleID) ? System.IO.Path.GetFileNameWithoutExtension(packagefile).ToProperCase() : pfile?.ModuleID;
                    // Zip packages get no info XML name; their name is the catalog ModuleID when
                    // one is present.
                    _packageXML = "";
                    break;
            }
            _packageFolder = Path.Combine(RootFolder, _packageName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetDestPath(string qmp_url, bool create_if_not_exist = false)
        {
            SetFolders(qmp_url);
            // Passing true to GetDirExist creates the folder; UnpackFiles relies on the same call.
            if (create_if_not_exist)
                _alldata.GetDirExist(_packageFolder, true);
            return _packageFolder;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<string> GetInstalledFiles(string qmp_url)
        {
            SetFolders(qmp_url);
            // Returns null rather than an empty list when the folder is missing or holds no files,
            // so callers only test for null.
            if (!_alldata.GetDirExist(_packageFolder)) return null;
            List<string> result = _alldata.GetFiles(_packageFolder);
            if (result == null || result.Count==0) return null;
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<List<IMarkEx>> GetInstalledMarkex(string qmp_url)
        {
            List<IMarkEx> result = new List<IMarkEx>();

            List<string> installed_files = GetInstalledFiles(qmp_url);
            if (installed_files == null) return result;

            foreach (string file in installed_files)
            {
                // Only raster, vector and DEM files are searched for marks.
                if (!file.MatchContent(Files.Subtype.Rastermap | Files.Subtype.Vectormap | Files.Subtype.Dem)) continue;
                var relative_path = DbHelper.StripRoot(file, _alldata);

                MultiSearch search = new MultiSearch();
                // Single quotes are doubled for the SQL literal, so "maps/o'neil.tif" becomes
                // "maps/o''neil.tif". The LIKE '%…%' pattern matches any url containing the
                // relative path.
                search.AddDatabaseSearch(_alldata.AllDBs.ToList(), String.Format(" [url] LIKE '%{0}%' ", relative_path?.Replace("'", "''")), null, null, eSearchInWhichDbs.Maps, eSearchDbFieldsFlags.SqlWhere);
                // One search per file, awaited in turn, with each result's marks appended.
                var search_results = await search.AsyncSearchAllJobs();
                if (search_results.HasResult) result.AddRange(search_results.Marks);
            }
            return result;
        }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string DeleteFiles(string qmp_url)
        {
            // Stays null when every delete succeeds; otherwise messages are joined by newlines. A
            // failed file does not stop the rest.
            string result = null;
            var filesnames = GetInstalledFiles(qmp_url);
            if (filesnames != null)
            {                            
                foreach(var name in filesnames)
                    try
                    {
                        _alldata.DeleteFile(name);
                    }
                    catch (Exception ex)
                    {
                        HelperX.AddToString(ref result, Environment.NewLine, ex.Message);
                    }

                // Tried after the files, using the folder that GetInstalledFiles set through
                // SetFolders.
                if (!_alldata.DeleteFolder(_packageFolder))
                    HelperX.AddToString(ref result, Environment.NewLine, "Can't delete package folder, maybe not empty?\n " + _packageFolder);
            }
            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task CreateSimple(string output_path, string name, BoundingBox bb)
        {
            // The package is written beside its sources, as output_path/name.qmp.
            var path = System.IO.Path.Combine(output_path, $"{name}.qmp");
            using (var writestream = await _alldata.GetWriteFileStream(path))
            using (ZipArchive archive = new ZipArchive(writestream, ZipArchiveMode.Create))
            {
                // Missing .cyterix or .qmr sources are reported and skipped inside AddFile, so the
                // package may hold only some of them.
                await AddFile(archive, $"{name}.cyterix", System.IO.Path.Combine(output_path, $"{name}.cyterix"));
                await AddFile(archive, $"{name}.qmr", System.IO.Path.Combine(output_path, $"{name}.qmr"));

                using (var memstream = new MemoryStream())
                {
                    // Without a bounding box the XML holds a default PackageInfo. The box itself
                    // is not stored; it only decides whether TextPackages and the UTC compile date
                    // are filled in.
                    PackageInfo info = new PackageInfo();
                    if (bb != null)
                    {
                        var allcmd = AppResources.TextPackages; 
                        info = new PackageInfo()
                        {
                            Info = string.Empty,
                            MyDataMapTable = allcmd,
                            DateCompiled = DateTime.UtcNow
                        };
                    }

                    XmlSerializer serializer = new XmlSerializer(typeof(PackageInfo));
                    serializer.Serialize(memstream, info);
                    // Rewinding is required, because serializing leaves the position at the end
                    // and the copy would add an empty entry.
                    memstream.Seek(0, SeekOrigin.Begin);
                    await AddFile(archive, $"{name}.xml", memstream);
                }
            }
            // Done is reported even when AddFile reported errors or skipped sources.
            _reportProgress("Done", eReportStatus.Done, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        async Task AddFile(ZipArchive archive, string entry_name, string source_path)
        {
            // Errors are reported instead of thrown, so one unreadable source does not abort the
            // rest of the package.
            try
            {
                if (_alldata.GetFileExists(source_path))
                {
                    _reportProgress("adding to package " + entry_name, eReportStatus.Info, 0);

                    var archiveentry = archive.CreateEntry(entry_name, CompressionLevel.Optimal);
                    // Entry times use local time, while DateCompiled uses UTC.
                    archiveentry.LastWriteTime = DateTime.Now;

                    using (var source_stream = await _alldata.GetReadFileStream(source_path))
                    using (var entry_stream = archiveentry.Open())
                    {
                        await source_stream.CopyToAsync(entry_stream);
                    }
                }
                else
                {
                    _reportProgress("skipped, because not existing: " + entry_name, eReportStatus.Info, 0);
                }
            }
            catch (Exception ex)
            {
                _reportProgress(ex.Message, eReportStatus.Error, 0);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        async Task AddFile(ZipArchive archive, string entry_name, Stream source_stream)
        {                
            // Unlike the path overload, this one has no existence check or catch, so failures
            // reach CreateSimple.
            _reportProgress("adding to package " + entry_name, eReportStatus.Busy, 0);
            var archiveentry = archive.CreateEntry(entry_name, CompressionLevel.Optimal);
            archiveentry.LastWriteTime = DateTime.Now;

            using (var entry_stream = archiveentry.Open())
            {
                await source_stream.CopyToAsync(entry_stream);
            }
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task CheckPackageStatus(QvFiles.File qmpfile)
        {
            // Order matters: a zero size marks a Link even if the file is also ordered.
            if (qmpfile.SizeMB == 0)
                qmpfile.VersionInfo = eNewPackageStatus.Link;
            else if (qmpfile.Status == QvShopCommercialMaps.STATUSORDERED)
                qmpfile.VersionInfo = eNewPackageStatus.ORDERED;
            else if (!string.IsNullOrEmpty(qmpfile.Url))
            {
                qmpfile.VersionInfo = eNewPackageStatus.NEW;

                // Resolves the folder and XML name, overwriting the shared state.
                SetFolders(qmpfile.Url);
                var local_xml_filename = Path.Combine(_packageFolder, _packageXML);
                // Without the XML, the folder alone counts as INSTALLED, checked straight on disk
                // through Directory rather than _alldata.
                if (_alldata.GetFileExists(local_xml_filename))
                {
                    // A read or parse failure, or an empty or undeserializable XML, leaves the
                    // status at NEW.
                    try
                    {
                        string xml;
                        using (var strm = await _alldata.GetReadFileStream(local_xml_filename))
                            xml = strm.ReadStringStream();

                        if (!string.IsNullOrEmpty(xml))
                        {
                            PackageInfo local_package = xml.DeserialiseXmlString<PackageInfo>(out Exception exc);
                            if (local_package != null)
                            {
                                // A catalog date later than the install date gives UPDATE: catalog
                                // 12:00 against installed 10:00 is +2 hours. Equal or earlier
                                // gives INSTALLED.
                                if ((qmpfile.Date - local_package.DateInstalled).TotalHours > 0)
                                    qmpfile.VersionInfo = eNewPackageStatus.UPDATE;
                                else
                                    qmpfile.VersionInfo = eNewPackageStatus.INSTALLED;
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                else if (Directory.Exists(_packageFolder))
                    qmpfile.VersionInfo = eNewPackageStatus.INSTALLED;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task OpenPackage(string qmp_file_name)
        {
            try
            {
                var strm = await _alldata.GetReadFileStream(qmp_file_name);
                // leaveOpen is false, so disposing the archive also closes the file stream.
                _zip = new ZipArchive(strm, ZipArchiveMode.Read, false);
                // Runs only after the archive opened, so a failed open keeps the previous folder
                // state.
                SetFolders(qmp_file_name);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public PackageInfo Info
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_packageInfo == null)
                {
                    // The first entry whose name matches the XML name, ignoring case, is
                    // deserialized.
                    foreach (var entry in _zip.Entries)
                        if (entry.Name.Equals(_packageXML, StringComparison.CurrentCultureIgnoreCase))
                        {
                            using (Stream strm = entry.Open())
                            {
                                XmlSerializer serializer = new XmlSerializer(typeof(PackageInfo));
                                _packageInfo = (PackageInfo)serializer.Deserialize(strm);
                                break;
                            }
                        }
                }
                // A package without an info entry yields an empty PackageInfo, and that empty one
                // is cached too.
                if (_packageInfo == null)
                    _packageInfo = new PackageInfo();
                return _packageInfo;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public async Task<string> UnpackFiles(Func<string, string, Task<bool>> FileImportFunc)
        {
            string result = "";

            // GetDirExist with true creates the folder; a false result stops the install before
            // any entry is written.
            if (!_alldata.GetDirExist(_packageFolder, true))
                throw new Exception("Can't create dir " + _packageFolder);

            foreach (ZipArchiveEntry entry in _zip.Entries)
            {
                // Backslashes are normalized and only the file name is kept, so entries in
                // subfolders land flat in the package folder, and equal names overwrite each
                // other.
                var filename = System.IO.Path.GetFileName(entry.Name.Replace(@"\", "/"));
                var destinationFileName = System.IO.Path.Combine(_packageFolder, filename);
                _reportProgress($"Importing {filename}", eReportStatus.Busy, 0);
                try
                {
                    using (var outf = await _alldata.GetWriteFileStream(destinationFileName))
                    {
                        // The info entry is not copied as stored. It is re-serialized with
                        // DateInstalled set to now, which is the value CheckPackageStatus later
                        // compares with the catalog date.
                        if (filename.Equals(_packageXML, StringComparison.CurrentCultureIgnoreCase))
                        {
                            using (var memstream = new MemoryStream())
                            {
                                Info.DateInstalled = DateTime.UtcNow;
                                XmlSerializer serializer = new XmlSerializer(typeof(PackageInfo));
                                serializer.Serialize(memstream, _packageInfo);
                                memstream.Seek(0, SeekOrigin.Begin);
                                await memstream.CopyToAsync(outf);
                            }
                        }
                        else
                        {
                            using (var inf = entry.Open())
                                await inf.CopyToAsync(outf);
                        }
                    }
                    // The file keeps the timestamp stored in the archive entry.
                    _alldata.SetFileLastWriteTime(destinationFileName, entry.LastWriteTime.DateTime);
                    
                    // Database files are also registered with _alldata.
                    if ( filename.IsDbFile() )
                    {
                        _alldata.Import(destinationFileName);
                    }

                    if (FileImportFunc != null)
                    {
                        // The callback gets the installed path and the package's MyDataMapTable.
                        // On false only this file is deleted and null is returned, while files
                        // from earlier entries stay installed.
                        if (!await FileImportFunc(destinationFileName, Info.MyDataMapTable))
                        {
                            _alldata.DeleteFile(destinationFileName);
                            _reportProgress($"error installing {filename}", eReportStatus.Error, 0);
                            return null;
                        }
                    }
                    // The result lists the installed file names, separated by commas.
                    HelperX.AddToString(ref result, ", ", filename);
                }
                catch (Exception)
                {
                    throw;
                }
                // Done is reported after each entry, not once at the end.
                _reportProgress("", eReportStatus.Done, 0);
            }
            return result;
        }
    }
}
