namespace LanraVia.Localization {
    public partial class AppResources {
        
        public static string MainPageTitle {
            get {
                return ResourceManager.GetString("MainPageTitle", resourceCulture);
            }
        }
        
        public static string MainSettingsPageTitle {
            get {
                return ResourceManager.GetString("MainSettingsPageTitle", resourceCulture);
            }
        }
        
        public static string MapCartographicModeAerial {
            get {
                return ResourceManager.GetString("MapCartographicModeAerial", resourceCulture);
            }
        }
        
        public static string MapCartographicModeHybrid {
            get {
                return ResourceManager.GetString("MapCartographicModeHybrid", resourceCulture);
            }
        }
        
        public static string MapCartographicModeRoad {
            get {
                return ResourceManager.GetString("MapCartographicModeRoad", resourceCulture);
            }
        }
        
        public static string MapCartographicModeTerrain {
            get {
                return ResourceManager.GetString("MapCartographicModeTerrain", resourceCulture);
            }
        }
        
        public static string MapChooserPageTitle {
            get {
                return ResourceManager.GetString("MapChooserPageTitle", resourceCulture);
            }
        }
        
        public static string MapContentPageTitle {
            get {
                return ResourceManager.GetString("MapContentPageTitle", resourceCulture);
            }
        }
        
        public static string MapDisplayLandmarks {
            get {
                return ResourceManager.GetString("MapDisplayLandmarks", resourceCulture);
            }
        }
        
        public static string MapDisplayPedestrian {
            get {
                return ResourceManager.GetString("MapDisplayPedestrian", resourceCulture);
            }
        }
        
        public static string MapDisplayTraffic {
            get {
                return ResourceManager.GetString("MapDisplayTraffic", resourceCulture);
            }
        }
        
        public static string MapExportHint {
            get {
                return ResourceManager.GetString("MapExportHint", resourceCulture);
            }
        }
        
        public static string MapHideMaps {
            get {
                return ResourceManager.GetString("MapHideMaps", resourceCulture);
            }
        }
        
        public static string MapHideRoutes {
            get {
                return ResourceManager.GetString("MapHideRoutes", resourceCulture);
            }
        }
        
        public static string MapHideTracks {
            get {
                return ResourceManager.GetString("MapHideTracks", resourceCulture);
            }
        }
        
        public static string MapHideWPs {
            get {
                return ResourceManager.GetString("MapHideWPs", resourceCulture);
            }
        }
        
        public static string MapPageTitle {
            get {
                return ResourceManager.GetString("MapPageTitle", resourceCulture);
            }
        }
        
        public static string MapScale {
            get {
                return ResourceManager.GetString("MapScale", resourceCulture);
            }
        }
        
        public static string MapScale1 {
            get {
                return ResourceManager.GetString("MapScale1", resourceCulture);
            }
        }
        
        public static string MapScaleHint {
            get {
                return ResourceManager.GetString("MapScaleHint", resourceCulture);
            }
        }
        
        public static string MapSettingAlwaysAskParameter {
            get {
                return ResourceManager.GetString("MapSettingAlwaysAskParameter", resourceCulture);
            }
        }
        
        public static string MapSettingAnimation {
            get {
                return ResourceManager.GetString("MapSettingAnimation", resourceCulture);
            }
        }
        
        public static string MapSettingColormodeDark {
            get {
                return ResourceManager.GetString("MapSettingColormodeDark", resourceCulture);
            }
        }
        
        public static string MapSettingGlobalScalefactor {
            get {
                return ResourceManager.GetString("MapSettingGlobalScalefactor", resourceCulture);
            }
        }
        
        public static string MapSettingHeadingUp {
            get {
                return ResourceManager.GetString("MapSettingHeadingUp", resourceCulture);
            }
        }
        
        public static string MapSettingPitch60 {
            get {
                return ResourceManager.GetString("MapSettingPitch60", resourceCulture);
            }
        }
        
        public static string MapSettingRememberActivetMapView {
            get {
                return ResourceManager.GetString("MapSettingRememberActivetMapView", resourceCulture);
            }
        }
        
        public static string MapSettingReverseMouseWheel {
            get {
                return ResourceManager.GetString("MapSettingReverseMouseWheel", resourceCulture);
            }
        }
        
        public static string MapSettingsCursorAddress {
            get {
                return ResourceManager.GetString("MapSettingsCursorAddress", resourceCulture);
            }
        }
        
