namespace LanraVia.Localization {
    public partial class AppResources {
        
        public static string CloudConnectedRoot {
            get {
                return ResourceManager.GetString("CloudConnectedRoot", resourceCulture);
            }
        }
        
        public static string CloudConnectOD {
            get {
                return ResourceManager.GetString("CloudConnectOD", resourceCulture);
            }
        }
        
        public static string CloudCreate {
            get {
                return ResourceManager.GetString("CloudCreate", resourceCulture);
            }
        }
        
        public static string CloudHello {
            get {
                return ResourceManager.GetString("CloudHello", resourceCulture);
            }
        }
        
        public static string CloudLinked {
            get {
                return ResourceManager.GetString("CloudLinked", resourceCulture);
            }
        }
        
        public static string CloudLocating {
            get {
                return ResourceManager.GetString("CloudLocating", resourceCulture);
            }
        }
        
        public static string CloudLogin {
            get {
                return ResourceManager.GetString("CloudLogin", resourceCulture);
            }
        }
        
        public static string CloudNotLinked {
            get {
                return ResourceManager.GetString("CloudNotLinked", resourceCulture);
            }
        }
        
        public static string CloudNotUploaded {
            get {
                return ResourceManager.GetString("CloudNotUploaded", resourceCulture);
            }
        }
        
        public static string CloudUploaded {
            get {
                return ResourceManager.GetString("CloudUploaded", resourceCulture);
            }
        }
        
        public static string CloudUploading {
            get {
                return ResourceManager.GetString("CloudUploading", resourceCulture);
            }
        }
        
        public static string ColorBlack {
            get {
                return ResourceManager.GetString("ColorBlack", resourceCulture);
            }
        }
        
        public static string ColorPickerTitle {
            get {
                return ResourceManager.GetString("ColorPickerTitle", resourceCulture);
            }
        }
        
        public static string ColorRed {
            get {
                return ResourceManager.GetString("ColorRed", resourceCulture);
            }
        }
        
        public static string ColorWhite {
            get {
                return ResourceManager.GetString("ColorWhite", resourceCulture);
            }
        }
        
        public static string CompassCalibrate {
            get {
                return ResourceManager.GetString("CompassCalibrate", resourceCulture);
            }
        }
        
        public static string CompassMagnetic {
            get {
                return ResourceManager.GetString("CompassMagnetic", resourceCulture);
            }
        }
        
        public static string CompassMap {
            get {
                return ResourceManager.GetString("CompassMap", resourceCulture);
            }
        }
        
        public static string CompassMode {
            get {
                return ResourceManager.GetString("CompassMode", resourceCulture);
            }
        }
        
        public static string ConnNewCloud {
            get {
                return ResourceManager.GetString("ConnNewCloud", resourceCulture);
            }
        }
        
        public static string ConnNewFolder {
            get {
                return ResourceManager.GetString("ConnNewFolder", resourceCulture);
            }
        }
        
        public static string ConnNewQvmFtp {
            get {
                return ResourceManager.GetString("ConnNewQvmFtp", resourceCulture);
            }
        }
        
        public static string ConnRemove {
            get {
                return ResourceManager.GetString("ConnRemove", resourceCulture);
            }
        }
        
        public static string ConnSelectFolder {
            get {
                return ResourceManager.GetString("ConnSelectFolder", resourceCulture);
            }
        }
        
        public static string CoordinatesEast {
            get {
                return ResourceManager.GetString("CoordinatesEast", resourceCulture);
            }
        }
        
        public static string CoordinatesNorth {
            get {
                return ResourceManager.GetString("CoordinatesNorth", resourceCulture);
            }
        }
        
        public static string CoordinatesSouth {
            get {
                return ResourceManager.GetString("CoordinatesSouth", resourceCulture);
            }
        }
        
        public static string CoordinatesWest {
            get {
                return ResourceManager.GetString("CoordinatesWest", resourceCulture);
            }
        }
        
        public static string CopyDownloadAddress {
            get {
                return ResourceManager.GetString("CopyDownloadAddress", resourceCulture);
            }
        }
        
        public static string CopyPasteCopied {
            get {
                return ResourceManager.GetString("CopyPasteCopied", resourceCulture);
            }
        }
        
        public static string CopyPasteNothing {
            get {
                return ResourceManager.GetString("CopyPasteNothing", resourceCulture);
            }
        }
        
