/*
 * Exposes localized text entries as static read-only string properties on SolvarixStringDB. Each
 * property looks up its value on every read by passing a fixed key literal and the class's Culture
 * member to ResourceManager.GetString. Nothing is cached here, so whatever Culture holds at the
 * moment of the read decides which entry comes back. A caller that keeps a returned string keeps
 * that culture's text. Every key literal is spelled exactly like its property name, and the
 * members run in key order ignoring case, so the underscore-prefixed keys come before those that
 * start with a letter.
 */
namespace Brimeto.Solvarix.Resources {
    
    public partial class SolvarixStringDB {

        /// <summary>
        /// The literal passed to GetString, not the property name, selects the entry. Renaming the
        /// property changes only how callers refer to it. Editing the literal changes which
        /// resource entry is read, and it must still match an existing key character for character.
        /// </summary>
        public static string _NotavailFor {
            get {
                return ResourceManager.GetString("_NotavailFor", Culture);
            }
        }
        
        /// <summary>
        /// The lower-case start still fits the order because case is ignored: "_nsel1" compares its
        /// 's' against the 'o' of "_NotavailFor" and the 't' of "_NTRIP_ConnNOT", so it falls
        /// between them.
        /// </summary>
        public static string _nsel1 {
            get {
                return ResourceManager.GetString("_nsel1", Culture);
            }
        }
        
        /// <summary>
        /// This begins the _NTRIP_ run. Each getter is an independent lookup with its own key, so
        /// keys that share a prefix share nothing else and can be changed or removed one at a time.
        /// </summary>
        public static string _NTRIP_ConnNOT {
            get {
                return ResourceManager.GetString("_NTRIP_ConnNOT", Culture);
            }
        }
        
        /// <summary>
        /// Only a get accessor exists, so the text cannot be replaced through this class. A
        /// different value comes only from a different resource entry or a different Culture at
        /// read time.
        /// </summary>
        public static string _NTRIP_ConnOK {
            get {
                return ResourceManager.GetString("_NTRIP_ConnOK", Culture);
            }
        }
        
        /// <summary>
        /// Being static, the getter needs no instance, and all callers read through the same
        /// ResourceManager and Culture members.
        /// </summary>
        public static string _NTRIP_ConnTo {
            get {
                return ResourceManager.GetString("_NTRIP_ConnTo", Culture);
            }
        }
        
        public static string _NTRIP_failed {
            get {
                return ResourceManager.GetString("_NTRIP_failed", Culture);
            }
        }
        
        public static string _NTRIP_TransformNotPossible {
            get {
                return ResourceManager.GetString("_NTRIP_TransformNotPossible", Culture);
            }
        }
        
        /// <summary>
        /// The two-digit suffix is part of the key, so the entry must be stored as "_NTRIPSmess01";
        /// "_NTRIPSmess1" would name a different entry. It follows _NTRIP_TransformNotPossible
        /// because, ignoring case, '_' ranks below 's'.
        /// </summary>
        public static string _NTRIPSmess01 {
            get {
                return ResourceManager.GetString("_NTRIPSmess01", Culture);
            }
        }
        
        /// <summary>
        /// _originEasting and _originNorthing share a stem but are separate entries. Nothing here
        /// pairs them, and each is looked up on its own.
        /// </summary>
        public static string _originEasting {
            get {
                return ResourceManager.GetString("_originEasting", Culture);
            }
        }
        
        public static string _originNorthing {
            get {
                return ResourceManager.GetString("_originNorthing", Culture);
            }
        }
        
        /// <summary>
        /// The _P_ keys sort before _Parameters because their third character '_' ranks below 'a'.
        /// A new _P_ key belongs in this run, not after _Parameters.
        /// </summary>
        public static string _P_general {
            get {
                return ResourceManager.GetString("_P_general", Culture);
            }
        }
        
        public static string _P_licence {
            get {
                return ResourceManager.GetString("_P_licence", Culture);
            }
        }
        
        public static string _P_Tols {
            get {
                return ResourceManager.GetString("_P_Tols", Culture);
            }
        }
        
        public static string _Parameters {
            get {
                return ResourceManager.GetString("_Parameters", Culture);
            }
        }
        
        /// <summary>
        /// The _permission_ run is ordered by the word after the prefix. _permission_required lands
        /// between the phonestate and storage keys because 'r' falls between 'p' and 's'.
        /// </summary>
        public static string _permission_camera_required {
            get {
                return ResourceManager.GetString("_permission_camera_required", Culture);
            }
        }
        
        public static string _permission_location_required {
            get {
                return ResourceManager.GetString("_permission_location_required", Culture);
            }
        }
        
        public static string _permission_microphone_required {
            get {
                return ResourceManager.GetString("_permission_microphone_required", Culture);
            }
        }
        
        public static string _permission_phonestate_required {
            get {
                return ResourceManager.GetString("_permission_phonestate_required", Culture);
            }
        }
        
        public static string _permission_required {
            get {
                return ResourceManager.GetString("_permission_required", Culture);
            }
        }
        
        public static string _permission_storage_required {
            get {
                return ResourceManager.GetString("_permission_storage_required", Culture);
            }
        }
        
        public static string _PleaseWait {
            get {
                return ResourceManager.GetString("_PleaseWait", Culture);
            }
        }
        
        public static string _PointNumber {
            get {
                return ResourceManager.GetString("_PointNumber", Culture);
            }
        }
        
        /// <summary>
        /// Upper-case _RA_COS and lower-case _ra_ref1 sit side by side because the order ignores
        /// case. Comparing "ra_cos" with "ra_ref1", the fourth character 'c' ranks below 'r'. The
        /// literal itself keeps its case when passed to GetString.
        /// </summary>
        public static string _RA_COS {
            get {
                return ResourceManager.GetString("_RA_COS", Culture);
            }
        }
        