        public static string MapSettingsDisplayCenterCoords {
            get {
                return ResourceManager.GetString("MapSettingsDisplayCenterCoords", resourceCulture);
            }
        }
        
        public static string MapSettingsPageTitle {
            get {
                return ResourceManager.GetString("MapSettingsPageTitle", resourceCulture);
            }
        }
        
        public static string MapSettingZoomCentersCursor {
            get {
                return ResourceManager.GetString("MapSettingZoomCentersCursor", resourceCulture);
            }
        }
        
        public static string MapSettingZoomMarkAfterDrop {
            get {
                return ResourceManager.GetString("MapSettingZoomMarkAfterDrop", resourceCulture);
            }
        }
        
        public static string MarkNotFoundError {
            get {
                return ResourceManager.GetString("MarkNotFoundError", resourceCulture);
            }
        }
        
        public static string MarkScaleHint {
            get {
                return ResourceManager.GetString("MarkScaleHint", resourceCulture);
            }
        }
        
        public static string MarksDefault {
            get {
                return ResourceManager.GetString("MarksDefault", resourceCulture);
            }
        }
        
        public static string MarksDefaultHint {
            get {
                return ResourceManager.GetString("MarksDefaultHint", resourceCulture);
            }
        }
        
        public static string MarksPageTitle {
            get {
                return ResourceManager.GetString("MarksPageTitle", resourceCulture);
            }
        }
        
        public static string MarksSetAsDefault {
            get {
                return ResourceManager.GetString("MarksSetAsDefault", resourceCulture);
            }
        }
        
        public static string MarksShowname {
            get {
                return ResourceManager.GetString("MarksShowname", resourceCulture);
            }
        }
        
        public static string MenuAbout {
            get {
                return ResourceManager.GetString("MenuAbout", resourceCulture);
            }
        }
        
        public static string MenuEdit {
            get {
                return ResourceManager.GetString("MenuEdit", resourceCulture);
            }
        }
        
        public static string MenuFile {
            get {
                return ResourceManager.GetString("MenuFile", resourceCulture);
            }
        }
        
        public static string MenuQuit {
            get {
                return ResourceManager.GetString("MenuQuit", resourceCulture);
            }
        }
        
        public static string MenuShowAllMap {
            get {
                return ResourceManager.GetString("MenuShowAllMap", resourceCulture);
            }
        }
        
        public static string MenuView {
            get {
                return ResourceManager.GetString("MenuView", resourceCulture);
            }
        }
        
        public static string MessageClearActivelog {
            get {
                return ResourceManager.GetString("MessageClearActivelog", resourceCulture);
            }
        }
        
        public static string MessageClearDatabase {
            get {
                return ResourceManager.GetString("MessageClearDatabase", resourceCulture);
            }
        }
        
        public static string MessageCloseQvm {
            get {
                return ResourceManager.GetString("MessageCloseQvm", resourceCulture);
            }
        }
        
        public static string MessageCutItems {
            get {
                return ResourceManager.GetString("MessageCutItems", resourceCulture);
            }
        }
        
        public static string MessageDatabaseName {
            get {
                return ResourceManager.GetString("MessageDatabaseName", resourceCulture);
            }
        }
        
        public static string MessageDeleteDatabase {
            get {
                return ResourceManager.GetString("MessageDeleteDatabase", resourceCulture);
            }
        }
        
        public static string MessageDeleteItems {
            get {
                return ResourceManager.GetString("MessageDeleteItems", resourceCulture);
            }
        }
        
        public static string MessageDeleteItemsFromDb {
            get {
                return ResourceManager.GetString("MessageDeleteItemsFromDb", resourceCulture);
            }
        }
        
        public static string MessageDeleteRwp {
            get {
                return ResourceManager.GetString("MessageDeleteRwp", resourceCulture);
            }
        }
        
        public static string MessageDownloadFull {
            get {
                return ResourceManager.GetString("MessageDownloadFull", resourceCulture);
            }
        }
        
        public static string MessageExistsOverwrite {
            get {
                return ResourceManager.GetString("MessageExistsOverwrite", resourceCulture);
            }
        }
        
        public static string MessageFileExists {
            get {
                return ResourceManager.GetString("MessageFileExists", resourceCulture);
            }
        }
        
