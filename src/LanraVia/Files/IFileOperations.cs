/*
 * Declares the file operations the rest of the program calls, so each storage kind supplies its
 * own implementation; listings and single-file lookups return FileProperties.
 */
using System.Collections.Generic;
using System.IO;

namespace LanraVia.Files
{
    /// <summary>File-system access of the program (local files, or a platform's own storage).</summary>
    public interface IFileOperations
    {
        /// <summary>
        /// Both flags have defaults: without arguments the file is copied, not moved, and an
        /// existing destination is overwritten.
        /// </summary>
        string CopyFile(string sourcepathfile, string destpathfile, bool movefile = false, bool overwrite_if_exists = true);
        List<FileProperties> GetFiles(string path, string searchPattern, bool includefileinfo = false, bool recursivesubdirectories = false);
        FileProperties GetFileProperties(string filename);
        void DeleteToTrashbin(string pathorfile);
        long GetSize(string path);
        bool FileExists(string path);
        bool DirectoryExists(string path);
        Stream OpenRead(string filename);
        bool IsReadonly(string file);
        void SetReadonly(string file, bool read_only);
    }
}