        /// <summary>
        /// The trailing 1, 2 and 3 of _ra_ref1 to _ra_ref3 are fixed parts of three keys, not an
        /// index. No member here builds a key from a number, so a fourth entry needs its own
        /// property and resource entry.
        /// </summary>
        public static string _ra_ref1 {
            get {
                return ResourceManager.GetString("_ra_ref1", Culture);
            }
        }
        
        public static string _ra_ref2 {
            get {
                return ResourceManager.GetString("_ra_ref2", Culture);
            }
        }
        
        public static string _ra_ref3 {
            get {
                return ResourceManager.GetString("_ra_ref3", Culture);
            }
        }
        
        public static string _ra_thro {
            get {
                return ResourceManager.GetString("_ra_thro", Culture);
            }
        }
        
        /// <summary>
        /// _ReadChannels follows _ra_thro because "re" ranks above "ra". It precedes
        /// _RecordingsDate because at the third character 'a' ranks below 'c'.
        /// </summary>
        public static string _ReadChannels {
            get {
                return ResourceManager.GetString("_ReadChannels", Culture);
            }
        }
        
        public static string _RecordingsDate {
            get {
                return ResourceManager.GetString("_RecordingsDate", Culture);
            }
        }
        
        public static string _RecordingsTime {
            get {
                return ResourceManager.GetString("_RecordingsTime", Culture);
            }
        }
        
        /// <summary>
        /// _resec is a prefix of _resecorient, and a key that is a prefix of a longer one sorts
        /// first. Both are separate keys, each passed to GetString whole.
        /// </summary>
        public static string _resec {
            get {
                return ResourceManager.GetString("_resec", Culture);
            }
        }
        
        public static string _resecorient {
            get {
                return ResourceManager.GetString("_resecorient", Culture);
            }
        }
        
        /// <summary>
        /// _RTCM_OT precedes the _RTX_ run because 'c' ranks below 'x' at the fourth character.
        /// </summary>
        public static string _RTCM_OT {
            get {
                return ResourceManager.GetString("_RTCM_OT", Culture);
            }
        }
        
        /// <summary>
        /// The _RTX_ run keeps the same rule. "_RTX_init" comes before "_RTX_init_already" as its
        /// prefix. "_RTX_init_notpossible" comes before "_RTX_internet" because after "_RTX_in" the
        /// 'i' ranks below 't'.
        /// </summary>
        public static string _RTX_completed {
            get {
                return ResourceManager.GetString("_RTX_completed", Culture);
            }
        }
        
        public static string _RTX_init {
            get {
                return ResourceManager.GetString("_RTX_init", Culture);
            }
        }
        
        /// <summary>
        /// Each of the three init keys is read separately. A caller that shows one of them picks
        /// which, and nothing in this class relates them.
        /// </summary>
        public static string _RTX_init_already {
            get {
                return ResourceManager.GetString("_RTX_init_already", Culture);
            }
        }

        public static string _RTX_init_notpossible {
            get {
                return ResourceManager.GetString("_RTX_init_notpossible", Culture);
            }
        }

        public static string _RTX_internet {
            get {
                return ResourceManager.GetString("_RTX_internet", Culture);
            }
        }

        public static string _RTX_mode {
            get {
                return ResourceManager.GetString("_RTX_mode", Culture);
            }
        }
        
        /// <summary>
        /// _RTX_noSubcription and _RTX_Subcription are distinct keys passed exactly as written. The
        /// stored entries must carry the same text, and changing only the literal would point the
        /// getter at a key that may not exist.
        /// </summary>
        public static string _RTX_noSubcription {
            get {
                return ResourceManager.GetString("_RTX_noSubcription", Culture);
            }
        }
        
        public static string _RTX_plate {
            get {
                return ResourceManager.GetString("_RTX_plate", Culture);
            }
        }
        
        public static string _RTX_satellite {
            get {
                return ResourceManager.GetString("_RTX_satellite", Culture);
            }
        }
        
        /// <summary>
        /// Because case is ignored, "Subcription" with its capital S falls after "satellite" ('a'
        /// below 'u') and before "TransformNotPossible".
        /// </summary>
        public static string _RTX_Subcription {
            get {
                return ResourceManager.GetString("_RTX_Subcription", Culture);
            }
        }
        
        public static string _RTX_TransformNotPossible {
            get {
                return ResourceManager.GetString("_RTX_TransformNotPossible", Culture);
            }
        }
        
        public static string _RTX_wait {
            get {
                return ResourceManager.GetString("_RTX_wait", Culture);
            }
        }
        
        /// <summary>
        /// The _S9_ keys precede _Scale because the digit '9' ranks below every letter, so
        /// "_S9_..." compares lower than "_Sc..." at the third character.
        /// </summary>
        public static string _S9_BSdone {
            get {
                return ResourceManager.GetString("_S9_BSdone", Culture);
            }
        }
        
        public static string _S9_Channel {
            get {
                return ResourceManager.GetString("_S9_Channel", Culture);
            }
        }
        
        public static string _S9_Frequency {
            get {
                return ResourceManager.GetString("_S9_Frequency", Culture);
            }
        }
        
        public static string _S9_Init {
            get {
                return ResourceManager.GetString("_S9_Init", Culture);
            }
        }
        
        public static string _S9_lost {
            get {
                return ResourceManager.GetString("_S9_lost", Culture);
            }
        }
        
        public static string _S9_QR {
            get {
                return ResourceManager.GetString("_S9_QR", Culture);
            }
        }
        
        public static string _S9_Radio {
            get {
                return ResourceManager.GetString("_S9_Radio", Culture);
            }
        }
        
        /// <summary>
        /// _S9_restart comes before _S9_retry because, after "_S9_re", 's' ranks below 't'.
        /// </summary>
        public static string _S9_restart {
            get {
                return ResourceManager.GetString("_S9_restart", Culture);
            }
        }
        
