using System.Collections.Generic;
using LanraVia.Db;

namespace QvX.Export
{
    /// <summary>An exporter (DbExportWorker.CreateExporter): writes marks (waypoints, routes, tracks) into a file of
    /// its format and returns how many marks it wrote.</summary>
    public interface IDbExportDestination
    {
        int Export(string filename, List<IMarkEx> marks, string creator);
    }
}
