using System;

namespace LanraVia.Db
{
    /// <summary>
    /// A connection to a cloud storage or FTP server (Name: shown name).
    /// </summary>
    public class Connection : MarkItem
    {
        /// <summary>A cloud storage or FTP server (not a GPS device).</summary>
        public bool IsCloudOrFtp { get; set; }

        public IExternalDataProvider ExternalDataProvider { get; set; }
    }
}