        public static string _S9_retry {
            get {
                return ResourceManager.GetString("_S9_retry", Culture);
            }
        }
        
        /// <summary>
        /// _S9_SetParam and _S9_SetRadio differ from the later _SetRadio only by the _S9_ prefix.
        /// That prefix marks a separate key, so the two SetRadio getters can return different text.
        /// </summary>
        public static string _S9_SetParam {
            get {
                return ResourceManager.GetString("_S9_SetParam", Culture);
            }
        }
        
        public static string _S9_SetRadio {
            get {
                return ResourceManager.GetString("_S9_SetRadio", Culture);
            }
        }
        
        public static string _Scale {
            get {
                return ResourceManager.GetString("_Scale", Culture);
            }
        }
        
        public static string _selstream {
            get {
                return ResourceManager.GetString("_selstream", Culture);
            }
        }
        
        public static string _SetRadio {
            get {
                return ResourceManager.GetString("_SetRadio", Culture);
            }
        }
        
        /// <summary>
        /// This key starts lower-case after the underscore. Because the order ignores case, it sits
        /// between _SetRadio and _SO_DTM, with 'h' falling between 'e' and 'o'.
        /// </summary>
        public static string _showPointNumbers {
            get {
                return ResourceManager.GetString("_showPointNumbers", Culture);
            }
        }
        
        /// <summary>
        /// The three _SO_ keys run DTM, NODE, VNODE by the letters after the prefix. A new _SO_ key
        /// would go into this run at its own place.
        /// </summary>
        public static string _SO_DTM {
            get {
                return ResourceManager.GetString("_SO_DTM", Culture);
            }
        }
        
        public static string _SO_NODE {
            get {
                return ResourceManager.GetString("_SO_NODE", Culture);
            }
        }
        
        public static string _SO_VNODE {
            get {
                return ResourceManager.GetString("_SO_VNODE", Culture);
            }
        }
        
        /// <summary>
        /// _south comes before the _SSI_ run because, ignoring case, 'o' ranks below 's' at the
        /// third character.
        /// </summary>
        public static string _south {
            get {
                return ResourceManager.GetString("_south", Culture);
            }
        }

        /// <summary>
        /// In the _SSI_mgs_ run, "internet" precedes "internetok" as its prefix, and each is
        /// fetched by its full literal.
        /// </summary>
        public static string _SSI_mgs_checknetwork {
            get {
                return ResourceManager.GetString("_SSI_mgs_checknetwork", Culture);
            }
        }
        
        public static string _SSI_mgs_dialing {
            get {
                return ResourceManager.GetString("_SSI_mgs_dialing", Culture);
            }
        }
        
        public static string _SSI_mgs_initmodem {
            get {
                return ResourceManager.GetString("_SSI_mgs_initmodem", Culture);
            }
        }
        
        public static string _SSI_mgs_internet {
            get {
                return ResourceManager.GetString("_SSI_mgs_internet", Culture);
            }
        }
        
        public static string _SSI_mgs_internetok {
            get {
                return ResourceManager.GetString("_SSI_mgs_internetok", Culture);
            }
        }
        
        public static string _SSI_mgs_pin {
            get {
                return ResourceManager.GetString("_SSI_mgs_pin", Culture);
            }
        }
        
        public static string _SSI_mgs_startntrip {
            get {
                return ResourceManager.GetString("_SSI_mgs_startntrip", Culture);
            }
        }
        
        /// <summary>
        /// Each of _StakeMess1 to _StakeMess9 carries one digit, and "_StakeMess9" still sorts
        /// before "_StakeMessage" because '9' ranks below 'a'. Under this order a key
        /// "_StakeMess10" would sort between the 1 and 2 entries.
        /// </summary>
        public static string _StakeMess1 {
            get {
                return ResourceManager.GetString("_StakeMess1", Culture);
            }
        }
        
        public static string _StakeMess2 {
            get {
                return ResourceManager.GetString("_StakeMess2", Culture);
            }
        }
        
        public static string _StakeMess3 {
            get {
                return ResourceManager.GetString("_StakeMess3", Culture);
            }
        }
        
        public static string _StakeMess4 {
            get {
                return ResourceManager.GetString("_StakeMess4", Culture);
            }
        }
        
        public static string _StakeMess5 {
            get {
                return ResourceManager.GetString("_StakeMess5", Culture);
            }
        }
        
        public static string _StakeMess6 {
            get {
                return ResourceManager.GetString("_StakeMess6", Culture);
            }
        }
        
        public static string _StakeMess7 {
            get {
                return ResourceManager.GetString("_StakeMess7", Culture);
            }
        }
        
        public static string _StakeMess8 {
            get {
                return ResourceManager.GetString("_StakeMess8", Culture);
            }
        }
        
        public static string _StakeMess9 {
            get {
                return ResourceManager.GetString("_StakeMess9", Culture);
            }
        }
        
        public static string _StakeMessage {
            get {
                return ResourceManager.GetString("_StakeMessage", Culture);
            }
        }
        
        public static string _StakeoutReport {
            get {
                return ResourceManager.GetString("_StakeoutReport", Culture);
            }
        }
        
        /// <summary>
        /// _StakeStatBad and _StakeStatGood are separate entries. Nothing here chooses between
        /// them; the caller reads the one it needs.
        /// </summary>
        public static string _StakeStatBad {
            get {
                return ResourceManager.GetString("_StakeStatBad", Culture);
            }
        }
        
        public static string _StakeStatGood {
            get {
                return ResourceManager.GetString("_StakeStatGood", Culture);
            }
        }
        
        /// <summary>
        /// _StakeTitle2 follows _StakeTitle because it is longer and shares its prefix. The 2 is
        /// literal key text and does not belong to a numbered series in this class.
        /// </summary>
        public static string _StakeTitle {
            get {
                return ResourceManager.GetString("_StakeTitle", Culture);
            }
        }
        