        public static string CopyPasteOnlyTable {
            get {
                return ResourceManager.GetString("CopyPasteOnlyTable", resourceCulture);
            }
        }
        
        public static string CopyPastePasted {
            get {
                return ResourceManager.GetString("CopyPastePasted", resourceCulture);
            }
        }
        
        public static string CopyPasteSameTable {
            get {
                return ResourceManager.GetString("CopyPasteSameTable", resourceCulture);
            }
        }
        
        public static string CopyToNewRoute {
            get {
                return ResourceManager.GetString("CopyToNewRoute", resourceCulture);
            }
        }
        
        public static string CreateRoundTrip {
            get {
                return ResourceManager.GetString("CreateRoundTrip", resourceCulture);
            }
        }
        
        public static string CurrentMap {
            get {
                return ResourceManager.GetString("CurrentMap", resourceCulture);
            }
        }
        
        public static string CursorDest {
            get {
                return ResourceManager.GetString("CursorDest", resourceCulture);
            }
        }
        
        public static string CursorDestAsk {
            get {
                return ResourceManager.GetString("CursorDestAsk", resourceCulture);
            }
        }
        
        public static string CursorDestClear {
            get {
                return ResourceManager.GetString("CursorDestClear", resourceCulture);
            }
        }
        
        public static string CursorDestClearAsk {
            get {
                return ResourceManager.GetString("CursorDestClearAsk", resourceCulture);
            }
        }
        
        public static string CursorDestInfo {
            get {
                return ResourceManager.GetString("CursorDestInfo", resourceCulture);
            }
        }
        
        public static string CursorNotSet {
            get {
                return ResourceManager.GetString("CursorNotSet", resourceCulture);
            }
        }
        
        public static string DatabaseAdd {
            get {
                return ResourceManager.GetString("DatabaseAdd", resourceCulture);
            }
        }
        
        public static string DatabaseDelete {
            get {
                return ResourceManager.GetString("DatabaseDelete", resourceCulture);
            }
        }
        
        public static string DatabaseDeleteMessage {
            get {
                return ResourceManager.GetString("DatabaseDeleteMessage", resourceCulture);
            }
        }
        
        public static string DatabasesText {
            get {
                return ResourceManager.GetString("DatabasesText", resourceCulture);
            }
        }
        
        public static string DatabaseText {
            get {
                return ResourceManager.GetString("DatabaseText", resourceCulture);
            }
        }
        
        public static string DbActivate {
            get {
                return ResourceManager.GetString("DbActivate", resourceCulture);
            }
        }
        
        public static string DbActive {
            get {
                return ResourceManager.GetString("DbActive", resourceCulture);
            }
        }
        
        public static string DbMyData {
            get {
                return ResourceManager.GetString("DbMyData", resourceCulture);
            }
        }
        
        public static string DbMyMaps {
            get {
                return ResourceManager.GetString("DbMyMaps", resourceCulture);
            }
        }
        
        public static string DbNew {
            get {
                return ResourceManager.GetString("DbNew", resourceCulture);
            }
        }
        
        public static string DbNotFoundError {
            get {
                return ResourceManager.GetString("DbNotFoundError", resourceCulture);
            }
        }
        
        public static string DbOnlineMapsPois {
            get {
                return ResourceManager.GetString("DbOnlineMapsPois", resourceCulture);
            }
        }
        
        public static string DbSampleMaps {
            get {
                return ResourceManager.GetString("DbSampleMaps", resourceCulture);
            }
        }
        
        public static string DbSharedLocations {
            get {
                return ResourceManager.GetString("DbSharedLocations", resourceCulture);
            }
        }
        
        public static string DeactivateApp {
            get {
                return ResourceManager.GetString("DeactivateApp", resourceCulture);
            }
        }
        
        public static string DeleteInstallationFile {
            get {
                return ResourceManager.GetString("DeleteInstallationFile", resourceCulture);
            }
        }
        
        public static string DeletingFile {
            get {
                return ResourceManager.GetString("DeletingFile", resourceCulture);
            }
        }
        
        public static string DemoMessage {
            get {
                return ResourceManager.GetString("DemoMessage", resourceCulture);
            }
        }
        
        public static string DemoPurchasedThx {
            get {
                return ResourceManager.GetString("DemoPurchasedThx", resourceCulture);
            }
        }
        
        public static string DemoTexts {
            get {
                return ResourceManager.GetString("DemoTexts", resourceCulture);
            }
        }
        
