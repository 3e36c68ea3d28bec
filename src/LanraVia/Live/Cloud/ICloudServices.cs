using System.Collections.Generic;
using System.Threading.Tasks;

namespace LanraVia.Live.Cloud
{
    /// <summary>A cloud store client (Dropbox, OneDrive, FTP) as CloudTools.CreateCloudServices hands it out: store a
    /// file, list a folder, fetch a file. Paths in the store are written "/folder/name"; "" or "/" is the root.</summary>
    public interface ICloudServices
    {
        /// <summary>Why the last call failed; null after a call that worked.</summary>
        string Error { get; }

        /// <summary>Stores the local file under the store path (overwriting).</summary>
        Task<bool> Upload(string localfile, string remotefile);

        /// <summary>The names in a store folder; null on failure.</summary>
        Task<List<string>> List(string remotefolder);

        /// <summary>Writes the stored file to the local file.</summary>
        Task<bool> Download(string remotefile, string localfile);
    }
}