        public static string _StakeTitle2 {
            get {
                return ResourceManager.GetString("_StakeTitle2", Culture);
            }
        }
        
        /// <summary>
        /// _StartEndMess1 follows the _Stake keys because "star" ranks above "stak", 'r' being
        /// above 'k'.
        /// </summary>
        public static string _StartEndMess1 {
            get {
                return ResourceManager.GetString("_StartEndMess1", Culture);
            }
        }
        
        public static string _StartEndMess2 {
            get {
                return ResourceManager.GetString("_StartEndMess2", Culture);
            }
        }
        
        /// <summary>
        /// The lower-case _starter_ keys come after _StartEndMess2. They share "_starte", and then
        /// 'n' ranks below 'r'.
        /// </summary>
        public static string _starter_account {
            get {
                return ResourceManager.GetString("_starter_account", Culture);
            }
        }
        
        public static string _starter_download {
            get {
                return ResourceManager.GetString("_starter_download", Culture);
            }
        }
        
        public static string _starter_processing {
            get {
                return ResourceManager.GetString("_starter_processing", Culture);
            }
        }
        
        /// <summary>
        /// _tbds_InternalAntenna starts its run, and _tbds_Mess14 to _tbds_Mess18 follow because
        /// 'i' ranks below 'm'. Their numbers are literal key text starting at 14, with no
        /// lower-numbered entries in this class.
        /// </summary>
        public static string _tbds_InternalAntenna {
            get {
                return ResourceManager.GetString("_tbds_InternalAntenna", Culture);
            }
        }
        
        public static string _tbds_Mess14 {
            get {
                return ResourceManager.GetString("_tbds_Mess14", Culture);
            }
        }
        
        public static string _tbds_Mess15 {
            get {
                return ResourceManager.GetString("_tbds_Mess15", Culture);
            }
        }
        
        public static string _tbds_Mess16 {
            get {
                return ResourceManager.GetString("_tbds_Mess16", Culture);
            }
        }
        
        public static string _tbds_Mess17 {
            get {
                return ResourceManager.GetString("_tbds_Mess17", Culture);
            }
        }
        
        public static string _tbds_Mess18 {
            get {
                return ResourceManager.GetString("_tbds_Mess18", Culture);
            }
        }
        
        /// <summary>
        /// _tbsy_save follows the _tbds_ run because 'd' ranks below 's' at the fourth character.
        /// </summary>
        public static string _tbsy_save {
            get {
                return ResourceManager.GetString("_tbsy_save", Culture);
            }
        }
        
        public static string _unavail {
            get {
                return ResourceManager.GetString("_unavail", Culture);
            }
        }
        
        /// <summary>
        /// Each _unit_ key is a separate lookup, so the label for one unit is read through its own
        /// getter. Nothing here maps between units.
        /// </summary>
        public static string _unit_degree {
            get {
                return ResourceManager.GetString("_unit_degree", Culture);
            }
        }
        
        public static string _unit_dms {
            get {
                return ResourceManager.GetString("_unit_dms", Culture);
            }
        }
        
        public static string _unit_gon {
            get {
                return ResourceManager.GetString("_unit_gon", Culture);
            }
        }
        
        public static string _unit_impfeet {
            get {
                return ResourceManager.GetString("_unit_impfeet", Culture);
            }
        }
        
        public static string _unit_metres {
            get {
                return ResourceManager.GetString("_unit_metres", Culture);
            }
        }
        
        public static string _unit_usfeet {
            get {
                return ResourceManager.GetString("_unit_usfeet", Culture);
            }
        }
        
        /// <summary>
        /// _URLTileService and _URLWMSService come after the _unit_ run because "unit" ranks below
        /// "urlt". Both return whatever text the entry holds for the current Culture, read like
        /// every other member.
        /// </summary>
        public static string _URLTileService {
            get {
                return ResourceManager.GetString("_URLTileService", Culture);
            }
        }
        
        public static string _URLWMSService {
            get {
                return ResourceManager.GetString("_URLWMSService", Culture);
            }
        }
        
        /// <summary>
        /// _validuntil precedes _value_act because 'i' ranks below 'u' at the fifth character.
        /// </summary>
        public static string _validuntil {
            get {
                return ResourceManager.GetString("_validuntil", Culture);
            }
        }
        
        public static string _value_act {
            get {
                return ResourceManager.GetString("_value_act", Culture);
            }
        }
        
        public static string _value_ref {
            get {
                return ResourceManager.GetString("_value_ref", Culture);
            }
        }
        
        public static string _verifygps {
            get {
                return ResourceManager.GetString("_verifygps", Culture);
            }
        }
        
        /// <summary>
        /// _VerList0 and _VerList1 are two fixed keys whose digits are part of the name. They sit
        /// between _verifygps and _verticalShift because 'l' lies between 'i' and 't'.
        /// </summary>
        public static string _VerList0 {
            get {
                return ResourceManager.GetString("_VerList0", Culture);
            }
        }

        public static string _VerList1 {
            get {
                return ResourceManager.GetString("_VerList1", Culture);
            }
        }
        
        public static string _verticalShift {
            get {
                return ResourceManager.GetString("_verticalShift", Culture);
            }
        }
        
        public static string _Warning {
            get {
                return ResourceManager.GetString("_Warning", Culture);
            }
        }
        
        public static string _west {
            get {
                return ResourceManager.GetString("_west", Culture);
            }
        }
        
        /// <summary>
        /// aa_KeyValid is the first key without a leading underscore. Every underscore-prefixed key
        /// sorts ahead of it because '_' ranks below any letter once case is ignored.
        /// </summary>
        public static string aa_KeyValid {
            get {
                return ResourceManager.GetString("aa_KeyValid", Culture);
            }
        }
        
        public static string AbortMeasurement {
            get {
                return ResourceManager.GetString("AbortMeasurement", Culture);
            }
        }
        
