namespace LanraVia.Cyterix.Xml.MapsForge
{
    /// <summary>An &lt;osm-tag&gt; of the &lt;ways&gt; list of a Mapsforge tag-mapping document.</summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://mapsforge.org/tag-mapping")]
    public class tagmappingOsmtag1
    {
    }
}
