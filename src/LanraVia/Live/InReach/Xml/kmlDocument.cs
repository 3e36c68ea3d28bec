using System.Xml.Serialization;

namespace LanraVia.Live.InReach.Xml
{
    /// <summary>The MapShare KML document: one folder of placemarks, each with its ExtendedData (name/value pairs).</summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.opengis.net/kml/2.2")]
    public class kmlDocument
    {
        public kmlDocumentFolder Folder { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.opengis.net/kml/2.2")]
    public class kmlDocumentFolder
    {
        [XmlElement("Placemark")]
        public kmlDocumentFolderPlacemark[] Placemark { get; set; }
    }

    [XmlType(AnonymousType = true, Namespace = "http://www.opengis.net/kml/2.2")]
    public class kmlDocumentFolderPlacemark
    {
        [XmlArrayItem("Data", IsNullable = false)]
        public kmlDocumentFolderPlacemarkData[] ExtendedData { get; set; }
    }

    /// <summary>One &lt;Data name=".."&gt;&lt;value&gt;..&lt;/value&gt;&lt;/Data&gt; of a placemark.</summary>
    [XmlType(AnonymousType = true, Namespace = "http://www.opengis.net/kml/2.2")]
    public class kmlDocumentFolderPlacemarkData
    {
        [XmlAttribute]
        public string name { get; set; }

        public string value { get; set; }
    }
}
