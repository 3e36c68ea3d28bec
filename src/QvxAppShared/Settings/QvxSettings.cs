using System;
using System.IO;
using LanraVia;
using LanraVia.Portal;
using Newtonsoft.Json;

namespace QvxAppShared.Settings
{
    /// <summary>
    /// The program's settings (QvxApp.Settings), one section per part. QvxApp.Run loads them from Settings.json in
    /// the home folder at the start and writes them back at the end; a missing, empty or unreadable file gives the
    /// defaults. The user's connections and cloud keys (User) go to their own file, User.json, through SettingsUser's
    /// Load and Save (the keys only when the user keeps credentials).
    /// </summary>
    public class QvxSettings
    {
        const string FileName = "Settings.json";
        const string UserFileName = "User.json";

        public MapSettings Maps { get; set; } = new MapSettings();
        public XPlorerSettings XPlorer { get; set; } = new XPlorerSettings();
        public NaviSettings Navi { get; set; } = new NaviSettings();
        public DialogSettings Dialogs { get; set; } = new DialogSettings();
        public GeneralSettings General { get; set; } = new GeneralSettings();
        /// <summary>At first the search looks in the databases for waypoints, routes and tracks.</summary>
        public SearchSettings Search { get; set; } = new SearchSettings { FindDbFilter = eSearchInWhichDbs.Wps | eSearchInWhichDbs.Routes | eSearchInWhichDbs.Tracks };
        public CloudSettings Cloud { get; set; } = new CloudSettings();
        /// <summary>NetDrop (marks sent between devices): listening and the port.</summary>
        public LanraVia.NetDrop.DropSettings NetDrop { get; set; } = new LanraVia.NetDrop.DropSettings();

        [JsonIgnore]
        public SettingsUser User { get; set; } = SettingsUser.Default;

        /// <summary>
        /// Search pattern of the CSV files in the home folder (the quick backup takes them along).
        /// </summary>
        public string CsvExt { get; set; } = "*.csv";

        public static QvxSettings Load(string homedir)
        {
            var file = Path.Combine(homedir, FileName);
            QvxSettings settings = null;
            try
            {
                settings = File.Exists(file) ? HelperX.DeserialiseJsonString<QvxSettings>(File.ReadAllText(file)) : null;
            }
            catch (Exception)
            {
            }
            settings = settings ?? new QvxSettings();
            var userfile = Path.Combine(homedir, UserFileName);
            settings.User = File.Exists(userfile) ? SettingsUser.Load(File.ReadAllText(userfile)) : SettingsUser.Default;
            return settings;
        }

        public void Save(string homedir)
        {
            File.WriteAllText(Path.Combine(homedir, FileName), HelperX.SerialiseJsonString(this));
            File.WriteAllText(Path.Combine(homedir, UserFileName), User.Save(true));
        }
    }
}
