using System;

namespace LanraVia.Db
{
    /// <summary>
    /// A folder of the data folder, of a device or of a cloud storage (Source: its path).
    /// </summary>
    public class FolderItem : MarkItem
    {
        /// <summary>The cloud or FTP connection the folder is reached through, or null for a local folder.</summary>
        public Connection Connection { get; set; }
    }
}
