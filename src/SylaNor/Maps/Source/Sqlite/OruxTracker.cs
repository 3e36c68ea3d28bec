namespace SylaNor.Maps.Source.Sqlite
{
    /// <summary>
    /// The root element of an OruxMaps calibration file (&lt;name&gt;.otrk2.xml): its MapCalibration holds the map's
    /// name and one OruxTracker/MapCalibration per layer.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://oruxtracker.com/app/res/calibration")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://oruxtracker.com/app/res/calibration", IsNullable = false)]
    public class OruxTracker
    {
        public OruxTrackerMapCalibration MapCalibration { get; set; }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal versionCode { get; set; }
    }
}
