namespace LanraVia.Localization {
    public partial class AppResources {

        public static string TextPrint {
            get { return ResourceManager.GetString("TextPrint", resourceCulture); }
        }
        public static string TextProgress {
            get { return ResourceManager.GetString("TextProgress", resourceCulture); }
        }
        public static string TextProject {
            get { return ResourceManager.GetString("TextProject", resourceCulture); }
        }
        public static string TextPurchaseQvm {
            get { return ResourceManager.GetString("TextPurchaseQvm", resourceCulture); }
        }
        public static string TextReadonly {
            get { return ResourceManager.GetString("TextReadonly", resourceCulture); }
        }
        public static string TextRecent {
            get { return ResourceManager.GetString("TextRecent", resourceCulture); }
        }
        public static string TextRecordCreated {
            get { return ResourceManager.GetString("TextRecordCreated", resourceCulture); }
        }
        public static string TextRecordLastused {
            get { return ResourceManager.GetString("TextRecordLastused", resourceCulture); }
        }
        public static string TextRefresh {
            get { return ResourceManager.GetString("TextRefresh", resourceCulture); }
        }
        public static string TextRefreshSkyDrive {
            get { return ResourceManager.GetString("TextRefreshSkyDrive", resourceCulture); }
        }
        public static string TextRefreshWeather {
            get { return ResourceManager.GetString("TextRefreshWeather", resourceCulture); }
        }
        public static string TextRemoveFromMap {
            get { return ResourceManager.GetString("TextRemoveFromMap", resourceCulture); }
        }
        public static string TextRendertheme {
            get { return ResourceManager.GetString("TextRendertheme", resourceCulture); }
        }
        public static string TextResolution {
            get { return ResourceManager.GetString("TextResolution", resourceCulture); }
        }
        public static string TextRestore {
            get { return ResourceManager.GetString("TextRestore", resourceCulture); }
        }
        public static string TextRoads {
            get { return ResourceManager.GetString("TextRoads", resourceCulture); }
        }
        public static string TextRouteSummary {
            get { return ResourceManager.GetString("TextRouteSummary", resourceCulture); }
        }
        public static string TextSaveTrack {
            get { return ResourceManager.GetString("TextSaveTrack", resourceCulture); }
        }
        public static string TextSearch {
            get { return ResourceManager.GetString("TextSearch", resourceCulture); }
        }
        public static string TextSecondMap {
            get { return ResourceManager.GetString("TextSecondMap", resourceCulture); }
        }
        public static string TextSelectAddress {
            get { return ResourceManager.GetString("TextSelectAddress", resourceCulture); }
        }
        public static string TextSelectCloud {
            get { return ResourceManager.GetString("TextSelectCloud", resourceCulture); }
        }
        public static string TextSelection {
            get { return ResourceManager.GetString("TextSelection", resourceCulture); }
        }
        public static string TextSelectList {
            get { return ResourceManager.GetString("TextSelectList", resourceCulture); }
        }
        public static string TextSend {
            get { return ResourceManager.GetString("TextSend", resourceCulture); }
        }
        public static string TextSendMyStatus {
            get { return ResourceManager.GetString("TextSendMyStatus", resourceCulture); }
        }
        public static string TextSendToSomeone {
            get { return ResourceManager.GetString("TextSendToSomeone", resourceCulture); }
        }
        public static string TextShare {
            get { return ResourceManager.GetString("TextShare", resourceCulture); }
        }
        public static string TextShareAccess {
            get { return ResourceManager.GetString("TextShareAccess", resourceCulture); }
        }
        public static string TextShared {
            get { return ResourceManager.GetString("TextShared", resourceCulture); }
        }
        public static string TextShowInDb {
            get { return ResourceManager.GetString("TextShowInDb", resourceCulture); }
        }
        public static string TextShowInMap {
            get { return ResourceManager.GetString("TextShowInMap", resourceCulture); }
        }
        public static string TextShowOnDisc {
            get { return ResourceManager.GetString("TextShowOnDisc", resourceCulture); }
        }
        public static string TextSignedIn {
            get { return ResourceManager.GetString("TextSignedIn", resourceCulture); }
        }
        public static string TextSignIn {
            get { return ResourceManager.GetString("TextSignIn", resourceCulture); }
        }
        public static string TextSignOut {
            get { return ResourceManager.GetString("TextSignOut", resourceCulture); }
        }
        public static string TextSize {
            get { return ResourceManager.GetString("TextSize", resourceCulture); }
        }
        public static string TextSubscription {
            get { return ResourceManager.GetString("TextSubscription", resourceCulture); }
        }
        public static string TextSuccess {
            get { return ResourceManager.GetString("TextSuccess", resourceCulture); }
        }
        public static string TextSuccessItunes {
            get { return ResourceManager.GetString("TextSuccessItunes", resourceCulture); }
        }
        public static string TextSummary {
            get { return ResourceManager.GetString("TextSummary", resourceCulture); }
        }
        public static string TextSyncGeoJpg {
            get { return ResourceManager.GetString("TextSyncGeoJpg", resourceCulture); }
        }
        public static string TextTemperature {
            get { return ResourceManager.GetString("TextTemperature", resourceCulture); }
        }
        public static string TextTimezone {
            get { return ResourceManager.GetString("TextTimezone", resourceCulture); }
        }
        public static string TextToday {
            get { return ResourceManager.GetString("TextToday", resourceCulture); }
        }
        public static string TextTomorrow {
            get { return ResourceManager.GetString("TextTomorrow", resourceCulture); }
        }
        public static string TextToolbar {
            get { return ResourceManager.GetString("TextToolbar", resourceCulture); }
        }
        public static string TextTools {
            get { return ResourceManager.GetString("TextTools", resourceCulture); }
        }
        public static string TextTrackSummary {
            get { return ResourceManager.GetString("TextTrackSummary", resourceCulture); }
        }
        public static string TextTrackSummaryEx {
            get { return ResourceManager.GetString("TextTrackSummaryEx", resourceCulture); }
        }
        public static string TextTransparency {
            get { return ResourceManager.GetString("TextTransparency", resourceCulture); }
        }
        public static string TextTrashbin {
            get { return ResourceManager.GetString("TextTrashbin", resourceCulture); }
        }
        public static string TextUpdate {
            get { return ResourceManager.GetString("TextUpdate", resourceCulture); }
        }
        public static string TextUpOneLevel {
            get { return ResourceManager.GetString("TextUpOneLevel", resourceCulture); }
        }
        public static string TextUservalues {
            get { return ResourceManager.GetString("TextUservalues", resourceCulture); }
        }
        public static string TextVisitHomepage {
            get { return ResourceManager.GetString("TextVisitHomepage", resourceCulture); }
        }
        public static string TextVisitQvShop {
            get { return ResourceManager.GetString("TextVisitQvShop", resourceCulture); }
        }
        public static string TextWeather {
            get { return ResourceManager.GetString("TextWeather", resourceCulture); }
        }
        public static string TextWikiBrowser {
            get { return ResourceManager.GetString("TextWikiBrowser", resourceCulture); }
        }
        public static string TextWindow {
            get { return ResourceManager.GetString("TextWindow", resourceCulture); }
        }
        public static string TextWith {
            get { return ResourceManager.GetString("TextWith", resourceCulture); }
        }
        public static string TextYesterday {
            get { return ResourceManager.GetString("TextYesterday", resourceCulture); }
        }
        public static string TextZoomInMap {
            get { return ResourceManager.GetString("TextZoomInMap", resourceCulture); }
        }
        public static string TextZoomScale {
            get { return ResourceManager.GetString("TextZoomScale", resourceCulture); }
        }
        public static string ThisIsA {
            get { return ResourceManager.GetString("ThisIsA", resourceCulture); }
        }
        public static string TimePhrases {
            get { return ResourceManager.GetString("TimePhrases", resourceCulture); }
        }
        public static string TimePhrasesOne {
            get { return ResourceManager.GetString("TimePhrasesOne", resourceCulture); }
        }
        public static string TourenfahrerAboInput {
            get { return ResourceManager.GetString("TourenfahrerAboInput", resourceCulture); }
        }
        public static string TracklogResolution {
            get { return ResourceManager.GetString("TracklogResolution", resourceCulture); }
        }
        public static string TracklogResolutionFine {
            get { return ResourceManager.GetString("TracklogResolutionFine", resourceCulture); }
        }
        public static string TracklogResolutionFull {
            get { return ResourceManager.GetString("TracklogResolutionFull", resourceCulture); }
        }
        public static string TracklogResolutionLow {
            get { return ResourceManager.GetString("TracklogResolutionLow", resourceCulture); }
        }
        public static string TracklogResolutionMed {
            get { return ResourceManager.GetString("TracklogResolutionMed", resourceCulture); }
        }
        public static string TrackpointDots {
            get { return ResourceManager.GetString("TrackpointDots", resourceCulture); }
        }
        public static string TrackRevert {
            get { return ResourceManager.GetString("TrackRevert", resourceCulture); }
        }
        public static string TrprocLabel {
            get { return ResourceManager.GetString("TrprocLabel", resourceCulture); }
        }
        public static string TrprocReduce {
            get { return ResourceManager.GetString("TrprocReduce", resourceCulture); }
        }
        public static string TrprocResolution {
            get { return ResourceManager.GetString("TrprocResolution", resourceCulture); }
        }
        public static string UILanguage {
            get { return ResourceManager.GetString("UILanguage", resourceCulture); }
        }
        public static string UnSelectAll {
            get { return ResourceManager.GetString("UnSelectAll", resourceCulture); }
        }
        public static string UpdateEndAndInstall {
            get { return ResourceManager.GetString("UpdateEndAndInstall", resourceCulture); }
        }
        public static string UpdateReadyToInstall {
            get { return ResourceManager.GetString("UpdateReadyToInstall", resourceCulture); }
        }
        public static string UseThisWp {
            get { return ResourceManager.GetString("UseThisWp", resourceCulture); }
        }
        public static string Vectormaps {
            get { return ResourceManager.GetString("Vectormaps", resourceCulture); }
        }
        public static string VoiceNow {
            get { return ResourceManager.GetString("VoiceNow", resourceCulture); }
        }
        public static string VoiceTest {
            get { return ResourceManager.GetString("VoiceTest", resourceCulture); }
        }
        public static string Weather1 {
            get { return ResourceManager.GetString("Weather1", resourceCulture); }
        }
        public static string Weather2 {
            get { return ResourceManager.GetString("Weather2", resourceCulture); }
        }
        public static string Weather3 {
            get { return ResourceManager.GetString("Weather3", resourceCulture); }
        }
        public static string Weather4 {
            get { return ResourceManager.GetString("Weather4", resourceCulture); }
        }
        public static string Weather5 {
            get { return ResourceManager.GetString("Weather5", resourceCulture); }
        }
        public static string Win10AccessOk {
            get { return ResourceManager.GetString("Win10AccessOk", resourceCulture); }
        }
        public static string Win10Importfolder {
            get { return ResourceManager.GetString("Win10Importfolder", resourceCulture); }
        }
        public static string WinLocationPermissionHint {
            get { return ResourceManager.GetString("WinLocationPermissionHint", resourceCulture); }
        }
    }
}