        public static string MessageFileNotFound {
            get {
                return ResourceManager.GetString("MessageFileNotFound", resourceCulture);
            }
        }
        
        public static string MessageMaxDatabases {
            get {
                return ResourceManager.GetString("MessageMaxDatabases", resourceCulture);
            }
        }
        
        public static string MessageNewCursorroute {
            get {
                return ResourceManager.GetString("MessageNewCursorroute", resourceCulture);
            }
        }
        
        public static string MessageNewDatabase {
            get {
                return ResourceManager.GetString("MessageNewDatabase", resourceCulture);
            }
        }
        
        public static string MessageNoSpace {
            get {
                return ResourceManager.GetString("MessageNoSpace", resourceCulture);
            }
        }
        
        public static string MessageNoUndo {
            get {
                return ResourceManager.GetString("MessageNoUndo", resourceCulture);
            }
        }
        
        public static string MessageRemoveRwp {
            get {
                return ResourceManager.GetString("MessageRemoveRwp", resourceCulture);
            }
        }
        
        public static string MessageRoutingHint {
            get {
                return ResourceManager.GetString("MessageRoutingHint", resourceCulture);
            }
        }
        
        public static string MessagesActivate {
            get {
                return ResourceManager.GetString("MessagesActivate", resourceCulture);
            }
        }
        
        public static string MessageSaveActivelog {
            get {
                return ResourceManager.GetString("MessageSaveActivelog", resourceCulture);
            }
        }
        
        public static string MessageSdcardMissing {
            get {
                return ResourceManager.GetString("MessageSdcardMissing", resourceCulture);
            }
        }
        
        public static string MessageSetCursor {
            get {
                return ResourceManager.GetString("MessageSetCursor", resourceCulture);
            }
        }
        
        public static string MessageSetCursor1 {
            get {
                return ResourceManager.GetString("MessageSetCursor1", resourceCulture);
            }
        }
        
        public static string MessageTestExpired {
            get {
                return ResourceManager.GetString("MessageTestExpired", resourceCulture);
            }
        }
        
        public static string MessageUndoTrash {
            get {
                return ResourceManager.GetString("MessageUndoTrash", resourceCulture);
            }
        }
        
        public static string MessNoPointsNav {
            get {
                return ResourceManager.GetString("MessNoPointsNav", resourceCulture);
            }
        }
        
        public static string MessNoPointsShow {
            get {
                return ResourceManager.GetString("MessNoPointsShow", resourceCulture);
            }
        }
        
        public static string More {
            get {
                return ResourceManager.GetString("More", resourceCulture);
            }
        }
        
        public static string MoreInfosOnline {
            get {
                return ResourceManager.GetString("MoreInfosOnline", resourceCulture);
            }
        }
        
        public static string MoveNewRWP {
            get {
                return ResourceManager.GetString("MoveNewRWP", resourceCulture);
            }
        }
        
        public static string MoveToCursor {
            get {
                return ResourceManager.GetString("MoveToCursor", resourceCulture);
            }
        }
        
        public static string MyLocation {
            get {
                return ResourceManager.GetString("MyLocation", resourceCulture);
            }
        }
        
        public static string NaviAdjustRbDist {
            get {
                return ResourceManager.GetString("NaviAdjustRbDist", resourceCulture);
            }
        }
        
        public static string NaviAdjustRbMessage {
            get {
                return ResourceManager.GetString("NaviAdjustRbMessage", resourceCulture);
            }
        }
        
        public static string NaviAskPending {
            get {
                return ResourceManager.GetString("NaviAskPending", resourceCulture);
            }
        }
        
        public static string NaviBackAlready {
            get {
                return ResourceManager.GetString("NaviBackAlready", resourceCulture);
            }
        }
        
        public static string NaviBackStillAtStart {
            get {
                return ResourceManager.GetString("NaviBackStillAtStart", resourceCulture);
            }
        }
        
        public static string NaviCalculating {
            get {
                return ResourceManager.GetString("NaviCalculating", resourceCulture);
            }
        }
        
        public static string NaviCancelRecalc {
            get {
                return ResourceManager.GetString("NaviCancelRecalc", resourceCulture);
            }
        }
        
        public static string NaviDistance {
            get {
                return ResourceManager.GetString("NaviDistance", resourceCulture);
            }
        }
        
        public static string NaviFontSizeFactor {
            get {
                return ResourceManager.GetString("NaviFontSizeFactor", resourceCulture);
            }
        }
        
