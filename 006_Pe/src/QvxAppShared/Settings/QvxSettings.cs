using System;
using System.IO;
using LanraVia;

namespace QvxAppShared.Settings
{
    /// <summary>
    /// The program's settings (QvxApp.Settings), one section per part. QvxApp.Run loads them from Settings.json in
    /// the home folder at the start and writes them back at the end; a missing, empty or unreadable file gives the
    /// defaults.
    /// </summary>
    public class QvxSettings
    {
        const string FileName = "Settings.json";

        public MapSettings Maps { get; set; } = new MapSettings();
        public NaviSettings Navi { get; set; } = new NaviSettings();

        /// <summary>
        /// Search pattern of the CSV files in the home folder (the quick backup takes them along).
        /// </summary>
        public string CsvExt { get; set; } = "*.csv";

        public static QvxSettings Load(string homedir)
        {
            var file = Path.Combine(homedir, FileName);
            try
            {
                var settings = File.Exists(file) ? HelperX.DeserialiseJsonString<QvxSettings>(File.ReadAllText(file)) : null;
                if (settings != null) return settings;
            }
            catch (Exception)
            {
            }
            return new QvxSettings();
        }

        public void Save(string homedir)
        {
            File.WriteAllText(Path.Combine(homedir, FileName), HelperX.SerialiseJsonString(this));
        }
    }
}