        public static string Activate {
            get {
                return ResourceManager.GetString("Activate", Culture);
            }
        }
        
        /// <summary>
        /// Activate, ActivateAndroidGNSS and ActivateAndroidGPSMode share a stem. The shortest
        /// comes first, and GNSS precedes GPSMode because 'n' ranks below 'p'.
        /// </summary>
        public static string ActivateAndroidGNSS {
            get {
                return ResourceManager.GetString("ActivateAndroidGNSS", Culture);
            }
        }
        
        public static string ActivateAndroidGPSMode {
            get {
                return ResourceManager.GetString("ActivateAndroidGPSMode", Culture);
            }
        }
        
        public static string AddProductLicense {
            get {
                return ResourceManager.GetString("AddProductLicense", Culture);
            }
        }
        
        public static string Administration {
            get {
                return ResourceManager.GetString("Administration", Culture);
            }
        }
        
        public static string AllowExitWithoutSave {
            get {
                return ResourceManager.GetString("AllowExitWithoutSave", Culture);
            }
        }
        
        public static string AndroidService {
            get {
                return ResourceManager.GetString("AndroidService", Culture);
            }
        }
        
        public static string AngleUnits {
            get {
                return ResourceManager.GetString("AngleUnits", Culture);
            }
        }
        
        /// <summary>
        /// Antenna_AntennaMount and Antenna_QuickRelease come before antennaHeightUpdateFails and
        /// AntennaType because, after "antenna", '_' ranks below both 'h' and 't'.
        /// </summary>
        public static string Antenna_AntennaMount {
            get {
                return ResourceManager.GetString("Antenna_AntennaMount", Culture);
            }
        }
        
        public static string Antenna_QuickRelease {
            get {
                return ResourceManager.GetString("Antenna_QuickRelease", Culture);
            }
        }
        
        public static string antennaHeightUpdateFails {
            get {
                return ResourceManager.GetString("antennaHeightUpdateFails", Culture);
            }
        }
        
        public static string AntennaType {
            get {
                return ResourceManager.GetString("AntennaType", Culture);
            }
        }
        
        public static string ApplicationName {
            get {
                return ResourceManager.GetString("ApplicationName", Culture);
            }
        }
        
        public static string AskForDownload {
            get {
                return ResourceManager.GetString("AskForDownload", Culture);
            }
        }
        
        /// <summary>
        /// Authenticate, authenticatingSplash and AuthenticationFailed split after "authenticat".
        /// There 'e' ranks below 'i', and then "ing" ranks below "ion".
        /// </summary>
        public static string Authenticate {
            get {
                return ResourceManager.GetString("Authenticate", Culture);
            }
        }
        
        public static string authenticatingSplash {
            get {
                return ResourceManager.GetString("authenticatingSplash", Culture);
            }
        }
        
        public static string AuthenticationFailed {
            get {
                return ResourceManager.GetString("AuthenticationFailed", Culture);
            }
        }
        
        public static string AutoSignIn {
            get {
                return ResourceManager.GetString("AutoSignIn", Culture);
            }
        }
        
        /// <summary>
        /// AveragedAlreadyFinished precedes AveragingFailed because after "averag" the 'e' ranks
        /// below 'i'.
        /// </summary>
        public static string AveragedAlreadyFinished {
            get {
                return ResourceManager.GetString("AveragedAlreadyFinished", Culture);
            }
        }
        
        public static string AveragingFailed {
            get {
                return ResourceManager.GetString("AveragingFailed", Culture);
            }
        }
        
        public static string AveragingIsActive {
            get {
                return ResourceManager.GetString("AveragingIsActive", Culture);
            }
        }
        
        /// <summary>
        /// Back precedes Backup as its prefix, and Backup precedes BadPointMeasurement because 'c'
        /// ranks below 'd'.
        /// </summary>
        public static string Back {
            get {
                return ResourceManager.GetString("Back", Culture);
            }
        }
        
        public static string Backup {
            get {
                return ResourceManager.GetString("Backup", Culture);
            }
        }
        
        public static string BadPointMeasurement {
            get {
                return ResourceManager.GetString("BadPointMeasurement", Culture);
            }
        }
        
        /// <summary>
        /// BarcodeMessx1 to BarcodeMessx3 are three fixed keys with the digit as literal text, and
        /// no getter composes them.
        /// </summary>
        public static string BarcodeMessx1 {
            get {
                return ResourceManager.GetString("BarcodeMessx1", Culture);
            }
        }
        
        public static string BarcodeMessx2 {
            get {
                return ResourceManager.GetString("BarcodeMessx2", Culture);
            }
        }
        
        public static string BarcodeMessx3 {
            get {
                return ResourceManager.GetString("BarcodeMessx3", Culture);
            }
        }
        
        /// <summary>
        /// BBVersion sorts after the Barcode keys because 'a' ranks below 'b' at the second
        /// character, whatever the capitals.
        /// </summary>
        public static string BBVersion {
            get {
                return ResourceManager.GetString("BBVersion", Culture);
            }
        }
        
        public static string BlueBottleService {
            get {
                return ResourceManager.GetString("BlueBottleService", Culture);
            }
        }
        
        public static string Bluetooth {
            get {
                return ResourceManager.GetString("Bluetooth", Culture);
            }
        }
        
        /// <summary>
        /// buttonBar and ButtonSelectScan differ in the case of their first letter, which the order
        /// ignores. After "button", 'b' ranks below 's', and each literal keeps its own casing when
        /// passed on.
        /// </summary>
        public static string buttonBar {
            get {
                return ResourceManager.GetString("buttonBar", Culture);
            }
        }
        
        public static string ButtonSelectScan {
            get {
                return ResourceManager.GetString("ButtonSelectScan", Culture);
            }
        }
        
        public static string CalibrationNode {
            get {
                return ResourceManager.GetString("CalibrationNode", Culture);
            }
        }
        
