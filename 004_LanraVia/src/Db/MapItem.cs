using LanraVia.Maps.Projection;

namespace LanraVia.Db
{
    /// <summary>
    /// A map of a database, a row of the table MapItem (sqlite-net record named after its table).
    /// </summary>
    public class MapItem
    {
        /// <summary>Path or URL of the map file.</summary>
        public string Url { get; set; }
        public CalibrationInfo Calibration { get; set; } = new CalibrationInfo();
    }
}
