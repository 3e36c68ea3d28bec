/*
 * Classes that XmlSerializer fills from the tour list. Each property maps to the child element
 * with the same name.
 */
using System.Xml.Serialization;

namespace LanraVia.Portal.Xml
{
    /// <summary>The easyROUTES tour list (XmlSerializer): &lt;easyroutes&gt;&lt;tracks&gt;&lt;track&gt;..</summary>
    [XmlRoot("easyroutes")]
    public class easyroutes
    {
        [XmlArray("tracks"), XmlArrayItem("track")]
        public easyroutesTrack[] tracks { get; set; }
    }

    /// <summary>One tour: its header, status (free, premium, package), download link and start point.</summary>
    public class easyroutesTrack
    {
        public string title { get; set; }
        public string approxLength { get; set; }
        public string tourMessage { get; set; }
        public string description { get; set; }
        /// <summary>
        /// The altitude fields are int, so their elements must hold a number.
        /// EasyRoutes.ParseResult puts 0 into empty elements before deserialising.
        /// </summary>
        public int altitudeDifferenceM { get; set; }
        public int altitudeMinHeightM { get; set; }
        public int altitudeMaxHeightM { get; set; }
        public string duration { get; set; }
        public string fileId { get; set; }
        public string tourStatus { get; set; }
        public string downloadLink { get; set; }
        public string image { get; set; }
        public double startPointLat { get; set; }
        public double startPointLon { get; set; }
    }
}
