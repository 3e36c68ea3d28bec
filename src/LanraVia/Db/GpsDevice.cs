using System;

namespace LanraVia.Db
{
    /// <summary>
    /// A GPS device (Source: the cache database it is known from, if any).
    /// </summary>
    public class GpsDevice : MarkItem
    {
        public IExternalDataProvider ExternalDataProvider { get; set; }
    }
}
