/*
 * Wraps a GpsDevice as an IMarkEx. It has no start point, bounding box or track points, it is
 * read-only only through its view model, and saving stores nothing.
 */
using System;
using LanraVia.Geo;
using LanraVia.Db;
namespace LanraVia.Gps
{
    /// <summary>
    /// A GPS device.
    /// </summary>
    public class GpsDeviceEx : IMarkEx
    {
        public GpsDeviceEx(GpsDevice device)
        {
            Mark = device;
        }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }
        public bool IsReadOnly => Viewmodel?.IsReadOnly ?? false;
        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.GpsDevice;
        public string Name2 { get; set; }
        public long ID { get; set; }
        public bool NeedRecalc { get; set; }
        /// <summary>No points.</summary>
        public Segments Track { get; set; }
        public Coordinate Startpoint => null;
        public LocationArea BoundingBox => null;
        /// <summary>
        /// Copies only Mark: the copy's Viewmodel, Name2, ID, NeedRecalc and Track start empty, and
        /// the cast throws if Mark no longer holds a GpsDevice.
        /// </summary>
        public IMarkEx Clone => new GpsDeviceEx((GpsDevice)Mark.Clone);

        public void Save(bool full_save)
        {
            // Not a record of a database: nothing to store.
        }
    }
}