        public static string CalibrationSettingsTitle {
            get {
                return ResourceManager.GetString("CalibrationSettingsTitle", Culture);
            }
        }

        /// <summary>
        /// The Cannot keys come before the Cant keys because after "can" the 'n' ranks below 't'.
        /// </summary>
        public static string CannotAddProductLicense {
            get {
                return ResourceManager.GetString("CannotAddProductLicense", Culture);
            }
        }

        public static string CannotDeleteConnectFile {
            get {
                return ResourceManager.GetString("CannotDeleteConnectFile", Culture);
            }
        }
        
        public static string CannotEditModifiedTime {
            get {
                return ResourceManager.GetString("CannotEditModifiedTime", Culture);
            }
        }

        public static string CannotLoadTemplate {
            get {
                return ResourceManager.GetString("CannotLoadTemplate", Culture);
            }
        }
        
        public static string CantAddCaster {
            get {
                return ResourceManager.GetString("CantAddCaster", Culture);
            }
        }
        
        public static string CantCreateCloudFolders {
            get {
                return ResourceManager.GetString("CantCreateCloudFolders", Culture);
            }
        }
        
        public static string CantReceiveCloudFiles {
            get {
                return ResourceManager.GetString("CantReceiveCloudFiles", Culture);
            }
        }
        
        /// <summary>
        /// Lower-case catalyst precedes CatalystAntennaFound as a prefix of it. The two are
        /// distinct keys, and every Catalyst entry below is read on its own.
        /// </summary>
        public static string catalyst {
            get {
                return ResourceManager.GetString("catalyst", Culture);
            }
        }

        public static string CatalystAntennaFound {
            get {
                return ResourceManager.GetString("CatalystAntennaFound", Culture);
            }
        }
        
        public static string CatalystCannotOTG {
            get {
                return ResourceManager.GetString("CatalystCannotOTG", Culture);
            }
        }
        
        public static string CatalystHardwareNotRecommended {
            get {
                return ResourceManager.GetString("CatalystHardwareNotRecommended", Culture);
            }
        }
        
        public static string CatalystHardwareNotSupported {
            get {
                return ResourceManager.GetString("CatalystHardwareNotSupported", Culture);
            }
        }
        
        public static string CatalystHardwareSupported {
            get {
                return ResourceManager.GetString("CatalystHardwareSupported", Culture);
            }
        }
        
        public static string CatalystInfo {
            get {
                return ResourceManager.GetString("CatalystInfo", Culture);
            }
        }
        
        public static string CatalystNotReady {
            get {
                return ResourceManager.GetString("CatalystNotReady", Culture);
            }
        }
        
        public static string CatalystOldHardware {
            get {
                return ResourceManager.GetString("CatalystOldHardware", Culture);
            }
        }
        
        public static string CatalystServiceInstalled {
            get {
                return ResourceManager.GetString("CatalystServiceInstalled", Culture);
            }
        }
        
        public static string CatalystServiceNeedsUpdate {
            get {
                return ResourceManager.GetString("CatalystServiceNeedsUpdate", Culture);
            }
        }
        
        public static string CatalystServiceNotInstalled {
            get {
                return ResourceManager.GetString("CatalystServiceNotInstalled", Culture);
            }
        }
        
        /// <summary>
        /// CatalystServiceWarning, CatalystServiceWarningOnDemand and CatalystServiceWarningTitle
        /// share one stem. Each getter passes its full literal, so a caller that wants the title
        /// text must read CatalystServiceWarningTitle, not the shorter key.
        /// </summary>
        public static string CatalystServiceWarning {
            get {
                return ResourceManager.GetString("CatalystServiceWarning", Culture);
            }
        }
        
        public static string CatalystServiceWarningOnDemand {
            get {
                return ResourceManager.GetString("CatalystServiceWarningOnDemand", Culture);
            }
        }
        
        public static string CatalystServiceWarningTitle {
            get {
                return ResourceManager.GetString("CatalystServiceWarningTitle", Culture);
            }
        }
        
        public static string checkingPermissionsSplash {
            get {
                return ResourceManager.GetString("checkingPermissionsSplash", Culture);
            }
        }
        
        public static string checkRequiredGisField {
            get {
                return ResourceManager.GetString("checkRequiredGisField", Culture);
            }
        }
        
        public static string ChoiceDeleteGisQueryPage {
            get {
                return ResourceManager.GetString("ChoiceDeleteGisQueryPage", Culture);
            }
        }
        
        /// <summary>
        /// The Choose keys follow the case-ignoring order. ChooseCoordState precedes ChooseCRS ('o'
        /// below 'r'), and ChooseMapWMSCRS precedes ChooseMapWMSLayer ('c' below 'l').
        /// </summary>
        public static string Choose {
            get {
                return ResourceManager.GetString("Choose", Culture);
            }
        }
        
        public static string ChooseAction {
            get {
                return ResourceManager.GetString("ChooseAction", Culture);
            }
        }

        public static string ChooseConnectLicense {
            get {
                return ResourceManager.GetString("ChooseConnectLicense", Culture);
            }
        }

        public static string ChooseConnectRegion {
            get {
                return ResourceManager.GetString("ChooseConnectRegion", Culture);
            }
        }
        
        public static string ChooseCoordState {
            get {
                return ResourceManager.GetString("ChooseCoordState", Culture);
            }
        }

        public static string ChooseCRS {
            get {
                return ResourceManager.GetString("ChooseCRS", Culture);
            }
        }
        
        public static string ChooseDataCorrection {
            get {
                return ResourceManager.GetString("ChooseDataCorrection", Culture);
            }
        }
        
        public static string ChooseMapLayer {
            get {
                return ResourceManager.GetString("ChooseMapLayer", Culture);
            }
        }
        
        public static string ChooseMapProvider {
            get {
                return ResourceManager.GetString("ChooseMapProvider", Culture);
            }
        }
        
