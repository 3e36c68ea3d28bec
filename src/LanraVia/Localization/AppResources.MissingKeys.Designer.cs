namespace LanraVia.Localization {
    // Keys the code reads that the other AppResources files lack (values in AppResources.resx).
    public partial class AppResources {

        public static string AccountNoQvxLicense {
            get { return ResourceManager.GetString("AccountNoQvxLicense", resourceCulture); }
        }

        public static string AccountQvxVersionNeededForFunktion {
            get { return ResourceManager.GetString("AccountQvxVersionNeededForFunktion", resourceCulture); }
        }

        public static string AnswerFrom {
            get { return ResourceManager.GetString("AnswerFrom", resourceCulture); }
        }

        public static string EnableUpdateCheck {
            get { return ResourceManager.GetString("EnableUpdateCheck", resourceCulture); }
        }

        public static string ErrrorRouterDbVersionUpdateApp {
            get { return ResourceManager.GetString("ErrrorRouterDbVersionUpdateApp", resourceCulture); }
        }

        public static string ErrrorRouterDbVersionUpdateQmr {
            get { return ResourceManager.GetString("ErrrorRouterDbVersionUpdateQmr", resourceCulture); }
        }

        public static string ItineroHintUpdateApp {
            get { return ResourceManager.GetString("ItineroHintUpdateApp", resourceCulture); }
        }

        public static string ItineroHintUpdatePackage {
            get { return ResourceManager.GetString("ItineroHintUpdatePackage", resourceCulture); }
        }

        public static string MapSettingDebugLightShader {
            get { return ResourceManager.GetString("MapSettingDebugLightShader", resourceCulture); }
        }

        public static string MapSettingDebugLines {
            get { return ResourceManager.GetString("MapSettingDebugLines", resourceCulture); }
        }

        public static string MapSettingDebugLoadnewtiles {
            get { return ResourceManager.GetString("MapSettingDebugLoadnewtiles", resourceCulture); }
        }

        public static string MapSettingDebugLockvisLevel {
            get { return ResourceManager.GetString("MapSettingDebugLockvisLevel", resourceCulture); }
        }

        public static string MapSettingMeshTessellation {
            get { return ResourceManager.GetString("MapSettingMeshTessellation", resourceCulture); }
        }

        public static string MapSettingNewShaders {
            get { return ResourceManager.GetString("MapSettingNewShaders", resourceCulture); }
        }

        public static string MapSettingsGroup {
            get { return ResourceManager.GetString("MapSettingsGroup", resourceCulture); }
        }

        public static string MapSettingTexturequality {
            get { return ResourceManager.GetString("MapSettingTexturequality", resourceCulture); }
        }

        public static string MapSettingTextureSize {
            get { return ResourceManager.GetString("MapSettingTextureSize", resourceCulture); }
        }

        public static string PrettyPoiText {
            get { return ResourceManager.GetString("PrettyPoiText", resourceCulture); }
        }

        public static string RouterDbAskDeleteOld {
            get { return ResourceManager.GetString("RouterDbAskDeleteOld", resourceCulture); }
        }

        public static string RouterDbNoInstalledHint {
            get { return ResourceManager.GetString("RouterDbNoInstalledHint", resourceCulture); }
        }

        public static string SendBugReportParameter {
            get { return ResourceManager.GetString("SendBugReportParameter", resourceCulture); }
        }

        public static string SerialNo {
            get { return ResourceManager.GetString("SerialNo", resourceCulture); }
        }

        public static string SettingsCloudKeepCredentials {
            get { return ResourceManager.GetString("SettingsCloudKeepCredentials", resourceCulture); }
        }

        public static string SettingsNaviAutoRecalc {
            get { return ResourceManager.GetString("SettingsNaviAutoRecalc", resourceCulture); }
        }

        public static string SettingsXplorerTextTreelWrapping {
            get { return ResourceManager.GetString("SettingsXplorerTextTreelWrapping", resourceCulture); }
        }

        public static string SortAZ {
            get { return ResourceManager.GetString("SortAZ", resourceCulture); }
        }

        public static string SortNewer {
            get { return ResourceManager.GetString("SortNewer", resourceCulture); }
        }

        public static string SortOlder {
            get { return ResourceManager.GetString("SortOlder", resourceCulture); }
        }

        public static string SortZA {
            get { return ResourceManager.GetString("SortZA", resourceCulture); }
        }

        public static string TextAccount {
            get { return ResourceManager.GetString("TextAccount", resourceCulture); }
        }

        public static string TextAddress {
            get { return ResourceManager.GetString("TextAddress", resourceCulture); }
        }

        public static string TextAll {
            get { return ResourceManager.GetString("TextAll", resourceCulture); }
        }

        public static string TextArea {
            get { return ResourceManager.GetString("TextArea", resourceCulture); }
        }

        public static string TextAutomaticMapscaling {
            get { return ResourceManager.GetString("TextAutomaticMapscaling", resourceCulture); }
        }

        public static string TextCancelled {
            get { return ResourceManager.GetString("TextCancelled", resourceCulture); }
        }

        public static string TextCount {
            get { return ResourceManager.GetString("TextCount", resourceCulture); }
        }

        public static string TextDbCat {
            get { return ResourceManager.GetString("TextDbCat", resourceCulture); }
        }

        public static string TextDbCats {
            get { return ResourceManager.GetString("TextDbCats", resourceCulture); }
        }

        public static string TextDbDb {
            get { return ResourceManager.GetString("TextDbDb", resourceCulture); }
        }

        public static string TextDbDbs {
            get { return ResourceManager.GetString("TextDbDbs", resourceCulture); }
        }

        public static string TextDbDrawing {
            get { return ResourceManager.GetString("TextDbDrawing", resourceCulture); }
        }

        public static string TextDbDrawings {
            get { return ResourceManager.GetString("TextDbDrawings", resourceCulture); }
        }

        public static string TextDbFolder {
            get { return ResourceManager.GetString("TextDbFolder", resourceCulture); }
        }

        public static string TextDbFolders {
            get { return ResourceManager.GetString("TextDbFolders", resourceCulture); }
        }

        public static string TextDbMap {
            get { return ResourceManager.GetString("TextDbMap", resourceCulture); }
        }

        public static string TextDbMaps {
            get { return ResourceManager.GetString("TextDbMaps", resourceCulture); }
        }

        public static string TextDbMy {
            get { return ResourceManager.GetString("TextDbMy", resourceCulture); }
        }

        public static string TextDbProject {
            get { return ResourceManager.GetString("TextDbProject", resourceCulture); }
        }

        public static string TextDbProjects {
            get { return ResourceManager.GetString("TextDbProjects", resourceCulture); }
        }

        public static string TextDbRecord {
            get { return ResourceManager.GetString("TextDbRecord", resourceCulture); }
        }

        public static string TextDbRecords {
            get { return ResourceManager.GetString("TextDbRecords", resourceCulture); }
        }

        public static string TextDbRoute {
            get { return ResourceManager.GetString("TextDbRoute", resourceCulture); }
        }

        public static string TextDbRoutes {
            get { return ResourceManager.GetString("TextDbRoutes", resourceCulture); }
        }

        public static string TextDbRouteWP {
            get { return ResourceManager.GetString("TextDbRouteWP", resourceCulture); }
        }

        public static string TextDbRouteWPs {
            get { return ResourceManager.GetString("TextDbRouteWPs", resourceCulture); }
        }

        public static string TextDbTable {
            get { return ResourceManager.GetString("TextDbTable", resourceCulture); }
        }

        public static string TextDbTrack {
            get { return ResourceManager.GetString("TextDbTrack", resourceCulture); }
        }

        public static string TextDbTrackpoint {
            get { return ResourceManager.GetString("TextDbTrackpoint", resourceCulture); }
        }

        public static string TextDbTrackpoints {
            get { return ResourceManager.GetString("TextDbTrackpoints", resourceCulture); }
        }

        public static string TextDbTracks {
            get { return ResourceManager.GetString("TextDbTracks", resourceCulture); }
        }

        public static string TextDbWp {
            get { return ResourceManager.GetString("TextDbWp", resourceCulture); }
        }

        public static string TextDbWps {
            get { return ResourceManager.GetString("TextDbWps", resourceCulture); }
        }

        public static string TextDevice {
            get { return ResourceManager.GetString("TextDevice", resourceCulture); }
        }

        public static string TextDeviceName {
            get { return ResourceManager.GetString("TextDeviceName", resourceCulture); }
        }

        public static string TextDevices {
            get { return ResourceManager.GetString("TextDevices", resourceCulture); }
        }

        public static string TextDuplicate {
            get { return ResourceManager.GetString("TextDuplicate", resourceCulture); }
        }

        public static string TextDuration {
            get { return ResourceManager.GetString("TextDuration", resourceCulture); }
        }

        public static string TextEmpty {
            get { return ResourceManager.GetString("TextEmpty", resourceCulture); }
        }

        public static string TextFile {
            get { return ResourceManager.GetString("TextFile", resourceCulture); }
        }

        public static string TextFiles {
            get { return ResourceManager.GetString("TextFiles", resourceCulture); }
        }

        public static string TextLength {
            get { return ResourceManager.GetString("TextLength", resourceCulture); }
        }

        public static string TextLoginEmail {
            get { return ResourceManager.GetString("TextLoginEmail", resourceCulture); }
        }

        public static string TextLoginPassword {
            get { return ResourceManager.GetString("TextLoginPassword", resourceCulture); }
        }

        public static string TextLoginUsername {
            get { return ResourceManager.GetString("TextLoginUsername", resourceCulture); }
        }

        public static string TextNewFolder {
            get { return ResourceManager.GetString("TextNewFolder", resourceCulture); }
        }

        public static string TextNewMap {
            get { return ResourceManager.GetString("TextNewMap", resourceCulture); }
        }

        public static string TextNewProject {
            get { return ResourceManager.GetString("TextNewProject", resourceCulture); }
        }

        public static string TextNewRoute {
            get { return ResourceManager.GetString("TextNewRoute", resourceCulture); }
        }

        public static string TextNewRouteWP {
            get { return ResourceManager.GetString("TextNewRouteWP", resourceCulture); }
        }

        public static string TextNewTable {
            get { return ResourceManager.GetString("TextNewTable", resourceCulture); }
        }

        public static string TextNewTableMap {
            get { return ResourceManager.GetString("TextNewTableMap", resourceCulture); }
        }

        public static string TextNewTableProject {
            get { return ResourceManager.GetString("TextNewTableProject", resourceCulture); }
        }

        public static string TextNewTableRoute {
            get { return ResourceManager.GetString("TextNewTableRoute", resourceCulture); }
        }

        public static string TextNewTableTrack {
            get { return ResourceManager.GetString("TextNewTableTrack", resourceCulture); }
        }

        public static string TextNewTableWp {
            get { return ResourceManager.GetString("TextNewTableWp", resourceCulture); }
        }

        public static string TextNewTrack {
            get { return ResourceManager.GetString("TextNewTrack", resourceCulture); }
        }

        public static string TextNewWp {
            get { return ResourceManager.GetString("TextNewWp", resourceCulture); }
        }

        public static string TextNoGpsPosition {
            get { return ResourceManager.GetString("TextNoGpsPosition", resourceCulture); }
        }

        public static string TextNone {
            get { return ResourceManager.GetString("TextNone", resourceCulture); }
        }

        public static string TextNotFound {
            get { return ResourceManager.GetString("TextNotFound", resourceCulture); }
        }

        public static string TextPackage {
            get { return ResourceManager.GetString("TextPackage", resourceCulture); }
        }

        public static string TextPackages {
            get { return ResourceManager.GetString("TextPackages", resourceCulture); }
        }

        public static string TextSqlitedb {
            get { return ResourceManager.GetString("TextSqlitedb", resourceCulture); }
        }

        public static string UpdatePreRelease {
            get { return ResourceManager.GetString("UpdatePreRelease", resourceCulture); }
        }

        public static string UserSecrets {
            get { return ResourceManager.GetString("UserSecrets", resourceCulture); }
        }

        public static string XAppSettings {
            get { return ResourceManager.GetString("XAppSettings", resourceCulture); }
        }

        public static string XPlorerSettings {
            get { return ResourceManager.GetString("XPlorerSettings", resourceCulture); }
        }
    }
}
