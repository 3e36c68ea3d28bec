using System.Linq;
using System.Threading.Tasks;
using Eto.Forms;
using LanraVia.Db;
using LanraVia.NetDrop;

namespace QvxAppShared.NetDrop
{
    /// <summary>The program's side of NetDrop (marks sent between devices on the network): received marks are stored
    /// in the program's database, the settings and the send dialog get their controls here.</summary>
    public class NetDropPlatform : IWorkerPlatform
    {
        readonly ViewModel _viewmodel;

        /// <param name="viewmodel">The database received marks are stored in.</param>
        public NetDropPlatform(ViewModel viewmodel, DropSettings settings)
        {
            _viewmodel = viewmodel;
            SettingsInstance = settings;
        }

        public DropSettings SettingsInstance { get; set; }

        /// <summary>Shows where the other device will put what is sent (its answer to the scan).</summary>
        public object CreateSendParameterControl(string info)
        {
            return new Label { Text = info, Wrap = WrapMode.Word };
        }

        /// <summary>Stores the received marks (new ids, default category where none) in the database; the text says
        /// what was stored.</summary>
        public Task<string> DoImport(DropPackage package)
        {
            if (package.Command != DropPackage.eType.SendSelection || package.Selection == null || package.Selection.Count == 0)
                return Task.FromResult("Nothing received.");
            lock (_viewmodel)
            {
                foreach (var markex in package.Selection)
                {
                    markex.Viewmodel = _viewmodel;
                    _viewmodel.SetDefaultCategorieIfNull(markex.Mark);
                    markex.Save(true);
                }
            }
            return Task.FromResult($"{package.Selection.Count} imported into {_viewmodel.Name}: " + string.Join(", ", package.Selection.Select(m => m.Mark.Name)));
        }

        /// <summary>The answer to a scan: the database that marks of this type go to.</summary>
        public string GetDestinationInfo(EnumsConsts.eDatatypes datatype)
        {
            return $"{datatype} -> {_viewmodel.Name}";
        }

        /// <summary>Listening on/off and the port.</summary>
        public object SettingsControl()
        {
            var listening = new CheckBox { Text = "NetDrop", Checked = SettingsInstance.Listening };
            listening.CheckedChanged += (s, e) => SettingsInstance.Listening = listening.Checked == true;
            var port = new NumericStepper { MinValue = 1024, MaxValue = 65535, Value = SettingsInstance.Port };
            port.ValueChanged += (s, e) => SettingsInstance.Port = (int)port.Value;
            return new StackLayout { Items = { listening, port } };
        }
    }
}
