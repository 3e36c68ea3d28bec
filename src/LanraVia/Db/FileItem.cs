using System;

namespace LanraVia.Db
{
    /// <summary>
    /// A database file of the data folder (Source: its path, Name: its name).
    /// </summary>
    public class FileItem : MarkItem
    {
        /// <summary>One of the program's standard databases (DefaultDbs).</summary>
        public bool IsStandardDb { get; set; }

        /// <summary>The device or cloud the file is on, or null for a local file.</summary>
        public IExternalDataProvider ExternalDataProvider { get; set; }
    }
}
