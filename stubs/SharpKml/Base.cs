// Replacement for SharpKml (SharpKml.Base), which no registry serves: Element, Vector, Color32 and Parser with only the
// members that src/Pe/CUL.cs calls. Parser reads KML 2.2 text into the SharpKml.Dom types (KmlXml does the work).
using System;
using System.Globalization;
using System.Xml.Linq;

namespace SharpKml.Base
{
    /// <summary>Base of every KML object.</summary>
    public abstract class Element
    {
    }

    /// <summary>A KML position; KML text writes it as longitude,latitude[,altitude].</summary>
    public sealed class Vector
    {
        public Vector(double latitude, double longitude, double? altitude)
        {
            Latitude = latitude;
            Longitude = longitude;
            Altitude = altitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public double? Altitude { get; }
    }

    /// <summary>A KML color, written as the hex text aabbggrr.</summary>
    public struct Color32
    {
        public Color32(byte alpha, byte blue, byte green, byte red)
        {
            Alpha = alpha;
            Blue = blue;
            Green = green;
            Red = red;
        }

        public byte Alpha { get; }

        public byte Blue { get; }

        public byte Green { get; }

        public byte Red { get; }

        internal static Color32 Parse(string text)
        {
            uint v = uint.Parse(text.Trim().TrimStart('#'), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return new Color32((byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v);
        }

        public override string ToString()
        {
            return Alpha.ToString("x2") + Blue.ToString("x2") + Green.ToString("x2") + Red.ToString("x2");
        }
    }

    /// <summary>Reads KML text; Root is the outermost element (a Kml for a KML document).</summary>
    public sealed class Parser
    {
        public Element Root { get; private set; }

        /// <summary>With namespaces set only elements of the KML 2.2 namespace count; otherwise any namespace is read
        /// by element name alone (KML 2.0/2.1 files, files without xmlns).</summary>
        public void ParseString(string xml, bool namespaces)
        {
            XDocument doc = XDocument.Parse(xml);
            Root = new KmlXml(namespaces).Read(doc.Root);
        }
    }
}