        public static string NaviGoBack {
            get {
                return ResourceManager.GetString("NaviGoBack", resourceCulture);
            }
        }
        
        public static string NaviLineofsight {
            get {
                return ResourceManager.GetString("NaviLineofsight", resourceCulture);
            }
        }
        
        public static string NaviList {
            get {
                return ResourceManager.GetString("NaviList", resourceCulture);
            }
        }
        
        public static string NaviListHide {
            get {
                return ResourceManager.GetString("NaviListHide", resourceCulture);
            }
        }
        
        public static string NaviMessBasic {
            get {
                return ResourceManager.GetString("NaviMessBasic", resourceCulture);
            }
        }
        
        public static string NaviMessRecalc {
            get {
                return ResourceManager.GetString("NaviMessRecalc", resourceCulture);
            }
        }
        
        public static string NaviMessRouteLost {
            get {
                return ResourceManager.GetString("NaviMessRouteLost", resourceCulture);
            }
        }
        
        public static string NaviMessRouteNeedRecalc {
            get {
                return ResourceManager.GetString("NaviMessRouteNeedRecalc", resourceCulture);
            }
        }
        
        public static string NaviMessSkip {
            get {
                return ResourceManager.GetString("NaviMessSkip", resourceCulture);
            }
        }
        
        public static string NaviMessWrongDirection {
            get {
                return ResourceManager.GetString("NaviMessWrongDirection", resourceCulture);
            }
        }
        
        public static string NaviOptions {
            get {
                return ResourceManager.GetString("NaviOptions", resourceCulture);
            }
        }
        
        public static string NaviPageTitle {
            get {
                return ResourceManager.GetString("NaviPageTitle", resourceCulture);
            }
        }
        
        public static string NaviProfile {
            get {
                return ResourceManager.GetString("NaviProfile", resourceCulture);
            }
        }
        
        public static string NaviRecalc {
            get {
                return ResourceManager.GetString("NaviRecalc", resourceCulture);
            }
        }
        
        public static string NaviRouteBack {
            get {
                return ResourceManager.GetString("NaviRouteBack", resourceCulture);
            }
        }
        
        public static string NaviRoutingOptions {
            get {
                return ResourceManager.GetString("NaviRoutingOptions", resourceCulture);
            }
        }
        
        public static string NaviSkipRwp {
            get {
                return ResourceManager.GetString("NaviSkipRwp", resourceCulture);
            }
        }
        
        public static string NaviStartDriving {
            get {
                return ResourceManager.GetString("NaviStartDriving", resourceCulture);
            }
        }
        
        public static string NaviStartHint {
            get {
                return ResourceManager.GetString("NaviStartHint", resourceCulture);
            }
        }
        
        public static string NaviStartpoint {
            get {
                return ResourceManager.GetString("NaviStartpoint", resourceCulture);
            }
        }
        
        public static string NaviStartWalking {
            get {
                return ResourceManager.GetString("NaviStartWalking", resourceCulture);
            }
        }
        
        public static string NaviStations {
            get {
                return ResourceManager.GetString("NaviStations", resourceCulture);
            }
        }
        
        public static string NaviStop {
            get {
                return ResourceManager.GetString("NaviStop", resourceCulture);
            }
        }
        
        public static string NaviSymbol {
            get {
                return ResourceManager.GetString("NaviSymbol", resourceCulture);
            }
        }
        
        public static string NaviSymbolTip {
            get {
                return ResourceManager.GetString("NaviSymbolTip", resourceCulture);
            }
        }
        
        public static string NaviTextArrival {
            get {
                return ResourceManager.GetString("NaviTextArrival", resourceCulture);
            }
        }
        
        public static string NaviTextDest {
            get {
                return ResourceManager.GetString("NaviTextDest", resourceCulture);
            }
        }
        
        public static string NaviTextDests {
            get {
                return ResourceManager.GetString("NaviTextDests", resourceCulture);
            }
        }
        
        public static string NaviTextNext {
            get {
                return ResourceManager.GetString("NaviTextNext", resourceCulture);
            }
        }
        
        public static string NaviTextRoute {
            get {
                return ResourceManager.GetString("NaviTextRoute", resourceCulture);
            }
        }
        
        public static string NaviTextStopover {
            get {
                return ResourceManager.GetString("NaviTextStopover", resourceCulture);
            }
        }
    }
}
