using System;

namespace LanraVia.Files
{
    /// <summary>Name, time, size and read-only state of a file; Exists is false for a file that is not there.</summary>
    public class FileProperties
    {
        public string LocalPathFile { get; }
        /// <summary>The file name without its folder.</summary>
        public string Name => System.IO.Path.GetFileName(LocalPathFile);
        public bool Exists { get; }
        public DateTime LastWriteTimeUtc { get; }
        public long Size { get; }
        public bool ReadOnly { get; }

        /// <summary>A file known by name only.</summary>
        public FileProperties(string filename)
        {
            LocalPathFile = filename;
            Exists = true;
        }

        public FileProperties(bool exists)
        {
            Exists = exists;
        }

        public FileProperties(string filename, DateTime lastwritetimeutc, long size, bool readOnly)
        {
            LocalPathFile = filename;
            Exists = true;
            LastWriteTimeUtc = lastwritetimeutc;
            Size = size;
            ReadOnly = readOnly;
        }
    }
}
