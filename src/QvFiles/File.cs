using System;
using System.Collections.Generic;

namespace QvFiles
{
    /// <summary>One downloadable file of a server's catalogue (a map package, a theme ...).</summary>
    public class File
    {
        public string Name { get; set; }
        public string Info { get; set; }
        public float SizeMB { get; set; }
        public string Thumbnail { get; set; }
        public string Url { get; set; }
        public DateTime Date { get; set; }
        public List<string> Categories { get; set; }
        /// <summary>Folder name the package installs into (else its file name).</summary>
        public string ModuleID { get; set; }
        /// <summary>The shop's status of the package (QvShopCommercialMaps.STATUSORDERED), null for a free one.</summary>
        public string Status { get; set; }
        /// <summary>Whether the package is installed, or a newer one offered (PackageManager.CheckPackageStatus).</summary>
        public LanraVia.Packages.PackageManager.eNewPackageStatus VersionInfo { get; set; }
    }
}
