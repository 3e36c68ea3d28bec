// Replacement for SharpKml (SharpKml.Engine), which no registry serves: KmlFile (a parsed or built KML document, saved as
// KML 2.2 XML) and KmzFile (a zip holding doc.kml and its files), with only the members src/Pe/CUL.cs calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using SharpKml.Base;
using SharpKml.Dom;

namespace SharpKml.Engine
{
    public sealed class KmlFile
    {
        private KmlFile(Element root)
        {
            Root = root;
        }

        public Element Root { get; }

        /// <summary>Every style and style map in the document that carries an id, so a styleUrl can name it.</summary>
        public IEnumerable<StyleSelector> Styles => StylesOf(Root is Kml kml ? kml.Feature : Root as Feature);

        /// <summary>Wraps root. duplicates (whether ids may repeat) is not checked: Styles lists every style that has an
        /// id, in document order.</summary>
        public static KmlFile Create(Element root, bool duplicates)
        {
            return new KmlFile(root);
        }

        private static IEnumerable<StyleSelector> StylesOf(Feature feature)
        {
            if (feature == null)
            {
                return Enumerable.Empty<StyleSelector>();
            }
            IEnumerable<StyleSelector> own = feature.Styles.Where(s => s.Id != null);
            return feature is Container container ? own.Concat(container.Features.SelectMany(StylesOf)) : own;
        }

        public void Save(Stream stream)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true, CloseOutput = false };
            using (XmlWriter writer = XmlWriter.Create(stream, settings))
            {
                new XDocument(KmlXml.Write(Root)).Save(writer);
            }
        }
    }

    public sealed class KmzFile
    {
        /// <summary>The archive entries in their order, by path.</summary>
        private readonly List<KeyValuePair<string, byte[]>> entries = new List<KeyValuePair<string, byte[]>>();

        private KmzFile()
        {
        }

        public IEnumerable<string> Files => entries.Select(e => e.Key);

        public static KmzFile Create(KmlFile kml)
        {
            KmzFile kmz = new KmzFile();
            using (MemoryStream text = new MemoryStream())
            {
                kml.Save(text);
                kmz.entries.Add(new KeyValuePair<string, byte[]>("doc.kml", text.ToArray()));
            }
            return kmz;
        }

        /// <summary>Reads the whole archive, so the stream may be closed afterwards.</summary>
        public static KmzFile Open(Stream stream)
        {
            KmzFile kmz = new KmzFile();
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                foreach (ZipArchiveEntry entry in zip.Entries.Where(e => !e.FullName.EndsWith("/")))
                {
                    using (Stream s = entry.Open())
                    using (MemoryStream m = new MemoryStream())
                    {
                        s.CopyTo(m);
                        kmz.entries.Add(new KeyValuePair<string, byte[]>(entry.FullName, m.ToArray()));
                    }
                }
            }
            return kmz;
        }

        public byte[] ReadFile(string path)
        {
            return entries.FirstOrDefault(e => e.Key == path).Value;
        }

        /// <summary>The text of the archive's first .kml file (the KMZ root document), or null when it holds none.</summary>
        public string ReadKml()
        {
            byte[] data = entries.FirstOrDefault(e => e.Key.EndsWith(".kml", StringComparison.OrdinalIgnoreCase)).Value;
            if (data == null)
            {
                return null;
            }
            using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
            {
                return reader.ReadToEnd();
            }
        }

        public void Save(Stream stream)
        {
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            {
                foreach (KeyValuePair<string, byte[]> e in entries)
                {
                    using (Stream s = zip.CreateEntry(e.Key).Open())
                    {
                        s.Write(e.Value, 0, e.Value.Length);
                    }
                }
            }
        }
    }
}
