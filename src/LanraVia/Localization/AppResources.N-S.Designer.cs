namespace LanraVia.Localization {
    public partial class AppResources {
        
        public static string NaviTrackBack {
            get {
                return ResourceManager.GetString("NaviTrackBack", resourceCulture);
            }
        }
        
        public static string NaviWaitingFix {
            get {
                return ResourceManager.GetString("NaviWaitingFix", resourceCulture);
            }
        }
        
        public static string NewCloudConnection {
            get {
                return ResourceManager.GetString("NewCloudConnection", resourceCulture);
            }
        }
        
        public static string NewMarkDrawHint {
            get {
                return ResourceManager.GetString("NewMarkDrawHint", resourceCulture);
            }
        }
        
        public static string NewMarkHint {
            get {
                return ResourceManager.GetString("NewMarkHint", resourceCulture);
            }
        }
        
        public static string NewMarkHintCursor {
            get {
                return ResourceManager.GetString("NewMarkHintCursor", resourceCulture);
            }
        }
        
        public static string NewMarkHintLocation {
            get {
                return ResourceManager.GetString("NewMarkHintLocation", resourceCulture);
            }
        }
        
        public static string NewQvmConnection {
            get {
                return ResourceManager.GetString("NewQvmConnection", resourceCulture);
            }
        }
        
        public static string OnlineMapsAdded {
            get {
                return ResourceManager.GetString("OnlineMapsAdded", resourceCulture);
            }
        }
        
        public static string OpenWebpage {
            get {
                return ResourceManager.GetString("OpenWebpage", resourceCulture);
            }
        }
        
        public static string OptionAvoidFerries {
            get {
                return ResourceManager.GetString("OptionAvoidFerries", resourceCulture);
            }
        }
        
        public static string OptionAvoidHighway {
            get {
                return ResourceManager.GetString("OptionAvoidHighway", resourceCulture);
            }
        }
        
        public static string OptionAvoidToll {
            get {
                return ResourceManager.GetString("OptionAvoidToll", resourceCulture);
            }
        }
        
        public static string PackageDeleteMessage {
            get {
                return ResourceManager.GetString("PackageDeleteMessage", resourceCulture);
            }
        }
        
        public static string PackageDownload {
            get {
                return ResourceManager.GetString("PackageDownload", resourceCulture);
            }
        }
        
        public static string PackageDownloadHint {
            get {
                return ResourceManager.GetString("PackageDownloadHint", resourceCulture);
            }
        }
        
        public static string PackageImport {
            get {
                return ResourceManager.GetString("PackageImport", resourceCulture);
            }
        }
        
        public static string PackageInstallHint {
            get {
                return ResourceManager.GetString("PackageInstallHint", resourceCulture);
            }
        }
        
        public static string PackageInstallMenu {
            get {
                return ResourceManager.GetString("PackageInstallMenu", resourceCulture);
            }
        }
        
        public static string PackageInstallNo {
            get {
                return ResourceManager.GetString("PackageInstallNo", resourceCulture);
            }
        }
        
        public static string PackageUpdatesAvailable {
            get {
                return ResourceManager.GetString("PackageUpdatesAvailable", resourceCulture);
            }
        }
        
        public static string ParameterAlt {
            get {
                return ResourceManager.GetString("ParameterAlt", resourceCulture);
            }
        }
        
        public static string ParameterCacheOnly {
            get {
                return ResourceManager.GetString("ParameterCacheOnly", resourceCulture);
            }
        }
        
        public static string ParameterCacheServer {
            get {
                return ResourceManager.GetString("ParameterCacheServer", resourceCulture);
            }
        }
        
        public static string ParameterColor {
            get {
                return ResourceManager.GetString("ParameterColor", resourceCulture);
            }
        }
        
        public static string ParameterColorBackground {
            get {
                return ResourceManager.GetString("ParameterColorBackground", resourceCulture);
            }
        }
        
        public static string ParameterCourse {
            get {
                return ResourceManager.GetString("ParameterCourse", resourceCulture);
            }
        }
        
        public static string ParameterDate {
            get {
                return ResourceManager.GetString("ParameterDate", resourceCulture);
            }
        }
        
        public static string ParameterLat {
            get {
                return ResourceManager.GetString("ParameterLat", resourceCulture);
            }
        }
        
        public static string ParameterLineWidth {
            get {
                return ResourceManager.GetString("ParameterLineWidth", resourceCulture);
            }
        }
        
        public static string ParameterLon {
            get {
                return ResourceManager.GetString("ParameterLon", resourceCulture);
            }
        }
        
        public static string ParameterMapAutorefresh {
            get {
                return ResourceManager.GetString("ParameterMapAutorefresh", resourceCulture);
            }
        }
        
        public static string ParameterServerOnly {
            get {
                return ResourceManager.GetString("ParameterServerOnly", resourceCulture);
            }
        }
        
        public static string ParameterSpeed {
            get {
                return ResourceManager.GetString("ParameterSpeed", resourceCulture);
            }
        }
        
        public static string ParameterSymbolSize {
            get {
                return ResourceManager.GetString("ParameterSymbolSize", resourceCulture);
            }
        }
        
        public static string ParameterTime {
            get {
                return ResourceManager.GetString("ParameterTime", resourceCulture);
            }
        }
        
        public static string ParameterVisibleInMap {
            get {
                return ResourceManager.GetString("ParameterVisibleInMap", resourceCulture);
            }
        }
        
        public static string ParamNext {
            get {
                return ResourceManager.GetString("ParamNext", resourceCulture);
            }
        }
        
        public static string ParamNumber {
            get {
                return ResourceManager.GetString("ParamNumber", resourceCulture);
            }
        }
        
        public static string ParamTileWifi {
            get {
                return ResourceManager.GetString("ParamTileWifi", resourceCulture);
            }
        }
        
        public static string PlanNewRoute {
            get {
                return ResourceManager.GetString("PlanNewRoute", resourceCulture);
            }
        }
        
        public static string PlanNewTrack {
            get {
                return ResourceManager.GetString("PlanNewTrack", resourceCulture);
            }
        }
        
        public static string PlanNewWps {
            get {
                return ResourceManager.GetString("PlanNewWps", resourceCulture);
            }
        }
        
        public static string PleaseRestartApp {
            get {
                return ResourceManager.GetString("PleaseRestartApp", resourceCulture);
            }
        }
        
        public static string PleaseRestartAppSetting {
            get {
                return ResourceManager.GetString("PleaseRestartAppSetting", resourceCulture);
            }
        }
        
        public static string PmDrawOnlySelected {
            get {
                return ResourceManager.GetString("PmDrawOnlySelected", resourceCulture);
            }
        }
        
        public static string PmTextGroupByDatasource {
            get {
                return ResourceManager.GetString("PmTextGroupByDatasource", resourceCulture);
            }
        }
        
        public static string PmTextGroupByDatatype {
            get {
                return ResourceManager.GetString("PmTextGroupByDatatype", resourceCulture);
            }
        }
        
        public static string PmTextHighlightSelectedInMap {
            get {
                return ResourceManager.GetString("PmTextHighlightSelectedInMap", resourceCulture);
            }
        }
        
        public static string ProfileHintVehicleBicycle {
            get {
                return ResourceManager.GetString("ProfileHintVehicleBicycle", resourceCulture);
            }
        }
        
        public static string ProfileHintVehicleHiking {
            get {
                return ResourceManager.GetString("ProfileHintVehicleHiking", resourceCulture);
            }
        }
        
        public static string ProfileHintVehicleMotorcycleCurvy {
            get {
                return ResourceManager.GetString("ProfileHintVehicleMotorcycleCurvy", resourceCulture);
            }
        }
        
        public static string ProfileHintVehicleMoutainbike {
            get {
                return ResourceManager.GetString("ProfileHintVehicleMoutainbike", resourceCulture);
            }
        }
        
        public static string ProfileHintVehicleRacebike {
            get {
                return ResourceManager.GetString("ProfileHintVehicleRacebike", resourceCulture);
            }
        }
        
        public static string ProfileHintVehicleScooter {
            get {
                return ResourceManager.GetString("ProfileHintVehicleScooter", resourceCulture);
            }
        }
        
        public static string ProfileHintVehicleSmallTruck {
            get {
                return ResourceManager.GetString("ProfileHintVehicleSmallTruck", resourceCulture);
            }
        }
        
        public static string ProfileHintVehicleTruck {
            get {
                return ResourceManager.GetString("ProfileHintVehicleTruck", resourceCulture);
            }
        }
        
        public static string ProfileHintVehicleWalking {
            get {
                return ResourceManager.GetString("ProfileHintVehicleWalking", resourceCulture);
            }
        }
        
        public static string ProjectLoadError {
            get {
                return ResourceManager.GetString("ProjectLoadError", resourceCulture);
            }
        }
        
        public static string QmrEstimations {
            get {
                return ResourceManager.GetString("QmrEstimations", resourceCulture);
            }
        }
        
        public static string QmrHint {
            get {
                return ResourceManager.GetString("QmrHint", resourceCulture);
            }
        }
        
        public static string QmrMergePbfs {
            get {
                return ResourceManager.GetString("QmrMergePbfs", resourceCulture);
            }
        }
        
        public static string QmrNew {
            get {
                return ResourceManager.GetString("QmrNew", resourceCulture);
            }
        }
        
        public static string QmrParameterContracted {
            get {
                return ResourceManager.GetString("QmrParameterContracted", resourceCulture);
            }
        }
        
        public static string QmrSelectPbf {
            get {
                return ResourceManager.GetString("QmrSelectPbf", resourceCulture);
            }
        }
        
        public static string QmzKeyNoMatch {
            get {
                return ResourceManager.GetString("QmzKeyNoMatch", resourceCulture);
            }
        }
        
        public static string Qvc_addland {
            get {
                return ResourceManager.GetString("Qvc_addland", resourceCulture);
            }
        }
        
        public static string Qvc_alreadyincluded {
            get {
                return ResourceManager.GetString("Qvc_alreadyincluded", resourceCulture);
            }
        }
        
        public static string Qvc_createmap {
            get {
                return ResourceManager.GetString("Qvc_createmap", resourceCulture);
            }
        }
        
        public static string Qvc_createpackage {
            get {
                return ResourceManager.GetString("Qvc_createpackage", resourceCulture);
            }
        }
        
        public static string Qvc_createrouting {
            get {
                return ResourceManager.GetString("Qvc_createrouting", resourceCulture);
            }
        }
        
        public static string Qvc_draghint {
            get {
                return ResourceManager.GetString("Qvc_draghint", resourceCulture);
            }
        }
        
        public static string Qvc_labellanguages {
            get {
                return ResourceManager.GetString("Qvc_labellanguages", resourceCulture);
            }
        }
        
        public static string Qvc_notmixed {
            get {
                return ResourceManager.GetString("Qvc_notmixed", resourceCulture);
            }
        }
        
        public static string Qvc_routingsinglepbf {
            get {
                return ResourceManager.GetString("Qvc_routingsinglepbf", resourceCulture);
            }
        }
        
        public static string Qvc_shpadded {
            get {
                return ResourceManager.GetString("Qvc_shpadded", resourceCulture);
            }
        }
        
        public static string Qvc_shpnotfound {
            get {
                return ResourceManager.GetString("Qvc_shpnotfound", resourceCulture);
            }
        }
        
        public static string Qvc_sourcefiles {
            get {
                return ResourceManager.GetString("Qvc_sourcefiles", resourceCulture);
            }
        }
        
        public static string QvKeyMapexport {
            get {
                return ResourceManager.GetString("QvKeyMapexport", resourceCulture);
            }
        }
        
        public static string QvKeyMapexportHint {
            get {
                return ResourceManager.GetString("QvKeyMapexportHint", resourceCulture);
            }
        }
        
        public static string QvShopAccount {
            get {
                return ResourceManager.GetString("QvShopAccount", resourceCulture);
            }
        }
        
        public static string QvShopAccountHint {
            get {
                return ResourceManager.GetString("QvShopAccountHint", resourceCulture);
            }
        }
        
        public static string QvShopHint1 {
            get {
                return ResourceManager.GetString("QvShopHint1", resourceCulture);
            }
        }
        
        public static string QvShopLockedImportError {
            get {
                return ResourceManager.GetString("QvShopLockedImportError", resourceCulture);
            }
        }
        
        public static string QvShopMyDownloadsHint {
            get {
                return ResourceManager.GetString("QvShopMyDownloadsHint", resourceCulture);
            }
        }
        
        public static string QvShopMyMaps {
            get {
                return ResourceManager.GetString("QvShopMyMaps", resourceCulture);
            }
        }
        
        public static string QvShopMyPurchases {
            get {
                return ResourceManager.GetString("QvShopMyPurchases", resourceCulture);
            }
        }
        
        public static string QvShopOrder {
            get {
                return ResourceManager.GetString("QvShopOrder", resourceCulture);
            }
        }
        
        public static string QvShopOrderHint {
            get {
                return ResourceManager.GetString("QvShopOrderHint", resourceCulture);
            }
        }
        
        public static string QvShopResults {
            get {
                return ResourceManager.GetString("QvShopResults", resourceCulture);
            }
        }
        
        public static string Rastermaps {
            get {
                return ResourceManager.GetString("Rastermaps", resourceCulture);
            }
        }
        
        public static string RecordsDeleted {
            get {
                return ResourceManager.GetString("RecordsDeleted", resourceCulture);
            }
        }
        
        public static string RecordsSelected {
            get {
                return ResourceManager.GetString("RecordsSelected", resourceCulture);
            }
        }
        
        public static string RenameRouteHint {
            get {
                return ResourceManager.GetString("RenameRouteHint", resourceCulture);
            }
        }
        
        public static string RenameText {
            get {
                return ResourceManager.GetString("RenameText", resourceCulture);
            }
        }
        
        public static string RenumberPoints {
            get {
                return ResourceManager.GetString("RenumberPoints", resourceCulture);
            }
        }
        
        public static string RenumberPointsHint {
            get {
                return ResourceManager.GetString("RenumberPointsHint", resourceCulture);
            }
        }
        
        public static string ResourceFlowDirection {
            get {
                return ResourceManager.GetString("ResourceFlowDirection", resourceCulture);
            }
        }
        
        public static string ResourceLanguage {
            get {
                return ResourceManager.GetString("ResourceLanguage", resourceCulture);
            }
        }
        
        public static string RoundtripHint1 {
            get {
                return ResourceManager.GetString("RoundtripHint1", resourceCulture);
            }
        }
        
        public static string RoundtripNoStart {
            get {
                return ResourceManager.GetString("RoundtripNoStart", resourceCulture);
            }
        }
        
        public static string RoundtripSetStart {
            get {
                return ResourceManager.GetString("RoundtripSetStart", resourceCulture);
            }
        }
        
        public static string RouteCollapse {
            get {
                return ResourceManager.GetString("RouteCollapse", resourceCulture);
            }
        }
        
        public static string RouteNeedRecalc {
            get {
                return ResourceManager.GetString("RouteNeedRecalc", resourceCulture);
            }
        }
        
        public static string RouteOptimize {
            get {
                return ResourceManager.GetString("RouteOptimize", resourceCulture);
            }
        }
        
        public static string RouteOptimizeHint {
            get {
                return ResourceManager.GetString("RouteOptimizeHint", resourceCulture);
            }
        }
        
        public static string RouteOption {
            get {
                return ResourceManager.GetString("RouteOption", resourceCulture);
            }
        }
        
        public static string RouteRecalc {
            get {
                return ResourceManager.GetString("RouteRecalc", resourceCulture);
            }
        }
        
        public static string RouteRevert {
            get {
                return ResourceManager.GetString("RouteRevert", resourceCulture);
            }
        }
        
        public static string RtprocLabel {
            get {
                return ResourceManager.GetString("RtprocLabel", resourceCulture);
            }
        }
        
        public static string RtTooMuchStations {
            get {
                return ResourceManager.GetString("RtTooMuchStations", resourceCulture);
            }
        }
        
        public static string RwpDown {
            get {
                return ResourceManager.GetString("RwpDown", resourceCulture);
            }
        }
        
        public static string RwpUp {
            get {
                return ResourceManager.GetString("RwpUp", resourceCulture);
            }
        }
        
        public static string SarchErrorNoArea {
            get {
                return ResourceManager.GetString("SarchErrorNoArea", resourceCulture);
            }
        }
        
        public static string SaveAll {
            get {
                return ResourceManager.GetString("SaveAll", resourceCulture);
            }
        }
        
        public static string SaveAndExit {
            get {
                return ResourceManager.GetString("SaveAndExit", resourceCulture);
            }
        }
        
        public static string SaveRouteQuestion {
            get {
                return ResourceManager.GetString("SaveRouteQuestion", resourceCulture);
            }
        }
        
        public static string SaveRouteWp {
            get {
                return ResourceManager.GetString("SaveRouteWp", resourceCulture);
            }
        }
        
        public static string SaveRouteWpAsk {
            get {
                return ResourceManager.GetString("SaveRouteWpAsk", resourceCulture);
            }
        }
    }
}
