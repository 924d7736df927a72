namespace Brimeto.Solvarix.Resources {
    public partial class SolvarixStringDB {
        
        public static string DeleteLocalFailed {
            get {
                return ResourceManager.GetString("DeleteLocalFailed", Culture);
            }
        }
        
        public static string DeleteReferenceQueryPage {
            get {
                return ResourceManager.GetString("DeleteReferenceQueryPage", Culture);
            }
        }
        
        public static string DeleteService {
            get {
                return ResourceManager.GetString("DeleteService", Culture);
            }
        }
        
        public static string DestroyKey {
            get {
                return ResourceManager.GetString("DestroyKey", Culture);
            }
        }
        
        public static string DeviceName {
            get {
                return ResourceManager.GetString("DeviceName", Culture);
            }
        }
        
        public static string DeviceNotSupported {
            get {
                return ResourceManager.GetString("DeviceNotSupported", Culture);
            }
        }
        
        public static string Diagnostics {
            get {
                return ResourceManager.GetString("Diagnostics", Culture);
            }
        }
        
        public static string DiagnosticsToAdress {
            get {
                return ResourceManager.GetString("DiagnosticsToAdress", Culture);
            }
        }
        
        public static string Dim1D {
            get {
                return ResourceManager.GetString("Dim1D", Culture);
            }
        }
        
        public static string Dim2D {
            get {
                return ResourceManager.GetString("Dim2D", Culture);
            }
        }
        
        public static string Dim3D {
            get {
                return ResourceManager.GetString("Dim3D", Culture);
            }
        }
        
        public static string DisconnectFailed {
            get {
                return ResourceManager.GetString("DisconnectFailed", Culture);
            }
        }
        
        public static string displaySettingsAlwaysHideNodes {
            get {
                return ResourceManager.GetString("displaySettingsAlwaysHideNodes", Culture);
            }
        }
        
        public static string displaySettingsAlwaysShowNodes {
            get {
                return ResourceManager.GetString("displaySettingsAlwaysShowNodes", Culture);
            }
        }
        
        public static string displaySettingsCurrentHideNodes {
            get {
                return ResourceManager.GetString("displaySettingsCurrentHideNodes", Culture);
            }
        }
        
        public static string displaySettingsZoomHideNodes {
            get {
                return ResourceManager.GetString("displaySettingsZoomHideNodes", Culture);
            }
        }
        
        public static string DistanceUnits {
            get {
                return ResourceManager.GetString("DistanceUnits", Culture);
            }
        }
        
        public static string dl {
            get {
                return ResourceManager.GetString("dl", Culture);
            }
        }
        
        public static string Done {
            get {
                return ResourceManager.GetString("Done", Culture);
            }
        }
        
        public static string DoNotSupportPerpetualLicense {
            get {
                return ResourceManager.GetString("DoNotSupportPerpetualLicense", Culture);
            }
        }
        
        public static string download_when_finished {
            get {
                return ResourceManager.GetString("download_when_finished", Culture);
            }
        }
        
        public static string DownloadError {
            get {
                return ResourceManager.GetString("DownloadError", Culture);
            }
        }
        
        public static string DownloadFailed {
            get {
                return ResourceManager.GetString("DownloadFailed", Culture);
            }
        }
        
        public static string DownloadFirst {
            get {
                return ResourceManager.GetString("DownloadFirst", Culture);
            }
        }
        
        public static string DownloadLicense {
            get {
                return ResourceManager.GetString("DownloadLicense", Culture);
            }
        }
        
        public static string DownloadTemplate {
            get {
                return ResourceManager.GetString("DownloadTemplate", Culture);
            }
        }
        
        public static string DownloadTemplates {
            get {
                return ResourceManager.GetString("DownloadTemplates", Culture);
            }
        }
        
        public static string DownloadTemplatesFailed {
            get {
                return ResourceManager.GetString("DownloadTemplatesFailed", Culture);
            }
        }
        
        public static string DownloadUserCoordSystemsFailed {
            get {
                return ResourceManager.GetString("DownloadUserCoordSystemsFailed", Culture);
            }
        }
        
        public static string DownloadUserCrs {
            get {
                return ResourceManager.GetString("DownloadUserCrs", Culture);
            }
        }
        
        public static string dp_Cloud {
            get {
                return ResourceManager.GetString("dp_Cloud", Culture);
            }
        }
        
        public static string dp_Device {
            get {
                return ResourceManager.GetString("dp_Device", Culture);
            }
        }
        
        public static string dp_DeviceAndCloud {
            get {
                return ResourceManager.GetString("dp_DeviceAndCloud", Culture);
            }
        }
        
        public static string dp_Header {
            get {
                return ResourceManager.GetString("dp_Header", Culture);
            }
        }
        
        public static string dp_Sure {
            get {
                return ResourceManager.GetString("dp_Sure", Culture);
            }
        }
        
        public static string dq {
            get {
                return ResourceManager.GetString("dq", Culture);
            }
        }
        
        public static string dr {
            get {
                return ResourceManager.GetString("dr", Culture);
            }
        }
        
        public static string drawer_close {
            get {
                return ResourceManager.GetString("drawer_close", Culture);
            }
        }
        
        public static string drawer_open {
            get {
                return ResourceManager.GetString("drawer_open", Culture);
            }
        }
        
        public static string dx {
            get {
                return ResourceManager.GetString("dx", Culture);
            }
        }
        
        public static string dxdydz {
            get {
                return ResourceManager.GetString("dxdydz", Culture);
            }
        }
        
        public static string dy {
            get {
                return ResourceManager.GetString("dy", Culture);
            }
        }
        
        public static string dz {
            get {
                return ResourceManager.GetString("dz", Culture);
            }
        }
        
        public static string edit_areasplit {
            get {
                return ResourceManager.GetString("edit_areasplit", Culture);
            }
        }
        
        public static string edit_movenode {
            get {
                return ResourceManager.GetString("edit_movenode", Culture);
            }
        }
        
        public static string edit_partdelete {
            get {
                return ResourceManager.GetString("edit_partdelete", Culture);
            }
        }
        
        public static string edit_replace {
            get {
                return ResourceManager.GetString("edit_replace", Culture);
            }
        }
        
        public static string edit_selectline {
            get {
                return ResourceManager.GetString("edit_selectline", Culture);
            }
        }
        
        public static string edit_splitline {
            get {
                return ResourceManager.GetString("edit_splitline", Culture);
            }
        }
        
        public static string EditModeDeactivated {
            get {
                return ResourceManager.GetString("EditModeDeactivated", Culture);
            }
        }
        
        public static string EditTCPdevice {
            get {
                return ResourceManager.GetString("EditTCPdevice", Culture);
            }
        }
        
        public static string ElevationMaskOutOfBounds {
            get {
                return ResourceManager.GetString("ElevationMaskOutOfBounds", Culture);
            }
        }
        
        public static string EM100_InitMess {
            get {
                return ResourceManager.GetString("EM100_InitMess", Culture);
            }
        }
        
        public static string EnterActivationCode {
            get {
                return ResourceManager.GetString("EnterActivationCode", Culture);
            }
        }
        
        public static string EnterCustomerID {
            get {
                return ResourceManager.GetString("EnterCustomerID", Culture);
            }
        }
        
        public static string EnterLicense {
            get {
                return ResourceManager.GetString("EnterLicense", Culture);
            }
        }
        
        public static string EnterSerial {
            get {
                return ResourceManager.GetString("EnterSerial", Culture);
            }
        }
        
        public static string EnterSignature {
            get {
                return ResourceManager.GetString("EnterSignature", Culture);
            }
        }
        
        public static string EnterSketch {
            get {
                return ResourceManager.GetString("EnterSketch", Culture);
            }
        }
        
        public static string EnterWebsiteKey {
            get {
                return ResourceManager.GetString("EnterWebsiteKey", Culture);
            }
        }
        
        public static string EntryMethod {
            get {
                return ResourceManager.GetString("EntryMethod", Culture);
            }
        }
        
        public static string ErrorSetResidualsGNSS {
            get {
                return ResourceManager.GetString("ErrorSetResidualsGNSS", Culture);
            }
        }
        
        public static string Eula {
            get {
                return ResourceManager.GetString("Eula", Culture);
            }
        }
        
        public static string exit_navigate_line {
            get {
                return ResourceManager.GetString("exit_navigate_line", Culture);
            }
        }
        
        public static string exit_stakeout_line {
            get {
                return ResourceManager.GetString("exit_stakeout_line", Culture);
            }
        }
        
        public static string ExpireDate {
            get {
                return ResourceManager.GetString("ExpireDate", Culture);
            }
        }
        
        public static string ExpiresIn {
            get {
                return ResourceManager.GetString("ExpiresIn", Culture);
            }
        }
        
        public static string ExpiresInDays {
            get {
                return ResourceManager.GetString("ExpiresInDays", Culture);
            }
        }
        
        public static string ExpiresOffline {
            get {
                return ResourceManager.GetString("ExpiresOffline", Culture);
            }
        }
        
        public static string export_project {
            get {
                return ResourceManager.GetString("export_project", Culture);
            }
        }
        
        public static string export_project_title {
            get {
                return ResourceManager.GetString("export_project_title", Culture);
            }
        }
        
        public static string export_type {
            get {
                return ResourceManager.GetString("export_type", Culture);
            }
        }
        
        public static string FaultTest {
            get {
                return ResourceManager.GetString("FaultTest", Culture);
            }
        }
        
        public static string Favourites {
            get {
                return ResourceManager.GetString("Favourites", Culture);
            }
        }
        
        public static string fetchingLicensesSplash {
            get {
                return ResourceManager.GetString("fetchingLicensesSplash", Culture);
            }
        }
        
        public static string file_Exists {
            get {
                return ResourceManager.GetString("file_Exists", Culture);
            }
        }
        
        public static string FileNotOnServer {
            get {
                return ResourceManager.GetString("FileNotOnServer", Culture);
            }
        }
        
        public static string FileSize {
            get {
                return ResourceManager.GetString("FileSize", Culture);
            }
        }
        
        public static string FileWithSameFileName {
            get {
                return ResourceManager.GetString("FileWithSameFileName", Culture);
            }
        }
        
        public static string Firmware {
            get {
                return ResourceManager.GetString("Firmware", Culture);
            }
        }
        
        public static string FixedScale {
            get {
                return ResourceManager.GetString("FixedScale", Culture);
            }
        }
        
        public static string FolderMigrationProceed {
            get {
                return ResourceManager.GetString("FolderMigrationProceed", Culture);
            }
        }
        
        public static string FolderMigrationReadMore {
            get {
                return ResourceManager.GetString("FolderMigrationReadMore", Culture);
            }
        }
        
        public static string form_about {
            get {
                return ResourceManager.GetString("form_about", Culture);
            }
        }
        
        public static string Form_Features {
            get {
                return ResourceManager.GetString("Form_Features", Culture);
            }
        }
        
        public static string Form_Features_Mess1 {
            get {
                return ResourceManager.GetString("Form_Features_Mess1", Culture);
            }
        }
        
        public static string Form_Features_Mess2 {
            get {
                return ResourceManager.GetString("Form_Features_Mess2", Culture);
            }
        }
        
        public static string Form_Features_Mess3 {
            get {
                return ResourceManager.GetString("Form_Features_Mess3", Culture);
            }
        }
        
        public static string Form_Features_Mess4 {
            get {
                return ResourceManager.GetString("Form_Features_Mess4", Culture);
            }
        }
        
        public static string Form_FileSaveAs {
            get {
                return ResourceManager.GetString("Form_FileSaveAs", Culture);
            }
        }
        
        public static string Form_GNSS_CollectionMode {
            get {
                return ResourceManager.GetString("Form_GNSS_CollectionMode", Culture);
            }
        }
        
        public static string form_GNSS_results {
            get {
                return ResourceManager.GetString("form_GNSS_results", Culture);
            }
        }
        
        public static string form_GNSSobs {
            get {
                return ResourceManager.GetString("form_GNSSobs", Culture);
            }
        }
        
        public static string Form_NewProject_label1 {
            get {
                return ResourceManager.GetString("Form_NewProject_label1", Culture);
            }
        }
        
        public static string Form_NewProject_label3 {
            get {
                return ResourceManager.GetString("Form_NewProject_label3", Culture);
            }
        }
        
        public static string Form_NewProject_label4 {
            get {
                return ResourceManager.GetString("Form_NewProject_label4", Culture);
            }
        }
        
        public static string Form_NewProject_label5 {
            get {
                return ResourceManager.GetString("Form_NewProject_label5", Culture);
            }
        }
        
        public static string Form_NTRIPcaster_LL_Address {
            get {
                return ResourceManager.GetString("Form_NTRIPcaster_LL_Address", Culture);
            }
        }
        
        public static string Form_NTRIPcaster_LL_CasterName {
            get {
                return ResourceManager.GetString("Form_NTRIPcaster_LL_CasterName", Culture);
            }
        }
        
        public static string Form_NTRIPcaster_LL_Country {
            get {
                return ResourceManager.GetString("Form_NTRIPcaster_LL_Country", Culture);
            }
        }
        
        public static string Form_NTRIPcaster_LL_IPaddress {
            get {
                return ResourceManager.GetString("Form_NTRIPcaster_LL_IPaddress", Culture);
            }
        }
        
        public static string Form_NTRIPcaster_LL_Port {
            get {
                return ResourceManager.GetString("Form_NTRIPcaster_LL_Port", Culture);
            }
        }
        
        public static string Format {
            get {
                return ResourceManager.GetString("Format", Culture);
            }
        }
        
        public static string FunctionNotImplemented {
            get {
                return ResourceManager.GetString("FunctionNotImplemented", Culture);
            }
        }
        
        public static string GenerateReport {
            get {
                return ResourceManager.GetString("GenerateReport", Culture);
            }
        }
        
        public static string GFX_Rect2 {
            get {
                return ResourceManager.GetString("GFX_Rect2", Culture);
            }
        }
        
        public static string GFX_Rect3 {
            get {
                return ResourceManager.GetString("GFX_Rect3", Culture);
            }
        }
        
        public static string GisManager {
            get {
                return ResourceManager.GetString("GisManager", Culture);
            }
        }
        
        public static string GisNotConfigured {
            get {
                return ResourceManager.GetString("GisNotConfigured", Culture);
            }
        }
        
        public static string gist_any {
            get {
                return ResourceManager.GetString("gist_any", Culture);
            }
        }
        
        public static string gist_line {
            get {
                return ResourceManager.GetString("gist_line", Culture);
            }
        }
        
        public static string GisTypeSelectionAdd {
            get {
                return ResourceManager.GetString("GisTypeSelectionAdd", Culture);
            }
        }
        
        public static string GisTypeSelectionView {
            get {
                return ResourceManager.GetString("GisTypeSelectionView", Culture);
            }
        }
        
        public static string GNSS_AccurayLow {
            get {
                return ResourceManager.GetString("GNSS_AccurayLow", Culture);
            }
        }
        
        public static string GNSS_MeasurementMode {
            get {
                return ResourceManager.GetString("GNSS_MeasurementMode", Culture);
            }
        }
        
        public static string GNSS_MeasurementModeFails {
            get {
                return ResourceManager.GetString("GNSS_MeasurementModeFails", Culture);
            }
        }
        
        public static string GNSS_PleaseWait {
            get {
                return ResourceManager.GetString("GNSS_PleaseWait", Culture);
            }
        }
        
        public static string GNSS2DQuality {
            get {
                return ResourceManager.GetString("GNSS2DQuality", Culture);
            }
        }
        
        public static string GNSSAutoScroll {
            get {
                return ResourceManager.GetString("GNSSAutoScroll", Culture);
            }
        }
        
        public static string GNSSBatteryLevel {
            get {
                return ResourceManager.GetString("GNSSBatteryLevel", Culture);
            }
        }
        
        public static string GNSSCursor {
            get {
                return ResourceManager.GetString("GNSSCursor", Culture);
            }
        }
        
        public static string GNSSExternalAntenna {
            get {
                return ResourceManager.GetString("GNSSExternalAntenna", Culture);
            }
        }
        
        public static string GNSSIMUStatus {
            get {
                return ResourceManager.GetString("GNSSIMUStatus", Culture);
            }
        }
        
        public static string GNSSLogging {
            get {
                return ResourceManager.GetString("GNSSLogging", Culture);
            }
        }
        
        public static string GnssPhotoRequiresUnitRunning {
            get {
                return ResourceManager.GetString("GnssPhotoRequiresUnitRunning", Culture);
            }
        }
        
        public static string GNSSPicker_Antenna {
            get {
                return ResourceManager.GetString("GNSSPicker_Antenna", Culture);
            }
        }
        
        public static string GNSSPicker_Connect {
            get {
                return ResourceManager.GetString("GNSSPicker_Connect", Culture);
            }
        }
        
        public static string GNSSPicker_Position {
            get {
                return ResourceManager.GetString("GNSSPicker_Position", Culture);
            }
        }
        
        public static string GNSSPicker_Skyplot {
            get {
                return ResourceManager.GetString("GNSSPicker_Skyplot", Culture);
            }
        }
        
        public static string GNSSPicker_Stop {
            get {
                return ResourceManager.GetString("GNSSPicker_Stop", Culture);
            }
        }
        
        public static string GNSSPicker_Title {
            get {
                return ResourceManager.GetString("GNSSPicker_Title", Culture);
            }
        }
        
        public static string GNSSPosition {
            get {
                return ResourceManager.GetString("GNSSPosition", Culture);
            }
        }
        
        public static string GNSSPosition_PrecisionTitle {
            get {
                return ResourceManager.GetString("GNSSPosition_PrecisionTitle", Culture);
            }
        }
        
        public static string GNSSPositionTitle {
            get {
                return ResourceManager.GetString("GNSSPositionTitle", Culture);
            }
        }
        
        public static string GNSSqual_0 {
            get {
                return ResourceManager.GetString("GNSSqual_0", Culture);
            }
        }
        
        public static string GNSSqual_1 {
            get {
                return ResourceManager.GetString("GNSSqual_1", Culture);
            }
        }
        
        public static string GNSSqual_10 {
            get {
                return ResourceManager.GetString("GNSSqual_10", Culture);
            }
        }
        
        public static string GNSSqual_11 {
            get {
                return ResourceManager.GetString("GNSSqual_11", Culture);
            }
        }
        
        public static string GNSSqual_12 {
            get {
                return ResourceManager.GetString("GNSSqual_12", Culture);
            }
        }
        
        public static string GNSSqual_13 {
            get {
                return ResourceManager.GetString("GNSSqual_13", Culture);
            }
        }
        
        public static string GNSSqual_14 {
            get {
                return ResourceManager.GetString("GNSSqual_14", Culture);
            }
        }
        
        public static string GNSSqual_15 {
            get {
                return ResourceManager.GetString("GNSSqual_15", Culture);
            }
        }
        
        public static string GNSSqual_16 {
            get {
                return ResourceManager.GetString("GNSSqual_16", Culture);
            }
        }
        
        public static string GNSSqual_17 {
            get {
                return ResourceManager.GetString("GNSSqual_17", Culture);
            }
        }
        
        public static string GNSSqual_18 {
            get {
                return ResourceManager.GetString("GNSSqual_18", Culture);
            }
        }
        
        public static string GNSSqual_2 {
            get {
                return ResourceManager.GetString("GNSSqual_2", Culture);
            }
        }
        
        public static string GNSSqual_3 {
            get {
                return ResourceManager.GetString("GNSSqual_3", Culture);
            }
        }
        
        public static string GNSSqual_4 {
            get {
                return ResourceManager.GetString("GNSSqual_4", Culture);
            }
        }
        
        public static string GNSSqual_5 {
            get {
                return ResourceManager.GetString("GNSSqual_5", Culture);
            }
        }
        
        public static string GNSSqual_6 {
            get {
                return ResourceManager.GetString("GNSSqual_6", Culture);
            }
        }
        
        public static string GNSSqual_7 {
            get {
                return ResourceManager.GetString("GNSSqual_7", Culture);
            }
        }
        
        public static string GNSSqual_8 {
            get {
                return ResourceManager.GetString("GNSSqual_8", Culture);
            }
        }
        
        public static string GNSSqual_9 {
            get {
                return ResourceManager.GetString("GNSSqual_9", Culture);
            }
        }
        
        public static string GNSSQuality {
            get {
                return ResourceManager.GetString("GNSSQuality", Culture);
            }
        }
        
        public static string GNSSQuality_Title {
            get {
                return ResourceManager.GetString("GNSSQuality_Title", Culture);
            }
        }
        
        public static string GNSSQualityAllow {
            get {
                return ResourceManager.GetString("GNSSQualityAllow", Culture);
            }
        }
        
        public static string GNSSQualityConfirm {
            get {
                return ResourceManager.GetString("GNSSQualityConfirm", Culture);
            }
        }
        
        public static string GNSSQualityReject {
            get {
                return ResourceManager.GetString("GNSSQualityReject", Culture);
            }
        }
        
        public static string GNSSReceiverInfoTitle {
            get {
                return ResourceManager.GetString("GNSSReceiverInfoTitle", Culture);
            }
        }
        
        public static string GNSSServiceCopyOf {
            get {
                return ResourceManager.GetString("GNSSServiceCopyOf", Culture);
            }
        }
        
        public static string GNSSServiceDirectIP {
            get {
                return ResourceManager.GetString("GNSSServiceDirectIP", Culture);
            }
        }
        
        public static string GNSSServiceModemType {
            get {
                return ResourceManager.GetString("GNSSServiceModemType", Culture);
            }
        }
        
        public static string GNSSServiceNTRIP {
            get {
                return ResourceManager.GetString("GNSSServiceNTRIP", Culture);
            }
        }
        
        public static string GNSSServiceRTX {
            get {
                return ResourceManager.GetString("GNSSServiceRTX", Culture);
            }
        }
        
        public static string GNSSServiceSBAS {
            get {
                return ResourceManager.GetString("GNSSServiceSBAS", Culture);
            }
        }
        
        public static string GNSSServiceType {
            get {
                return ResourceManager.GetString("GNSSServiceType", Culture);
            }
        }
        
        public static string GNSSSubscriptionCodeTitle {
            get {
                return ResourceManager.GetString("GNSSSubscriptionCodeTitle", Culture);
            }
        }
        
        public static string GNSSSubscriptionTitle {
            get {
                return ResourceManager.GetString("GNSSSubscriptionTitle", Culture);
            }
        }
        
        public static string GPRSBearerAPN {
            get {
                return ResourceManager.GetString("GPRSBearerAPN", Culture);
            }
        }
        
        public static string GPRSBearerSettings {
            get {
                return ResourceManager.GetString("GPRSBearerSettings", Culture);
            }
        }
        
        public static string GUID {
            get {
                return ResourceManager.GetString("GUID", Culture);
            }
        }
        
        public static string HeartBeatExpired {
            get {
                return ResourceManager.GetString("HeartBeatExpired", Culture);
            }
        }
        
        public static string HeartBeatRecommend1 {
            get {
                return ResourceManager.GetString("HeartBeatRecommend1", Culture);
            }
        }
        
        public static string HeartBeatRecommend2 {
            get {
                return ResourceManager.GetString("HeartBeatRecommend2", Culture);
            }
        }
        
        public static string HeightValue {
            get {
                return ResourceManager.GetString("HeightValue", Culture);
            }
        }
        
        public static string Help {
            get {
                return ResourceManager.GetString("Help", Culture);
            }
        }
        
        public static string High {
            get {
                return ResourceManager.GetString("High", Culture);
            }
        }
        
        public static string horizontal_units {
            get {
                return ResourceManager.GetString("horizontal_units", Culture);
            }
        }
        
        public static string iF_CodingActiveMess {
            get {
                return ResourceManager.GetString("iF_CodingActiveMess", Culture);
            }
        }
        
        public static string iF_CodingActiveTit {
            get {
                return ResourceManager.GetString("iF_CodingActiveTit", Culture);
            }
        }
        
        public static string iF_CodingEmpty {
            get {
                return ResourceManager.GetString("iF_CodingEmpty", Culture);
            }
        }
        
        public static string iF_CodingNotActiveMess {
            get {
                return ResourceManager.GetString("iF_CodingNotActiveMess", Culture);
            }
        }
        
        public static string iF_FeatAutoClose {
            get {
                return ResourceManager.GetString("iF_FeatAutoClose", Culture);
            }
        }
        
        public static string iF_ItemExists {
            get {
                return ResourceManager.GetString("iF_ItemExists", Culture);
            }
        }
        
        public static string iF_LimitTitle {
            get {
                return ResourceManager.GetString("iF_LimitTitle", Culture);
            }
        }
        
        public static string iF_NameAbsent {
            get {
                return ResourceManager.GetString("iF_NameAbsent", Culture);
            }
        }
        
        public static string iF_NoMore {
            get {
                return ResourceManager.GetString("iF_NoMore", Culture);
            }
        }
        
        public static string iF_NotAllowed {
            get {
                return ResourceManager.GetString("iF_NotAllowed", Culture);
            }
        }
        
        public static string iF_NotAvail {
            get {
                return ResourceManager.GetString("iF_NotAvail", Culture);
            }
        }
        
        public static string iF_PageAbsent {
            get {
                return ResourceManager.GetString("iF_PageAbsent", Culture);
            }
        }
        
        public static string iF_PageExists {
            get {
                return ResourceManager.GetString("iF_PageExists", Culture);
            }
        }
        
        public static string iF_PageName {
            get {
                return ResourceManager.GetString("iF_PageName", Culture);
            }
        }
        
        public static string iF_RemoveF {
            get {
                return ResourceManager.GetString("iF_RemoveF", Culture);
            }
        }
        
        public static string iF_Replace {
            get {
                return ResourceManager.GetString("iF_Replace", Culture);
            }
        }
        
        public static string iF_ReplaceF {
            get {
                return ResourceManager.GetString("iF_ReplaceF", Culture);
            }
        }
        
        public static string iF_Select {
            get {
                return ResourceManager.GetString("iF_Select", Culture);
            }
        }
        
        public static string iF_ToggleFavourite {
            get {
                return ResourceManager.GetString("iF_ToggleFavourite", Culture);
            }
        }
        
        public static string iF_WarnAll {
            get {
                return ResourceManager.GetString("iF_WarnAll", Culture);
            }
        }
        
        public static string iF_WarnAll1 {
            get {
                return ResourceManager.GetString("iF_WarnAll1", Culture);
            }
        }
        
        public static string iF_WarnAllN1 {
            get {
                return ResourceManager.GetString("iF_WarnAllN1", Culture);
            }
        }
        
        public static string iF_WarnAllN2 {
            get {
                return ResourceManager.GetString("iF_WarnAllN2", Culture);
            }
        }
        
        public static string iF_WarnLostAddCopyMess {
            get {
                return ResourceManager.GetString("iF_WarnLostAddCopyMess", Culture);
            }
        }
        
        public static string iF_WarnLostEditMess {
            get {
                return ResourceManager.GetString("iF_WarnLostEditMess", Culture);
            }
        }
        
        public static string iF_WarnLostEditTit {
            get {
                return ResourceManager.GetString("iF_WarnLostEditTit", Culture);
            }
        }
        
        public static string iF_WarnNoExit {
            get {
                return ResourceManager.GetString("iF_WarnNoExit", Culture);
            }
        }
        
        public static string iF_WarnOne {
            get {
                return ResourceManager.GetString("iF_WarnOne", Culture);
            }
        }
        
        public static string iF2_AreaStyle {
            get {
                return ResourceManager.GetString("iF2_AreaStyle", Culture);
            }
        }
        
        public static string iF2_FeatName {
            get {
                return ResourceManager.GetString("iF2_FeatName", Culture);
            }
        }
        
        public static string iF2_FeatType {
            get {
                return ResourceManager.GetString("iF2_FeatType", Culture);
            }
        }
        
        public static string iF2_GFX {
            get {
                return ResourceManager.GetString("iF2_GFX", Culture);
            }
        }
        
        public static string iF2_GFXelem {
            get {
                return ResourceManager.GetString("iF2_GFXelem", Culture);
            }
        }
        
        public static string iF2_GIS {
            get {
                return ResourceManager.GetString("iF2_GIS", Culture);
            }
        }
        
        public static string iF2_Height {
            get {
                return ResourceManager.GetString("iF2_Height", Culture);
            }
        }
        
        public static string iF2_Layer {
            get {
                return ResourceManager.GetString("iF2_Layer", Culture);
            }
        }
        
        public static string iF2_LineStyle {
            get {
                return ResourceManager.GetString("iF2_LineStyle", Culture);
            }
        }
        
        public static string iF2_PtStyle {
            get {
                return ResourceManager.GetString("iF2_PtStyle", Culture);
            }
        }
        
        public static string iF2_Radius {
            get {
                return ResourceManager.GetString("iF2_Radius", Culture);
            }
        }
        
        public static string iF2_Rotation {
            get {
                return ResourceManager.GetString("iF2_Rotation", Culture);
            }
        }
        
        public static string iF2_SymName {
            get {
                return ResourceManager.GetString("iF2_SymName", Culture);
            }
        }
        
        public static string iF2_SysNEW {
            get {
                return ResourceManager.GetString("iF2_SysNEW", Culture);
            }
        }
        
        public static string iF2_TextStyle {
            get {
                return ResourceManager.GetString("iF2_TextStyle", Culture);
            }
        }
        
        public static string iF2_Width {
            get {
                return ResourceManager.GetString("iF2_Width", Culture);
            }
        }
        
        public static string iFeature {
            get {
                return ResourceManager.GetString("iFeature", Culture);
            }
        }
        
        public static string iFeatureFileExists {
            get {
                return ResourceManager.GetString("iFeatureFileExists", Culture);
            }
        }
        
        public static string iFeatureRequired {
            get {
                return ResourceManager.GetString("iFeatureRequired", Culture);
            }
        }
        
        public static string iFeatureSaveError {
            get {
                return ResourceManager.GetString("iFeatureSaveError", Culture);
            }
        }
        
        public static string iFeatureSaveOK {
            get {
                return ResourceManager.GetString("iFeatureSaveOK", Culture);
            }
        }
        
        public static string iFeatureToolTip {
            get {
                return ResourceManager.GetString("iFeatureToolTip", Culture);
            }
        }
        
        public static string iFG_SysNONE {
            get {
                return ResourceManager.GetString("iFG_SysNONE", Culture);
            }
        }
        
        public static string Info {
            get {
                return ResourceManager.GetString("Info", Culture);
            }
        }
        
        public static string Info_Stakeout_LL_C_Error {
            get {
                return ResourceManager.GetString("Info_Stakeout_LL_C_Error", Culture);
            }
        }
        
        public static string Info_Stakeout_LL_H_Error {
            get {
                return ResourceManager.GetString("Info_Stakeout_LL_H_Error", Culture);
            }
        }
        
        public static string Info_Stakeout_LL_V_Error {
            get {
                return ResourceManager.GetString("Info_Stakeout_LL_V_Error", Culture);
            }
        }
        
        public static string Information {
            get {
                return ResourceManager.GetString("Information", Culture);
            }
        }
        
        public static string InvalidCredentials {
            get {
                return ResourceManager.GetString("InvalidCredentials", Culture);
            }
        }
        
        public static string InValidDataCorrection {
            get {
                return ResourceManager.GetString("InValidDataCorrection", Culture);
            }
        }
        
        public static string IsExpired {
            get {
                return ResourceManager.GetString("IsExpired", Culture);
            }
        }
        
        public static string KeepOn {
            get {
                return ResourceManager.GetString("KeepOn", Culture);
            }
        }
        
        public static string KeepOnTitle {
            get {
                return ResourceManager.GetString("KeepOnTitle", Culture);
            }
        }
        
        public static string KeyPadInputError {
            get {
                return ResourceManager.GetString("KeyPadInputError", Culture);
            }
        }
        
        public static string KeyPadParsingError {
            get {
                return ResourceManager.GetString("KeyPadParsingError", Culture);
            }
        }
        
        public static string language_chinese_simplified {
            get {
                return ResourceManager.GetString("language_chinese_simplified", Culture);
            }
        }
        
        public static string language_chinese_traditional {
            get {
                return ResourceManager.GetString("language_chinese_traditional", Culture);
            }
        }
        
        public static string language_dutch {
            get {
                return ResourceManager.GetString("language_dutch", Culture);
            }
        }
        
        public static string language_french {
            get {
                return ResourceManager.GetString("language_french", Culture);
            }
        }
        
        public static string language_greek {
            get {
                return ResourceManager.GetString("language_greek", Culture);
            }
        }
        
        public static string language_spanish {
            get {
                return ResourceManager.GetString("language_spanish", Culture);
            }
        }
        
        public static string language_turkish {
            get {
                return ResourceManager.GetString("language_turkish", Culture);
            }
        }
        
        public static string LaunchpadLogging {
            get {
                return ResourceManager.GetString("LaunchpadLogging", Culture);
            }
        }
        
        public static string LeaveMode {
            get {
                return ResourceManager.GetString("LeaveMode", Culture);
            }
        }
        
        public static string LicenseDownloadFailed {
            get {
                return ResourceManager.GetString("LicenseDownloadFailed", Culture);
            }
        }
        
        public static string LicenseEnvironment {
            get {
                return ResourceManager.GetString("LicenseEnvironment", Culture);
            }
        }
    }
}