        public static string DialogCancel {
            get {
                return ResourceManager.GetString("DialogCancel", resourceCulture);
            }
        }
        
        public static string DialogNo {
            get {
                return ResourceManager.GetString("DialogNo", resourceCulture);
            }
        }
        
        public static string DialogOk {
            get {
                return ResourceManager.GetString("DialogOk", resourceCulture);
            }
        }
        
        public static string DialogYes {
            get {
                return ResourceManager.GetString("DialogYes", resourceCulture);
            }
        }
        
        public static string DirectionArrows {
            get {
                return ResourceManager.GetString("DirectionArrows", resourceCulture);
            }
        }
        
        public static string DownloadAsk {
            get {
                return ResourceManager.GetString("DownloadAsk", resourceCulture);
            }
        }
        
        public static string DownloadTours {
            get {
                return ResourceManager.GetString("DownloadTours", resourceCulture);
            }
        }
        
        public static string DrawAppendPoints {
            get {
                return ResourceManager.GetString("DrawAppendPoints", resourceCulture);
            }
        }
        
        public static string DrawDeletePoints {
            get {
                return ResourceManager.GetString("DrawDeletePoints", resourceCulture);
            }
        }
        
        public static string DrawInsert {
            get {
                return ResourceManager.GetString("DrawInsert", resourceCulture);
            }
        }
        
        public static string DrawMove {
            get {
                return ResourceManager.GetString("DrawMove", resourceCulture);
            }
        }
        
        public static string DrawMovePoints {
            get {
                return ResourceManager.GetString("DrawMovePoints", resourceCulture);
            }
        }
        
        public static string DrawNewRoute {
            get {
                return ResourceManager.GetString("DrawNewRoute", resourceCulture);
            }
        }
        
        public static string DrawNewRouteHint {
            get {
                return ResourceManager.GetString("DrawNewRouteHint", resourceCulture);
            }
        }
        
        public static string DrawNewTrack {
            get {
                return ResourceManager.GetString("DrawNewTrack", resourceCulture);
            }
        }
        
        public static string DrawSnap {
            get {
                return ResourceManager.GetString("DrawSnap", resourceCulture);
            }
        }
        
        public static string EditValue {
            get {
                return ResourceManager.GetString("EditValue", resourceCulture);
            }
        }
        
        public static string EmailBody {
            get {
                return ResourceManager.GetString("EmailBody", resourceCulture);
            }
        }
        
        public static string EmailSubject {
            get {
                return ResourceManager.GetString("EmailSubject", resourceCulture);
            }
        }
        
        public static string EmailSubject2 {
            get {
                return ResourceManager.GetString("EmailSubject2", resourceCulture);
            }
        }
        
        public static string enum_eFilter_Cursor {
            get {
                return ResourceManager.GetString("enum_eFilter_Cursor", resourceCulture);
            }
        }
        
        public static string enum_eFilter_Info {
            get {
                return ResourceManager.GetString("enum_eFilter_Info", resourceCulture);
            }
        }
        
        public static string enum_eFilter_MapDetail {
            get {
                return ResourceManager.GetString("enum_eFilter_MapDetail", resourceCulture);
            }
        }
        
        public static string enum_eFilter_MyLocation {
            get {
                return ResourceManager.GetString("enum_eFilter_MyLocation", resourceCulture);
            }
        }
        
        public static string enum_eFilter_Name {
            get {
                return ResourceManager.GetString("enum_eFilter_Name", resourceCulture);
            }
        }
        
        public static string enum_eUnits_English {
            get {
                return ResourceManager.GetString("enum_eUnits_English", resourceCulture);
            }
        }
        
        public static string enum_eUnits_Metric {
            get {
                return ResourceManager.GetString("enum_eUnits_Metric", resourceCulture);
            }
        }
        
        public static string enum_eUnits_Nautical {
            get {
                return ResourceManager.GetString("enum_eUnits_Nautical", resourceCulture);
            }
        }
        
        public static string enum_eWhat_Coordinates {
            get {
                return ResourceManager.GetString("enum_eWhat_Coordinates", resourceCulture);
            }
        }
        
        public static string enum_eWhat_Maps {
            get {
                return ResourceManager.GetString("enum_eWhat_Maps", resourceCulture);
            }
        }
        
        public static string enum_eWhat_MyDataSmart {
            get {
                return ResourceManager.GetString("enum_eWhat_MyDataSmart", resourceCulture);
            }
        }
        
