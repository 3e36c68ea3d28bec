/*
 * Declares what a platform supplies to the drop worker: parameter and settings controls (typed as
 * object), asynchronous import of a DropPackage, destination text per datatype, and a settable
 * DropSettings instance.
 */
using System.Threading.Tasks;
using LanraVia.Db;

namespace LanraVia.NetDrop
{
    public interface IWorkerPlatform
    {
        object CreateSendParameterControl(string info);

        Task<string> DoImport(DropPackage package);

        string GetDestinationInfo(EnumsConsts.eDatatypes datatype);

        object SettingsControl();

        DropSettings SettingsInstance { get; set; }
    }
}
