/*
 * Implements IFileOperations directly on System.IO for local files: copying or moving, listing,
 * reading properties and sizes, opening streams and toggling the read-only attribute. Most methods
 * check existence before touching a path, so a missing path yields an empty result, false, zero or
 * default properties rather than an exception; OpenRead has no such check. Exceptions from the
 * underlying IO calls reach the caller unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace LanraVia.Files
{
    public class BasicFileOperations : IFileOperations
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string CopyFile(string sourcepathfile, string destpathfile, bool movefile, bool overwrite_if_exists)
        {
            try
            {
                // The source is checked first, so an existing destination is only deleted when a
                // different, existing source file will replace it.
                if (!File.Exists(sourcepathfile) || string.Equals(Path.GetFullPath(sourcepathfile), Path.GetFullPath(destpathfile), StringComparison.Ordinal))
                {
                    return string.Empty;
                }
                if (File.Exists(destpathfile))
                {
                    // The destination is deleted first because File.Move and the two-argument
                    // File.Copy throw when the target already exists.
                    if (overwrite_if_exists)
                    {
                        File.Delete(destpathfile);
                    }
                    else
                    {
                        return string.Empty;
                    }

                }
                if (File.Exists(sourcepathfile))
                {
                    if (movefile)
                    {
                        File.Move(sourcepathfile, destpathfile);
                    }
                    else
                    {
                        File.Copy(sourcepathfile, destpathfile);
                    }
                    return destpathfile;
                }
                return string.Empty;
            }
            catch (System.Exception)
            {
                throw;
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public List<FileProperties> GetFiles(string path, string searchPattern, bool includefileinfo, bool recursivesubdirectories)
        {
            try
            {
                List<FileProperties> rwerte = new List<FileProperties>();
                if (Directory.Exists(path))
                {
                    System.IO.SearchOption whichsearch = recursivesubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
                    foreach (var item in Directory.GetFiles(path, searchPattern, whichsearch))
                    {
                        // With includefileinfo, each file is read through GetFileProperties for
                        // its time, length and read-only state; otherwise only the path is
                        // recorded.
                        if (includefileinfo)
                        {
                            rwerte.Add(GetFileProperties(item));
                        }
                        else
                        {
                            rwerte.Add(new FileProperties(item));
                        }
                    }
                }
                return rwerte;
            }
            catch (Exception)
            {
                throw;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileProperties GetFileProperties(string filename)
        {
            try
            {
                if (!FileExists(filename))
                {
                    return new FileProperties(false);
                }

                FileInfo fi = new FileInfo(filename);

                bool isreadonly = fi.Attributes.HasFlag(FileAttributes.ReadOnly);

                return new FileProperties(filename, fi.LastWriteTimeUtc, fi.Length, isreadonly);

            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Does nothing here; it is virtual so that a derived class can provide the behaviour.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void DeleteToTrashbin(string pathorfile)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long GetSize(string path)
        {
            long size = 0;
            if (FileExists(path))
            {
                FileInfo info = new FileInfo(path);
                return info.Length;
            }
            if (DirectoryExists(path))
            {
                DirectoryInfo info = new DirectoryInfo(path);
                var infos = info.EnumerateFileSystemInfos("*", SearchOption.AllDirectories);
                if (infos != null)
                {
                    // OfType drops directory entries, so a folder holding 10 and 20 byte files
                    // plus a subfolder with a 5 byte file sums to 35.
                    return infos.OfType<FileInfo>().Sum(f => f.Length);
                }
            }
            return size;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool DirectoryExists(string path)
        {
            return Directory.Exists(path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Stream OpenRead(string filename)
        {
            return File.OpenRead(filename);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsReadonly(string file)
        {
            if (FileExists(file))
            {
                FileAttributes fa = File.GetAttributes(file);
                return fa.HasFlag(FileAttributes.ReadOnly);
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetReadonly(string file, bool read_only)
        {
            if (FileExists(file))
            {
                FileAttributes fa = File.GetAttributes(file).SetOrClearFlag(FileAttributes.ReadOnly, read_only);
                File.SetAttributes(file, fa);
            }
        }
    }
}