        public static string enum_eWhat_PlaceOrAddress {
            get {
                return ResourceManager.GetString("enum_eWhat_PlaceOrAddress", resourceCulture);
            }
        }
        
        public static string enum_eWhat_PlacesSmart {
            get {
                return ResourceManager.GetString("enum_eWhat_PlacesSmart", resourceCulture);
            }
        }
        
        public static string enum_eWhat_Pois {
            get {
                return ResourceManager.GetString("enum_eWhat_Pois", resourceCulture);
            }
        }
        
        public static string enum_eWhat_Routes {
            get {
                return ResourceManager.GetString("enum_eWhat_Routes", resourceCulture);
            }
        }
        
        public static string enum_eWhat_Tours {
            get {
                return ResourceManager.GetString("enum_eWhat_Tours", resourceCulture);
            }
        }
        
        public static string enum_eWhat_Tracks {
            get {
                return ResourceManager.GetString("enum_eWhat_Tracks", resourceCulture);
            }
        }
        
        public static string enum_eWhat_Wps {
            get {
                return ResourceManager.GetString("enum_eWhat_Wps", resourceCulture);
            }
        }
        
        public static string enum_eWhere_DbCurrent {
            get {
                return ResourceManager.GetString("enum_eWhere_DbCurrent", resourceCulture);
            }
        }
        
        public static string enum_eWhere_DbsAllConnections {
            get {
                return ResourceManager.GetString("enum_eWhere_DbsAllConnections", resourceCulture);
            }
        }
        
        public static string enum_eWhere_DbsCurrentConnection {
            get {
                return ResourceManager.GetString("enum_eWhere_DbsCurrentConnection", resourceCulture);
            }
        }
        
        public static string enum_eWhere_easyROUTES {
            get {
                return ResourceManager.GetString("enum_eWhere_easyROUTES", resourceCulture);
            }
        }
        
        public static string enum_eWhere_GeoNamesOrg {
            get {
                return ResourceManager.GetString("enum_eWhere_GeoNamesOrg", resourceCulture);
            }
        }
        
        public static string enum_eWhere_GoogleGeocoding {
            get {
                return ResourceManager.GetString("enum_eWhere_GoogleGeocoding", resourceCulture);
            }
        }
        
        public static string enum_eWhere_GooglePlaces {
            get {
                return ResourceManager.GetString("enum_eWhere_GooglePlaces", resourceCulture);
            }
        }
        
        public static string enum_eWhere_GPSies {
            get {
                return ResourceManager.GetString("enum_eWhere_GPSies", resourceCulture);
            }
        }
        
        public static string enum_eWhere_MicrosoftMaps {
            get {
                return ResourceManager.GetString("enum_eWhere_MicrosoftMaps", resourceCulture);
            }
        }
        
        public static string enum_eWhere_None {
            get {
                return ResourceManager.GetString("enum_eWhere_None", resourceCulture);
            }
        }
        
        public static string enum_eWhere_OsmNominatim {
            get {
                return ResourceManager.GetString("enum_eWhere_OsmNominatim", resourceCulture);
            }
        }
        
        public static string enum_eWhere_OsmOverpass {
            get {
                return ResourceManager.GetString("enum_eWhere_OsmOverpass", resourceCulture);
            }
        }
        
        public static string enum_eWhere_CyterixAll {
            get {
                return ResourceManager.GetString("enum_eWhere_CyterixAll", resourceCulture);
            }
        }
        
        public static string enum_eWhere_CyterixCurrent {
            get {
                return ResourceManager.GetString("enum_eWhere_CyterixCurrent", resourceCulture);
            }
        }
        
        public static string enum_eWhere_QvDownloadPortal {
            get {
                return ResourceManager.GetString("enum_eWhere_QvDownloadPortal", resourceCulture);
            }
        }
        
        public static string enum_eWhere_TableCurrent {
            get {
                return ResourceManager.GetString("enum_eWhere_TableCurrent", resourceCulture);
            }
        }
        
        public static string enum_eWhere_Wikidata {
            get {
                return ResourceManager.GetString("enum_eWhere_Wikidata", resourceCulture);
            }
        }
        
        public static string enum_MapExportFormat_Printer {
            get {
                return ResourceManager.GetString("enum_MapExportFormat_Printer", resourceCulture);
            }
        }
    }
}