        public static string ChooseMapRaster {
            get {
                return ResourceManager.GetString("ChooseMapRaster", Culture);
            }
        }
        
        public static string ChooseMapWMSCRS {
            get {
                return ResourceManager.GetString("ChooseMapWMSCRS", Culture);
            }
        }

        public static string ChooseMapWMSLayer {
            get {
                return ResourceManager.GetString("ChooseMapWMSLayer", Culture);
            }
        }
        
        public static string ChooseMountpoint {
            get {
                return ResourceManager.GetString("ChooseMountpoint", Culture);
            }
        }
        
        public static string ChooseOrganisationDetail {
            get {
                return ResourceManager.GetString("ChooseOrganisationDetail", Culture);
            }
        }

        public static string ChooseStakeCoarse {
            get {
                return ResourceManager.GetString("ChooseStakeCoarse", Culture);
            }
        }
        
        public static string CleanUpCache {
            get {
                return ResourceManager.GetString("CleanUpCache", Culture);
            }
        }
        
        public static string Clear {
            get {
                return ResourceManager.GetString("Clear", Culture);
            }
        }
        
        /// <summary>
        /// CloseCurrGNSSConnection falls between Clear and CloudError because "cle" ranks below
        /// "clo", and "clos" ranks below "clou".
        /// </summary>
        public static string CloseCurrGNSSConnection {
            get {
                return ResourceManager.GetString("CloseCurrGNSSConnection", Culture);
            }
        }
        
        public static string CloudError {
            get {
                return ResourceManager.GetString("CloudError", Culture);
            }
        }
        
        public static string Coarse {
            get {
                return ResourceManager.GetString("Coarse", Culture);
            }
        }
        
        public static string Color {
            get {
                return ResourceManager.GetString("Color", Culture);
            }
        }
        
        public static string ColorPicker {
            get {
                return ResourceManager.GetString("ColorPicker", Culture);
            }
        }
        
        public static string CommonLogging {
            get {
                return ResourceManager.GetString("CommonLogging", Culture);
            }
        }
        
        /// <summary>
        /// The compass_ keys follow CommonLogging ('m' below 'p') and precede CompassCalibration
        /// because after "compass" the '_' ranks below 'c'. The message and successful variants are
        /// separate keys.
        /// </summary>
        public static string compass_calibration_required {
            get {
                return ResourceManager.GetString("compass_calibration_required", Culture);
            }
        }
        
        public static string compass_calibration_required_message {
            get {
                return ResourceManager.GetString("compass_calibration_required_message", Culture);
            }
        }
        
        public static string compass_calibration_successful {
            get {
                return ResourceManager.GetString("compass_calibration_successful", Culture);
            }
        }
        
        public static string CompassCalibration {
            get {
                return ResourceManager.GetString("CompassCalibration", Culture);
            }
        }
        
        public static string compressionQuality {
            get {
                return ResourceManager.GetString("compressionQuality", Culture);
            }
        }
        
        public static string ConfigNotExist {
            get {
                return ResourceManager.GetString("ConfigNotExist", Culture);
            }
        }
        
        /// <summary>
        /// Connection precedes connectionType as its prefix even though their first letters differ
        /// in case. ConnectToCloudFailed follows them because after "connect" the 'i' ranks below
        /// 't'.
        /// </summary>
        public static string Connection {
            get {
                return ResourceManager.GetString("Connection", Culture);
            }
        }
        
        public static string connectionType {
            get {
                return ResourceManager.GetString("connectionType", Culture);
            }
        }
        
        public static string ConnectToCloudFailed {
            get {
                return ResourceManager.GetString("ConnectToCloudFailed", Culture);
            }
        }
        
        public static string ContextMenuMapAddGIS {
            get {
                return ResourceManager.GetString("ContextMenuMapAddGIS", Culture);
            }
        }
        
        public static string ContextMenuMapEditGIS {
            get {
                return ResourceManager.GetString("ContextMenuMapEditGIS", Culture);
            }
        }
        
        public static string ContextMenuMapEditNode {
            get {
                return ResourceManager.GetString("ContextMenuMapEditNode", Culture);
            }
        }

        public static string ContextMenuMapHardZoom {
            get {
                return ResourceManager.GetString("ContextMenuMapHardZoom", Culture);
            }
        }
        
        public static string ContextMenuMapOptionsTitle {
            get {
                return ResourceManager.GetString("ContextMenuMapOptionsTitle", Culture);
            }
        }
        
        public static string ContextMenuMapViewGIS {
            get {
                return ResourceManager.GetString("ContextMenuMapViewGIS", Culture);
            }
        }
        
        public static string ContinueNavigation {
            get {
                return ResourceManager.GetString("ContinueNavigation", Culture);
            }
        }
        
        public static string CoordCalcFails {
            get {
                return ResourceManager.GetString("CoordCalcFails", Culture);
            }
        }
        
        public static string CoordHorizontalUnit {
            get {
                return ResourceManager.GetString("CoordHorizontalUnit", Culture);
            }
        }

        public static string CoordVerticalUnit {
            get {
                return ResourceManager.GetString("CoordVerticalUnit", Culture);
            }
        }
        
        public static string corruptedTemplateDetected {
            get {
                return ResourceManager.GetString("corruptedTemplateDetected", Culture);
            }
        }
        
        public static string create_output_file {
            get {
                return ResourceManager.GetString("create_output_file", Culture);
            }
        }

        /// <summary>
        /// The CRS_ keys come after create_output_file because "cre" ranks below "crs". CRS_Get
        /// keys precede CRS_Item_ keys because 'g' ranks below 'i'.
        /// </summary>
        public static string CRS_GetConnectLicenseModelsFailed {
            get {
                return ResourceManager.GetString("CRS_GetConnectLicenseModelsFailed", Culture);
            }
        }

