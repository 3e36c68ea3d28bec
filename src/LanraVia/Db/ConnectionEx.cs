using System;
using LanraVia.Geo;

namespace LanraVia.Db
{
    /// <summary>
    /// A connection to a cloud storage or FTP server.
    /// </summary>
    public class ConnectionEx : IMarkEx
    {
        public ConnectionEx(Connection connection)
        {
            Mark = connection;
        }

        public IMark Mark { get; set; }
        public ViewModel Viewmodel { get; set; }
        public bool IsReadOnly => Viewmodel?.IsReadOnly ?? false;
        public EnumsConsts.eDatatypes Datatype => EnumsConsts.eDatatypes.Connection;
        public string Name2 { get; set; }
        public long ID { get; set; }
        public bool NeedRecalc { get; set; }
        /// <summary>No points.</summary>
        public Segments Track { get; set; }
        public Coordinate Startpoint => null;
        public LocationArea BoundingBox => null;
        public IMarkEx Clone => new ConnectionEx((Connection)Mark.Clone);

        public void Save(bool full_save)
        {
            // Not a record of a database: nothing to store.
        }

        public IExternalDataProvider ExternalDataProvider => (Mark as Connection)?.ExternalDataProvider;
    }
}
