using System;

namespace LanraVia.Db
{
    /// <summary>
    /// An entry of the list of GPS devices.
    /// </summary>
    public class GpsDeviceListItem : MarkItem
    {
    }
}
