using System.Collections.Generic;

namespace QvFiles
{
    /// <summary>A server's catalogue of files.</summary>
    public class FileList
    {
        public string Name { get; set; }
        public string Info { get; set; }
        public List<File> Files { get; set; }
        /// <summary>The web site the catalogue comes from.</summary>
        public string OriginalUrl { get; set; }
    }
}