        public static string CRS_GetConnectServerLocationFailed {
            get {
                return ResourceManager.GetString("CRS_GetConnectServerLocationFailed", Culture);
            }
        }
        
        /// <summary>
        /// Each CRS_Item_ entry is one key, ordered by its suffix. SF, SPH and System show the
        /// rule, comparing "sf", "sph" and "sys" character by character.
        /// </summary>
        public static string CRS_Item_CML {
            get {
                return ResourceManager.GetString("CRS_Item_CML", Culture);
            }
        }
        
        public static string CRS_Item_Datum {
            get {
                return ResourceManager.GetString("CRS_Item_Datum", Culture);
            }
        }
        
        public static string CRS_Item_EPSG {
            get {
                return ResourceManager.GetString("CRS_Item_EPSG", Culture);
            }
        }
        
        public static string CRS_Item_FE {
            get {
                return ResourceManager.GetString("CRS_Item_FE", Culture);
            }
        }
        
        public static string CRS_Item_FN {
            get {
                return ResourceManager.GetString("CRS_Item_FN", Culture);
            }
        }
        
        public static string CRS_Item_Geoid {
            get {
                return ResourceManager.GetString("CRS_Item_Geoid", Culture);
            }
        }
        
        public static string CRS_Item_Header {
            get {
                return ResourceManager.GetString("CRS_Item_Header", Culture);
            }
        }
        
        public static string CRS_Item_OL {
            get {
                return ResourceManager.GetString("CRS_Item_OL", Culture);
            }
        }
        
        public static string CRS_Item_SF {
            get {
                return ResourceManager.GetString("CRS_Item_SF", Culture);
            }
        }
        
        public static string CRS_Item_SPH {
            get {
                return ResourceManager.GetString("CRS_Item_SPH", Culture);
            }
        }
        
        public static string CRS_Item_System {
            get {
                return ResourceManager.GetString("CRS_Item_System", Culture);
            }
        }
        
        public static string CRS_Item_UN {
            get {
                return ResourceManager.GetString("CRS_Item_UN", Culture);
            }
        }
        
        public static string CRS_Item_Zone {
            get {
                return ResourceManager.GetString("CRS_Item_Zone", Culture);
            }
        }

        /// <summary>
        /// CRS_Items_Header comes after every CRS_Item_ key because after "crs_item" its 's' ranks
        /// above '_'. It is a different key from CRS_Item_Header, one letter apart.
        /// </summary>
        public static string CRS_Items_Header {
            get {
                return ResourceManager.GetString("CRS_Items_Header", Culture);
            }
        }
        
        /// <summary>
        /// CRSFilterFailed and CRSonStartup follow the CRS_ keys because '_' ranks below both 'f'
        /// and 'o'.
        /// </summary>
        public static string CRSFilterFailed {
            get {
                return ResourceManager.GetString("CRSFilterFailed", Culture);
            }
        }
        
        public static string CRSonStartup {
            get {
                return ResourceManager.GetString("CRSonStartup", Culture);
            }
        }
        
        /// <summary>
        /// The three CSS_Update keys are passed exactly as written, so each stored entry must carry
        /// that exact text for its getter to find it.
        /// </summary>
        public static string CSS_UpdateFailed {
            get {
                return ResourceManager.GetString("CSS_UpdateFailed", Culture);
            }
        }
        
        public static string CSS_UpdateSucessful {
            get {
                return ResourceManager.GetString("CSS_UpdateSucessful", Culture);
            }
        }
        
        public static string CSS_UpdateSystemFiles {
            get {
                return ResourceManager.GetString("CSS_UpdateSystemFiles", Culture);
            }
        }
        
        /// <summary>
        /// currentlyNotSupported precedes the currentProgress keys because after "current" the 'l'
        /// ranks below 'p'.
        /// </summary>
        public static string currentlyNotSupported {
            get {
                return ResourceManager.GetString("currentlyNotSupported", Culture);
            }
        }
        
        /// <summary>
        /// Each currentProgress key names one text and is read on its own. Nothing here chooses
        /// among them or combines them.
        /// </summary>
        public static string currentProgressCreatingBrimetoConnectProject {
            get {
                return ResourceManager.GetString("currentProgressCreatingBrimetoConnectProject", Culture);
            }
        }
        
        public static string currentProgressDeleting {
            get {
                return ResourceManager.GetString("currentProgressDeleting", Culture);
            }
        }
        
        public static string currentProgressDownloading {
            get {
                return ResourceManager.GetString("currentProgressDownloading", Culture);
            }
        }
        
        public static string currentProgressPreparingUploading {
            get {
                return ResourceManager.GetString("currentProgressPreparingUploading", Culture);
            }
        }
        
        public static string currentProgressUploading {
            get {
                return ResourceManager.GetString("currentProgressUploading", Culture);
            }
        }
        
        public static string CustomerID {
            get {
                return ResourceManager.GetString("CustomerID", Culture);
            }
        }
        
        /// <summary>
        /// DefineCasterName and DefineNTRIPCaster are separate keys, ordered because 'c' ranks
        /// below 'n' after "define".
        /// </summary>
        public static string DefineCasterName {
            get {
                return ResourceManager.GetString("DefineCasterName", Culture);
            }
        }
        
        public static string DefineNTRIPCaster {
            get {
                return ResourceManager.GetString("DefineNTRIPCaster", Culture);
            }
        }
        
        public static string DeleteCloudFailed {
            get {
                return ResourceManager.GetString("DeleteCloudFailed", Culture);
            }
        }
        
        /// <summary>
        /// DeleteGisQueryPage is a different key from ChoiceDeleteGisQueryPage, which sorts under
        /// C, so the two can hold different text.
        /// </summary>
        public static string DeleteGisQueryPage {
            get {
                return ResourceManager.GetString("DeleteGisQueryPage", Culture);
            }
        }
    }
}
