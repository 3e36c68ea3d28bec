using System;

namespace LanraVia.Live.Azure
{
    /// <summary>One shared position in the location-share table: Location is "lat, lon, alt, speed, course, time"
    /// (HelperAzure.LocationToString); __updatedAt is the table's own change time.</summary>
    public class LocationRecordFull
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Message { get; set; }
        public string Location { get; set; }
        public DateTime __updatedAt { get; set; }
    }
}
