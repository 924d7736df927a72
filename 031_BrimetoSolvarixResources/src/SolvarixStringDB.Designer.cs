namespace Brimeto.Solvarix.Resources {
    
    
    /// <summary>
    ///    Represents a strongly typed entity that is used to localize and access translatable resources.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "1.1.0.1")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class SolvarixStringDB {
        
        private static global::System.Resources.ResourceManager _resourceManager;
        
        private static object _internalSyncObject;
        
        /// <summary>
        ///    Initializes a new instance of the <see cref="SolvarixStringDB" /> class.
        /// </summary>
        public SolvarixStringDB() {
        }
        
        /// <summary>
        ///    Gets an object that can be used to synchronize access to the <see cref="SolvarixStringDB" /> class.
        /// </summary>
        public static object InternalSyncObject {
            get {
                if ((_internalSyncObject == null)) {
                    object newObject = new object();
                    global::System.Threading.Interlocked.CompareExchange(ref _internalSyncObject, newObject, null);
                }
                return _internalSyncObject;
            }
        }
        
        /// <summary>
        ///    Gets the cached <see cref="global::System.Resources.ResourceManager" /> instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((object.ReferenceEquals(_resourceManager, null))) {
                    global::System.Threading.Monitor.Enter(SolvarixStringDB.InternalSyncObject);
                    try {
                        if ((object.ReferenceEquals(_resourceManager, null))) {
                            global::System.Resources.ResourceManager newResourceManager = new global::System.Resources.ResourceManager("Brimeto.Solvarix.Resources.SolvarixStringDB", typeof(SolvarixStringDB).Assembly);
                            _resourceManager = newResourceManager;
                        }
                    }
                    finally {
                        global::System.Threading.Monitor.Exit(SolvarixStringDB.InternalSyncObject);
                    }
                }
                return _resourceManager;
            }
        }
        
        /// <summary>
        ///    Gets or sets a value to override the current <see cref="global::System.Threading.Thread.CurrentUICulture" /> property 
        ///    for all resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return _resourceCulture;
            }
            set {
                _resourceCulture = value;
            }
        }
        
        public static string _aa_Add {
            get {
                return ResourceManager.GetString("_aa_Add", Culture);
            }
        }
        
        public static string _aa_Antenna {
            get {
                return ResourceManager.GetString("_aa_Antenna", Culture);
            }
        }
        
        public static string _aa_AreaReduction {
            get {
                return ResourceManager.GetString("_aa_AreaReduction", Culture);
            }
        }
        
        public static string _aa_AvgReductionHeight {
            get {
                return ResourceManager.GetString("_aa_AvgReductionHeight", Culture);
            }
        }
        
        public static string _aa_CalibP {
            get {
                return ResourceManager.GetString("_aa_CalibP", Culture);
            }
        }
        
        public static string _aa_CalibPnt {
            get {
                return ResourceManager.GetString("_aa_CalibPnt", Culture);
            }
        }
        
        public static string _aa_CalibPoint {
            get {
                return ResourceManager.GetString("_aa_CalibPoint", Culture);
            }
        }
        
        public static string _aa_Error {
            get {
                return ResourceManager.GetString("_aa_Error", Culture);
            }
        }
        
        public static string _aa_Errors {
            get {
                return ResourceManager.GetString("_aa_Errors", Culture);
            }
        }
        
        public static string _aa_ISU {
            get {
                return ResourceManager.GetString("_aa_ISU", Culture);
            }
        }
        
        public static string _aa_KNOTV {
            get {
                return ResourceManager.GetString("_aa_KNOTV", Culture);
            }
        }
        
        public static string _aa_Projection {
            get {
                return ResourceManager.GetString("_aa_Projection", Culture);
            }
        }
        
        public static string _aa_ProjectionReduction {
            get {
                return ResourceManager.GetString("_aa_ProjectionReduction", Culture);
            }
        }
        
        public static string _aa_Properties {
            get {
                return ResourceManager.GetString("_aa_Properties", Culture);
            }
        }
        
        public static string _aa_Sp1 {
            get {
                return ResourceManager.GetString("_aa_Sp1", Culture);
            }
        }
        
        public static string _aa_Sp2 {
            get {
                return ResourceManager.GetString("_aa_Sp2", Culture);
            }
        }
        
        public static string _aa_Srnfts {
            get {
                return ResourceManager.GetString("_aa_Srnfts", Culture);
            }
        }
        
        public static string _aa_Toggle {
            get {
                return ResourceManager.GetString("_aa_Toggle", Culture);
            }
        }
        
        public static string _aa_Type {
            get {
                return ResourceManager.GetString("_aa_Type", Culture);
            }
        }
        
        public static string _Abort {
            get {
                return ResourceManager.GetString("_Abort", Culture);
            }
        }
        
        public static string _adjust_now {
            get {
                return ResourceManager.GetString("_adjust_now", Culture);
            }
        }
        
        public static string _adjustment_expired {
            get {
                return ResourceManager.GetString("_adjustment_expired", Culture);
            }
        }
        
        public static string _AllLost {
            get {
                return ResourceManager.GetString("_AllLost", Culture);
            }
        }
        
        public static string _alr {
            get {
                return ResourceManager.GetString("_alr", Culture);
            }
        }
        
        public static string _AlterFeature {
            get {
                return ResourceManager.GetString("_AlterFeature", Culture);
            }
        }
        
        public static string _AreaHeightRed_Area {
            get {
                return ResourceManager.GetString("_AreaHeightRed_Area", Culture);
            }
        }
        
        public static string _AreaHeightRed_None {
            get {
                return ResourceManager.GetString("_AreaHeightRed_None", Culture);
            }
        }
        
        public static string _AreaHeightRed_Project {
            get {
                return ResourceManager.GetString("_AreaHeightRed_Project", Culture);
            }
        }
        
        public static string _awaitingdata {
            get {
                return ResourceManager.GetString("_awaitingdata", Culture);
            }
        }
        
        public static string _Base {
            get {
                return ResourceManager.GetString("_Base", Culture);
            }
        }
        
        public static string _BaseConfigured {
            get {
                return ResourceManager.GetString("_BaseConfigured", Culture);
            }
        }
        
        public static string _BaseError01 {
            get {
                return ResourceManager.GetString("_BaseError01", Culture);
            }
        }
        
        public static string _BaseError02 {
            get {
                return ResourceManager.GetString("_BaseError02", Culture);
            }
        }
        
        public static string _BaseError03 {
            get {
                return ResourceManager.GetString("_BaseError03", Culture);
            }
        }
        
        public static string _BaseError04 {
            get {
                return ResourceManager.GetString("_BaseError04", Culture);
            }
        }
        
        public static string _BaseError05 {
            get {
                return ResourceManager.GetString("_BaseError05", Culture);
            }
        }
        
        public static string _BaseStart {
            get {
                return ResourceManager.GetString("_BaseStart", Culture);
            }
        }
        
        public static string _BaseSuccess {
            get {
                return ResourceManager.GetString("_BaseSuccess", Culture);
            }
        }
        
        public static string _BaseWarning {
            get {
                return ResourceManager.GetString("_BaseWarning", Culture);
            }
        }
        
        public static string _BilatMess1 {
            get {
                return ResourceManager.GetString("_BilatMess1", Culture);
            }
        }
        
        public static string _BilatMess2 {
            get {
                return ResourceManager.GetString("_BilatMess2", Culture);
            }
        }
        
        public static string _BilatMess3 {
            get {
                return ResourceManager.GetString("_BilatMess3", Culture);
            }
        }
        
        public static string _BilatMess4 {
            get {
                return ResourceManager.GetString("_BilatMess4", Culture);
            }
        }
        
        public static string _Blocked {
            get {
                return ResourceManager.GetString("_Blocked", Culture);
            }
        }
        
        public static string _bluetooth_not_enabled {
            get {
                return ResourceManager.GetString("_bluetooth_not_enabled", Culture);
            }
        }
        
        public static string _calib_expire {
            get {
                return ResourceManager.GetString("_calib_expire", Culture);
            }
        }
        
        public static string _calib_expired {
            get {
                return ResourceManager.GetString("_calib_expired", Culture);
            }
        }
        
        public static string _calib_expireDays {
            get {
                return ResourceManager.GetString("_calib_expireDays", Culture);
            }
        }
        
        public static string _calib_expireHours {
            get {
                return ResourceManager.GetString("_calib_expireHours", Culture);
            }
        }
        
        public static string _calib_failed {
            get {
                return ResourceManager.GetString("_calib_failed", Culture);
            }
        }
        
        public static string _calib_missing {
            get {
                return ResourceManager.GetString("_calib_missing", Culture);
            }
        }
        
        public static string _calib_now {
            get {
                return ResourceManager.GetString("_calib_now", Culture);
            }
        }
        
        public static string _calib_ok {
            get {
                return ResourceManager.GetString("_calib_ok", Culture);
            }
        }
        
        public static string _calib_remind {
            get {
                return ResourceManager.GetString("_calib_remind", Culture);
            }
        }
        
        public static string _calib_validwarn {
            get {
                return ResourceManager.GetString("_calib_validwarn", Culture);
            }
        }
        
        public static string _calib_warn1 {
            get {
                return ResourceManager.GetString("_calib_warn1", Culture);
            }
        }
        
        public static string _calib_warn2 {
            get {
                return ResourceManager.GetString("_calib_warn2", Culture);
            }
        }
        
        public static string _calib_warn3 {
            get {
                return ResourceManager.GetString("_calib_warn3", Culture);
            }
        }
        
        public static string _calib_warn4 {
            get {
                return ResourceManager.GetString("_calib_warn4", Culture);
            }
        }
        
        public static string _calib_warnpos {
            get {
                return ResourceManager.GetString("_calib_warnpos", Culture);
            }
        }
        
        public static string _Cancel {
            get {
                return ResourceManager.GetString("_Cancel", Culture);
            }
        }
        
        public static string _ChainOffsetMess1 {
            get {
                return ResourceManager.GetString("_ChainOffsetMess1", Culture);
            }
        }
        
        public static string _ChainOffsetMess2 {
            get {
                return ResourceManager.GetString("_ChainOffsetMess2", Culture);
            }
        }
        
        public static string _click_download {
            get {
                return ResourceManager.GetString("_click_download", Culture);
            }
        }
        
        public static string _Cloud {
            get {
                return ResourceManager.GetString("_Cloud", Culture);
            }
        }
        
        public static string _cloudError_401 {
            get {
                return ResourceManager.GetString("_cloudError_401", Culture);
            }
        }
        
        public static string _cloudError_404 {
            get {
                return ResourceManager.GetString("_cloudError_404", Culture);
            }
        }
        
        public static string _colmodelist0 {
            get {
                return ResourceManager.GetString("_colmodelist0", Culture);
            }
        }
        
        public static string _colmodelist1 {
            get {
                return ResourceManager.GetString("_colmodelist1", Culture);
            }
        }
        
        public static string _colmodelist2 {
            get {
                return ResourceManager.GetString("_colmodelist2", Culture);
            }
        }
        
        public static string _colmodelist3 {
            get {
                return ResourceManager.GetString("_colmodelist3", Culture);
            }
        }
        
        public static string _colmodelistPicker2 {
            get {
                return ResourceManager.GetString("_colmodelistPicker2", Culture);
            }
        }
        
        public static string _colmodelistPicker3 {
            get {
                return ResourceManager.GetString("_colmodelistPicker3", Culture);
            }
        }
        
        public static string _colmodelistPicker4 {
            get {
                return ResourceManager.GetString("_colmodelistPicker4", Culture);
            }
        }
        
        public static string _colmodelistPicker5 {
            get {
                return ResourceManager.GetString("_colmodelistPicker5", Culture);
            }
        }
        
        public static string _ConActive {
            get {
                return ResourceManager.GetString("_ConActive", Culture);
            }
        }
        
        public static string _connectionRTKlost {
            get {
                return ResourceManager.GetString("_connectionRTKlost", Culture);
            }
        }
        
        public static string _connectTS {
            get {
                return ResourceManager.GetString("_connectTS", Culture);
            }
        }
        
        public static string _connectTSfail {
            get {
                return ResourceManager.GetString("_connectTSfail", Culture);
            }
        }
        
        public static string _connectTSlost {
            get {
                return ResourceManager.GetString("_connectTSlost", Culture);
            }
        }
        
        public static string _connectTStempdown {
            get {
                return ResourceManager.GetString("_connectTStempdown", Culture);
            }
        }
        
        public static string _ConSubActive {
            get {
                return ResourceManager.GetString("_ConSubActive", Culture);
            }
        }
        
        public static string _Continue {
            get {
                return ResourceManager.GetString("_Continue", Culture);
            }
        }
        
        public static string _coordinatesystem_install_failed {
            get {
                return ResourceManager.GetString("_coordinatesystem_install_failed", Culture);
            }
        }
        
        public static string _coordinatesystem_nochange {
            get {
                return ResourceManager.GetString("_coordinatesystem_nochange", Culture);
            }
        }
        
        public static string _coordinatesystem_requirements {
            get {
                return ResourceManager.GetString("_coordinatesystem_requirements", Culture);
            }
        }
        
        public static string _deleteGraphic {
            get {
                return ResourceManager.GetString("_deleteGraphic", Culture);
            }
        }
        
        public static string _deleteNode {
            get {
                return ResourceManager.GetString("_deleteNode", Culture);
            }
        }
        
        public static string _disconnect {
            get {
                return ResourceManager.GetString("_disconnect", Culture);
            }
        }
        
        public static string _disconnectTS {
            get {
                return ResourceManager.GetString("_disconnectTS", Culture);
            }
        }
        
        public static string _download_cancelled {
            get {
                return ResourceManager.GetString("_download_cancelled", Culture);
            }
        }
        
        public static string _east {
            get {
                return ResourceManager.GetString("_east", Culture);
            }
        }
        
        public static string _Easting {
            get {
                return ResourceManager.GetString("_Easting", Culture);
            }
        }
        
        public static string _eccentric {
            get {
                return ResourceManager.GetString("_eccentric", Culture);
            }
        }
        
        public static string _Elevation {
            get {
                return ResourceManager.GetString("_Elevation", Culture);
            }
        }
        
        public static string _elevmask {
            get {
                return ResourceManager.GetString("_elevmask", Culture);
            }
        }
        
        public static string _EnterData1 {
            get {
                return ResourceManager.GetString("_EnterData1", Culture);
            }
        }
        
        public static string _EnterData2 {
            get {
                return ResourceManager.GetString("_EnterData2", Culture);
            }
        }
        
        public static string _epochEndless {
            get {
                return ResourceManager.GetString("_epochEndless", Culture);
            }
        }
        
        public static string _epochs {
            get {
                return ResourceManager.GetString("_epochs", Culture);
            }
        }
        
        public static string _err001 {
            get {
                return ResourceManager.GetString("_err001", Culture);
            }
        }
        
        public static string _err002 {
            get {
                return ResourceManager.GetString("_err002", Culture);
            }
        }
        
        public static string _err019 {
            get {
                return ResourceManager.GetString("_err019", Culture);
            }
        }
        
        public static string _err020 {
            get {
                return ResourceManager.GetString("_err020", Culture);
            }
        }
        
        public static string _err021 {
            get {
                return ResourceManager.GetString("_err021", Culture);
            }
        }
        
        public static string _err023 {
            get {
                return ResourceManager.GetString("_err023", Culture);
            }
        }
        
        public static string _err024 {
            get {
                return ResourceManager.GetString("_err024", Culture);
            }
        }
        
        public static string _err025 {
            get {
                return ResourceManager.GetString("_err025", Culture);
            }
        }
        
        public static string _err026 {
            get {
                return ResourceManager.GetString("_err026", Culture);
            }
        }
        
        public static string _err027 {
            get {
                return ResourceManager.GetString("_err027", Culture);
            }
        }
        
        public static string _err028 {
            get {
                return ResourceManager.GetString("_err028", Culture);
            }
        }
        
        public static string _extend {
            get {
                return ResourceManager.GetString("_extend", Culture);
            }
        }
        
        public static string _ExtendMess1 {
            get {
                return ResourceManager.GetString("_ExtendMess1", Culture);
            }
        }
        
        public static string _ExtendMess2 {
            get {
                return ResourceManager.GetString("_ExtendMess2", Culture);
            }
        }
        
        public static string _G_angle {
            get {
                return ResourceManager.GetString("_G_angle", Culture);
            }
        }
        
        public static string _G_bearing {
            get {
                return ResourceManager.GetString("_G_bearing", Culture);
            }
        }
        
        public static string _G_chain {
            get {
                return ResourceManager.GetString("_G_chain", Culture);
            }
        }
        
        public static string _G_decimal {
            get {
                return ResourceManager.GetString("_G_decimal", Culture);
            }
        }
        
        public static string _G_dms {
            get {
                return ResourceManager.GetString("_G_dms", Culture);
            }
        }
        
        public static string _G_enl {
            get {
                return ResourceManager.GetString("_G_enl", Culture);
            }
        }
        
        public static string _G_exit {
            get {
                return ResourceManager.GetString("_G_exit", Culture);
            }
        }
        
        public static string _G_exitanyway {
            get {
                return ResourceManager.GetString("_G_exitanyway", Culture);
            }
        }
        
        public static string _G_local {
            get {
                return ResourceManager.GetString("_G_local", Culture);
            }
        }
        
        public static string _G_middle {
            get {
                return ResourceManager.GetString("_G_middle", Culture);
            }
        }
        
        public static string _G_para {
            get {
                return ResourceManager.GetString("_G_para", Culture);
            }
        }
        
        public static string _G_perp {
            get {
                return ResourceManager.GetString("_G_perp", Culture);
            }
        }
        
        public static string _G_ref1 {
            get {
                return ResourceManager.GetString("_G_ref1", Culture);
            }
        }
        
        public static string _G_ref2 {
            get {
                return ResourceManager.GetString("_G_ref2", Culture);
            }
        }
        
        public static string _G_ref3 {
            get {
                return ResourceManager.GetString("_G_ref3", Culture);
            }
        }
        
        public static string _G_results {
            get {
                return ResourceManager.GetString("_G_results", Culture);
            }
        }
        
        public static string _G_thro {
            get {
                return ResourceManager.GetString("_G_thro", Culture);
            }
        }
        
        public static string _GC_model {
            get {
                return ResourceManager.GetString("_GC_model", Culture);
            }
        }
        
        public static string _GenChooseTitle1 {
            get {
                return ResourceManager.GetString("_GenChooseTitle1", Culture);
            }
        }
        
        public static string _gfxArc {
            get {
                return ResourceManager.GetString("_gfxArc", Culture);
            }
        }
        
        public static string _gfxArea {
            get {
                return ResourceManager.GetString("_gfxArea", Culture);
            }
        }
        
        public static string _gfxCircle1 {
            get {
                return ResourceManager.GetString("_gfxCircle1", Culture);
            }
        }
        
        public static string _gfxCircle2 {
            get {
                return ResourceManager.GetString("_gfxCircle2", Culture);
            }
        }
        
        public static string _gfxCircle3 {
            get {
                return ResourceManager.GetString("_gfxCircle3", Culture);
            }
        }
        
        public static string _gfxCurve {
            get {
                return ResourceManager.GetString("_gfxCurve", Culture);
            }
        }
        
        public static string _gfxLine {
            get {
                return ResourceManager.GetString("_gfxLine", Culture);
            }
        }
        
        public static string _gfxPoint {
            get {
                return ResourceManager.GetString("_gfxPoint", Culture);
            }
        }
        
        public static string _gfxPolyline {
            get {
                return ResourceManager.GetString("_gfxPolyline", Culture);
            }
        }
        
        public static string _gfxPolymix {
            get {
                return ResourceManager.GetString("_gfxPolymix", Culture);
            }
        }
        
        public static string _gfxRectange2 {
            get {
                return ResourceManager.GetString("_gfxRectange2", Culture);
            }
        }
        
        public static string _gfxRectange3 {
            get {
                return ResourceManager.GetString("_gfxRectange3", Culture);
            }
        }
        
        public static string _gfxSymbol {
            get {
                return ResourceManager.GetString("_gfxSymbol", Culture);
            }
        }
        
        public static string _gfxSymbol1 {
            get {
                return ResourceManager.GetString("_gfxSymbol1", Culture);
            }
        }
        
        public static string _gfxSymbol2 {
            get {
                return ResourceManager.GetString("_gfxSymbol2", Culture);
            }
        }
        
        public static string _gfxText {
            get {
                return ResourceManager.GetString("_gfxText", Culture);
            }
        }
        
        public static string _gl_Accept {
            get {
                return ResourceManager.GetString("_gl_Accept", Culture);
            }
        }
        
        public static string _gl_Altitude {
            get {
                return ResourceManager.GetString("_gl_Altitude", Culture);
            }
        }
        
        public static string _gl_Close {
            get {
                return ResourceManager.GetString("_gl_Close", Culture);
            }
        }
        
        public static string _gl_Code {
            get {
                return ResourceManager.GetString("_gl_Code", Culture);
            }
        }
        
        public static string _gl_Comment {
            get {
                return ResourceManager.GetString("_gl_Comment", Culture);
            }
        }
        
        public static string _gl_Copy {
            get {
                return ResourceManager.GetString("_gl_Copy", Culture);
            }
        }
        
        public static string _gl_dayrem {
            get {
                return ResourceManager.GetString("_gl_dayrem", Culture);
            }
        }
        
        public static string _gl_days {
            get {
                return ResourceManager.GetString("_gl_days", Culture);
            }
        }
        
        public static string _gl_daysrem {
            get {
                return ResourceManager.GetString("_gl_daysrem", Culture);
            }
        }
        
        public static string _gl_Delete {
            get {
                return ResourceManager.GetString("_gl_Delete", Culture);
            }
        }
        
        public static string _gl_Disable {
            get {
                return ResourceManager.GetString("_gl_Disable", Culture);
            }
        }
        
        public static string _gl_Discard {
            get {
                return ResourceManager.GetString("_gl_Discard", Culture);
            }
        }
        
        public static string _gl_Edit {
            get {
                return ResourceManager.GetString("_gl_Edit", Culture);
            }
        }
        
        public static string _gl_Exception {
            get {
                return ResourceManager.GetString("_gl_Exception", Culture);
            }
        }
        
        public static string _gl_Expired {
            get {
                return ResourceManager.GetString("_gl_Expired", Culture);
            }
        }
        
        public static string _gl_Finish {
            get {
                return ResourceManager.GetString("_gl_Finish", Culture);
            }
        }
        
        public static string _gl_Height {
            get {
                return ResourceManager.GetString("_gl_Height", Culture);
            }
        }
        
        public static string _gl_Length {
            get {
                return ResourceManager.GetString("_gl_Length", Culture);
            }
        }
        
        public static string _gl_Load {
            get {
                return ResourceManager.GetString("_gl_Load", Culture);
            }
        }
        
        public static string _gl_Name {
            get {
                return ResourceManager.GetString("_gl_Name", Culture);
            }
        }
        
        public static string _gl_New {
            get {
                return ResourceManager.GetString("_gl_New", Culture);
            }
        }
        
        public static string _gl_Next {
            get {
                return ResourceManager.GetString("_gl_Next", Culture);
            }
        }
        
        public static string _gl_Next2 {
            get {
                return ResourceManager.GetString("_gl_Next2", Culture);
            }
        }
        
        public static string _gl_No {
            get {
                return ResourceManager.GetString("_gl_No", Culture);
            }
        }
        
        public static string _gl_Off {
            get {
                return ResourceManager.GetString("_gl_Off", Culture);
            }
        }
        
        public static string _gl_Offset {
            get {
                return ResourceManager.GetString("_gl_Offset", Culture);
            }
        }
        
        public static string _gl_OffsetChain {
            get {
                return ResourceManager.GetString("_gl_OffsetChain", Culture);
            }
        }
        
        public static string _gl_OK {
            get {
                return ResourceManager.GetString("_gl_OK", Culture);
            }
        }
        
        public static string _gl_On {
            get {
                return ResourceManager.GetString("_gl_On", Culture);
            }
        }
        
        public static string _gl_Perimeter {
            get {
                return ResourceManager.GetString("_gl_Perimeter", Culture);
            }
        }
        
        public static string _gl_Report {
            get {
                return ResourceManager.GetString("_gl_Report", Culture);
            }
        }
        
        public static string _gl_Skip {
            get {
                return ResourceManager.GetString("_gl_Skip", Culture);
            }
        }
        
        public static string _gl_Standard {
            get {
                return ResourceManager.GetString("_gl_Standard", Culture);
            }
        }
        
        public static string _gl_Start {
            get {
                return ResourceManager.GetString("_gl_Start", Culture);
            }
        }
        
        public static string _gl_Unknown {
            get {
                return ResourceManager.GetString("_gl_Unknown", Culture);
            }
        }
        
        public static string _gl_Value {
            get {
                return ResourceManager.GetString("_gl_Value", Culture);
            }
        }
        
        public static string _gl_Yes {
            get {
                return ResourceManager.GetString("_gl_Yes", Culture);
            }
        }
        
        public static string _GNSS_CalReport {
            get {
                return ResourceManager.GetString("_GNSS_CalReport", Culture);
            }
        }
        
        public static string _GNSSNodeName {
            get {
                return ResourceManager.GetString("_GNSSNodeName", Culture);
            }
        }
        
        public static string _gp_battery_warning {
            get {
                return ResourceManager.GetString("_gp_battery_warning", Culture);
            }
        }
        
        public static string _gp_switchoff {
            get {
                return ResourceManager.GetString("_gp_switchoff", Culture);
            }
        }
        
        public static string _gp_verify {
            get {
                return ResourceManager.GetString("_gp_verify", Culture);
            }
        }
        
        public static string _gpsobs {
            get {
                return ResourceManager.GetString("_gpsobs", Culture);
            }
        }
        
        public static string _gpsresid {
            get {
                return ResourceManager.GetString("_gpsresid", Culture);
            }
        }
        
        public static string _gsm {
            get {
                return ResourceManager.GetString("_gsm", Culture);
            }
        }
        
        public static string _gu_INSTALL {
            get {
                return ResourceManager.GetString("_gu_INSTALL", Culture);
            }
        }
        
        public static string _H_Bd1 {
            get {
                return ResourceManager.GetString("_H_Bd1", Culture);
            }
        }
        
        public static string _H_Bd2 {
            get {
                return ResourceManager.GetString("_H_Bd2", Culture);
            }
        }
        
        public static string _H_Ccirc {
            get {
                return ResourceManager.GetString("_H_Ccirc", Culture);
            }
        }
        
        public static string _H_Ccirc1 {
            get {
                return ResourceManager.GetString("_H_Ccirc1", Culture);
            }
        }
        
        public static string _H_Ccirc2 {
            get {
                return ResourceManager.GetString("_H_Ccirc2", Culture);
            }
        }
        
        public static string _H_Ccirc3 {
            get {
                return ResourceManager.GetString("_H_Ccirc3", Culture);
            }
        }
        
        public static string _H_Crad {
            get {
                return ResourceManager.GetString("_H_Crad", Culture);
            }
        }
        
        public static string _H_Edist {
            get {
                return ResourceManager.GetString("_H_Edist", Culture);
            }
        }
        
        public static string _H_GPS {
            get {
                return ResourceManager.GetString("_H_GPS", Culture);
            }
        }
        
        public static string _H_Mbilat {
            get {
                return ResourceManager.GetString("_H_Mbilat", Culture);
            }
        }
        
        public static string _H_Mchain {
            get {
                return ResourceManager.GetString("_H_Mchain", Culture);
            }
        }
        
        public static string _H_Mdata {
            get {
                return ResourceManager.GetString("_H_Mdata", Culture);
            }
        }
        
        public static string _H_MeCompass {
            get {
                return ResourceManager.GetString("_H_MeCompass", Culture);
            }
        }
        
        public static string _H_MextH {
            get {
                return ResourceManager.GetString("_H_MextH", Culture);
            }
        }
        
        public static string _H_MextS {
            get {
                return ResourceManager.GetString("_H_MextS", Culture);
            }
        }
        
        public static string _H_Mfree {
            get {
                return ResourceManager.GetString("_H_Mfree", Culture);
            }
        }
        
        public static string _H_Mpolar {
            get {
                return ResourceManager.GetString("_H_Mpolar", Culture);
            }
        }
        
        public static string _H_Msnap {
            get {
                return ResourceManager.GetString("_H_Msnap", Culture);
            }
        }
        
        public static string _H_Mwalk {
            get {
                return ResourceManager.GetString("_H_Mwalk", Culture);
            }
        }
        
        public static string _H_Phorz {
            get {
                return ResourceManager.GetString("_H_Phorz", Culture);
            }
        }
        
        public static string _H_Pvert {
            get {
                return ResourceManager.GetString("_H_Pvert", Culture);
            }
        }
        
        public static string _H_Scollect {
            get {
                return ResourceManager.GetString("_H_Scollect", Culture);
            }
        }
        
        public static string _H_Scontrol {
            get {
                return ResourceManager.GetString("_H_Scontrol", Culture);
            }
        }
        
        public static string _H_Sedit {
            get {
                return ResourceManager.GetString("_H_Sedit", Culture);
            }
        }
        
        public static string _H_Sid {
            get {
                return ResourceManager.GetString("_H_Sid", Culture);
            }
        }
        
        public static string _H_Ssetup {
            get {
                return ResourceManager.GetString("_H_Ssetup", Culture);
            }
        }
        
        public static string _H_Sshare {
            get {
                return ResourceManager.GetString("_H_Sshare", Culture);
            }
        }
        
        public static string _H_Sstakeout {
            get {
                return ResourceManager.GetString("_H_Sstakeout", Culture);
            }
        }
        
        public static string _H_Stopo {
            get {
                return ResourceManager.GetString("_H_Stopo", Culture);
            }
        }
        
        public static string _H_Sworkspace {
            get {
                return ResourceManager.GetString("_H_Sworkspace", Culture);
            }
        }
        
        public static string _H_TS {
            get {
                return ResourceManager.GetString("_H_TS", Culture);
            }
        }
        
        public static string _H_TSback {
            get {
                return ResourceManager.GetString("_H_TSback", Culture);
            }
        }
        
        public static string _hiddenpoint {
            get {
                return ResourceManager.GetString("_hiddenpoint", Culture);
            }
        }
        
        public static string _intersect {
            get {
                return ResourceManager.GetString("_intersect", Culture);
            }
        }
        
        public static string _interval {
            get {
                return ResourceManager.GetString("_interval", Culture);
            }
        }
        
        public static string _isActive {
            get {
                return ResourceManager.GetString("_isActive", Culture);
            }
        }
        
        public static string _KeypadChainLength {
            get {
                return ResourceManager.GetString("_KeypadChainLength", Culture);
            }
        }
        
        public static string _KeypadN1dist {
            get {
                return ResourceManager.GetString("_KeypadN1dist", Culture);
            }
        }
        
        public static string _KeypadN2dist {
            get {
                return ResourceManager.GetString("_KeypadN2dist", Culture);
            }
        }
        
        public static string _Latitude {
            get {
                return ResourceManager.GetString("_Latitude", Culture);
            }
        }
        
        public static string _Level {
            get {
                return ResourceManager.GetString("_Level", Culture);
            }
        }
        
        public static string _LibHeader {
            get {
                return ResourceManager.GetString("_LibHeader", Culture);
            }
        }
        
        public static string _LibBrimeto {
            get {
                return ResourceManager.GetString("_LibBrimeto", Culture);
            }
        }
        
        public static string _licenseDemo {
            get {
                return ResourceManager.GetString("_licenseDemo", Culture);
            }
        }
        
        public static string _licenseDemo30 {
            get {
                return ResourceManager.GetString("_licenseDemo30", Culture);
            }
        }
        
        public static string _licenseDemo365 {
            get {
                return ResourceManager.GetString("_licenseDemo365", Culture);
            }
        }
        
        public static string _licenseDemo90 {
            get {
                return ResourceManager.GetString("_licenseDemo90", Culture);
            }
        }
        
        public static string _licenseElements {
            get {
                return ResourceManager.GetString("_licenseElements", Culture);
            }
        }
        
        public static string _licenseOffice {
            get {
                return ResourceManager.GetString("_licenseOffice", Culture);
            }
        }
        
        public static string _licenseOfficeDemo {
            get {
                return ResourceManager.GetString("_licenseOfficeDemo", Culture);
            }
        }
        
        public static string _licenseUnregistered {
            get {
                return ResourceManager.GetString("_licenseUnregistered", Culture);
            }
        }
        
        public static string _list_sens_stylus {
            get {
                return ResourceManager.GetString("_list_sens_stylus", Culture);
            }
        }
        
        public static string _list_sens_touch {
            get {
                return ResourceManager.GetString("_list_sens_touch", Culture);
            }
        }
        
        public static string _Longitude {
            get {
                return ResourceManager.GetString("_Longitude", Culture);
            }
        }
        
        public static string _messBx030 {
            get {
                return ResourceManager.GetString("_messBx030", Culture);
            }
        }
        
        public static string _messBx031 {
            get {
                return ResourceManager.GetString("_messBx031", Culture);
            }
        }
        
        public static string _messBx032 {
            get {
                return ResourceManager.GetString("_messBx032", Culture);
            }
        }
        
        public static string _messBx041 {
            get {
                return ResourceManager.GetString("_messBx041", Culture);
            }
        }
        
        public static string _messBx042 {
            get {
                return ResourceManager.GetString("_messBx042", Culture);
            }
        }
        
        public static string _messBx068 {
            get {
                return ResourceManager.GetString("_messBx068", Culture);
            }
        }
        
        public static string _messBx108 {
            get {
                return ResourceManager.GetString("_messBx108", Culture);
            }
        }
        
        public static string _messBx113 {
            get {
                return ResourceManager.GetString("_messBx113", Culture);
            }
        }
        
        public static string _messBx139 {
            get {
                return ResourceManager.GetString("_messBx139", Culture);
            }
        }
    }
}
