using System;

namespace QvFiles
{
    /// <summary>A download server: where its catalogue is (Url) and how the catalogue's text becomes a FileList.</summary>
    public class Server
    {
        public enum Types
        {
            Normal,
        }

        public delegate FileList DeserialiseDelegate(string text, out Exception ex);

        public string Name { get; set; }
        public Types Type { get; set; }
        public string Url { get; set; }
        public DeserialiseDelegate DeserialiseFunc { get; set; }
    }
}
