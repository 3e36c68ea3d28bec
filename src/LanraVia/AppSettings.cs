/*
 * Exposes each persisted preference as a typed property over an abstract key-value store. A getter
 * calls the GetValueOrDefault overload chosen by the static type of its default, and a setter
 * calls the matching AddOrUpdateValue overload. Enum settings round-trip through int casts. A few
 * members add logic: the share interval setters drop small values, NaviOptions caches a platform
 * default and clears two flags on read, QvShopUser wraps its stored string in an Authentification,
 * and the simple auth token methods prefix keys. Shared state is the subclass's store plus some
 * instance default fields and two public static defaults.
 */
using System;
using System.Runtime.CompilerServices;
using LanraVia.Db;
using static LanraVia.Declares.CompassControl;
using static LanraVia.Declares.Clouds;
using static LanraVia.Declares.Map;
using LanraVia.Geo;
using static LanraVia.Geo.Units;
using LanraVia.Portal;
using LanraVia.User;
using WeatherOnline;

namespace LanraVia
{
    /// <summary>
    /// Each setting is a property that maps to one fixed string key in the store, with a default
    /// that is returned whenever the key is absent. Subclasses supply the typed storage primitives.
    /// Key strings must stay stable across versions, because renaming a key silently resets that
    /// setting for existing users.
    /// </summary>
    public abstract class AppSettings
    {
        /// <summary>
        /// The class is abstract and has a protected constructor, so it is created only through a
        /// platform-specific subclass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] protected AppSettings() { }

        /// <summary>
        /// Each setter overwrites any earlier value under the same key. A key should be used with a
        /// single value type so that reads match writes.
        /// </summary>
        public abstract void AddOrUpdateValue(string key, string value);
        /// <summary>
        /// The overload is chosen at compile time from the static type of the value argument.
        /// Enum-backed setters cast to int first, so they all arrive here rather than at any
        /// enum-specific path.
        /// </summary>
        public abstract void AddOrUpdateValue(string key, int value);
        /// <summary>
        /// This overload carries every on/off flag in the class, each under its own literal key.
        /// </summary>
        public abstract void AddOrUpdateValue(string key, bool value);
        /// <summary>
        /// Float and double are separate overloads. A literal such as 2.0f binds here while 2.0
        /// would bind to the double overload, so a property's getter and setter must keep the same
        /// numeric type to reach the same stored representation.
        /// </summary>
        public abstract void AddOrUpdateValue(string key, float value);
        public abstract void AddOrUpdateValue(string key, double value);
        /// <summary>
        /// This overload is used by ShareLastReport and UpdateLastCheck; how the DateTime is
        /// encoded is left to the subclass.
        /// </summary>
        public abstract void AddOrUpdateValue(string key, DateTime value);
        /// <summary>
        /// The subclass decides how a Coordinate is persisted; the map center, cursor and
        /// last-location properties all go through this overload.
        /// </summary>
        public abstract void AddOrUpdateValue(string key, Coordinate value);

        /// <summary>
        /// A getter returns defaultValue when the key has no stored value. Each property passes its
        /// own default, so the default is never persisted unless it is written explicitly.
        /// </summary>
        public abstract string GetValueOrDefault(string key, string defaultValue);
        /// <summary>
        /// Every enum property reads through this int overload: it casts its default to int, passes
        /// it in, and casts the returned int back to the enum type.
        /// </summary>
        public abstract int GetValueOrDefault(string key, int defaultValue);
        public abstract bool GetValueOrDefault(string key, bool defaultValue);
        /// <summary>
        /// Float settings such as MapZoomlevel and the scale factors read here. Their defaults are
        /// written with an f suffix so that this overload, not the double one, is selected.
        /// </summary>
        public abstract float GetValueOrDefault(string key, float defaultValue);
        public abstract double GetValueOrDefault(string key, double defaultValue);
        /// <summary>
        /// The DateTime defaults passed here come from instance fields, so each instance supplies
        /// its own sentinel value.
        /// </summary>
        public abstract DateTime GetValueOrDefault(string key, DateTime defaultValue);
        /// <summary>
        /// The Coordinate defaults passed here are instance fields holding Coordinate.Empty, so an
        /// absent key yields that empty value rather than any real position.
        /// </summary>
        public abstract Coordinate GetValueOrDefault(string key, Coordinate defaultValue);

