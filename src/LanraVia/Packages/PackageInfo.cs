/*
 * Holds a set of settings as plain mutable properties (text, two flags, a map center and zoom, a
 * table name and two timestamps) with no logic linking them.
 */
using System;

namespace LanraVia.Packages
{
    /// <summary>
    /// Each property reads and writes its own field directly, so nothing checks values, such as
    /// null strings or out-of-range coordinates.
    /// </summary>
    public class PackageInfo
    {
        private string _info;
        private bool _closeAllMaps;
        private bool _unloadAllMarks;
        /// <summary>
        /// Unset, both coordinates stay 0, which is a real position rather than a marker for
        /// absent.
        /// </summary>
        private double _mapCenterLat;
        private double _mapCenterLon;
        /// <summary>
        /// Zoom is a float while the center uses doubles.
        /// </summary>
        private float _mapZoomLevel;
        private string _myDataMapTable;
        /// <summary>
        /// Both timestamps stay DateTime.MinValue until assigned, and their Kind is kept as given.
        /// </summary>
        private DateTime _dateCompiled;
        private DateTime _dateInstalled;

        public string Info
        {
            get { return _info; }
            set { _info = value; }
        }
        public bool CloseAllMaps
        {
            get { return _closeAllMaps; }
            set { _closeAllMaps = value; }
        }
        public bool UnloadAllMarks
        {
            get { return _unloadAllMarks; }
            set { _unloadAllMarks = value; }
        }
        public double MapCenterLat
        {
            get { return _mapCenterLat; }
            set { _mapCenterLat = value; }
        }
        public double MapCenterLon
        {
            get { return _mapCenterLon; }
            set { _mapCenterLon = value; }
        }
        public float MapZoomLevel
        {
            get { return _mapZoomLevel; }
            set { _mapZoomLevel = value; }
        }
        public string MyDataMapTable
        {
            get { return _myDataMapTable; }
            set { _myDataMapTable = value; }
        }
        public DateTime DateCompiled
        {
            get { return _dateCompiled; }
            set { _dateCompiled = value; }
        }
        public DateTime DateInstalled
        {
            get { return _dateInstalled; }
            set { _dateInstalled = value; }
        }
    }
}
