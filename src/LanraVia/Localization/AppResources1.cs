namespace LanraVia.Localization {
    using System;
    
    
    /// <summary>
    ///   Eine stark typisierte Ressourcenklasse zum Suchen von lokalisierten Zeichenfolgen usw.
    /// </summary>
    public partial class AppResources {
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Jpg ähnelt.
        /// </summary>
        public static string enum_MapExportFormat_Raster_Jpg {
            // The key must match the resource entry name exactly, including case. Renaming the
            // property is harmless, but changing the string breaks the lookup.
            get {
                // Every getter in this class does a fresh lookup, so the text follows whatever
                // culture is in effect at the time of the call. If resourceCulture is null,
                // ResourceManager uses the current UI culture of the calling thread.
                return ResourceManager.GetString("enum_MapExportFormat_Raster_Jpg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Png 24 bit ähnelt.
        /// </summary>
        public static string enum_MapExportFormat_Raster_Png_24 {
            get {
                // If the key is missing from the requested culture, ResourceManager falls back
                // through the parent cultures to the neutral resources. It returns null only if no
                // culture has the key.
                return ResourceManager.GetString("enum_MapExportFormat_Raster_Png_24", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Cyterix ähnelt.
        /// </summary>
        public static string enum_MapExportFormat_Raster_Cyterix {
            get {
                return ResourceManager.GetString("enum_MapExportFormat_Raster_Cyterix", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Activated ähnelt.
        /// </summary>
        public static string enum_ModuleActivationStatus_Activated {
            get {
                // The enum_ModuleActivationStatus_* keys follow the pattern enum_, then the type
                // name, then the member name. Keep the key's spelling in step with any member it
                // labels.
                return ResourceManager.GetString("enum_ModuleActivationStatus_Activated", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Available ähnelt.
        /// </summary>
        public static string enum_ModuleActivationStatus_Available {
            get {
                return ResourceManager.GetString("enum_ModuleActivationStatus_Available", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Not activated ähnelt.
        /// </summary>
        public static string enum_ModuleActivationStatus_NotActivated {
            get {
                return ResourceManager.GetString("enum_ModuleActivationStatus_NotActivated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Not available ähnelt.
        /// </summary>
        public static string enum_ModuleActivationStatus_NotAvailable {
            get {
                return ResourceManager.GetString("enum_ModuleActivationStatus_NotAvailable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Useless ähnelt.
        /// </summary>
        public static string enum_ModuleActivationStatus_Useless {
            get {
                return ResourceManager.GetString("enum_ModuleActivationStatus_Useless", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Waiting ähnelt.
        /// </summary>
        public static string enum_ModuleActivationStatus_Waiting {
            get {
                return ResourceManager.GetString("enum_ModuleActivationStatus_Waiting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Avoid ferries ähnelt.
        /// </summary>
        public static string enum_MoreOptionFlags_OptionAvoidFerries {
            get {
                // The enum_MoreOptionFlags_* keys hold display labels only. The flag values live
                // outside this class, so changing the text here does not change any routing
                // behaviour.
                return ResourceManager.GetString("enum_MoreOptionFlags_OptionAvoidFerries", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Avoid highway ähnelt.
        /// </summary>
        public static string enum_MoreOptionFlags_OptionAvoidHighway {
            get {
                return ResourceManager.GetString("enum_MoreOptionFlags_OptionAvoidHighway", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Avoid narrow roads ähnelt.
        /// </summary>
        public static string enum_MoreOptionFlags_OptionAvoidNarrowRoads {
            get {
                return ResourceManager.GetString("enum_MoreOptionFlags_OptionAvoidNarrowRoads", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Avoid same road twice ähnelt.
        /// </summary>
        public static string enum_MoreOptionFlags_OptionAvoidSameRoadTwice {
            get {
                return ResourceManager.GetString("enum_MoreOptionFlags_OptionAvoidSameRoadTwice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Avoid toll ähnelt.
        /// </summary>
        public static string enum_MoreOptionFlags_OptionAvoidToll {
            get {
                return ResourceManager.GetString("enum_MoreOptionFlags_OptionAvoidToll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Load router db in memory ähnelt.
        /// </summary>
        public static string enum_MoreOptionFlags_OptionLoadRouterDbInMemory {
            get {
                // This label names a memory-loading option for the router database. Translations
                // should keep that meaning, because only the text changes here.
                return ResourceManager.GetString("enum_MoreOptionFlags_OptionLoadRouterDbInMemory", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Hiking ähnelt.
        /// </summary>
        public static string enum_OptionFlags_VehicleHiking {
            get {
                return ResourceManager.GetString("enum_OptionFlags_VehicleHiking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Motorcycle curvy ähnelt.
        /// </summary>
        public static string enum_OptionFlags_VehicleMotorcycleCurvy {
            get {
                return ResourceManager.GetString("enum_OptionFlags_VehicleMotorcycleCurvy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die MTB ähnelt.
        /// </summary>
        public static string enum_OptionFlags_VehicleMoutainbike {
            get {
                // The key spells "Moutainbike" without the second n. It must stay exactly as it is
                // in the resource file, or GetString returns null.
                return ResourceManager.GetString("enum_OptionFlags_VehicleMoutainbike", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Racebike ähnelt.
        /// </summary>
        public static string enum_OptionFlags_VehicleRacebike {
            get {
                return ResourceManager.GetString("enum_OptionFlags_VehicleRacebike", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Scooter ähnelt.
        /// </summary>
        public static string enum_OptionFlags_VehicleScooter {
            get {
                return ResourceManager.GetString("enum_OptionFlags_VehicleScooter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Small truck ähnelt.
        /// </summary>
        public static string enum_OptionFlags_VehicleSmallTruck {
            get {
                return ResourceManager.GetString("enum_OptionFlags_VehicleSmallTruck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Truck ähnelt.
        /// </summary>
        public static string enum_OptionFlags_VehicleTruck {
            get {
                return ResourceManager.GetString("enum_OptionFlags_VehicleTruck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Accommodation ähnelt.
        /// </summary>
        public static string enum_PoiGroup_Accommodation {
            get {
                return ResourceManager.GetString("enum_PoiGroup_Accommodation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die All ähnelt.
        /// </summary>
        public static string enum_PoiGroup_All {
            get {
                // "All" is one group label among the others. Nothing in this getter combines the
                // other groups.
                return ResourceManager.GetString("enum_PoiGroup_All", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Camping ähnelt.
        /// </summary>
        public static string enum_PoiGroup_Camping {
            get {
                return ResourceManager.GetString("enum_PoiGroup_Camping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die E_Charging ähnelt.
        /// </summary>
        public static string enum_PoiGroup_E_Charging {
            get {
                // The resource text contains an underscore. It is returned as stored, so GetString
                // applies no formatting.
                return ResourceManager.GetString("enum_PoiGroup_E_Charging", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Eating &amp; Drinking ähnelt.
        /// </summary>
        public static string enum_PoiGroup_Eating_Drinking {
            get {
                // The neutral text contains an ampersand, shown escaped in the XML summary. The
                // string returned holds a plain '&'.
                return ResourceManager.GetString("enum_PoiGroup_Eating_Drinking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Health &amp; Personal Care ähnelt.
        /// </summary>
        public static string enum_PoiGroup_Health {
            get {
                return ResourceManager.GetString("enum_PoiGroup_Health", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Money ähnelt.
        /// </summary>
        public static string enum_PoiGroup_Money {
            get {
                return ResourceManager.GetString("enum_PoiGroup_Money", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Parking ähnelt.
        /// </summary>
        public static string enum_PoiGroup_Parking {
            get {
                return ResourceManager.GetString("enum_PoiGroup_Parking", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Petrol Stations ähnelt.
        /// </summary>
        public static string enum_PoiGroup_Petrol {
            get {
                return ResourceManager.GetString("enum_PoiGroup_Petrol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Police ähnelt.
        /// </summary>
        public static string enum_PoiGroup_Police {
            get {
                return ResourceManager.GetString("enum_PoiGroup_Police", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Public Transport ähnelt.
        /// </summary>
        public static string enum_PoiGroup_Public_Transport {
            get {
                return ResourceManager.GetString("enum_PoiGroup_Public_Transport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Shopping ähnelt.
        /// </summary>
        public static string enum_PoiGroup_Shopping {
            get {
                return ResourceManager.GetString("enum_PoiGroup_Shopping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Toilets ähnelt.
        /// </summary>
        public static string enum_PoiGroup_Toilet {
            get {
                return ResourceManager.GetString("enum_PoiGroup_Toilet", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Imported ähnelt.
        /// </summary>
        public static string enum_ShopStatus_Imported {
            get {
                return ResourceManager.GetString("enum_ShopStatus_Imported", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Locked ähnelt.
        /// </summary>
        public static string enum_ShopStatus_Locked {
            get {
                return ResourceManager.GetString("enum_ShopStatus_Locked", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Ordered ähnelt.
        /// </summary>
        public static string enum_ShopStatus_Ordered {
            get {
                return ResourceManager.GetString("enum_ShopStatus_Ordered", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Payed ähnelt.
        /// </summary>
        public static string enum_ShopStatus_Payed {
            get {
                // The key keeps the spelling "Payed". Correcting it in code alone would break the
                // lookup.
                return ResourceManager.GetString("enum_ShopStatus_Payed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Storno ähnelt.
        /// </summary>
        public static string enum_ShopStatus_Storno {
            get {
                // The neutral text for this key is "Storno". The key and the text are taken as
                // they stand.
                return ResourceManager.GetString("enum_ShopStatus_Storno", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Disclaimer ähnelt.
        /// </summary>
        public static string enum_ViewOption_About {
            get {
                // The key says About, but the neutral text is "Disclaimer". The label shown comes
                // from the resource, not from the member name.
                return ResourceManager.GetString("enum_ViewOption_About", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Detection for devices ähnelt.
        /// </summary>
        public static string enum_ViewOption_Diagnose {
            get {
                // The key says Diagnose, but the neutral text reads "Detection for devices". The
                // two are not derived from each other.
                return ResourceManager.GetString("enum_ViewOption_Diagnose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Licensing ähnelt.
        /// </summary>
        public static string enum_ViewOption_License {
            get {
                return ResourceManager.GetString("enum_ViewOption_License", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Release notes ähnelt.
        /// </summary>
        public static string enum_ViewOption_ReleaseNotes {
            get {
                return ResourceManager.GetString("enum_ViewOption_ReleaseNotes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Error loading routing database file ähnelt.
        /// </summary>
        public static string ErrorLoadingRoutingDb {
            get {
                return ResourceManager.GetString("ErrorLoadingRoutingDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die No routing maps are installed. Please install some routing maps first. ähnelt.
        /// </summary>
        public static string ErrorNoRoutingfilesInstalled {
            get {
                // The text is one full sentence with its own punctuation, so callers can show it
                // without adding any.
                return ResourceManager.GetString("ErrorNoRoutingfilesInstalled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Expiration date: ähnelt.
        /// </summary>
        public static string ExpireDate {
            get {
                // The text ends with a colon. This suggests a value is appended after it, but
                // GetString itself adds nothing.
                return ResourceManager.GetString("ExpireDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Days: ähnelt.
        /// </summary>
        public static string ExpireDaysLeft {
            get {
                // The text ends in "Days:". Any count has to be appended by the caller, because no
                // format placeholder is present.
                return ResourceManager.GetString("ExpireDaysLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die App registration expired ähnelt.
        /// </summary>
        public static string ExpireExpired {
            get {
                return ResourceManager.GetString("ExpireExpired", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die App registration valid until ähnelt.
        /// </summary>
        public static string ExpireValidUntil {
            get {
                // There is no format placeholder here either. Any date must be concatenated after
                // the returned text.
                return ResourceManager.GetString("ExpireValidUntil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Fill up route points to route point limit ähnelt.
        /// </summary>
        public static string ExportFillupRoutepoints {
            get {
                // This is only a label. The route point limit it mentions is not defined or
                // enforced in this class.
                return ResourceManager.GetString("ExportFillupRoutepoints", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Show route limits in range map mode ähnelt.
        /// </summary>
        public static string ExportRouteCapabilities {
            get {
                return ResourceManager.GetString("ExportRouteCapabilities", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Scale at current zoom level ähnelt.
        /// </summary>
        public static string ExportScalePercentCurrent {
            get {
                return ResourceManager.GetString("ExportScalePercentCurrent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Separate files for multimedia markers ähnelt.
        /// </summary>
        public static string ExportSeparateFiles {
            get {
                return ResourceManager.GetString("ExportSeparateFiles", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Files ähnelt.
        /// </summary>
        public static string FilesPageTitle {
            get {
                return ResourceManager.GetString("FilesPageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Street city or Country ähnelt.
        /// </summary>
        public static string FindAddressHint {
            get {
                return ResourceManager.GetString("FindAddressHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Country to ähnelt.
        /// </summary>
        public static string FindAddressHint1 {
            get {
                return ResourceManager.GetString("FindAddressHint1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Search in all databases ähnelt.
        /// </summary>
        public static string FindAll {
            get {
                return ResourceManager.GetString("FindAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Search around center of map ähnelt.
        /// </summary>
        public static string FindAreaCenter {
            get {
                return ResourceManager.GetString("FindAreaCenter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Search around cursor position ähnelt.
        /// </summary>
        public static string FindAreaCursor {
            get {
                return ResourceManager.GetString("FindAreaCursor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Search around GPS location ähnelt.
        /// </summary>
        public static string FindAreaLocation {
            get {
                return ResourceManager.GetString("FindAreaLocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Find inside visible map range ähnelt.
        /// </summary>
        public static string FindAreaMapdetail {
            get {
                return ResourceManager.GetString("FindAreaMapdetail", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Search world wide ähnelt.
        /// </summary>
        public static string FindAreaWorld {
            get {
                return ResourceManager.GetString("FindAreaWorld", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Search... ähnelt.
        /// </summary>
        public static string FindBusy {
            get {
                return ResourceManager.GetString("FindBusy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Address databases: ähnelt.
        /// </summary>
        public static string FindDbHint {
            get {
                return ResourceManager.GetString("FindDbHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Database:	Boston County ähnelt.
        /// </summary>
        public static string FindHint3 {
            get {
                // The neutral text has a tab character between "Database:" and the example name.
                // It is returned verbatim, so layout depends on how the control renders tabs.
                return ResourceManager.GetString("FindHint3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die What and where ähnelt.
        /// </summary>
        public static string FindHintWhatWhere {
            get {
                // FindHintWhatWhere, FindWhat and FindWhere are separate keys. Each can be
                // translated on its own, so a translator cannot rely on them being joined.
                return ResourceManager.GetString("FindHintWhatWhere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Search results ähnelt.
        /// </summary>
        public static string FindHits {
            get {
                return ResourceManager.GetString("FindHits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Search area: ähnelt.
        /// </summary>
        public static string FindInArea {
            get {
                return ResourceManager.GetString("FindInArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Search in database: ähnelt.
        /// </summary>
        public static string FindInDb {
            get {
                return ResourceManager.GetString("FindInDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Options ähnelt.
        /// </summary>
        public static string FindOptions {
            get {
                return ResourceManager.GetString("FindOptions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please install address database to support search by address: ähnelt.
        /// </summary>
        public static string FindOtherMapsHint {
            get {
                return ResourceManager.GetString("FindOtherMapsHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please install POI receiver to support search by POI name ähnelt.
        /// </summary>
        public static string FindPoiHint {
            get {
                return ResourceManager.GetString("FindPoiHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Search hits ähnelt.
        /// </summary>
        public static string FindResults {
            get {
                return ResourceManager.GetString("FindResults", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Specify name, tag or address ähnelt.
        /// </summary>
        public static string FindSpecFilter {
            get {
                return ResourceManager.GetString("FindSpecFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Narrow down search! Choose a smaller area or perhaps a custom template ähnelt.
        /// </summary>
        public static string FindTooMuch {
            get {
                // The text contains "!" and "." inside one string. It is returned whole and is not
                // split.
                return ResourceManager.GetString("FindTooMuch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Search track data ähnelt.
        /// </summary>
        public static string FindTours {
            get {
                return ResourceManager.GetString("FindTours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die What ähnelt.
        /// </summary>
        public static string FindWhat {
            get {
                return ResourceManager.GetString("FindWhat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Where ähnelt.
        /// </summary>
        public static string FindWhere {
            get {
                return ResourceManager.GetString("FindWhere", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Search selected fields only ähnelt.
        /// </summary>
        public static string FindWhichFields {
            get {
                return ResourceManager.GetString("FindWhichFields", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die FTP server ähnelt.
        /// </summary>
        public static string FtpActivateServer {
            get {
                return ResourceManager.GetString("FtpActivateServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Please enable a Wi-Fi connection to be able to use FTP ähnelt.
        /// </summary>
        public static string FtpEnableWifi {
            get {
                return ResourceManager.GetString("FtpEnableWifi", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Save data to SD or USB storage:   /Download or /Tracker. ähnelt.
        /// </summary>
        public static string FtpHint {
            get {
                // The text embeds the directory names /Download and /Tracker, with extra spaces
                // before them. It comes back unchanged, so the paths shown depend only on the
                // resource.
                return ResourceManager.GetString("FtpHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Adress database: /storage/sdcard0/Download ähnelt.
        /// </summary>
        public static string FtpHintQvx {
            get {
                // The resource text contains a literal device path. Nothing in this getter
                // resolves or checks that path.
                return ResourceManager.GetString("FtpHintQvx", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Get online elevation ähnelt.
        /// </summary>
        public static string GetElevOnline {
            get {
                return ResourceManager.GetString("GetElevOnline", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die You need address elevation database for updating elevation from online to offline ähnelt.
        /// </summary>
        public static string GetElevOnline1 {
            get {
                // GetElevOnline and GetElevOnline1 are separate entries. Changing one does not
                // affect the other.
                return ResourceManager.GetString("GetElevOnline1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die GPS device not found. Please configure GPS information first in phone settings application. ähnelt.
        /// </summary>
        public static string GpsNotFound {
            get {
                return ResourceManager.GetString("GpsNotFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Current location sent ähnelt.
        /// </summary>
        public static string GpsSendOk {
            get {
                return ResourceManager.GetString("GpsSendOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Help ähnelt.
        /// </summary>
        public static string HelpPageTitle {
            get {
                return ResourceManager.GetString("HelpPageTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Database module import assistant. Extracts  maps, routing database, address database files and other data into the application's Temp directory. ähnelt.
        /// </summary>
        public static string HelpTextDatabase {
            get {
                return ResourceManager.GetString("HelpTextDatabase", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Remove all marker ähnelt.
        /// </summary>
        public static string HideAll {
            get {
                return ResourceManager.GetString("HideAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Remove marker ähnelt.
        /// </summary>
        public static string HideMark {
            get {
                return ResourceManager.GetString("HideMark", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Remove route and way points ähnelt.
        /// </summary>
        public static string HideWP {
            get {
                return ResourceManager.GetString("HideWP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Home ähnelt.
        /// </summary>
        public static string Home1 {
            get {
                // Home1, Home4, Home5 and Home6 all have the neutral text "Home" but are distinct
                // keys. Each may be translated differently, and none falls back to another.
                return ResourceManager.GetString("Home1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Withdraw permission to use other applications for ‘display over other applications’. ähnelt.
        /// </summary>
        public static string Home2 {
            get {
                // The text uses typographic quotes. These are returned as stored, in whatever
                // encoding the resource file holds.
                return ResourceManager.GetString("Home2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Google „Withdraw permisoo access location“ ähnelt.
        /// </summary>
        public static string Home3 {
            get {
                // The neutral text uses German-style low and high quotes, and its wording is taken
                // as it stands. Translations are looked up by key, not by this text.
                return ResourceManager.GetString("Home3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Home ähnelt.
        /// </summary>
        public static string Home4 {
            get {
                // The text is the same as Home1, but this key is looked up on its own.
                return ResourceManager.GetString("Home4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Home ähnelt.
        /// </summary>
        public static string Home5 {
            get {
                return ResourceManager.GetString("Home5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Home ähnelt.
        /// </summary>
        public static string Home6 {
            get {
                return ResourceManager.GetString("Home6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import selected file as database module ähnelt.
        /// </summary>
        public static string ImportAsDb {
            get {
                return ResourceManager.GetString("ImportAsDb", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die No writable data found ähnelt.
        /// </summary>
        public static string ImportedNothing {
            get {
                return ResourceManager.GetString("ImportedNothing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Error while importing: ähnelt.
        /// </summary>
        public static string ImportError {
            get {
                return ResourceManager.GetString("ImportError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Select a file to import ähnelt.
        /// </summary>
        public static string ImportHintNoFile {
            get {
                return ResourceManager.GetString("ImportHintNoFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import running... ähnelt.
        /// </summary>
        public static string Importing {
            get {
                return ResourceManager.GetString("Importing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die No import data found ähnelt.
        /// </summary>
        public static string ImportNothingFound {
            get {
                return ResourceManager.GetString("ImportNothingFound", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Half-way done, save data now. ähnelt.
        /// </summary>
        public static string ImportReady {
            get {
                // The neutral text describes the import as only half done, so showing it does not
                // mean the data has been saved.
                return ResourceManager.GetString("ImportReady", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die To save the imported data press &lt;£$MenuButton$£&gt; or button ‘Save to SD or USB memory’ ähnelt.
        /// </summary>
        public static string ImportSaveHint {
            get {
                // The text contains the token £$MenuButton$£, shown escaped in the summary.
                // GetString returns it unchanged; any substitution would have to happen in the
                // calling code.
                return ResourceManager.GetString("ImportSaveHint", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die To import data, copy a file to Download or Tracker directory. ähnelt.
        /// </summary>
        public static string ImportSelectFile {
            get {
                // The directory names in the text are fixed in the resource and are not derived
                // from any setting in this class.
                return ResourceManager.GetString("ImportSelectFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Import successful ähnelt.
        /// </summary>
        public static string ImportSuccessful {
            get {
                return ResourceManager.GetString("ImportSuccessful", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unknown import file ähnelt.
        /// </summary>
        public static string ImportUnknown {
            get {
                return ResourceManager.GetString("ImportUnknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Insert navigation point... ähnelt.
        /// </summary>
        public static string InsertRwp {
            get {
                // The trailing "..." is part of the stored text. It is not appended at runtime.
                return ResourceManager.GetString("InsertRwp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Insert waypoint as ... ähnelt.
        /// </summary>
        public static string InsertRwpVia {
            get {
                return ResourceManager.GetString("InsertRwpVia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Database to install ähnelt.
        /// </summary>
        public static string InstallPackageInfo {
            get {
                return ResourceManager.GetString("InstallPackageInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die -- Deactivate all option modules ähnelt.
        /// </summary>
        public static string LicDeactivateAll {
            get {
                // The leading "-- " is part of the resource text, not added by code. Removing it
                // from the resource changes what is shown.
                return ResourceManager.GetString("LicDeactivateAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Live ähnelt.
        /// </summary>
        public static string LivePageTitle {
            get {
                // If the assembly has no usable resources at all, ResourceManager throws rather
                // than returning null. That applies to every getter here, not just this one.
                return ResourceManager.GetString("LivePageTitle", resourceCulture);
            }
        }
    }
}