        /// <summary>
        /// The stored key carries a "Setting" suffix that the property name lacks, so a search by
        /// property name alone will not find the key string.
        /// </summary>
        public bool InfoInRecordlist
        {
            // NoInlining tells the JIT to keep this accessor as a separate method call instead of
            // folding it into its callers. Every accessor in this class carries the same
            // attribute.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("InfoInRecordlistSetting", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("InfoInRecordlistSetting", value);
        }

        /// <summary>
        /// The key again adds the "Setting" suffix. A missing key reads true.
        /// </summary>
        public bool LightTheme
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("LightThemeSetting", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("LightThemeSetting", value);
        }

        /// <summary>
        /// The key uses the same "Setting" suffix pattern. Absent values read true.
        /// </summary>
        public bool NoPowerSave
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("NoPowerSaveSetting", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("NoPowerSaveSetting", value);
        }

        /// <summary>
        /// The value is stored and returned as a float with no clamping, so any value written,
        /// including zero or a negative one, is read back unchanged.
        /// </summary>
        public float MapZoomlevel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapZoomlevel", 2.0f);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapZoomlevel", value);
        }

        public string GlobalMapDbKey
        {
            // The key "GlobalMap" differs from the property name. An empty string means no value
            // has been stored.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("GlobalMap", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("GlobalMap", value);
        }

        /// <summary>
        /// Coordinate.Empty is returned until a center has been stored. Callers must treat the
        /// empty value as "no saved center".
        /// </summary>
        Coordinate MapCenterDefault = Coordinate.Empty;
        /// <summary>
        /// The getter and setter share the literal "MapCenter"; both must change together, or a
        /// saved center stops being found and reads fall back to the empty default.
        /// </summary>
        public Coordinate MapCenter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapCenter", MapCenterDefault);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapCenter", value);
        }

        /// <summary>
        /// This follows the same pattern as MapCenterDefault: an instance field initialized to
        /// Coordinate.Empty. C# runs this initializer before the AppSettings constructor body, so
        /// the field is set before any subclass constructor body can read CursorLocation.
        /// </summary>
        Coordinate CursorLocationDefault = Coordinate.Empty;
        /// <summary>
        /// The cursor location is kept under its own key, independent of MapCenter, so each can
        /// hold a different position.
        /// </summary>
        public Coordinate CursorLocation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("CursorLocation", CursorLocationDefault);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("CursorLocation", value);
        }

        /// <summary>
        /// Coordinate.Empty is returned until a location has been stored.
        /// </summary>
        Coordinate MyLastLocationDefault = Coordinate.Empty;
        /// <summary>
        /// The last location lives under the key "MyLastLocation". Overwriting it replaces the
        /// previous position; no history is kept here.
        /// </summary>
        public Coordinate MyLastLocation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MyLastLocation", MyLastLocationDefault);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MyLastLocation", value);
        }

        /// <summary>
        /// Tokens are namespaced with a "sa_" prefix so that they cannot collide with the fixed
        /// setting keys. For example, key "x" is stored as "sa_x". A missing token returns
        /// String.Empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetSimpleAuthToken(string key) => GetValueOrDefault("sa_" + key, String.Empty);

        /// <summary>
        /// The setter writes under the same "sa_" + key string that GetSimpleAuthToken reads. A
        /// token written for key "x" is therefore reachable only through GetSimpleAuthToken("x"),
        /// not through any of the fixed properties.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetSimpleAuthToken(string key, string value) => AddOrUpdateValue("sa_" + key, value);

        /// <summary>
        /// The static field is read on each call, so the default in effect is whatever
        /// GpsActiveDefault holds at the moment of the read.
        /// </summary>
        public bool GpsActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("GpsActive", GpsActiveDefault);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("GpsActive", value);
        }
        /// <summary>
        /// This default is static and mutable, so a change affects the default seen by every
        /// instance. It has no effect once a value has been stored.
        /// </summary>
        public static bool GpsActiveDefault = true;

        /// <summary>
        /// This getter reads its static default on each call, in the same way as GpsActive.
        /// </summary>
        public bool GpsNewTracklogEachDay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("GpsNewTracklogEachDay", GpsNewTracklogEachDayDefault);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("GpsNewTracklogEachDay", value);
        }
        /// <summary>
        /// This default is static and shared; it applies only while no value is stored.
        /// </summary>
        public static bool GpsNewTracklogEachDayDefault = true;

        /// <summary>
        /// A missing key reads false.
        /// </summary>
        public bool TileDownloadNeedWifi
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("TileDownloadNeedWifi", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("TileDownloadNeedWifi", value);
        }

        /// <summary>
        /// The default is true.
        /// </summary>
        public bool MapSettingCyterixLineinfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapSettingCyterixLineinfo", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapSettingCyterixLineinfo", value);
        }

        /// <summary>
        /// The default is false, so the flag is off until it is written.
        /// </summary>
        public bool MapSettingDebugInfo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapSettingDebugInfo", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapSettingDebugInfo", value);
        }

        /// <summary>
        /// The default is true.
        /// </summary>
        public bool MapSettingCenterLocation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapSettingCenterLocation", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapSettingCenterLocation", value);
        }

        /// <summary>
        /// The default is false. This flag is stored separately from GpsActive, and nothing here
        /// links the two values.
        /// </summary>
        public bool AllowGpsBackground
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("AllowGpsBackground", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("AllowGpsBackground", value);
        }

        /// <summary>
        /// The default is true. The value is independent of GpsNewTracklogEachDay, which has its
        /// own key.
        /// </summary>
        public bool TracklogActive
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("TracklogActive", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("TracklogActive", value);
        }

        public eMapMode MapCartographicMode
        {
            // The enum is stored as its int value. A stored int that matches no member is cast
            // without any check, and the 3D mode is used only when the key is absent.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (eMapMode)GetValueOrDefault("MapCartographicMode", (int)eMapMode.MAP_MODE_3D);
            // The setter writes the enum's underlying int. Renumbering or reordering eMapMode
            // members would change the meaning of values that are already stored.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapCartographicMode", (int)value);
        }

        public bool MapSettingColormodeDark
        {
            // The key is "MapSettingsColormodeDark", with "Settings" in the plural, unlike the
            // property name. Stored values live under this exact string.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapSettingsColormodeDark", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapSettingsColormodeDark", value);
        }

        /// <summary>
        /// This key uses the plural "MapSettings" prefix, and here the property name matches it
        /// exactly.
        /// </summary>
        public bool MapSettingsCursorAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapSettingsCursorAddress", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapSettingsCursorAddress", value);
        }

        /// <summary>
        /// The default is true, as for the cursor address flag above.
        /// </summary>
        public bool MapSettingsCursorElevation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapSettingsCursorElevation", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapSettingsCursorElevation", value);
        }

        /// <summary>
        /// The default is false.
        /// </summary>
        public bool MapSettingsDisplayCenterCoords
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapSettingsDisplayCenterCoords", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapSettingsDisplayCenterCoords", value);
        }

        /// <summary>
        /// The landmark, traffic and pedestrian display flags each default to false and are stored
        /// under separate keys.
        /// </summary>
        public bool MapDisplayLandmarks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapDisplayLandmarks", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapDisplayLandmarks", value);
        }

        public bool MapDisplayTraffic
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapDisplayTraffic", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapDisplayTraffic", value);
        }

        public bool MapDisplayPedestrian
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapDisplayPedestrian", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapDisplayPedestrian", value);
        }

        /// <summary>
        /// The default is false.
        /// </summary>
        public bool MapSettingPitch60
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapSettingPitch60", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapSettingPitch60", value);
        }

        /// <summary>
        /// The default is false. This flag is stored separately from CompassMode and
        /// MapSettingCompass.
        /// </summary>
        public bool MapSettingHeadingUp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapSettingHeadingUp", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapSettingHeadingUp", value);
        }

        /// <summary>
        /// The default is true.
        /// </summary>
        public bool MapSettingAnimation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapSettingAnimation", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapSettingAnimation", value);
        }

        /// <summary>
        /// The default is true.
        /// </summary>
        public bool MapSettingZoomCentersCursor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapSettingZoomCentersCursor", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapSettingZoomCentersCursor", value);
        }

        /// <summary>
        /// The default is false, so a fresh store reads false until a value is written.
        /// </summary>
        public bool AllowLocation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("AllowLocation", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("AllowLocation", value);
        }

        /// <summary>
        /// The default is false.
        /// </summary>
        public bool DebugMockLocations
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("DebugMockLocations", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("DebugMockLocations", value);
        }

        /// <summary>
        /// The default is true. This key is independent of MapChooserOverlay, so both can read true
        /// at once.
        /// </summary>
        public bool MapChooserBing
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapChooserBing", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapChooserBing", value);
        }

        /// <summary>
        /// The default is true. The overlay address itself is held in MapOverlayUrl.
        /// </summary>
        public bool MapChooserOverlay
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapChooserOverlay", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapChooserOverlay", value);
        }

        /// <summary>
        /// The string is stored as given, with no format check on write.
        /// </summary>
        public string MapOverlayUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapOverlayUrl", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapOverlayUrl", value);
        }

        /// <summary>
        /// The waypoint-saving flags SaveWpGetAddress and SaveWpCursor both default to true.
        /// </summary>
        public bool SaveWpGetAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("SaveWpGetAddress", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("SaveWpGetAddress", value);
        }

        public bool SaveWpCursor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("SaveWpCursor", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("SaveWpCursor", value);
        }

        /// <summary>
        /// The status bar and cursor info flags default to true, while the navi and search info
        /// flags below default to false.
        /// </summary>
        public bool StatusBarVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("StatusBarVisible", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("StatusBarVisible", value);
        }

        public bool CursorInfoVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("CursorInfoVisible", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("CursorInfoVisible", value);
        }

        public bool NaviInfoVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("NaviInfoVisible", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("NaviInfoVisible", value);
        }

        public bool SearchInfoVisible
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("SearchInfoVisible", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("SearchInfoVisible", value);
        }

        /// <summary>
        /// The last search text is persisted as a plain string and overwritten on each write.
        /// </summary>
        public string SearchLast
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("SearchLast", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("SearchLast", value);
        }

        public string LastImportPath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("LastImportPath", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("LastImportPath", value);
        }

        /// <summary>
        /// The language string is stored as given; no validation happens here.
        /// </summary>
        public string UILanguage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("UILanguage", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("UILanguage", value);
        }

        /// <summary>
        /// The database name is held as a plain string with no check that such a database exists.
        /// </summary>
        public string ActiveDatabaseName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("ActiveDatabaseName", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("ActiveDatabaseName", value);
        }

        public string UserId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("UserId", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("UserId", value);
        }

        public string QmzKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("QmzKey", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("QmzKey", value);
        }

        /// <summary>
        /// The default is false. The interval, ID and key settings below are stored independently
        /// of this flag.
        /// </summary>
        public bool ShareMyLocation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("ShareMyLocation", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("ShareMyLocation", value);
        }

        public int ShareIntervallSeconds
        {
            // The read default of 60 is above the setter's threshold of 30, so writing the default
            // back is accepted and stored.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("ShareIntervallSeconds", 60);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Values of 30 or less are dropped without notice and the earlier stored value
                // stays in place. For example, 30 is ignored while 31 is saved. Reads before any
                // accepted write return 60.
                if (value > 30)
                    AddOrUpdateValue("ShareIntervallSeconds", value);
            }
        }

        public int SharedIntervallSeconds
        {
            // The default here is 30, unlike the 60 of ShareIntervallSeconds, although both
            // setters apply the same threshold.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("SharedIntervallSeconds", 30);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only values above 30 are stored. The read default is exactly 30, which the
                // setter itself would reject, so the default can be seen but never written back.
                // For example, assigning 30 leaves the key unset and reads still return 30.
                if (value > 30)
                    AddOrUpdateValue("SharedIntervallSeconds", value);
            }
        }

        public int WebMapRefreshMinutes
        {
            // The default is 30. There is no lower bound, unlike the share interval setters.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("WebMapRefreshMinutes", 30);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("WebMapRefreshMinutes", value);
        }

        /// <summary>
        /// Unlike the share interval setters, this setter accepts any int, including zero or a
        /// negative value.
        /// </summary>
        public int AutoCenterLocationSeconds
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("AutoCenterLocationSeconds", 60);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("AutoCenterLocationSeconds", value);
        }

        /// <summary>
        /// The default factor is 1.0f. The setter accepts any float.
        /// </summary>
        public float NaviInfoSizeFactor
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("NaviInfoSizeFactor", 1.0f);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("NaviInfoSizeFactor", value);
        }

        /// <summary>
        /// The default symbol name is the literal "arrow_orange"; the string is not checked against
        /// any list of symbols.
        /// </summary>
        public string NaviMyLocationSymbol
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("NaviMyLocationSymbol", "arrow_orange");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("NaviMyLocationSymbol", value);
        }

        public bool NaviShowFullInstructions
        {
            // The key begins with a space, so it differs from "NaviShowFullInstructions". Renaming
            // or trimming it would orphan values already stored under the spaced key, and reads
            // would fall back to false.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault(" NaviShowFullInstructions", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue(" NaviShowFullInstructions", value);
        }

        public bool AutoCenterLocation
        {
            // The key begins with a space, so it is distinct from "AutoCenterLocation". The getter
            // and setter must use exactly the same string, or stored values will not be found and
            // reads return true.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault(" AutoCenterLocation", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue(" AutoCenterLocation", value);
        }


        /// <summary>
        /// The default ID is the literal "Me".
        /// </summary>
        public string ShareMyID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("ShareMyID", "Me");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("ShareMyID", value);
        }

        /// <summary>
        /// SharedKeys, ShareMyKey and ShareMyUID are plain strings under their own keys; nothing
        /// here parses or checks them.
        /// </summary>
        public string SharedKeys
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("SharedKeys", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("SharedKeys", value);
        }

        public string ShareMyKey
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("ShareMyKey", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("ShareMyKey", value);
        }

        public string ShareMyUID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("ShareMyUID", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("ShareMyUID", value);
        }

        public bool ShareOnlyOnNewPosition
        {
            // The key begins with a space. Changing it would lose stored values, and reads would
            // revert to the default of true.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault(" ShareOnlyOnNewPosition", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue(" ShareOnlyOnNewPosition", value);
        }

        /// <summary>
        /// The message text is stored verbatim.
        /// </summary>
        public string ShareMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("ShareMessage", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("ShareMessage", value);
        }

        /// <summary>
        /// The address is stored as entered, with no format validation.
        /// </summary>
        public string SendEmailAddress
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("SendEmailAddress", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("SendEmailAddress", value);
        }

        /// <summary>
        /// The number is stored as entered, with no format validation.
        /// </summary>
        public string SendSMSNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("SendSMSNumber", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("SendSMSNumber", value);
        }

        /// <summary>
        /// The default is 50, and the setter applies no lower or upper bound.
        /// </summary>
        public int TracklogResolution
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("TracklogResolution", 50);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("TracklogResolution", value);
        }

        public eClouds LiveCurrentCloud
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (eClouds)GetValueOrDefault("LiveCurrentCloud", (int)0);
            // The default is 0 cast to eClouds, whichever member has that value, if any.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("LiveCurrentCloud", (int)value);
        }

        /// <summary>
        /// This is a per-instance field, so separate AppSettings instances each compute the
        /// platform default once. After the first read it is never reset.
        /// </summary>
        int NaviOptionsDefault = 0;
        public int NaviOptions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // The platform default is computed on the first read and cached in this instance
                // field, so the OS check runs at most once per instance. Zero is the "not yet
                // computed" marker; this works only because both branches always include
                // FOLLOW_ME, which makes the result nonzero.
                if (NaviOptionsDefault == 0)
                    NaviOptionsDefault = (PlatformDependant.OS_Platform == PlatformDependant.OS.WindowsUwpXF) ? (int)(eNaviOptions.MAP_3D | eNaviOptions.FOLLOW_ME) : (int)(eNaviOptions.SHOW_WPFLIST2D | eNaviOptions.FOLLOW_ME);
                // The computed default is only a fallback. When the key exists, the stored int is
                // returned instead, and the flag clearing below still applies to it.
                var ret = GetValueOrDefault("NaviOptions", NaviOptionsDefault);
                // Both list-display flags are stripped from every read, including the platform
                // default on non-UWP systems, which sets SHOW_WPFLIST2D. Callers therefore never
                // see either flag, even if it was stored through the setter, which writes the
                // value unchanged.
                HelperX.FlagClear(ref ret, (int)eNaviOptions.SHOW_WPFLIST2D);
                // For example, a stored SHOW_WPFLIST3D | FOLLOW_ME comes back as FOLLOW_ME, and
                // the non-UWP default SHOW_WPFLIST2D | FOLLOW_ME also reads as FOLLOW_ME.
                HelperX.FlagClear(ref ret, (int)eNaviOptions.SHOW_WPFLIST3D);
                return ret;
            }
            // The mask is written unchanged, but a later read clears the list flags. A
            // read-modify-write cycle therefore also removes those flags from storage on the next
            // write.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("NaviOptions", value);
        }

        /// <summary>
        /// The default is a bit mask of Waypoints and Tracks, combined with OR. The stored value is
        /// read back as a plain int, not as the enum type.
        /// </summary>
        int ExportFlagsDefault = (int)(eItemsToExport.Waypoints | eItemsToExport.Tracks);
        /// <summary>
        /// The getter returns a raw int rather than eItemsToExport, so callers test the bits
        /// themselves.
        /// </summary>
        public int ExportFlags
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("ExportFlags", ExportFlagsDefault);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("ExportFlags", value);
        }

        /// <summary>
        /// The export destination and format defaults are instance fields holding 0, read as plain
        /// ints.
        /// </summary>
        int ExportDestDefault = 0;
        public int ExportDest
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("ExportDest", ExportDestDefault);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("ExportDest", value);
        }

        int ExportFormatDefault = 0;
        public int ExportFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("ExportFormat", ExportFormatDefault);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("ExportFormat", value);
        }

        /// <summary>
        /// The default is 0.
        /// </summary>
        public int AstroCenter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("AstroCenter", 0);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("AstroCenter", value);
        }

        public eSearchInWhichDbs FindDbFilter
        {
            // The default ORs five search flags together. Stored masks are cast back without being
            // validated against the flags that are defined.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (eSearchInWhichDbs)GetValueOrDefault("FindDbFilter", (int)(eSearchInWhichDbs.OnlyOfflineMaps | eSearchInWhichDbs.OnlyOnlineMaps | eSearchInWhichDbs.OnlyPois | eSearchInWhichDbs.OnlyTowns | eSearchInWhichDbs.OnlyStreets));
            // The mask is written as its int value, so every combination of flags persists as a
            // single number.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("FindDbFilter", (int)value);
        }

        public eSearchInWhichDbsMappage FindDbFilterMappage
        {
            // The default combines the offline, online and map-POI flags.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (eSearchInWhichDbsMappage)GetValueOrDefault("FindDbFilterMappage", (int)(eSearchInWhichDbsMappage.OnlyOfflineMaps | eSearchInWhichDbsMappage.OnlyOnlineMaps | eSearchInWhichDbsMappage.OnlyMapPois));
            // The setter mirrors FindDbFilter but uses its own key and enum, so the two filters
            // never share a stored value.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("FindDbFilterMappage", (int)value);
        }

        /// <summary>
        /// The (int) cast makes the int overload explicit. The default tab index is 0.
        /// </summary>
        public int FindSearchTab
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("FindSearchTab", (int)0);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("FindSearchTab", value);
        }

        /// <summary>
        /// FindRegionFilter and FindRegionFilterMap use separate keys and differ in default:
        /// worldwide here, visible map area below.
        /// </summary>
        public eSearchRegion FindRegionFilter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (eSearchRegion)GetValueOrDefault("FindRegionFilter", (int)eSearchRegion.DoSearchInWorldwide);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("FindRegionFilter", (int)value);
        }

        public eSearchRegion FindRegionFilterMap
        {
            // The default is DoSearchInMapVisible, which is independent of FindRegionFilter.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (eSearchRegion)GetValueOrDefault("FindRegionFilterMap", (int)eSearchRegion.DoSearchInMapVisible);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("FindRegionFilterMap", (int)value);
        }

        public string FindEasyroutesAbos
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("FindEasyroutesAbos", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("FindEasyroutesAbos", value);
        }

        public Authentification QvShopUser
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // A missing key yields String.Empty. The getter never returns null; it always
                // builds a new Authentification from the stored string.
                var a = GetValueOrDefault("QvShopUser", String.Empty);
                // Each read creates a fresh object, so changes made to a returned instance are not
                // saved until that instance is assigned back through the setter.
                return new Authentification { UserPassword64 = a };
            }
            // Only the UserPassword64 string is passed to the store, and the getter rebuilds the
            // object from that single string.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("QvShopUser", value.UserPassword64);
        }

        public string SDCardID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("SDCardID", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("SDCardID", value);
        }

        /// <summary>
        /// The local routing file and the external files list are plain strings under separate
        /// keys.
        /// </summary>
        public string RoutingFileLocal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("RoutingFileLocal", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("RoutingFileLocal", value);
        }

        public string RoutingExternalFiles
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("RoutingExternalFiles", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("RoutingExternalFiles", value);
        }

        /// <summary>
        /// The route options are held as a raw int with a default of 0, not as an enum.
        /// </summary>
        public int RouteOptions
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("RouteOptions", 0);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("RouteOptions", value);
        }

        public DateTime ShareLastReport
        {
            // The sentinel default comes from the instance field declared below; a caller can
            // compare against that fixed value to tell that no report has been stored.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("ShareLastReport", ShareLastReportDefault);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("ShareLastReport", value);
        }
        /// <summary>
        /// The DateTime default is 2000-01-01. The field is an instance initializer, so it is
        /// already set before any getter runs, even though it is declared after the property.
        /// </summary>
        DateTime ShareLastReportDefault = new DateTime(2000, 1, 1);

        public DateTime UpdateLastCheck
        {
            // Like ShareLastReport, this getter passes an instance DateTime field as its default.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("UpdateLastCheck", UpdateLastCheckDefault);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("UpdateLastCheck", value);
        }
        /// <summary>
        /// The same 2000-01-01 sentinel is used as the default whenever no check has been recorded.
        /// </summary>
        DateTime UpdateLastCheckDefault = new DateTime(2000, 1, 1);

        /// <summary>
        /// The default is true.
        /// </summary>
        public bool UpdateAutoCheck
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("UpdateAutoCheck", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("UpdateAutoCheck", value);
        }

        /// <summary>
        /// The default is true.
        /// </summary>
        public bool RouteListCollapsed
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("RouteListCollapsed", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("RouteListCollapsed", value);
        }

        /// <summary>
        /// The default is false. CompassMode is stored separately and defaults to Auto.
        /// </summary>
        public bool MapSettingCompass
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapSettingCompass", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapSettingCompass", value);
        }

        public eCompassMode CompassMode
        {
            // The default is eCompassMode.Auto, stored and read back as its int value.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (eCompassMode)GetValueOrDefault("CompassMode", (int)(eCompassMode.Auto));
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("CompassMode", (int)value);
        }

        /// <summary>
        /// The navigation flags NaviAutoRecalc and NaviVoice both default to true.
        /// </summary>
        public bool NaviAutoRecalc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("NaviAutoRecalc", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("NaviAutoRecalc", value);
        }

        public bool NaviVoice
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("NaviVoice", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("NaviVoice", value);
        }

        public int NaviVoiceGender
        {
            // The gender is held as a plain int with a default of 1; no enum bounds it.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("NaviVoiceGender", 1);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("NaviVoiceGender", value);
        }

        public int MobNameMode
        {
            // The mode is a plain int with a default of 0.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MobNameMode", 0);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MobNameMode", value);
        }

        public string MobNameFormat
        {
            // "000" is the default format string.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MobNameFormat", "000");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MobNameFormat", value);
        }

        public int MobNameNextNumber
        {
            // The numbering starts at 1 when nothing is stored. The getter does not increment the
            // value; callers must write back the next number themselves.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MobNameNextNumber", 1);
            // Because reading does not advance the counter, two reads made before a write return
            // the same number.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MobNameNextNumber", value);
        }

        /// <summary>
        /// The token is stored as an opaque string.
        /// </summary>
        public string LocalFolderToken
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("LocalFolderToken", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("LocalFolderToken", value);
        }

        public eCoordinatesystem Coordinatesystem
        {
            // The default is DecimalDegrees, stored as its int value.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (eCoordinatesystem)GetValueOrDefault("Coordinatesystem", (int)eCoordinatesystem.DecimalDegrees);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("Coordinatesystem", (int)value);
        }

        public eUnits Units
        {
            // The default is Metric, stored as its int value.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (eUnits)GetValueOrDefault("Units", (int)eUnits.Metric);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("Units", (int)value);
        }

        public WeatherOnline.eMode WeatherMode
        {
            // The type is fully qualified as WeatherOnline.eMode, and the default is its unknown
            // member.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (WeatherOnline.eMode)GetValueOrDefault("WeatherMode", (int)WeatherOnline.eMode.unknown);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("WeatherMode", (int)value);
        }

        /// <summary>
        /// The default is false.
        /// </summary>
        public bool Check1AdOv
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("Check1AdOv", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("Check1AdOv", value);
        }

        /// <summary>
        /// The three pivot indexes for the GPS, find and live pages default to 0 and are stored
        /// under separate keys.
        /// </summary>
        public int GpsPageLastPivot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("GpsPageLastPivot", 0);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("GpsPageLastPivot", value);
        }

        public int FindPageLastPivot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("FindPageLastPivot", 0);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("FindPageLastPivot", value);
        }

        public int LivePageLastPivot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("LivePageLastPivot", 0);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("LivePageLastPivot", value);
        }

        /// <summary>
        /// The server choice is held as an int index with a default of 0.
        /// </summary>
        public int OnlineSearchPortalServer
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("OnlineSearchPortalServer", 0);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("OnlineSearchPortalServer", value);
        }

        public string OnlineSearchPortalCategories
        {
            // The default holds 14 semicolons, which gives 15 empty fields when split on ';'.
            // Stored values are assumed to keep the same field count.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("OnlineSearchPortalCategories", ";;;;;;;;;;;;;;");
            // The setter stores any string; it does not check the separator count.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("OnlineSearchPortalCategories", value);
        }

        /// <summary>
        /// The server name is stored as given.
        /// </summary>
        public string QvDownloadServerName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("QvDownloadServerName", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("QvDownloadServerName", value);
        }

        /// <summary>
        /// The default is true.
        /// </summary>
        public bool CreateDefaultDbs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("CreateDefaultDbs", true);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("CreateDefaultDbs", value);
        }

        /// <summary>
        /// The default is false.
        /// </summary>
        public bool AndroidUseExternalForDownloads
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("AndroidUseExternalForDownloads", false);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("AndroidUseExternalForDownloads", value);
        }

        /// <summary>
        /// The roadbook name is a plain string.
        /// </summary>
        public string CurrentRoadbook
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("CurrentRoadbook", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("CurrentRoadbook", value);
        }

        public eSearchDbFieldsFlags SearchDbFlags
        {
            // The default mask holds only the Address flag.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (eSearchDbFieldsFlags)GetValueOrDefault("SearchDbFlags", (int)(eSearchDbFieldsFlags.Address));
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("SearchDbFlags", (int)value);
        }

        public int FindRadiusMeter
        {
            // The stored key is "FindRadius", not the property name. The value is in meters, with
            // a default of 50000 (50 km).
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("FindRadius", (int)50000);
            // Both accessors use "FindRadius", and the value is stored as given, with no unit
            // conversion or bound.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("FindRadius", value);
        }

        /// <summary>
        /// The search phrase is stored verbatim.
        /// </summary>
        public string OnlineSearchPortalPhrase
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("OnlineSearchPortalPhrase", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("OnlineSearchPortalPhrase", value);
        }

        public Sorting.Mode TableOrderBy
        {
            // The default is Sorting.Mode.None, stored as its int value.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => (Sorting.Mode)GetValueOrDefault("TableOrderBy", (int)(Sorting.Mode.None));
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("TableOrderBy", (int)value);
        }

        public int ActiveRouteID
        {
            // The default ID is 0.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("ActiveRouteID", 0);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("ActiveRouteID", value);
        }

        public int SketchColor
        {
            // The 0xFF000000 bit pattern does not fit a positive int. The unchecked cast keeps the
            // bits and gives -16777216, so stored colors may be negative.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("SketchColor", unchecked((int)0xFF000000));
            // The setter stores the int as given, so a negative value round-trips unchanged.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("SketchColor", value);
        }

        /// <summary>
        /// The cache fill zoom range defaults to 5 through 10. The setters do not enforce Zmin
        /// being no greater than Zmax.
        /// </summary>
        public int CacheFillZmin
        {
            // The minimum is read independently of CacheFillZmax, so a caller that needs an
            // ordered pair must read both values and compare them itself.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("CacheFillZmin", 5);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("CacheFillZmin", value);
        }

        public int CacheFillZmax
        {
            // The default maximum zoom is 10.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("CacheFillZmax", 10);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("CacheFillZmax", value);
        }

        public int CacheFillRadius
        {
            // The default is 1000, stored with no bound.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("CacheFillRadius", 1000);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("CacheFillRadius", value);
        }

        public int CacheFillMode
        {
            // The default mode is 1, held as a plain int.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("CacheFillMode", 1);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("CacheFillMode", value);
        }

        public float MapScaleFactorF
        {
            // The default is 2.0f, which is the same value as the MapZoomlevel default but stored
            // under a separate key.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MapScaleFactorF", 2.0f);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MapScaleFactorF", value);
        }

        public float MarkScaleFactorF
        {
            // The default is 1.0f.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("MarkScaleFactorF", 1.0f);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("MarkScaleFactorF", value);
        }

        public float TorchBrightnessPercent
        {
            // The default is 100.0f. The setter does not restrict the value to the 0–100 range.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("TorchBrightnessPercent", 100.0f);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("TorchBrightnessPercent", value);
        }

        public int NaviAutoZoomFactor
        {
            // The stored key is "AutoZoomFactor", without the "Navi" prefix used in the property
            // name.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("AutoZoomFactor", 1);
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("AutoZoomFactor", value);
        }

        public string DefaultStyleNewWaypoints
        {
            // Each of the three style-name settings for new waypoints, routes and tracks is a
            // plain string under its own key.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("DefaultStyleNewWaypoints", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("DefaultStyleNewWaypoints", value);
        }

        public string DefaultStyleNewRoutes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("DefaultStyleNewRoutes", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("DefaultStyleNewRoutes", value);
        }

        public string DefaultStyleNewTracks
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => GetValueOrDefault("DefaultStyleNewTracks", "");
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => AddOrUpdateValue("DefaultStyleNewTracks", value);
        }

    }
}
