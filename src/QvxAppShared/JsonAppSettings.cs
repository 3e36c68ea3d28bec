/*
 * Holds the settings in memory as one JObject, loaded once at construction, and mirrors every
 * write to disk by rewriting the whole file. All typed setters and getters go through Set and Get,
 * which share one lock, so reads and writes from different threads do not interleave. Coordinates
 * are the one type stored in a shape of their own, an array of three numbers.
 */
using System;
using System.IO;
using LanraVia;
using LanraVia.Geo;
using Newtonsoft.Json.Linq;

namespace QvxAppShared
{
    /// <summary>
    /// The program's store of LanraVia's settings (AppSettings): one JSON object of key and value in the file
    /// AppSettings.json of the program's home folder, written on every change.
    /// </summary>
    public class JsonAppSettings : AppSettings
    {
        readonly string _file;
        readonly JObject _values;
        readonly object _lock = new object();

        public JsonAppSettings(string homedir)
        {
            _file = Path.Combine(homedir, "AppSettings.json");
            // A missing file starts empty. A file that is not a valid JSON object makes
            // JObject.Parse throw here.
            _values = File.Exists(_file) ? JObject.Parse(File.ReadAllText(_file)) : new JObject();
        }

        void Set(string key, JToken value)
        {
            lock (_lock)
            {
                _values[key] = value;
                // The whole object is rewritten inside the lock, so writes reach the file in the
                // order they were made.
                File.WriteAllText(_file, _values.ToString());
            }
        }

        T Get<T>(string key, T defaultValue)
        {
            lock (_lock)
            {
                // An absent key gives the default. A stored value is converted with ToObject, so a
                // saved 3 read as a double gives 3.0.
                return _values.TryGetValue(key, out JToken value) ? value.ToObject<T>() : defaultValue;
            }
        }

        public override void AddOrUpdateValue(string key, string value) => Set(key, value);
        public override void AddOrUpdateValue(string key, int value) => Set(key, value);
        public override void AddOrUpdateValue(string key, bool value) => Set(key, value);
        public override void AddOrUpdateValue(string key, float value) => Set(key, value);
        public override void AddOrUpdateValue(string key, double value) => Set(key, value);
        public override void AddOrUpdateValue(string key, DateTime value) => Set(key, value);
        /// <summary>
        /// The value is stored as [latitude, longitude, altitude], and the Coordinate getter reads
        /// the same three positions back in that order.
        /// </summary>
        public override void AddOrUpdateValue(string key, Coordinate value)
            => Set(key, new JArray(value.Latitude, value.Longitude, value.Altitude));

        public override string GetValueOrDefault(string key, string defaultValue) => Get(key, defaultValue);
        public override int GetValueOrDefault(string key, int defaultValue) => Get(key, defaultValue);
        public override bool GetValueOrDefault(string key, bool defaultValue) => Get(key, defaultValue);
        public override float GetValueOrDefault(string key, float defaultValue) => Get(key, defaultValue);
        public override double GetValueOrDefault(string key, double defaultValue) => Get(key, defaultValue);
        public override DateTime GetValueOrDefault(string key, DateTime defaultValue) => Get(key, defaultValue);
        public override Coordinate GetValueOrDefault(string key, Coordinate defaultValue)
        {
            double[] lla = Get<double[]>(key, null);
            return lla == null ? defaultValue : new Coordinate(lla[0], lla[1], lla[2]);
        }
    }
}
