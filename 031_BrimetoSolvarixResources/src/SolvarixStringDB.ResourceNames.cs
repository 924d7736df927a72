/*
 * Declares public const string keys inside the partial class ResourceNames, which is nested in the
 * partial class SolvarixStringDB, and each key's value repeats its own identifier exactly, so code
 * can name a text key through a checked member instead of a loose literal. This declaration runs
 * nothing: it has no methods, no mutable state and no call order, only compile-time constants that
 * the compiler copies into every assembly that references them. Keys fall into families by a
 * shared prefix or a numeric suffix. Values are compared as exact, case-sensitive strings, so
 * near-identical spellings in this list are separate keys that never match each other.
 */
namespace Brimeto.Solvarix.Resources {
    using System;
    
    
    public partial class SolvarixStringDB {
        
        public partial class ResourceNames {
            
            /// <summary>
            /// The "_aa_" prefix is part of the value, so a caller holding only "Add" matches
            /// nothing here. This key and the ones down to _aa_Type form the group that an ordinal
            /// StartsWith("_aa_") selects. That test leaves out aa_KeyValid further down, because
            /// that key has no leading underscore.
            /// </summary>
            public const string _aa_Add = "_aa_Add";
            
            /// <summary>
            /// "_aa_Antenna" is a separate key from AntennaType, GNSSPicker_Antenna,
            /// _tbds_InternalAntenna and GNSSExternalAntenna. Sharing the word gives them no shared
            /// value, so changing one of them in code never changes what the others hold.
            /// </summary>
            public const string _aa_Antenna = "_aa_Antenna";
            
            /// <summary>
            /// Together with _aa_ProjectionReduction, this is one of two "...Reduction" keys in the
            /// "_aa_" group. The _AreaHeightRed_ keys further down spell the word differently and
            /// are distinct strings, so a search for "Reduction" finds these two but not those.
            /// </summary>
            public const string _aa_AreaReduction = "_aa_AreaReduction";
            
            public const string _aa_AvgReductionHeight = "_aa_AvgReductionHeight";
            
            /// <summary>
            /// "_aa_CalibP" is a prefix of both "_aa_CalibPnt" and "_aa_CalibPoint", so a
            /// case-sensitive StartsWith("_aa_CalibP") matches all three. Only exact equality tells
            /// them apart: "_aa_CalibPnt" == "_aa_CalibP" is false even though the first begins
            /// with the second.
            /// </summary>
            public const string _aa_CalibP = "_aa_CalibP";
            
            public const string _aa_CalibPnt = "_aa_CalibPnt";
            
            /// <summary>
            /// "_aa_CalibPoint" and "_aa_CalibPnt" share their first ten characters and part at the
            /// eleventh, 'o' versus 'n', so any ordinal comparison separates them at that position.
            /// </summary>
            public const string _aa_CalibPoint = "_aa_CalibPoint";
            
            /// <summary>
            /// "_aa_Error" is a prefix of the next key, "_aa_Errors"; the two differ only by the
            /// trailing "s". This list holds no plain "_Error", so code that builds an error key
            /// here has to use one of these two exact forms.
            /// </summary>
            public const string _aa_Error = "_aa_Error";
            
            public const string _aa_Errors = "_aa_Errors";
            
            /// <summary>
            /// After the prefix, "_aa_ISU" is all upper case. Because == compares ordinally,
            /// "_aa_isu" or "_aa_Isu" equals no constant here, and the value must be passed exactly
            /// as written.
            /// </summary>
            public const string _aa_ISU = "_aa_ISU";
            
            public const string _aa_KNOTV = "_aa_KNOTV";
            
            /// <summary>
            /// "_aa_Projection" is a prefix of "_aa_ProjectionReduction", so a prefix test on it
            /// also hits that key. The short and long forms are independent keys, each with its own
            /// value.
            /// </summary>
            public const string _aa_Projection = "_aa_Projection";
            
            public const string _aa_ProjectionReduction = "_aa_ProjectionReduction";
            
            public const string _aa_Properties = "_aa_Properties";
            
            /// <summary>
            /// _aa_Sp1 and _aa_Sp2 are the only numbered keys in the "_aa_" group. Their suffixes
            /// run from 1 to 2, with no padding and no zero, so a key built from an index of 0 or 3
            /// has no matching constant.
            /// </summary>
            public const string _aa_Sp1 = "_aa_Sp1";
            
            public const string _aa_Sp2 = "_aa_Sp2";
            
            public const string _aa_Srnfts = "_aa_Srnfts";
            
            /// <summary>
            /// "_aa_Toggle", ToggleiFeature and iF_ToggleFavourite differ both in prefix and in
            /// where the word sits, so none of the three is a prefix of another.
            /// </summary>
            public const string _aa_Toggle = "_aa_Toggle";
            
            /// <summary>
            /// This is the last key of the "_aa_" group, and _Abort follows it. A capital 'A' has a
            /// lower character code than 'a', so an ordinal sort would place _Abort first; the
            /// order shown here is alphabetical without regard to case.
            /// </summary>
            public const string _aa_Type = "_aa_Type";
            
            /// <summary>
            /// "_Abort" and AbortMeasurement are unrelated strings. Because of the leading
            /// underscore, neither begins with the other, so a prefix test on "_Abort" never
            /// reaches AbortMeasurement.
            /// </summary>
            public const string _Abort = "_Abort";
            
            /// <summary>
            /// "_adjust_now" is not a prefix of "_adjustment_expired". They part at the eighth
            /// character, '_' versus 'm', so the two keys share only the stem "_adjust".
            /// </summary>
            public const string _adjust_now = "_adjust_now";
            
            public const string _adjustment_expired = "_adjustment_expired";
            
            public const string _AllLost = "_AllLost";
            
            public const string _alr = "_alr";
            
            public const string _AlterFeature = "_AlterFeature";
            
            /// <summary>
            /// The three "_AreaHeightRed_" keys end in Area, None and Project, and no other
            /// "_AreaHeightRed_" key exists here. Code that picks among them by a setting must map
            /// each case to one of these exact suffixes.
            /// </summary>
            public const string _AreaHeightRed_Area = "_AreaHeightRed_Area";
            
            public const string _AreaHeightRed_None = "_AreaHeightRed_None";
            
            public const string _AreaHeightRed_Project = "_AreaHeightRed_Project";
            
            /// <summary>
            /// The value is entirely lower case. "_awaitingData", with a capital D, is a different
            /// string and equals no constant here.
            /// </summary>
            public const string _awaitingdata = "_awaitingdata";
            
            /// <summary>
            /// "_Base" is a prefix of every key from _BaseConfigured to _BaseWarning, so
            /// StartsWith("_Base") returns ten keys in all, this one included. Only exact equality
            /// selects this key alone.
            /// </summary>
            public const string _Base = "_Base";
            
            public const string _BaseConfigured = "_BaseConfigured";
            
            /// <summary>
            /// The _BaseError keys are zero-padded to two digits and run from 01 to 05. A key built
            /// from the number 3 must read "_BaseError03", since "_BaseError3" equals no constant
            /// here, and no number above 05 has a key.
            /// </summary>
            public const string _BaseError01 = "_BaseError01";
            
            public const string _BaseError02 = "_BaseError02";
            
            public const string _BaseError03 = "_BaseError03";
            
            public const string _BaseError04 = "_BaseError04";
            
            public const string _BaseError05 = "_BaseError05";
            
            public const string _BaseStart = "_BaseStart";
            
            public const string _BaseSuccess = "_BaseSuccess";
            
            /// <summary>
            /// "_BaseWarning" differs from _Warning by its "_Base" stem. An ordinal
            /// EndsWith("Warning") matches both keys, while equality matches only one of them.
            /// </summary>
            public const string _BaseWarning = "_BaseWarning";
            
            /// <summary>
            /// _BilatMess1 to _BilatMess4 are numbered from 1 without padding. There are four keys
            /// only, so an index of 0 or 5 has no constant.
            /// </summary>
            public const string _BilatMess1 = "_BilatMess1";
            
            public const string _BilatMess2 = "_BilatMess2";
            
            public const string _BilatMess3 = "_BilatMess3";
            
            public const string _BilatMess4 = "_BilatMess4";
            
            public const string _Blocked = "_Blocked";
            
            /// <summary>
            /// This key is lower case with underscores, unlike Bluetooth and SelectBluetoothdevice.
            /// "Bluetooth" is not a prefix of this value, which begins "_bluetooth" with an
            /// underscore and a lower-case 'b'.
            /// </summary>
            public const string _bluetooth_not_enabled = "_bluetooth_not_enabled";
            
            /// <summary>
            /// "_calib_expire" is a prefix of _calib_expired, _calib_expireDays and
            /// _calib_expireHours, so a prefix test on it returns all four keys. Only exact
            /// equality picks out this one.
            /// </summary>
            public const string _calib_expire = "_calib_expire";
            
            public const string _calib_expired = "_calib_expired";
            
            /// <summary>
            /// "_calib_expireDays" and "_calib_expireHours" put a capitalised unit word after a
            /// lower-case stem. Writing "_calib_expiredays" gives a string that matches neither.
            /// </summary>
            public const string _calib_expireDays = "_calib_expireDays";
            
            public const string _calib_expireHours = "_calib_expireHours";
            
            public const string _calib_failed = "_calib_failed";
            
            public const string _calib_missing = "_calib_missing";
            
            public const string _calib_now = "_calib_now";
            
            public const string _calib_ok = "_calib_ok";
            
            public const string _calib_remind = "_calib_remind";
            
            public const string _calib_validwarn = "_calib_validwarn";
            
            /// <summary>
            /// _calib_warn1 to _calib_warn4 are unpadded and start at 1. _calib_warnpos shares the
            /// "_calib_warn" stem but has no number, and _calib_validwarn puts "warn" at the end
            /// instead. So StartsWith("_calib_warn") returns five keys and misses _calib_validwarn.
            /// </summary>
            public const string _calib_warn1 = "_calib_warn1";
            
            public const string _calib_warn2 = "_calib_warn2";
            
            public const string _calib_warn3 = "_calib_warn3";
            
            public const string _calib_warn4 = "_calib_warn4";
            
            public const string _calib_warnpos = "_calib_warnpos";
            
            /// <summary>
            /// "_Cancel" is a bare word with a leading underscore. This list has no "Cancel"
            /// without the underscore, so code must pass the underscored form.
            /// </summary>
            public const string _Cancel = "_Cancel";
            
            /// <summary>
            /// Only the numbers 1 and 2 exist for "_ChainOffsetMess". _gl_OffsetChain uses the same
            /// words in another order and is unrelated as a string.
            /// </summary>
            public const string _ChainOffsetMess1 = "_ChainOffsetMess1";
            
            public const string _ChainOffsetMess2 = "_ChainOffsetMess2";
            
            public const string _click_download = "_click_download";
            
            /// <summary>
            /// "_Cloud" differs from CloudError and NoCloud by its underscore and by where the word
            /// sits. It is also not a prefix of "_cloudError_401", because that key has a
            /// lower-case 'c'.
            /// </summary>
            public const string _Cloud = "_Cloud";
            
            /// <summary>
            /// The "_cloudError_" family has only the suffixes 401 and 404. A key composed from any
            /// other number, for example "_cloudError_500", equals no constant in this list.
            /// </summary>
            public const string _cloudError_401 = "_cloudError_401";
            
            public const string _cloudError_404 = "_cloudError_404";
            
            /// <summary>
            /// _colmodelist0 to _colmodelist3 start at 0, while the _colmodelistPicker keys below
            /// run from 2 to 5. An index valid in one family is not always valid in the other: 0
            /// exists only in the first and 4 only in the second.
            /// </summary>
            public const string _colmodelist0 = "_colmodelist0";
            
            public const string _colmodelist1 = "_colmodelist1";
            
            public const string _colmodelist2 = "_colmodelist2";
            
            public const string _colmodelist3 = "_colmodelist3";
            
            /// <summary>
            /// "_colmodelist" is a prefix of "_colmodelistPicker2", so StartsWith("_colmodelist")
            /// returns all eight keys of both families. "_colmodelistPicker" narrows the result to
            /// the four Picker keys.
            /// </summary>
            public const string _colmodelistPicker2 = "_colmodelistPicker2";
            
            public const string _colmodelistPicker3 = "_colmodelistPicker3";
            
            public const string _colmodelistPicker4 = "_colmodelistPicker4";
            
            public const string _colmodelistPicker5 = "_colmodelistPicker5";
            
            /// <summary>
            /// "_ConActive" and _ConSubActive both start with "_Con" and end with "Active", but
            /// neither is a prefix of the other. An EndsWith("Active") test would also return
            /// _isActive and pn_Active.
            /// </summary>
            public const string _ConActive = "_ConActive";
            
            /// <summary>
            /// Case is mixed inside this key: "RTK" is upper case and "lost" lower case. The RTK
            /// keys without an underscore, such as RTKAge and RTKService, form a separate set, and
            /// none of them starts with "_connection".
            /// </summary>
            public const string _connectionRTKlost = "_connectionRTKlost";
            
            /// <summary>
            /// "_connectTS" is a prefix of _connectTSfail, _connectTSlost and _connectTStempdown,
            /// so StartsWith on this value returns four keys. _disconnectTS does not contain
            /// "_connectTS", because its underscore sits before "dis".
            /// </summary>
            public const string _connectTS = "_connectTS";
            
            public const string _connectTSfail = "_connectTSfail";
            
            public const string _connectTSlost = "_connectTSlost";
            
            public const string _connectTStempdown = "_connectTStempdown";
            
            public const string _ConSubActive = "_ConSubActive";
            
            /// <summary>
            /// "_Continue" is not a prefix of ContinueNavigation, which has no leading underscore,
            /// so a prefix search on either finds only its own key.
            /// </summary>
            public const string _Continue = "_Continue";
            
            /// <summary>
            /// The three "_coordinatesystem_" keys are lower case up to their last underscore.
            /// CoordCalcFails and the other "Coord..." keys use a capital C and no underscore, so a
            /// prefix test on "_coordinatesystem" does not reach them.
            /// </summary>
            public const string _coordinatesystem_install_failed = "_coordinatesystem_install_failed";
            
            public const string _coordinatesystem_nochange = "_coordinatesystem_nochange";
            
            public const string _coordinatesystem_requirements = "_coordinatesystem_requirements";
            
            /// <summary>
            /// "_deleteGraphic" and "_deleteNode" share the stem "_delete". Keys such as
            /// DeleteCloudFailed and PickItemDelete begin differently, so StartsWith("_delete")
            /// does not find them.
            /// </summary>
            public const string _deleteGraphic = "_deleteGraphic";
            
            public const string _deleteNode = "_deleteNode";
            
            /// <summary>
            /// "_disconnect" is a prefix of "_disconnectTS", so any prefix search meant for that
            /// key also finds this one. DisconnectFailed starts with a capital D and no underscore,
            /// so such a search misses it.
            /// </summary>
            public const string _disconnect = "_disconnect";
            
            public const string _disconnectTS = "_disconnectTS";
            
            public const string _download_cancelled = "_download_cancelled";
            
            /// <summary>
            /// "_east" is not a prefix of "_Easting": the second character is 'e' here and 'E'
            /// there, so a case-sensitive prefix test fails. Only a case-insensitive comparison
            /// relates the two, and the same holds for _north and _Northing.
            /// </summary>
            public const string _east = "_east";
            
            public const string _Easting = "_Easting";
            
            public const string _eccentric = "_eccentric";
            
            /// <summary>
            /// "_Elevation" and "_elevmask" differ in the case of their first letter, and
            /// ElevationMaskOutOfBounds has no leading underscore. No one of the three is a prefix
            /// of another.
            /// </summary>
            public const string _Elevation = "_Elevation";
            
            public const string _elevmask = "_elevmask";
            
            /// <summary>
            /// _EnterData1 and _EnterData2 are the only two keys of this family. The Enter... keys
            /// without an underscore, such as EnterLicense, form a separate family that a prefix
            /// test on "_EnterData" never reaches.
            /// </summary>
            public const string _EnterData1 = "_EnterData1";
            
            public const string _EnterData2 = "_EnterData2";
            
            /// <summary>
            /// "_epochEndless" and "_epochs" share only "_epoch". This list has no singular
            /// "_epoch" key.
            /// </summary>
            public const string _epochEndless = "_epochEndless";
            
            public const string _epochs = "_epochs";
            
            /// <summary>
            /// The "_err" keys are zero-padded to three digits, which is why "_err001" comes before
            /// "_err019" both here and in ordinal order. The numbers present are 001, 002, 019 to
            /// 021 and 023 to 028, so "_err" followed by any other three-digit number, such as 022
            /// or 010, matches nothing.
            /// </summary>
            public const string _err001 = "_err001";
            
            public const string _err002 = "_err002";
            
            public const string _err019 = "_err019";
            
            public const string _err020 = "_err020";
            
            public const string _err021 = "_err021";
            
            public const string _err023 = "_err023";
            
            public const string _err024 = "_err024";
            
            public const string _err025 = "_err025";
            
            public const string _err026 = "_err026";
            
            public const string _err027 = "_err027";
            
            public const string _err028 = "_err028";
            
            /// <summary>
            /// "_extend" is lower case where "_ExtendMess1" has a capital E at the same position.
            /// So "_extend" is not a prefix of either "_ExtendMess" key under a case-sensitive
            /// test.
            /// </summary>
            public const string _extend = "_extend";
            
            public const string _ExtendMess1 = "_ExtendMess1";
            
            public const string _ExtendMess2 = "_ExtendMess2";
            
            /// <summary>
            /// The "_G_" group runs from _G_angle to _G_thro, and its keys are lower case after the
            /// prefix, so "_G_Angle" equals nothing. It does not include _GC_model, whose third
            /// character is 'C' rather than '_'.
            /// </summary>
            public const string _G_angle = "_G_angle";
            
            public const string _G_bearing = "_G_bearing";
            
            public const string _G_chain = "_G_chain";
            
            public const string _G_decimal = "_G_decimal";
            
            /// <summary>
            /// "_G_dms" and _unit_dms are separate keys that share only the ending "_dms". A prefix
            /// test on either one never returns the other.
            /// </summary>
            public const string _G_dms = "_G_dms";
            
            public const string _G_enl = "_G_enl";
            
            /// <summary>
            /// "_G_exit" is a prefix of "_G_exitanyway", so StartsWith("_G_exit") returns both
            /// keys, while equality returns only this one.
            /// </summary>
            public const string _G_exit = "_G_exit";
            
            public const string _G_exitanyway = "_G_exitanyway";
            
            public const string _G_local = "_G_local";
            
            public const string _G_middle = "_G_middle";
            
            public const string _G_para = "_G_para";
            
            public const string _G_perp = "_G_perp";
            
            /// <summary>
            /// _G_ref1 to _G_ref3, like _ra_ref1 to _ra_ref3 below, are unpadded and run from 1 to
            /// 3. The two trios differ only in prefix, "_G_" versus "_ra_", so swapping the prefix
            /// turns a key of one trio into the matching key of the other.
            /// </summary>
            public const string _G_ref1 = "_G_ref1";
            
            public const string _G_ref2 = "_G_ref2";
            
            public const string _G_ref3 = "_G_ref3";
            
            public const string _G_results = "_G_results";
            
            /// <summary>
            /// "_G_thro" and _ra_thro share only the ending "_thro"; they are separate keys.
            /// </summary>
            public const string _G_thro = "_G_thro";
            
            public const string _GC_model = "_GC_model";
            
            /// <summary>
            /// "_GenChooseTitle" exists only with the suffix 1. This list has neither
            /// "_GenChooseTitle2" nor an unnumbered form.
            /// </summary>
            public const string _GenChooseTitle1 = "_GenChooseTitle1";
            
            /// <summary>
            /// The "_gfx" keys are a lower-case "gfx" followed by a capitalised word. GFX_Rect2 and
            /// GFX_Rect3 further down use an upper-case "GFX" with no leading underscore, so they
            /// share no prefix with these keys.
            /// </summary>
            public const string _gfxArc = "_gfxArc";
            
            public const string _gfxArea = "_gfxArea";
            
            /// <summary>
            /// _gfxCircle1 to _gfxCircle3 have no unnumbered "_gfxCircle" key beside them. By
            /// contrast, _gfxSymbol has an unnumbered form as well as the numbers 1 and 2.
            /// </summary>
            public const string _gfxCircle1 = "_gfxCircle1";
            
            public const string _gfxCircle2 = "_gfxCircle2";
            
            public const string _gfxCircle3 = "_gfxCircle3";
            
            public const string _gfxCurve = "_gfxCurve";
            
            public const string _gfxLine = "_gfxLine";
            
            public const string _gfxPoint = "_gfxPoint";
            
            /// <summary>
            /// "_gfxPolyline" and "_gfxPolymix" share "_gfxPoly" and part at the ninth character,
            /// 'l' versus 'm'.
            /// </summary>
            public const string _gfxPolyline = "_gfxPolyline";
            
            public const string _gfxPolymix = "_gfxPolymix";
            
            /// <summary>
            /// The "_gfxRectange" keys carry only the numbers 2 and 3, with no 1 and no unnumbered
            /// form. GFX_Rect2 and GFX_Rect3 are separate keys with different values.
            /// </summary>
            public const string _gfxRectange2 = "_gfxRectange2";
            
            public const string _gfxRectange3 = "_gfxRectange3";
            
            /// <summary>
            /// "_gfxSymbol" is a prefix of "_gfxSymbol1" and "_gfxSymbol2", so a prefix test on it
            /// returns three keys.
            /// </summary>
            public const string _gfxSymbol = "_gfxSymbol";
            
            public const string _gfxSymbol1 = "_gfxSymbol1";
            
            public const string _gfxSymbol2 = "_gfxSymbol2";
            
            public const string _gfxText = "_gfxText";
            
            /// <summary>
            /// The "_gl_" group runs from _gl_Accept to _gl_Yes. Each key in it capitalises the
            /// word after the prefix, except _gl_dayrem, _gl_days and _gl_daysrem, so "_gl_Days"
            /// matches nothing.
            /// </summary>
            public const string _gl_Accept = "_gl_Accept";
            
            public const string _gl_Altitude = "_gl_Altitude";
            
            public const string _gl_Close = "_gl_Close";
            
            public const string _gl_Code = "_gl_Code";
            
            public const string _gl_Comment = "_gl_Comment";
            
            public const string _gl_Copy = "_gl_Copy";
            
            public const string _gl_dayrem = "_gl_dayrem";
            
            /// <summary>
            /// "_gl_days" is a prefix of "_gl_daysrem" but not of "_gl_dayrem", which has no "s"
            /// after "day". Each of the three day keys is a distinct value.
            /// </summary>
            public const string _gl_days = "_gl_days";
            
            public const string _gl_daysrem = "_gl_daysrem";
            
            public const string _gl_Delete = "_gl_Delete";
            
            public const string _gl_Disable = "_gl_Disable";
            
            public const string _gl_Discard = "_gl_Discard";
            
            public const string _gl_Edit = "_gl_Edit";
            
            public const string _gl_Exception = "_gl_Exception";
            
            public const string _gl_Expired = "_gl_Expired";
            
            public const string _gl_Finish = "_gl_Finish";
            
            public const string _gl_Height = "_gl_Height";
            
            public const string _gl_Length = "_gl_Length";
            
            public const string _gl_Load = "_gl_Load";
            
            public const string _gl_Name = "_gl_Name";
            
            public const string _gl_New = "_gl_New";
            
            /// <summary>
            /// "_gl_Next" is a prefix of "_gl_Next2". There is no "_gl_Next1", so only these two
            /// forms exist.
            /// </summary>
            public const string _gl_Next = "_gl_Next";
            
            public const string _gl_Next2 = "_gl_Next2";
            
            /// <summary>
            /// "_gl_No" is a prefix of no other key here, because _gl_New and _gl_Next part from it
            /// at the sixth character. A prefix test on it therefore returns just this key.
            /// </summary>
            public const string _gl_No = "_gl_No";
            
            /// <summary>
            /// "_gl_Off" is a prefix of "_gl_Offset" and "_gl_OffsetChain", so a prefix test on
            /// "_gl_Off" returns three keys while equality returns one. "_gl_On" is a prefix of no
            /// other key.
            /// </summary>
            public const string _gl_Off = "_gl_Off";
            
            public const string _gl_Offset = "_gl_Offset";
            
            public const string _gl_OffsetChain = "_gl_OffsetChain";
            
            /// <summary>
            /// Both letters of "_gl_OK" are upper case, so under ordinal equality "_gl_Ok" is a
            /// different string.
            /// </summary>
            public const string _gl_OK = "_gl_OK";
            
            public const string _gl_On = "_gl_On";
            
            public const string _gl_Perimeter = "_gl_Perimeter";
            
            public const string _gl_Report = "_gl_Report";
            
            public const string _gl_Skip = "_gl_Skip";
            
            public const string _gl_Standard = "_gl_Standard";
            
            public const string _gl_Start = "_gl_Start";
            
            public const string _gl_Unknown = "_gl_Unknown";
            
            public const string _gl_Value = "_gl_Value";
            
            public const string _gl_Yes = "_gl_Yes";
            
            /// <summary>
            /// "_GNSS_CalReport" and "_GNSSNodeName" share "_GNSS" and part at the sixth character,
            /// '_' versus 'N'. Neither shares a prefix with the many "GNSS..." keys that have no
            /// leading underscore.
            /// </summary>
            public const string _GNSS_CalReport = "_GNSS_CalReport";
            
            public const string _GNSSNodeName = "_GNSSNodeName";
            
            /// <summary>
            /// The "_gp_" keys, "_gpsobs" and "_gpsresid" all share "_gp". StartsWith("_gp_") picks
            /// only the three keys with an underscore after "_gp", because the other two continue
            /// with 's'.
            /// </summary>
            public const string _gp_battery_warning = "_gp_battery_warning";
            
            public const string _gp_switchoff = "_gp_switchoff";
            
            public const string _gp_verify = "_gp_verify";
            
            public const string _gpsobs = "_gpsobs";
            
            public const string _gpsresid = "_gpsresid";
            
            public const string _gsm = "_gsm";
            
            public const string _gu_INSTALL = "_gu_INSTALL";
            
            /// <summary>
            /// The "_H_" group runs from _H_Bd1 to _H_TSback and is case-sensitive after the
            /// prefix. Within it, "_H_TS" is a prefix of "_H_TSback", so a prefix test on the
            /// shorter key returns both.
            /// </summary>
            public const string _H_Bd1 = "_H_Bd1";
            
            public const string _H_Bd2 = "_H_Bd2";
            
            /// <summary>
            /// "_H_Ccirc" is a prefix of "_H_Ccirc1", "_H_Ccirc2" and "_H_Ccirc3", so a prefix test
            /// on it returns four keys. Unlike _gfxCircle, this family has the unnumbered form
            /// alongside the numbers 1 to 3.
            /// </summary>
            public const string _H_Ccirc = "_H_Ccirc";
            
            public const string _H_Ccirc1 = "_H_Ccirc1";
            
            public const string _H_Ccirc2 = "_H_Ccirc2";
            
            public const string _H_Ccirc3 = "_H_Ccirc3";
            
            public const string _H_Crad = "_H_Crad";
            
            public const string _H_Edist = "_H_Edist";
            
            public const string _H_GPS = "_H_GPS";
            
            public const string _H_Mbilat = "_H_Mbilat";
            
            public const string _H_Mchain = "_H_Mchain";
            
            public const string _H_Mdata = "_H_Mdata";
            
            public const string _H_MeCompass = "_H_MeCompass";
            
            public const string _H_MextH = "_H_MextH";
            
            public const string _H_MextS = "_H_MextS";
            
            public const string _H_Mfree = "_H_Mfree";
            
            public const string _H_Mpolar = "_H_Mpolar";
            
            public const string _H_Msnap = "_H_Msnap";
            
            public const string _H_Mwalk = "_H_Mwalk";
            
            public const string _H_Phorz = "_H_Phorz";
            
            public const string _H_Pvert = "_H_Pvert";
            
            public const string _H_Scollect = "_H_Scollect";
            
            public const string _H_Scontrol = "_H_Scontrol";
            
            public const string _H_Sedit = "_H_Sedit";
            
            public const string _H_Sid = "_H_Sid";
            
            public const string _H_Ssetup = "_H_Ssetup";
            
            public const string _H_Sshare = "_H_Sshare";
            
            public const string _H_Sstakeout = "_H_Sstakeout";
            
            public const string _H_Stopo = "_H_Stopo";
            
            public const string _H_Sworkspace = "_H_Sworkspace";
            
            public const string _H_TS = "_H_TS";
            
            public const string _H_TSback = "_H_TSback";
            
            public const string _hiddenpoint = "_hiddenpoint";
            
            public const string _intersect = "_intersect";
            
            public const string _interval = "_interval";
            
            /// <summary>
            /// "_isActive" begins with a lower-case "is". pn_Active and _ConActive end in the same
            /// word with a capital A, but no prefix relates them to this key.
            /// </summary>
            public const string _isActive = "_isActive";
            
            /// <summary>
            /// "_KeypadChainLength" and the two "_KeypadN..dist" keys spell "Keypad" with a
            /// lower-case 'p'. KeyPadInputError and KeyPadParsingError use an upper-case 'P' and no
            /// underscore, so a case-sensitive search for "Keypad" finds only these three.
            /// </summary>
            public const string _KeypadChainLength = "_KeypadChainLength";
            
            /// <summary>
            /// "_KeypadN1dist" and "_KeypadN2dist" differ only in the digit, and no other digit
            /// appears in that position in this list.
            /// </summary>
            public const string _KeypadN1dist = "_KeypadN1dist";
            
            public const string _KeypadN2dist = "_KeypadN2dist";
            
            public const string _Latitude = "_Latitude";
            
            public const string _Level = "_Level";
            
            public const string _LibHeader = "_LibHeader";
            
            public const string _LibBrimeto = "_LibBrimeto";
            
            /// <summary>
            /// "_licenseDemo" is a prefix of _licenseDemo30, _licenseDemo365 and _licenseDemo90,
            /// which are ordered as strings, not as numbers. "30" comes before "365" because '0'
            /// precedes '6' at the second digit, and "365" comes before "90" because '3' precedes
            /// '9' at the first.
            /// </summary>
            public const string _licenseDemo = "_licenseDemo";
            
            public const string _licenseDemo30 = "_licenseDemo30";
            
            public const string _licenseDemo365 = "_licenseDemo365";
            
            public const string _licenseDemo90 = "_licenseDemo90";
            
            /// <summary>
            /// "_licenseElements" and the other "_license..." keys use a lower-case "license".
            /// LicenseType and the other "License..." keys start with a capital L and no
            /// underscore, so no single prefix test covers both sets.
            /// </summary>
            public const string _licenseElements = "_licenseElements";
            
            /// <summary>
            /// "_licenseOffice" is a prefix of "_licenseOfficeDemo". That longer key contains
            /// "Demo" but does not start with "_licenseDemo", so a prefix test for the demo keys
            /// misses it.
            /// </summary>
            public const string _licenseOffice = "_licenseOffice";
            
            public const string _licenseOfficeDemo = "_licenseOfficeDemo";
            
            public const string _licenseUnregistered = "_licenseUnregistered";
            
            /// <summary>
            /// The two "_list_sens_" keys end in "stylus" and "touch". TouchSensitivity and
            /// Property_Sensitivity are spelled differently, and neither one is related to these
            /// two by prefix.
            /// </summary>
            public const string _list_sens_stylus = "_list_sens_stylus";
            
            public const string _list_sens_touch = "_list_sens_touch";
            
            public const string _Longitude = "_Longitude";
            
            /// <summary>
            /// The "_messBx" keys are zero-padded to three digits and sparse: 030 to 032, 041, 042,
            /// 068, 108, 113, 139 to 145, 170 and 184 to 196. A key composed from any number
            /// outside those, or an unpadded key such as "_messBx30", equals no constant.
            /// </summary>
            public const string _messBx030 = "_messBx030";
            
            public const string _messBx031 = "_messBx031";
            
            public const string _messBx032 = "_messBx032";
            
            public const string _messBx041 = "_messBx041";
            
            public const string _messBx042 = "_messBx042";
            
            public const string _messBx068 = "_messBx068";
            
            /// <summary>
            /// "_messBx108" and _messx108 are different keys, because the first has "Bx" after
            /// "_mess" where the second has only "x". The same is true of 113, 139 to 145, 170 and
            /// 184 to 196, which appear in both families, so a number from one family never selects
            /// a key of the other.
            /// </summary>
            public const string _messBx108 = "_messBx108";
            
            public const string _messBx113 = "_messBx113";
            
            public const string _messBx139 = "_messBx139";
            
            public const string _messBx140 = "_messBx140";
            
            public const string _messBx141 = "_messBx141";
            
            public const string _messBx142 = "_messBx142";
            
            public const string _messBx143 = "_messBx143";
            
            public const string _messBx144 = "_messBx144";
            
            public const string _messBx145 = "_messBx145";
            
            public const string _messBx170 = "_messBx170";
            
            public const string _messBx184 = "_messBx184";
            
            public const string _messBx185 = "_messBx185";
            
            public const string _messBx186 = "_messBx186";
            
            public const string _messBx187 = "_messBx187";
            
            public const string _messBx188 = "_messBx188";
            
            public const string _messBx189 = "_messBx189";
            
            public const string _messBx190 = "_messBx190";
            
            public const string _messBx191 = "_messBx191";
            
            public const string _messBx192 = "_messBx192";
            
            public const string _messBx193 = "_messBx193";
            
            public const string _messBx194 = "_messBx194";
            
            public const string _messBx195 = "_messBx195";
            
            public const string _messBx196 = "_messBx196";
            
            /// <summary>
            /// The "_messx" keys are not padded, so they sort as strings. _messx1 is followed by
            /// _messx10 and then _messx100 to _messx109, because each shorter key is a prefix of
            /// the next. Only then comes _messx11, since at the second digit "109" has '0' where
            /// "11" has '1'.
            /// </summary>
            public const string _messx1 = "_messx1";
            
            public const string _messx10 = "_messx10";
            
            /// <summary>
            /// The numbers run from 1 to 258, but not every number has a key: 76, 97, 201, 239 and
            /// 249 are absent. Joining "_messx" to one of those numbers, or to a number above 258,
            /// yields a string that no constant here equals.
            /// </summary>
            public const string _messx100 = "_messx100";
            
            public const string _messx101 = "_messx101";
            
            public const string _messx102 = "_messx102";
            
            public const string _messx103 = "_messx103";
            
            public const string _messx104 = "_messx104";
            
            public const string _messx105 = "_messx105";
            
            public const string _messx106 = "_messx106";
            
            public const string _messx107 = "_messx107";
            
            /// <summary>
            /// _messx108 has a counterpart, _messBx108, in the three-digit family. The two are
            /// separate keys, and neither can be derived from the other by padding, since
            /// "_messx108" has no 'B'.
            /// </summary>
            public const string _messx108 = "_messx108";
            
            public const string _messx109 = "_messx109";
            
            public const string _messx11 = "_messx11";
            
            public const string _messx110 = "_messx110";
            
            public const string _messx111 = "_messx111";
            
            public const string _messx112 = "_messx112";
            
            public const string _messx113 = "_messx113";
            
            public const string _messx114 = "_messx114";
            
            public const string _messx115 = "_messx115";
            
            public const string _messx116 = "_messx116";
            
            public const string _messx117 = "_messx117";
            
            public const string _messx118 = "_messx118";
            
            public const string _messx119 = "_messx119";
            
            public const string _messx12 = "_messx12";
            
            public const string _messx120 = "_messx120";
            
            public const string _messx121 = "_messx121";
            
            public const string _messx122 = "_messx122";
            
            public const string _messx123 = "_messx123";
            
            public const string _messx124 = "_messx124";
            
            public const string _messx125 = "_messx125";
            
            public const string _messx126 = "_messx126";
            
            public const string _messx127 = "_messx127";
            
            public const string _messx128 = "_messx128";
            
            public const string _messx129 = "_messx129";
            
            public const string _messx13 = "_messx13";
            
            public const string _messx130 = "_messx130";
            
            public const string _messx131 = "_messx131";
            
            public const string _messx132 = "_messx132";
            
            public const string _messx133 = "_messx133";
            
            public const string _messx134 = "_messx134";
            
            public const string _messx135 = "_messx135";
            
            public const string _messx136 = "_messx136";
            
            public const string _messx137 = "_messx137";
            
            public const string _messx138 = "_messx138";
            
            public const string _messx139 = "_messx139";
            
            public const string _messx14 = "_messx14";
            
            public const string _messx140 = "_messx140";
            
            public const string _messx141 = "_messx141";
            
            public const string _messx142 = "_messx142";
            
            public const string _messx143 = "_messx143";
            
            public const string _messx144 = "_messx144";
            
            public const string _messx145 = "_messx145";
            
            public const string _messx146 = "_messx146";
            
            public const string _messx147 = "_messx147";
            
            public const string _messx148 = "_messx148";
            
            public const string _messx149 = "_messx149";
            
            public const string _messx15 = "_messx15";
            
            public const string _messx150 = "_messx150";
            
            public const string _messx151 = "_messx151";
            
            public const string _messx152 = "_messx152";
            
            public const string _messx153 = "_messx153";
            
            public const string _messx154 = "_messx154";
            
            public const string _messx155 = "_messx155";
            
            public const string _messx156 = "_messx156";
            
            public const string _messx157 = "_messx157";
            
            public const string _messx158 = "_messx158";
            
            public const string _messx159 = "_messx159";
            
            public const string _messx16 = "_messx16";
            
            public const string _messx160 = "_messx160";
            
            public const string _messx161 = "_messx161";
            
            public const string _messx162 = "_messx162";
            
            public const string _messx163 = "_messx163";
            
            public const string _messx164 = "_messx164";
            
            public const string _messx165 = "_messx165";
            
            public const string _messx166 = "_messx166";
            
            public const string _messx167 = "_messx167";
            
            public const string _messx168 = "_messx168";
            
            public const string _messx169 = "_messx169";
            
            public const string _messx17 = "_messx17";
            
            public const string _messx170 = "_messx170";
            
            public const string _messx171 = "_messx171";
            
            public const string _messx172 = "_messx172";
            
            public const string _messx173 = "_messx173";
            
            public const string _messx174 = "_messx174";
            
            public const string _messx175 = "_messx175";
            
            public const string _messx176 = "_messx176";
            
            public const string _messx177 = "_messx177";
            
            public const string _messx178 = "_messx178";
            
            public const string _messx179 = "_messx179";
            
            public const string _messx18 = "_messx18";
            
            public const string _messx180 = "_messx180";
            
            public const string _messx181 = "_messx181";
            
            public const string _messx182 = "_messx182";
            
            public const string _messx183 = "_messx183";
            
            public const string _messx184 = "_messx184";
            
            public const string _messx185 = "_messx185";
            
            public const string _messx186 = "_messx186";
            
            public const string _messx187 = "_messx187";
            
            public const string _messx188 = "_messx188";
            
            public const string _messx189 = "_messx189";
            
            public const string _messx19 = "_messx19";
            
            public const string _messx190 = "_messx190";
            
            public const string _messx191 = "_messx191";
            
            public const string _messx192 = "_messx192";
            
            public const string _messx193 = "_messx193";
            
            public const string _messx194 = "_messx194";
            
            public const string _messx195 = "_messx195";
            
            public const string _messx196 = "_messx196";
            
            public const string _messx197 = "_messx197";
            
            public const string _messx198 = "_messx198";
            
            public const string _messx199 = "_messx199";
            
            /// <summary>
            /// "_messx2" comes after _messx199 for the same string-order reason: at the first digit
            /// '2' follows '1'. As a prefix, the shorter "_messx2" in turn comes before "_messx20".
            /// </summary>
            public const string _messx2 = "_messx2";
            
            public const string _messx20 = "_messx20";
            
            public const string _messx200 = "_messx200";
            
            /// <summary>
            /// The number 201 has no key, so "_messx200" is followed directly by "_messx202". Code
            /// that steps from _messx200 to _messx209 by number meets one value with no constant.
            /// </summary>
            public const string _messx202 = "_messx202";
            
            public const string _messx203 = "_messx203";
            
            public const string _messx204 = "_messx204";
            
            public const string _messx205 = "_messx205";
            
            public const string _messx206 = "_messx206";
            
            public const string _messx207 = "_messx207";
            
            public const string _messx208 = "_messx208";
            
            public const string _messx209 = "_messx209";
            
            public const string _messx21 = "_messx21";
            
            public const string _messx210 = "_messx210";
            
            public const string _messx211 = "_messx211";
            
            public const string _messx212 = "_messx212";
            
            public const string _messx213 = "_messx213";
            
            public const string _messx214 = "_messx214";
            
            public const string _messx215 = "_messx215";
            
            public const string _messx216 = "_messx216";
            
            public const string _messx217 = "_messx217";
            
            public const string _messx218 = "_messx218";
            
            public const string _messx219 = "_messx219";
            
            public const string _messx22 = "_messx22";
            
            public const string _messx220 = "_messx220";
            
            public const string _messx221 = "_messx221";
            
            public const string _messx222 = "_messx222";
            
            public const string _messx223 = "_messx223";
            
            public const string _messx224 = "_messx224";
            
            public const string _messx225 = "_messx225";
            
            public const string _messx226 = "_messx226";
            
            public const string _messx227 = "_messx227";
            
            public const string _messx228 = "_messx228";
            
            public const string _messx229 = "_messx229";
            
            public const string _messx23 = "_messx23";
            
            public const string _messx230 = "_messx230";
            
            public const string _messx231 = "_messx231";
            
            public const string _messx232 = "_messx232";
            
            public const string _messx233 = "_messx233";
            
            public const string _messx234 = "_messx234";
            
            public const string _messx235 = "_messx235";
            
            public const string _messx236 = "_messx236";
            
            public const string _messx237 = "_messx237";
            
            public const string _messx238 = "_messx238";
            
            /// <summary>
            /// The number 239 has no key: "_messx238" is followed by "_messx24" and then by
            /// "_messx240".
            /// </summary>
            public const string _messx24 = "_messx24";
            
            public const string _messx240 = "_messx240";
            
            public const string _messx241 = "_messx241";
            
            public const string _messx242 = "_messx242";
            
            public const string _messx243 = "_messx243";
            
            public const string _messx244 = "_messx244";
            
            public const string _messx245 = "_messx245";
            
            public const string _messx246 = "_messx246";
            
            public const string _messx247 = "_messx247";
            
            public const string _messx248 = "_messx248";
            
            /// <summary>
            /// The number 249 has no key: "_messx248" is followed by "_messx25" and then by
            /// "_messx250". That run continues to "_messx258", the highest number in the family.
            /// </summary>
            public const string _messx25 = "_messx25";
            
            public const string _messx250 = "_messx250";
            
            public const string _messx251 = "_messx251";
            
            public const string _messx252 = "_messx252";
            
            public const string _messx253 = "_messx253";
            
            public const string _messx254 = "_messx254";
            
            public const string _messx255 = "_messx255";
            
            public const string _messx256 = "_messx256";
            
            public const string _messx257 = "_messx257";
            
            public const string _messx258 = "_messx258";
            
            public const string _messx26 = "_messx26";
            
            public const string _messx27 = "_messx27";
            
            public const string _messx28 = "_messx28";
            
            public const string _messx29 = "_messx29";
            
            public const string _messx3 = "_messx3";
            
            public const string _messx30 = "_messx30";
            
            public const string _messx31 = "_messx31";
            
            public const string _messx32 = "_messx32";
            
            public const string _messx33 = "_messx33";
            
            public const string _messx34 = "_messx34";
            
            public const string _messx35 = "_messx35";
            
            public const string _messx36 = "_messx36";
            
            public const string _messx37 = "_messx37";
            
            public const string _messx38 = "_messx38";
            
            public const string _messx39 = "_messx39";
            
            public const string _messx4 = "_messx4";
            
            public const string _messx40 = "_messx40";
            
            public const string _messx41 = "_messx41";
            
            public const string _messx42 = "_messx42";
            
            public const string _messx43 = "_messx43";
            
            public const string _messx44 = "_messx44";
            
            public const string _messx45 = "_messx45";
            
            public const string _messx46 = "_messx46";
            
            public const string _messx47 = "_messx47";
            
            public const string _messx48 = "_messx48";
            
            public const string _messx49 = "_messx49";
            
            public const string _messx5 = "_messx5";
            
            public const string _messx50 = "_messx50";
            
            public const string _messx51 = "_messx51";
            
            public const string _messx52 = "_messx52";
            
            public const string _messx53 = "_messx53";
            
            public const string _messx54 = "_messx54";
            
            public const string _messx55 = "_messx55";
            
            public const string _messx56 = "_messx56";
            
            public const string _messx57 = "_messx57";
            
            public const string _messx58 = "_messx58";
            
            public const string _messx59 = "_messx59";
            
            public const string _messx6 = "_messx6";
            
            public const string _messx60 = "_messx60";
            
            public const string _messx61 = "_messx61";
            
            public const string _messx62 = "_messx62";
            
            public const string _messx63 = "_messx63";
            
            public const string _messx64 = "_messx64";
            
            public const string _messx65 = "_messx65";
            
            public const string _messx66 = "_messx66";
            
            public const string _messx67 = "_messx67";
            
            public const string _messx68 = "_messx68";
            
            public const string _messx69 = "_messx69";
            
            public const string _messx7 = "_messx7";
            
            public const string _messx70 = "_messx70";
            
            public const string _messx71 = "_messx71";
            
            public const string _messx72 = "_messx72";
            
            public const string _messx73 = "_messx73";
            
            public const string _messx74 = "_messx74";
            
            public const string _messx75 = "_messx75";
            
            /// <summary>
            /// The number 76 has no key, so "_messx75" is followed directly by "_messx77".
            /// </summary>
            public const string _messx77 = "_messx77";
            
            public const string _messx78 = "_messx78";
            
            public const string _messx79 = "_messx79";
            
            public const string _messx8 = "_messx8";
            
            public const string _messx80 = "_messx80";
            
            public const string _messx81 = "_messx81";
            
            public const string _messx82 = "_messx82";
            
            public const string _messx83 = "_messx83";
            
            public const string _messx84 = "_messx84";
            
            public const string _messx85 = "_messx85";
            
            public const string _messx86 = "_messx86";
            
            public const string _messx87 = "_messx87";
            
            public const string _messx88 = "_messx88";
            
            public const string _messx89 = "_messx89";
            
            /// <summary>
            /// "_messx9" comes after _messx89 and before _messx90. Like the other single digits, it
            /// is a prefix of every two-digit key that begins with the same digit.
            /// </summary>
            public const string _messx9 = "_messx9";
            
            public const string _messx90 = "_messx90";
            
            public const string _messx91 = "_messx91";
            
            public const string _messx92 = "_messx92";
            
            public const string _messx93 = "_messx93";
            
            public const string _messx94 = "_messx94";
            
            public const string _messx95 = "_messx95";
            
            public const string _messx96 = "_messx96";
            
            /// <summary>
            /// The number 97 has no key: "_messx96" is followed by "_messx98", and "_messx99"
            /// closes the two-digit nineties.
            /// </summary>
            public const string _messx98 = "_messx98";
            
            public const string _messx99 = "_messx99";
            
            public const string _MinRadMess = "_MinRadMess";
            
            /// <summary>
            /// _modalName1 to _modalName15 are unpadded and run from 1 to 15 with no gap, listed in
            /// string order: 1, then 10 to 15, then 2 to 9. "_modalName0" and "_modalName16" equal
            /// no constant.
            /// </summary>
            public const string _modalName1 = "_modalName1";
            
            public const string _modalName10 = "_modalName10";
            
            public const string _modalName11 = "_modalName11";
            
            public const string _modalName12 = "_modalName12";
            
            public const string _modalName13 = "_modalName13";
            
            public const string _modalName14 = "_modalName14";
            
            public const string _modalName15 = "_modalName15";
            
            /// <summary>
            /// "_modalName2" follows _modalName15 because '2' is greater than '1' at the first
            /// digit. For the same reason, "_modalName1" is a prefix of the six keys from 10 to 15.
            /// </summary>
            public const string _modalName2 = "_modalName2";
            
            public const string _modalName3 = "_modalName3";
            
            public const string _modalName4 = "_modalName4";
            
            public const string _modalName5 = "_modalName5";
            
            public const string _modalName6 = "_modalName6";
            
            public const string _modalName7 = "_modalName7";
            
            public const string _modalName8 = "_modalName8";
            
            public const string _modalName9 = "_modalName9";
            
            /// <summary>
            /// "_modemController" and "_modemInternal" share "_modem". GNSSServiceModemType begins
            /// differently, so a prefix test on "_modem" does not reach it.
            /// </summary>
            public const string _modemController = "_modemController";
            
            public const string _modemInternal = "_modemInternal";
            
            /// <summary>
            /// "_newproj1" carries the suffix 1 and has no numbered sibling. NewProject and the
            /// Form_NewProject_label keys are separate strings that a prefix test on "_newproj"
            /// never reaches.
            /// </summary>
            public const string _newproj1 = "_newproj1";
            
            /// <summary>
            /// "_noNetworkConnection" and NoNetworkConnectionAvailable differ in three ways: the
            /// leading underscore, the case of the 'n', and the suffix "Available". So neither is a
            /// prefix of the other.
            /// </summary>
            public const string _noNetworkConnection = "_noNetworkConnection";
            
            public const string _normal = "_normal";
            
            /// <summary>
            /// Under a case-sensitive test, "_north" is not a prefix of "_Northing".
            /// _originNorthing ends in the same word but shares nothing with these keys at the
            /// start.
            /// </summary>
            public const string _north = "_north";
            
            public const string _Northing = "_Northing";
            
            /// <summary>
            /// "_Notavail" is a prefix of "_NotavailFor". iF_NotAvail and _unavail use the same
            /// letters with another case or prefix: "_Notavail" has a lower-case 'a' where
            /// "iF_NotAvail" has 'A', so they are separate keys.
            /// </summary>
            public const string _Notavail = "_Notavail";
            
            public const string _NotavailFor = "_NotavailFor";
            
            public const string _nsel1 = "_nsel1";
            
            /// <summary>
            /// The prefix "_NTRIP_Conn" is shared by _NTRIP_ConnNOT, _NTRIP_ConnOK and
            /// _NTRIP_ConnTo, whose suffixes differ in case: "NOT" and "OK" are upper case, "To" is
            /// mixed. "_NTRIPSmess01" shares only "_NTRIP" and parts from them at '_' versus 'S'.
            /// </summary>
            public const string _NTRIP_ConnNOT = "_NTRIP_ConnNOT";
            
            public const string _NTRIP_ConnOK = "_NTRIP_ConnOK";
            
            public const string _NTRIP_ConnTo = "_NTRIP_ConnTo";
            
            public const string _NTRIP_failed = "_NTRIP_failed";
            
            /// <summary>
            /// "_NTRIP_TransformNotPossible" and _RTX_TransformNotPossible share the suffix
            /// "_TransformNotPossible" and differ only in prefix. An EndsWith test on that suffix
            /// returns both keys.
            /// </summary>
            public const string _NTRIP_TransformNotPossible = "_NTRIP_TransformNotPossible";
            
            /// <summary>
            /// "_NTRIPSmess01" is padded to two digits even though it is the only number of its
            /// kind here, so "_NTRIPSmess1" equals no constant.
            /// </summary>
            public const string _NTRIPSmess01 = "_NTRIPSmess01";
            
            public const string _originEasting = "_originEasting";
            
            public const string _originNorthing = "_originNorthing";
            
            /// <summary>
            /// There are three "_P_" keys: "general" and "licence" are lower case, and "Tols" is
            /// capitalised. "_Parameters" begins with "_Pa", not "_P_", so StartsWith("_P_") does
            /// not return it.
            /// </summary>
            public const string _P_general = "_P_general";
            
            public const string _P_licence = "_P_licence";
            
            public const string _P_Tols = "_P_Tols";
            
            public const string _Parameters = "_Parameters";
            
            public const string _permission_camera_required = "_permission_camera_required";
            
            public const string _permission_location_required = "_permission_location_required";
            
            public const string _permission_microphone_required = "_permission_microphone_required";
            
            public const string _permission_phonestate_required = "_permission_phonestate_required";
            
            /// <summary>
            /// Five keys put a word between "_permission_" and "_required"; this one has nothing
            /// between them. So EndsWith("_required") returns all six "_permission_" keys, while
            /// equality returns only this plain one.
            /// </summary>
            public const string _permission_required = "_permission_required";
            
            public const string _permission_storage_required = "_permission_storage_required";
            
            /// <summary>
            /// "_PleaseWait" and GNSS_PleaseWait share the ending "_PleaseWait", so an EndsWith
            /// test on this value returns both keys.
            /// </summary>
            public const string _PleaseWait = "_PleaseWait";
            
            /// <summary>
            /// "_PointNumber" is not at the start of any other key: _showPointNumbers has
            /// "PointNumber" only after "_show", and PointNumberInUse has no underscore. So a
            /// prefix test on this value returns only itself.
            /// </summary>
            public const string _PointNumber = "_PointNumber";
            
            /// <summary>
            /// "_RA_COS" uses an upper-case "_RA_", while _ra_ref1 to _ra_ref3 and _ra_thro use a
            /// lower-case "_ra_". A case-sensitive StartsWith("_ra_") therefore returns four keys
            /// and misses this one.
            /// </summary>
            public const string _RA_COS = "_RA_COS";
            
            public const string _ra_ref1 = "_ra_ref1";
            
            public const string _ra_ref2 = "_ra_ref2";
            
            public const string _ra_ref3 = "_ra_ref3";
            
            public const string _ra_thro = "_ra_thro";
            
            public const string _ReadChannels = "_ReadChannels";
            
            /// <summary>
            /// "_RecordingsDate" and "_RecordingsTime" share "_Recordings", and no other key here
            /// starts with it.
            /// </summary>
            public const string _RecordingsDate = "_RecordingsDate";
            
            public const string _RecordingsTime = "_RecordingsTime";
            
            /// <summary>
            /// "_resec" is a prefix of "_resecorient", so a prefix test on it returns both keys.
            /// </summary>
            public const string _resec = "_resec";
            
            public const string _resecorient = "_resecorient";
            
            public const string _RTCM_OT = "_RTCM_OT";
            
            /// <summary>
            /// The "_RTX_" group is case-sensitive. "_RTX_init" is a prefix of "_RTX_init_already"
            /// and "_RTX_init_notpossible" but not of "_RTX_internet", which parts from it at the
            /// seventh character, 'i' versus 't'. "_RTX_Subcription" appears inside
            /// "_RTX_noSubcription" only after "_RTX_no", not as a prefix.
            /// </summary>
            public const string _RTX_completed = "_RTX_completed";
            
            public const string _RTX_init = "_RTX_init";
            
            public const string _RTX_init_already = "_RTX_init_already";
            
            public const string _RTX_init_notpossible = "_RTX_init_notpossible";
            
            public const string _RTX_internet = "_RTX_internet";
            
            public const string _RTX_mode = "_RTX_mode";
            
            public const string _RTX_noSubcription = "_RTX_noSubcription";
            
            public const string _RTX_plate = "_RTX_plate";
            
            public const string _RTX_satellite = "_RTX_satellite";
            
            public const string _RTX_Subcription = "_RTX_Subcription";
            
            public const string _RTX_TransformNotPossible = "_RTX_TransformNotPossible";
            
            public const string _RTX_wait = "_RTX_wait";
            
            /// <summary>
            /// The "_S9_" group spans _S9_BSdone to _S9_SetRadio. "_S9_SetRadio" and _SetRadio
            /// share the ending "SetRadio" but differ by the "_S9" prefix, so they are separate
            /// keys and EndsWith("SetRadio") returns both.
            /// </summary>
            public const string _S9_BSdone = "_S9_BSdone";
            
            public const string _S9_Channel = "_S9_Channel";
            
            public const string _S9_Frequency = "_S9_Frequency";
            
            public const string _S9_Init = "_S9_Init";
            
            public const string _S9_lost = "_S9_lost";
            
            public const string _S9_QR = "_S9_QR";
            
            public const string _S9_Radio = "_S9_Radio";
            
            /// <summary>
            /// "_S9_restart" and "_S9_retry" share "_S9_re" and part at the seventh character, 's'
            /// versus 't'.
            /// </summary>
            public const string _S9_restart = "_S9_restart";
            
            public const string _S9_retry = "_S9_retry";
            
            public const string _S9_SetParam = "_S9_SetParam";
            
            public const string _S9_SetRadio = "_S9_SetRadio";
            
            /// <summary>
            /// "_Scale" and FixedScale share only the word, so neither key begins with the other.
            /// </summary>
            public const string _Scale = "_Scale";
            
            public const string _selstream = "_selstream";
            
            public const string _SetRadio = "_SetRadio";
            
            public const string _showPointNumbers = "_showPointNumbers";
            
            /// <summary>
            /// The "_SO_" keys are upper case throughout: DTM, NODE and VNODE. "_SO_NODE" is not a
            /// prefix of "_SO_VNODE", because the latter puts a 'V' before "NODE".
            /// </summary>
            public const string _SO_DTM = "_SO_DTM";
            
            public const string _SO_NODE = "_SO_NODE";
            
            public const string _SO_VNODE = "_SO_VNODE";
            
            /// <summary>
            /// "_south" is one of four lower-case direction keys, with _east, _north and _west. The
            /// capitalised _Easting and _Northing pair differs from them at the first letter after
            /// the underscore.
            /// </summary>
            public const string _south = "_south";
            
            /// <summary>
            /// The "_SSI_mgs_" keys are lower case after the prefix. "_SSI_mgs_internet" is a
            /// prefix of "_SSI_mgs_internetok", so StartsWith on the shorter key returns both.
            /// </summary>
            public const string _SSI_mgs_checknetwork = "_SSI_mgs_checknetwork";
            
            public const string _SSI_mgs_dialing = "_SSI_mgs_dialing";
            
            public const string _SSI_mgs_initmodem = "_SSI_mgs_initmodem";
            
            public const string _SSI_mgs_internet = "_SSI_mgs_internet";
            
            public const string _SSI_mgs_internetok = "_SSI_mgs_internetok";
            
            public const string _SSI_mgs_pin = "_SSI_mgs_pin";
            
            public const string _SSI_mgs_startntrip = "_SSI_mgs_startntrip";
            
            /// <summary>
            /// _StakeMess1 to _StakeMess9 are unpadded and run from 1 to 9, so a number appended to
            /// "_StakeMess" must be a single digit in that range to match. "_StakeMess" is also a
            /// prefix of "_StakeMessage", so StartsWith("_StakeMess") returns ten keys.
            /// </summary>
            public const string _StakeMess1 = "_StakeMess1";
            
            public const string _StakeMess2 = "_StakeMess2";
            
            public const string _StakeMess3 = "_StakeMess3";
            
            public const string _StakeMess4 = "_StakeMess4";
            
            public const string _StakeMess5 = "_StakeMess5";
            
            public const string _StakeMess6 = "_StakeMess6";
            
            public const string _StakeMess7 = "_StakeMess7";
            
            public const string _StakeMess8 = "_StakeMess8";
            
            public const string _StakeMess9 = "_StakeMess9";
            
            public const string _StakeMessage = "_StakeMessage";
            
            /// <summary>
            /// "_StakeoutReport" shares "_Stake" with the other stake keys, but neither
            /// "_StakeMess" nor "_StakeStat". "_StakeStatBad" and "_StakeStatGood" share
            /// "_StakeStat" and part at 'B' versus 'G'.
            /// </summary>
            public const string _StakeoutReport = "_StakeoutReport";
            
            public const string _StakeStatBad = "_StakeStatBad";
            
            public const string _StakeStatGood = "_StakeStatGood";
            
            /// <summary>
            /// "_StakeTitle" is a prefix of "_StakeTitle2", and there is no "_StakeTitle1".
            /// </summary>
            public const string _StakeTitle = "_StakeTitle";
            
            public const string _StakeTitle2 = "_StakeTitle2";
            
            public const string _StartEndMess1 = "_StartEndMess1";
            
            public const string _StartEndMess2 = "_StartEndMess2";
            
            /// <summary>
            /// The "_starter_" keys share that lower-case prefix. starting_export and
            /// startingSplash begin with "starting" and no underscore, so the prefix does not reach
            /// them.
            /// </summary>
            public const string _starter_account = "_starter_account";
            
            public const string _starter_download = "_starter_download";
            
            public const string _starter_processing = "_starter_processing";
            
            public const string _tbds_InternalAntenna = "_tbds_InternalAntenna";
            
            /// <summary>
            /// The "_tbds_Mess" keys are numbered from 14 to 18, with nothing below 14.
            /// "_tbds_InternalAntenna" shares only "_tbds_" with them.
            /// </summary>
            public const string _tbds_Mess14 = "_tbds_Mess14";
            
            public const string _tbds_Mess15 = "_tbds_Mess15";
            
            public const string _tbds_Mess16 = "_tbds_Mess16";
            
            public const string _tbds_Mess17 = "_tbds_Mess17";
            
            public const string _tbds_Mess18 = "_tbds_Mess18";
            
            /// <summary>
            /// "_tbsy_save" shares "_tb" with the "_tbds_" keys and parts from them at the fourth
            /// character, 's' versus 'd'.
            /// </summary>
            public const string _tbsy_save = "_tbsy_save";
            
            /// <summary>
            /// "_unavail" is all lower case. "_Notavail" contains "avail" only after "_Not", so no
            /// prefix relates the two keys.
            /// </summary>
            public const string _unavail = "_unavail";
            
            /// <summary>
            /// The "_unit_" keys are lower case after the prefix: degree, dms, gon, impfeet, metres
            /// and usfeet. "_unit_Metres" therefore equals none of them.
            /// </summary>
            public const string _unit_degree = "_unit_degree";
            
            public const string _unit_dms = "_unit_dms";
            
            public const string _unit_gon = "_unit_gon";
            
            public const string _unit_impfeet = "_unit_impfeet";
            
            public const string _unit_metres = "_unit_metres";
            
            public const string _unit_usfeet = "_unit_usfeet";
            
            /// <summary>
            /// "_URLTileService" and "_URLWMSService" share "_URL" and both end in "Service". The
            /// WMS keys without an underscore, such as WMSUserMapType, form a separate set.
            /// </summary>
            public const string _URLTileService = "_URLTileService";
            
            public const string _URLWMSService = "_URLWMSService";
            
            public const string _validuntil = "_validuntil";
            
            /// <summary>
            /// "_value_act" and "_value_ref" share "_value_" and part at 'a' versus 'r'.
            /// ResultActual, ResultLimit and the _ra_ref keys are spelled otherwise and are not
            /// reached by this prefix.
            /// </summary>
            public const string _value_act = "_value_act";
            
            public const string _value_ref = "_value_ref";
            
            /// <summary>
            /// "_verifygps" and _gp_verify use the same words in opposite order, so neither is
            /// found by a prefix test on the other.
            /// </summary>
            public const string _verifygps = "_verifygps";
            
            /// <summary>
            /// _VerList0 and _VerList1 start at 0. Their stem "_VerList" has an upper-case 'V',
            /// unlike "_verifygps" and "_verticalShift", and it shares only "Ver" with Version.
            /// </summary>
            public const string _VerList0 = "_VerList0";
            
            public const string _VerList1 = "_VerList1";
            
            public const string _verticalShift = "_verticalShift";
            
            /// <summary>
            /// An IndexOf test for "_Warning" finds only this key. _BaseWarning has an 'e' before
            /// "Warning" rather than an underscore.
            /// </summary>
            public const string _Warning = "_Warning";
            
            /// <summary>
            /// "_west" is the last key with a leading underscore. The next key, aa_KeyValid, has
            /// none.
            /// </summary>
            public const string _west = "_west";
            
            /// <summary>
            /// "aa_KeyValid" has no leading underscore, so StartsWith("_aa_") misses it and
            /// StartsWith("aa_") returns only this key. It opens the part of the list whose keys
            /// have no leading underscore.
            /// </summary>
            public const string aa_KeyValid = "aa_KeyValid";
            
            public const string AbortMeasurement = "AbortMeasurement";
            
            /// <summary>
            /// "Activate" is a prefix of "ActivateAndroidGNSS" and "ActivateAndroidGPSMode", so
            /// StartsWith("Activate") returns three keys. The two longer keys share
            /// "ActivateAndroidG" and then part at 'N' versus 'P'.
            /// </summary>
            public const string Activate = "Activate";
            
            public const string ActivateAndroidGNSS = "ActivateAndroidGNSS";
            
            public const string ActivateAndroidGPSMode = "ActivateAndroidGPSMode";
            
            /// <summary>
            /// "AddProductLicense" is the ending of "CannotAddProductLicense", so an EndsWith test
            /// on this value returns both keys.
            /// </summary>
            public const string AddProductLicense = "AddProductLicense";
            
            public const string Administration = "Administration";
            
            public const string AllowExitWithoutSave = "AllowExitWithoutSave";
            
            public const string AndroidService = "AndroidService";
            
            public const string AngleUnits = "AngleUnits";
            
            /// <summary>
            /// "Antenna_AntennaMount" and "Antenna_QuickRelease" share "Antenna_". That prefix does
            /// not reach AntennaType, which lacks the underscore, or antennaHeightUpdateFails,
            /// which starts with a lower-case 'a'.
            /// </summary>
            public const string Antenna_AntennaMount = "Antenna_AntennaMount";
            
            public const string Antenna_QuickRelease = "Antenna_QuickRelease";
            
            public const string antennaHeightUpdateFails = "antennaHeightUpdateFails";
            
            public const string AntennaType = "AntennaType";
            
            /// <summary>
            /// Because this and every other key here is const, each can serve as a case label in a
            /// switch on strings or as an attribute argument, which a static readonly field could
            /// not.
            /// </summary>
            public const string ApplicationName = "ApplicationName";
            
            public const string AskForDownload = "AskForDownload";
            
            /// <summary>
            /// "Authenticate" is not a prefix of "AuthenticationFailed"; they part at the twelfth
            /// character, 'e' versus 'i'. "authenticatingSplash" differs from both at the case of
            /// its first letter.
            /// </summary>
            public const string Authenticate = "Authenticate";
            
            public const string authenticatingSplash = "authenticatingSplash";
            
            public const string AuthenticationFailed = "AuthenticationFailed";
            
            public const string AutoSignIn = "AutoSignIn";
            
            /// <summary>
            /// "AveragedAlreadyFinished", "AveragingFailed" and "AveragingIsActive" share "Averag".
            /// "Averaging" is a prefix of the last two only.
            /// </summary>
            public const string AveragedAlreadyFinished = "AveragedAlreadyFinished";
            
            public const string AveragingFailed = "AveragingFailed";
            
            public const string AveragingIsActive = "AveragingIsActive";
            
            /// <summary>
            /// "Back" is a prefix of "Backup", so a prefix test on it returns both keys. It does
            /// not reach BBVersion or the "Bar..." keys, which part from it at the second
            /// character.
            /// </summary>
            public const string Back = "Back";
            
            public const string Backup = "Backup";
            
            public const string BadPointMeasurement = "BadPointMeasurement";
            
            /// <summary>
            /// BarcodeMessx1 to BarcodeMessx3 contain "Messx" with a capital M and no underscore,
            /// so a search for "_messx" finds none of them. Their numbers run from 1 to 3 only.
            /// </summary>
            public const string BarcodeMessx1 = "BarcodeMessx1";
            
            public const string BarcodeMessx2 = "BarcodeMessx2";
            
            public const string BarcodeMessx3 = "BarcodeMessx3";
            
            public const string BBVersion = "BBVersion";
            
            public const string BlueBottleService = "BlueBottleService";
            
            public const string Bluetooth = "Bluetooth";
            
            /// <summary>
            /// "buttonBar" and ButtonSelectScan differ in the case of their first letter, so
            /// neither "button" nor "Button" works as a case-sensitive prefix that returns both.
            /// </summary>
            public const string buttonBar = "buttonBar";
            
            public const string ButtonSelectScan = "ButtonSelectScan";
            
            /// <summary>
            /// "CalibrationNode" and "CalibrationSettingsTitle" share "Calibration". That prefix
            /// does not reach the "_calib_" or "_aa_Calib" keys, nor CompassCalibration, which has
            /// the word at its end.
            /// </summary>
            public const string CalibrationNode = "CalibrationNode";
            
            public const string CalibrationSettingsTitle = "CalibrationSettingsTitle";
            
            /// <summary>
            /// The "Cannot..." keys and the "Cant..." keys share "Can" and part at the fourth
            /// character, 'n' versus 't'. Selecting both sets by prefix therefore takes two
            /// separate tests or the shorter "Can".
            /// </summary>
            public const string CannotAddProductLicense = "CannotAddProductLicense";
            
            public const string CannotDeleteConnectFile = "CannotDeleteConnectFile";
            
            public const string CannotEditModifiedTime = "CannotEditModifiedTime";
            
            public const string CannotLoadTemplate = "CannotLoadTemplate";
            
            public const string CantAddCaster = "CantAddCaster";
            
            public const string CantCreateCloudFolders = "CantCreateCloudFolders";
            
            public const string CantReceiveCloudFiles = "CantReceiveCloudFiles";
            
            /// <summary>
            /// "catalyst" is all lower case, so under a case-sensitive test it is not a prefix of
            /// any "Catalyst..." key. NoCatalystAntenna contains "Catalyst" only after "No", so
            /// prefix tests on either spelling miss it.
            /// </summary>
            public const string catalyst = "catalyst";
            
            public const string CatalystAntennaFound = "CatalystAntennaFound";
            
            public const string CatalystCannotOTG = "CatalystCannotOTG";
            
            /// <summary>
            /// "CatalystHardwareNot" is a prefix of the NotRecommended and NotSupported keys but
            /// not of CatalystHardwareSupported. That key shares "CatalystHardware" with them and
            /// then continues with 'S' instead of 'N'.
            /// </summary>
            public const string CatalystHardwareNotRecommended = "CatalystHardwareNotRecommended";
            
            public const string CatalystHardwareNotSupported = "CatalystHardwareNotSupported";
            
            public const string CatalystHardwareSupported = "CatalystHardwareSupported";
            
            public const string CatalystInfo = "CatalystInfo";
            
            public const string CatalystNotReady = "CatalystNotReady";
            
            public const string CatalystOldHardware = "CatalystOldHardware";
            
            public const string CatalystServiceInstalled = "CatalystServiceInstalled";
            
            public const string CatalystServiceNeedsUpdate = "CatalystServiceNeedsUpdate";
            
            public const string CatalystServiceNotInstalled = "CatalystServiceNotInstalled";
            
            /// <summary>
            /// "CatalystServiceWarning" is a prefix of "CatalystServiceWarningOnDemand" and
            /// "CatalystServiceWarningTitle". "CatalystService" is a prefix of six keys: Installed,
            /// NeedsUpdate, NotInstalled and the three Warning forms.
            /// </summary>
            public const string CatalystServiceWarning = "CatalystServiceWarning";
            
            public const string CatalystServiceWarningOnDemand = "CatalystServiceWarningOnDemand";
            
            public const string CatalystServiceWarningTitle = "CatalystServiceWarningTitle";
            
            /// <summary>
            /// "checkingPermissionsSplash" is one of several keys that end in "Splash" and start
            /// with a lower-case letter, such as authenticatingSplash and fetchingLicensesSplash.
            /// They share no common prefix, so only an EndsWith("Splash") test gathers them.
            /// </summary>
            public const string checkingPermissionsSplash = "checkingPermissionsSplash";
            
            public const string checkRequiredGisField = "checkRequiredGisField";
            
            /// <summary>
            /// ChoiceDeleteGisQueryPage, DeleteGisQueryPage, DeleteReferenceQueryPage and
            /// SureToDeleteQueryPage all end in "QueryPage". "DeleteGisQueryPage" is also the
            /// ending of this key, so EndsWith on the shorter value matches both.
            /// </summary>
            public const string ChoiceDeleteGisQueryPage = "ChoiceDeleteGisQueryPage";
            
            /// <summary>
            /// "Choose" is a prefix of each "Choose..." key down to ChooseStakeCoarse. It is not a
            /// prefix of ChoiceDeleteGisQueryPage, which parts from it at the fourth character, 'i'
            /// versus 'o'.
            /// </summary>
            public const string Choose = "Choose";
            
            public const string ChooseAction = "ChooseAction";
            
            public const string ChooseConnectLicense = "ChooseConnectLicense";
            
            public const string ChooseConnectRegion = "ChooseConnectRegion";
            
            public const string ChooseCoordState = "ChooseCoordState";
            
            public const string ChooseCRS = "ChooseCRS";
            
            public const string ChooseDataCorrection = "ChooseDataCorrection";
            
            public const string ChooseMapLayer = "ChooseMapLayer";
            
            public const string ChooseMapProvider = "ChooseMapProvider";
            
            public const string ChooseMapRaster = "ChooseMapRaster";
            
            /// <summary>
            /// "ChooseMapWMSCRS" ends in "CRS" like ChooseCRS but starts with "ChooseMap". So
            /// StartsWith("ChooseMap") returns it together with the four other map keys, while
            /// "ChooseCRS" equals only itself.
            /// </summary>
            public const string ChooseMapWMSCRS = "ChooseMapWMSCRS";
            
            public const string ChooseMapWMSLayer = "ChooseMapWMSLayer";
            
            public const string ChooseMountpoint = "ChooseMountpoint";
            
            public const string ChooseOrganisationDetail = "ChooseOrganisationDetail";
            
            public const string ChooseStakeCoarse = "ChooseStakeCoarse";
            
            public const string CleanUpCache = "CleanUpCache";
            
            public const string Clear = "Clear";
            
            public const string CloseCurrGNSSConnection = "CloseCurrGNSSConnection";
            
            /// <summary>
            /// "CloudError" has no underscore and no number, unlike the "_cloudError_" keys, so
            /// neither form is a prefix of the other.
            /// </summary>
            public const string CloudError = "CloudError";
            
            /// <summary>
            /// "Coarse" is the ending of ChooseStakeCoarse and StakeUseDynamicCoarse, and
            /// StakeCoarseLimit contains it in the middle. Only this key equals the bare word.
            /// </summary>
            public const string Coarse = "Coarse";
            
            /// <summary>
            /// "Color" is a prefix of "ColorPicker". UseTransparentColor ends in the word, so the
            /// prefix test does not reach it.
            /// </summary>
            public const string Color = "Color";
            
            public const string ColorPicker = "ColorPicker";
            
            /// <summary>
            /// "CommonLogging" is one of seven keys ending in "Logging", with GNSSLogging,
            /// LaunchpadLogging, MapLogging, MemoryLogging, PerformanceLogging and TSLogging. They
            /// share no prefix, so only an EndsWith test gathers them.
            /// </summary>
            public const string CommonLogging = "CommonLogging";
            
            /// <summary>
            /// "compass_calibration_required" is a prefix of
            /// "compass_calibration_required_message". Both are lower case with underscores, while
            /// CompassCalibration uses capitals and no underscore, so "compass_calibration" and
            /// "CompassCalibration" are unrelated strings.
            /// </summary>
            public const string compass_calibration_required = "compass_calibration_required";
            
            public const string compass_calibration_required_message = "compass_calibration_required_message";
            
            public const string compass_calibration_successful = "compass_calibration_successful";
            
            public const string CompassCalibration = "CompassCalibration";
            
            public const string compressionQuality = "compressionQuality";
            
            public const string ConfigNotExist = "ConfigNotExist";
            
            /// <summary>
            /// "Connection" differs from "connectionType" in the case of its first letter, so under
            /// a case-sensitive test it is not a prefix of that key. Several keys end in
            /// "Connection", such as SelectConnection and TC_EstablishConnection, and EndsWith on
            /// this value returns them.
            /// </summary>
            public const string Connection = "Connection";
            
            public const string connectionType = "connectionType";
            
            public const string ConnectToCloudFailed = "ConnectToCloudFailed";
            
            /// <summary>
            /// The prefix "ContextMenuMap" covers six keys, from ContextMenuMapAddGIS to
            /// ContextMenuMapViewGIS. In these keys "GIS" is upper case, unlike the "Gis" in keys
            /// such as GisManager.
            /// </summary>
            public const string ContextMenuMapAddGIS = "ContextMenuMapAddGIS";
            
            public const string ContextMenuMapEditGIS = "ContextMenuMapEditGIS";
            
            public const string ContextMenuMapEditNode = "ContextMenuMapEditNode";
            
            public const string ContextMenuMapHardZoom = "ContextMenuMapHardZoom";
            
            public const string ContextMenuMapOptionsTitle = "ContextMenuMapOptionsTitle";
            
            public const string ContextMenuMapViewGIS = "ContextMenuMapViewGIS";
            
            public const string ContinueNavigation = "ContinueNavigation";
            
            /// <summary>
            /// "CoordCalcFails", "CoordHorizontalUnit" and "CoordVerticalUnit" share "Coord".
            /// horizontal_units and vertical_units are lower case and plural, so they are separate
            /// keys.
            /// </summary>
            public const string CoordCalcFails = "CoordCalcFails";
            
            public const string CoordHorizontalUnit = "CoordHorizontalUnit";
            
            public const string CoordVerticalUnit = "CoordVerticalUnit";
            
            public const string corruptedTemplateDetected = "corruptedTemplateDetected";
            
            public const string create_output_file = "create_output_file";
            
            /// <summary>
            /// The two "CRS_Get" keys share that prefix and both end in "Failed". "CRS_" also
            /// starts every "CRS_Item" key, so StartsWith("CRS_") returns both sets.
            /// </summary>
            public const string CRS_GetConnectLicenseModelsFailed = "CRS_GetConnectLicenseModelsFailed";
            
            public const string CRS_GetConnectServerLocationFailed = "CRS_GetConnectServerLocationFailed";
            
            /// <summary>
            /// "CRS_Item_" begins thirteen keys, from CRS_Item_CML to CRS_Item_Zone,
            /// CRS_Item_Header included. Each part after the prefix must be matched with its exact
            /// case, e.g. "CRS_Item_Epsg" equals nothing.
            /// </summary>
            public const string CRS_Item_CML = "CRS_Item_CML";
            
            public const string CRS_Item_Datum = "CRS_Item_Datum";
            
            public const string CRS_Item_EPSG = "CRS_Item_EPSG";
            
            public const string CRS_Item_FE = "CRS_Item_FE";
            
            public const string CRS_Item_FN = "CRS_Item_FN";
            
            public const string CRS_Item_Geoid = "CRS_Item_Geoid";
            
            public const string CRS_Item_Header = "CRS_Item_Header";
            
            public const string CRS_Item_OL = "CRS_Item_OL";
            
            public const string CRS_Item_SF = "CRS_Item_SF";
            
            public const string CRS_Item_SPH = "CRS_Item_SPH";
            
            public const string CRS_Item_System = "CRS_Item_System";
            
            public const string CRS_Item_UN = "CRS_Item_UN";
            
            public const string CRS_Item_Zone = "CRS_Item_Zone";
            
            /// <summary>
            /// "CRS_Items_Header" is not among the "CRS_Item_" keys: at the ninth character it has
            /// 's' where they have '_'. So StartsWith("CRS_Item_") misses it, although
            /// StartsWith("CRS_Item") returns it.
            /// </summary>
            public const string CRS_Items_Header = "CRS_Items_Header";
            
            /// <summary>
            /// "CRSFilterFailed" and "CRSonStartup" begin with "CRS" and no underscore, so
            /// StartsWith("CRS_") misses them, while StartsWith("CRS") also returns every "CRS_"
            /// key.
            /// </summary>
            public const string CRSFilterFailed = "CRSFilterFailed";
            
            public const string CRSonStartup = "CRSonStartup";
            
            /// <summary>
            /// The three "CSS_Update" keys share that prefix. CSS_UpdateSucessful and
            /// CSS_UpdateSystemFiles share "CSS_UpdateS" and part at 'u' versus 'y'.
            /// </summary>
            public const string CSS_UpdateFailed = "CSS_UpdateFailed";
            
            public const string CSS_UpdateSucessful = "CSS_UpdateSucessful";
            
            public const string CSS_UpdateSystemFiles = "CSS_UpdateSystemFiles";
            
            /// <summary>
            /// "currentlyNotSupported" and the "currentProgress..." keys share "current" and part
            /// at the eighth character, 'l' versus 'P'.
            /// </summary>
            public const string currentlyNotSupported = "currentlyNotSupported";
            
            /// <summary>
            /// The prefix "currentProgress" covers five keys: Creating..., Deleting, Downloading,
            /// PreparingUploading and Uploading. "Uploading" also ends
            /// "currentProgressPreparingUploading", so EndsWith("Uploading") returns both upload
            /// keys.
            /// </summary>
            public const string currentProgressCreatingBrimetoConnectProject = "currentProgressCreatingBrimetoConnectProject";
            
            public const string currentProgressDeleting = "currentProgressDeleting";
            
            public const string currentProgressDownloading = "currentProgressDownloading";
            
            public const string currentProgressPreparingUploading = "currentProgressPreparingUploading";
            
            public const string currentProgressUploading = "currentProgressUploading";
            
            /// <summary>
            /// "CustomerID" is the ending of "EnterCustomerID", so EndsWith on this value returns
            /// both keys. UserID and GUID also end in "ID" but not in "CustomerID".
            /// </summary>
            public const string CustomerID = "CustomerID";
            
            /// <summary>
            /// "DefineCasterName" and "DefineNTRIPCaster" share "Define". EndsWith("CasterName")
            /// returns this key and Form_NTRIPcaster_LL_CasterName.
            /// </summary>
            public const string DefineCasterName = "DefineCasterName";
            
            public const string DefineNTRIPCaster = "DefineNTRIPCaster";
            
            /// <summary>
            /// "DeleteCloudFailed" and DeleteLocalFailed share both "Delete" and "Failed".
            /// DeleteService, DeleteGisQueryPage and DeleteReferenceQueryPage share only "Delete".
            /// </summary>
            public const string DeleteCloudFailed = "DeleteCloudFailed";
            
            public const string DeleteGisQueryPage = "DeleteGisQueryPage";
            
            public const string DeleteLocalFailed = "DeleteLocalFailed";
            
            public const string DeleteReferenceQueryPage = "DeleteReferenceQueryPage";
            
            public const string DeleteService = "DeleteService";
            
            public const string DestroyKey = "DestroyKey";
            
            public const string DeviceName = "DeviceName";
            
            public const string DeviceNotSupported = "DeviceNotSupported";
            
            /// <summary>
            /// "Diagnostics" is a prefix of "DiagnosticsToAdress". It is also the ending of
            /// SendDiagnostics and UserSendDiagnostics, so EndsWith on it returns those two along
            /// with this key.
            /// </summary>
            public const string Diagnostics = "Diagnostics";
            
            public const string DiagnosticsToAdress = "DiagnosticsToAdress";
            
            /// <summary>
            /// "Dim1D", "Dim2D" and "Dim3D" differ only in the digit, which runs from 1 to 3.
            /// </summary>
            public const string Dim1D = "Dim1D";
            
            public const string Dim2D = "Dim2D";
            
            public const string Dim3D = "Dim3D";
            
            public const string DisconnectFailed = "DisconnectFailed";
            
            /// <summary>
            /// The four "displaySettings" keys start with a lower-case letter. Three of them end in
            /// "HideNodes" and one in "ShowNodes", and the two "displaySettingsAlways" keys part at
            /// 'H' versus 'S'.
            /// </summary>
            public const string displaySettingsAlwaysHideNodes = "displaySettingsAlwaysHideNodes";
            
            public const string displaySettingsAlwaysShowNodes = "displaySettingsAlwaysShowNodes";
            
            public const string displaySettingsCurrentHideNodes = "displaySettingsCurrentHideNodes";
            
            public const string displaySettingsZoomHideNodes = "displaySettingsZoomHideNodes";
            
            public const string DistanceUnits = "DistanceUnits";
            
            public const string dl = "dl";
            
            public const string Done = "Done";
            
            /// <summary>
            /// "DoNotSupportPerpetualLicense" and NoMoreSupportPerpetualLicense share the ending
            /// "SupportPerpetualLicense" but no prefix.
            /// </summary>
            public const string DoNotSupportPerpetualLicense = "DoNotSupportPerpetualLicense";
            
            public const string download_when_finished = "download_when_finished";
            
            public const string DownloadError = "DownloadError";
            
            public const string DownloadFailed = "DownloadFailed";
            
            public const string DownloadFirst = "DownloadFirst";
            
            public const string DownloadLicense = "DownloadLicense";
            
            /// <summary>
            /// "DownloadTemplate" is a prefix of "DownloadTemplates", which is a prefix of
            /// "DownloadTemplatesFailed", so StartsWith("DownloadTemplate") returns three keys. The
            /// lower-case download_when_finished is not returned by any "Download" prefix.
            /// </summary>
            public const string DownloadTemplate = "DownloadTemplate";
            
            public const string DownloadTemplates = "DownloadTemplates";
            
            public const string DownloadTemplatesFailed = "DownloadTemplatesFailed";
            
            /// <summary>
            /// "DownloadUserCoordSystemsFailed" and "DownloadUserCrs" share "DownloadUserC" and
            /// part at 'o' versus 'r'.
            /// </summary>
            public const string DownloadUserCoordSystemsFailed = "DownloadUserCoordSystemsFailed";
            
            public const string DownloadUserCrs = "DownloadUserCrs";
            
            /// <summary>
            /// "dp_Device" is a prefix of "dp_DeviceAndCloud", so a prefix test on it returns both
            /// keys. "dp_Cloud" is a prefix of no other key.
            /// </summary>
            public const string dp_Cloud = "dp_Cloud";
            
            public const string dp_Device = "dp_Device";
            
            public const string dp_DeviceAndCloud = "dp_DeviceAndCloud";
            
            public const string dp_Header = "dp_Header";
            
            public const string dp_Sure = "dp_Sure";
            
            public const string dq = "dq";
            
            public const string dr = "dr";
            
            /// <summary>
            /// "drawer_close" and "drawer_open" share "drawer_" and differ only after it.
            /// </summary>
            public const string drawer_close = "drawer_close";
            
            public const string drawer_open = "drawer_open";
            
            /// <summary>
            /// "dx" is a prefix of "dxdydz", so a prefix test on "dx" returns both keys. "dy" and
            /// "dz" are prefixes of no other key.
            /// </summary>
            public const string dx = "dx";
            
            public const string dxdydz = "dxdydz";
            
            public const string dy = "dy";
            
            public const string dz = "dz";
            
            /// <summary>
            /// The "edit_" keys are lower case through the underscore. "edit_selectline" and
            /// "edit_splitline" share "edit_s", part at 'e' versus 'p', and both end in "line".
            /// </summary>
            public const string edit_areasplit = "edit_areasplit";
            
            public const string edit_movenode = "edit_movenode";
            
            public const string edit_partdelete = "edit_partdelete";
            
            public const string edit_replace = "edit_replace";
            
            public const string edit_selectline = "edit_selectline";
            
            public const string edit_splitline = "edit_splitline";
            
            /// <summary>
            /// "EditModeDeactivated" and EditTCPdevice begin with "Edit" and an upper-case E, so
            /// StartsWith("edit_") misses them.
            /// </summary>
            public const string EditModeDeactivated = "EditModeDeactivated";
            
            public const string EditTCPdevice = "EditTCPdevice";
            
            public const string ElevationMaskOutOfBounds = "ElevationMaskOutOfBounds";
            
            public const string EM100_InitMess = "EM100_InitMess";
            
            /// <summary>
            /// The prefix "Enter" covers seven keys, from EnterActivationCode to EnterWebsiteKey.
            /// EntryMethod parts from them at the fourth character, 'r' versus 'e', and the
            /// "_EnterData" keys begin with an underscore.
            /// </summary>
            public const string EnterActivationCode = "EnterActivationCode";
            
            public const string EnterCustomerID = "EnterCustomerID";
            
            public const string EnterLicense = "EnterLicense";
            
            public const string EnterSerial = "EnterSerial";
            
            public const string EnterSignature = "EnterSignature";
            
            public const string EnterSketch = "EnterSketch";
            
            /// <summary>
            /// "EnterWebsiteKey" ends in "WebsiteKey", which is also a key on its own, so an
            /// EndsWith test on "WebsiteKey" returns both.
            /// </summary>
            public const string EnterWebsiteKey = "EnterWebsiteKey";
            
            public const string EntryMethod = "EntryMethod";
            
            public const string ErrorSetResidualsGNSS = "ErrorSetResidualsGNSS";
            
            public const string Eula = "Eula";
            
            /// <summary>
            /// "exit_navigate_line" and "exit_stakeout_line" share "exit_" at the start and "_line"
            /// at the end. navigate_line_tolerance begins with "navigate_line", so
            /// StartsWith("exit_") does not find it.
            /// </summary>
            public const string exit_navigate_line = "exit_navigate_line";
            
            public const string exit_stakeout_line = "exit_stakeout_line";
            
            /// <summary>
            /// "ExpireDate" and the "Expires..." keys part at the seventh character, 'D' versus
            /// 's'. "ExpiresIn" is a prefix of "ExpiresInDays", and "ExpiresOffline" shares only
            /// "Expires".
            /// </summary>
            public const string ExpireDate = "ExpireDate";
            
            public const string ExpiresIn = "ExpiresIn";
            
            public const string ExpiresInDays = "ExpiresInDays";
            
            public const string ExpiresOffline = "ExpiresOffline";
            
            /// <summary>
            /// "export_project" is a prefix of "export_project_title", and "export_" is also a
            /// prefix of "export_type". The project_export_ keys put the words in reverse order and
            /// are not matched.
            /// </summary>
            public const string export_project = "export_project";
            
            public const string export_project_title = "export_project_title";
            
            public const string export_type = "export_type";
            
            /// <summary>
            /// "FaultTest" is the ending of menu_FaultTest, so an EndsWith test on it returns both
            /// keys.
            /// </summary>
            public const string FaultTest = "FaultTest";
            
            public const string Favourites = "Favourites";
            
            public const string fetchingLicensesSplash = "fetchingLicensesSplash";
            
            /// <summary>
            /// "file_Exists" is lower case with an underscore. iFeatureFileExists contains
            /// "FileExists" with no underscore, so neither key contains the other.
            /// </summary>
            public const string file_Exists = "file_Exists";
            
            public const string FileNotOnServer = "FileNotOnServer";
            
            public const string FileSize = "FileSize";
            
            public const string FileWithSameFileName = "FileWithSameFileName";
            
            public const string Firmware = "Firmware";
            
            public const string FixedScale = "FixedScale";
            
            /// <summary>
            /// "FolderMigrationProceed" and "FolderMigrationReadMore" share "FolderMigration".
            /// ManualStorageMigrationRequired contains "Migration" but not that prefix.
            /// </summary>
            public const string FolderMigrationProceed = "FolderMigrationProceed";
            
            public const string FolderMigrationReadMore = "FolderMigrationReadMore";
            
            /// <summary>
            /// "form_about" begins with a lower-case letter, so a case-sensitive
            /// StartsWith("Form_") misses it, as it misses form_GNSS_results and form_GNSSobs.
            /// Form_FileSaveAs and the other upper-case keys are found only by "Form_".
            /// </summary>
            public const string form_about = "form_about";
            
            /// <summary>
            /// "Form_Features" is a prefix of Form_Features_Mess1 to Form_Features_Mess4, so
            /// StartsWith("Form_Features") returns five keys. The numbers run from 1 to 4 without
            /// padding.
            /// </summary>
            public const string Form_Features = "Form_Features";
            
            public const string Form_Features_Mess1 = "Form_Features_Mess1";
            
            public const string Form_Features_Mess2 = "Form_Features_Mess2";
            
            public const string Form_Features_Mess3 = "Form_Features_Mess3";
            
            public const string Form_Features_Mess4 = "Form_Features_Mess4";
            
            public const string Form_FileSaveAs = "Form_FileSaveAs";
            
            /// <summary>
            /// "Form_GNSS_CollectionMode" and form_GNSS_results share "orm_GNSS_" but differ in the
            /// case of their first letter. So no case-sensitive prefix test covers both.
            /// </summary>
            public const string Form_GNSS_CollectionMode = "Form_GNSS_CollectionMode";
            
            public const string form_GNSS_results = "form_GNSS_results";
            
            public const string form_GNSSobs = "form_GNSSobs";
            
            /// <summary>
            /// The "Form_NewProject_label" keys carry the numbers 1, 3, 4 and 5, and
            /// "Form_NewProject_label2" equals no constant here.
            /// </summary>
            public const string Form_NewProject_label1 = "Form_NewProject_label1";
            
            public const string Form_NewProject_label3 = "Form_NewProject_label3";
            
            public const string Form_NewProject_label4 = "Form_NewProject_label4";
            
            public const string Form_NewProject_label5 = "Form_NewProject_label5";
            
            /// <summary>
            /// The five "Form_NTRIPcaster_LL_" keys spell "NTRIPcaster" with a lower-case 'c',
            /// while DefineNTRIPCaster uses an upper-case 'C'. An IndexOf test for "NTRIPCaster"
            /// finds only the latter.
            /// </summary>
            public const string Form_NTRIPcaster_LL_Address = "Form_NTRIPcaster_LL_Address";
            
            public const string Form_NTRIPcaster_LL_CasterName = "Form_NTRIPcaster_LL_CasterName";
            
            public const string Form_NTRIPcaster_LL_Country = "Form_NTRIPcaster_LL_Country";
            
            public const string Form_NTRIPcaster_LL_IPaddress = "Form_NTRIPcaster_LL_IPaddress";
            
            public const string Form_NTRIPcaster_LL_Port = "Form_NTRIPcaster_LL_Port";
            
            /// <summary>
            /// "Form" is a prefix of "Format", so StartsWith("Form") also returns this key, while
            /// StartsWith("Form_") does not.
            /// </summary>
            public const string Format = "Format";
            
            /// <summary>
            /// "FunctionNotImplemented" ends in "NotImplemented", which is also a key on its own,
            /// so an EndsWith test on that value returns both.
            /// </summary>
            public const string FunctionNotImplemented = "FunctionNotImplemented";
            
            public const string GenerateReport = "GenerateReport";
            
            /// <summary>
            /// "GFX_Rect2" and "GFX_Rect3" share no prefix with the "_gfx" keys or with iF2_GFX and
            /// iF2_GFXelem. Of those last two, "iF2_GFX" is a prefix of "iF2_GFXelem".
            /// </summary>
            public const string GFX_Rect2 = "GFX_Rect2";
            
            public const string GFX_Rect3 = "GFX_Rect3";
            
            /// <summary>
            /// "GisManager", "GisNotConfigured" and the two "GisTypeSelection" keys share "Gis".
            /// "gist_any" and "gist_line" start with a lower-case letter and are missed by
            /// StartsWith("Gis"), while StartsWith("Gist") matches no key at all.
            /// </summary>
            public const string GisManager = "GisManager";
            
            public const string GisNotConfigured = "GisNotConfigured";
            
            public const string gist_any = "gist_any";
            
            public const string gist_line = "gist_line";
            
            public const string GisTypeSelectionAdd = "GisTypeSelectionAdd";
            
            public const string GisTypeSelectionView = "GisTypeSelectionView";
            
            /// <summary>
            /// Four keys have an underscore right after "GNSS" and no leading underscore:
            /// AccurayLow, MeasurementMode, MeasurementModeFails and PleaseWait.
            /// "GNSS_MeasurementMode" is a prefix of "GNSS_MeasurementModeFails".
            /// </summary>
            public const string GNSS_AccurayLow = "GNSS_AccurayLow";
            
            public const string GNSS_MeasurementMode = "GNSS_MeasurementMode";
            
            public const string GNSS_MeasurementModeFails = "GNSS_MeasurementModeFails";
            
            public const string GNSS_PleaseWait = "GNSS_PleaseWait";
            
            public const string GNSS2DQuality = "GNSS2DQuality";
            
            public const string GNSSAutoScroll = "GNSSAutoScroll";
            
            public const string GNSSBatteryLevel = "GNSSBatteryLevel";
            
            public const string GNSSCursor = "GNSSCursor";
            
            public const string GNSSExternalAntenna = "GNSSExternalAntenna";
            
            public const string GNSSIMUStatus = "GNSSIMUStatus";
            
            public const string GNSSLogging = "GNSSLogging";
            
            public const string GnssPhotoRequiresUnitRunning = "GnssPhotoRequiresUnitRunning";
            
            /// <summary>
            /// The six "GNSSPicker_" keys run from Antenna to Title. "GNSSPicker_" shares "GNSSP"
            /// with the GNSSPosition keys and parts from them at 'i' versus 'o'.
            /// </summary>
            public const string GNSSPicker_Antenna = "GNSSPicker_Antenna";
            
            public const string GNSSPicker_Connect = "GNSSPicker_Connect";
            
            public const string GNSSPicker_Position = "GNSSPicker_Position";
            
            public const string GNSSPicker_Skyplot = "GNSSPicker_Skyplot";
            
            public const string GNSSPicker_Stop = "GNSSPicker_Stop";
            
            public const string GNSSPicker_Title = "GNSSPicker_Title";
            
            /// <summary>
            /// "GNSSPosition" is a prefix of "GNSSPosition_PrecisionTitle" and "GNSSPositionTitle",
            /// so StartsWith("GNSSPosition") returns three keys.
            /// </summary>
            public const string GNSSPosition = "GNSSPosition";
            
            public const string GNSSPosition_PrecisionTitle = "GNSSPosition_PrecisionTitle";
            
            public const string GNSSPositionTitle = "GNSSPositionTitle";
            
            /// <summary>
            /// The "GNSSqual_" keys run from 0 to 18 without padding and without gaps, nineteen in
            /// all. They are listed in string order: 0, 1, 10 to 18, then 2 to 9. A key composed
            /// from 19 or higher equals no constant.
            /// </summary>
            public const string GNSSqual_0 = "GNSSqual_0";
            
            public const string GNSSqual_1 = "GNSSqual_1";
            
            public const string GNSSqual_10 = "GNSSqual_10";
            
            public const string GNSSqual_11 = "GNSSqual_11";
            
            public const string GNSSqual_12 = "GNSSqual_12";
            
            public const string GNSSqual_13 = "GNSSqual_13";
            
            public const string GNSSqual_14 = "GNSSqual_14";
            
            public const string GNSSqual_15 = "GNSSqual_15";
            
            public const string GNSSqual_16 = "GNSSqual_16";
            
            public const string GNSSqual_17 = "GNSSqual_17";
            
            public const string GNSSqual_18 = "GNSSqual_18";
            
            public const string GNSSqual_2 = "GNSSqual_2";
            
            public const string GNSSqual_3 = "GNSSqual_3";
            
            public const string GNSSqual_4 = "GNSSqual_4";
            
            public const string GNSSqual_5 = "GNSSqual_5";
            
            public const string GNSSqual_6 = "GNSSqual_6";
            
            public const string GNSSqual_7 = "GNSSqual_7";
            
            public const string GNSSqual_8 = "GNSSqual_8";
            
            public const string GNSSqual_9 = "GNSSqual_9";
            
            /// <summary>
            /// "GNSSQuality" has an upper-case Q, so under a case-sensitive test "GNSSqual" is not
            /// a prefix of it. "GNSSQuality" itself is a prefix of GNSSQuality_Title,
            /// GNSSQualityAllow, GNSSQualityConfirm and GNSSQualityReject.
            /// </summary>
            public const string GNSSQuality = "GNSSQuality";
            
            public const string GNSSQuality_Title = "GNSSQuality_Title";
            
            public const string GNSSQualityAllow = "GNSSQualityAllow";
            
            public const string GNSSQualityConfirm = "GNSSQualityConfirm";
            
            public const string GNSSQualityReject = "GNSSQualityReject";
            
            public const string GNSSReceiverInfoTitle = "GNSSReceiverInfoTitle";
            
            /// <summary>
            /// The prefix "GNSSService" covers seven keys, from GNSSServiceCopyOf to
            /// GNSSServiceType. The upper-case suffixes NTRIP, RTX and SBAS, and the "IP" at the
            /// end of DirectIP, must be matched with their exact case.
            /// </summary>
            public const string GNSSServiceCopyOf = "GNSSServiceCopyOf";
            
            public const string GNSSServiceDirectIP = "GNSSServiceDirectIP";
            
            public const string GNSSServiceModemType = "GNSSServiceModemType";
            
            public const string GNSSServiceNTRIP = "GNSSServiceNTRIP";
            
            public const string GNSSServiceRTX = "GNSSServiceRTX";
            
            public const string GNSSServiceSBAS = "GNSSServiceSBAS";
            
            public const string GNSSServiceType = "GNSSServiceType";
            
            /// <summary>
            /// "GNSSSubscriptionCodeTitle" and "GNSSSubscriptionTitle" share "GNSSSubscription" and
            /// part at 'C' versus 'T'.
            /// </summary>
            public const string GNSSSubscriptionCodeTitle = "GNSSSubscriptionCodeTitle";
            
            public const string GNSSSubscriptionTitle = "GNSSSubscriptionTitle";
            
            /// <summary>
            /// "GPRSBearerAPN" and "GPRSBearerSettings" share "GPRSBearer".
            /// </summary>
            public const string GPRSBearerAPN = "GPRSBearerAPN";
            
            public const string GPRSBearerSettings = "GPRSBearerSettings";
            
            /// <summary>
            /// The compiler copies const values into each call site, so changing the text of any
            /// key here takes effect in another assembly only when that assembly is recompiled.
            /// </summary>
            public const string GUID = "GUID";
            
            /// <summary>
            /// "HeartBeatExpired" and the two "HeartBeatRecommend" keys share "HeartBeat". The
            /// recommendation keys carry only the numbers 1 and 2.
            /// </summary>
            public const string HeartBeatExpired = "HeartBeatExpired";
            
            public const string HeartBeatRecommend1 = "HeartBeatRecommend1";
            
            public const string HeartBeatRecommend2 = "HeartBeatRecommend2";
            
            /// <summary>
            /// "HeightValue" is one of several keys ending in "Value", with RadiusValue, TextValue,
            /// unknownValue, NoValue and _gl_Value. They share no prefix, so only an EndsWith test
            /// gathers them.
            /// </summary>
            public const string HeightValue = "HeightValue";
            
            public const string Help = "Help";
            
            /// <summary>
            /// "High" is capitalised, as is Medium, while the key low is entirely lower case. "Low"
            /// equals no constant here, so code that builds the three keys from one pattern must
            /// keep "low" in lower case.
            /// </summary>
            public const string High = "High";
            
            /// <summary>
            /// "horizontal_units" and vertical_units are lower case and plural, and
            /// CoordHorizontalUnit is a different string.
            /// </summary>
            public const string horizontal_units = "horizontal_units";
            
            /// <summary>
            /// The "iF_" group runs from iF_CodingActiveMess to iF_WarnOne. "iF_" is not a prefix
            /// of the "iF2_" keys, which part from it at the third character, '_' versus '2', so no
            /// prefix test returns keys from both groups.
            /// </summary>
            public const string iF_CodingActiveMess = "iF_CodingActiveMess";
            
            public const string iF_CodingActiveTit = "iF_CodingActiveTit";
            
            public const string iF_CodingEmpty = "iF_CodingEmpty";
            
            public const string iF_CodingNotActiveMess = "iF_CodingNotActiveMess";
            
            public const string iF_FeatAutoClose = "iF_FeatAutoClose";
            
            public const string iF_ItemExists = "iF_ItemExists";
            
            public const string iF_LimitTitle = "iF_LimitTitle";
            
            public const string iF_NameAbsent = "iF_NameAbsent";
            
            public const string iF_NoMore = "iF_NoMore";
            
            public const string iF_NotAllowed = "iF_NotAllowed";
            
            public const string iF_NotAvail = "iF_NotAvail";
            
            public const string iF_PageAbsent = "iF_PageAbsent";
            
            public const string iF_PageExists = "iF_PageExists";
            
            public const string iF_PageName = "iF_PageName";
            
            public const string iF_RemoveF = "iF_RemoveF";
            
            public const string iF_Replace = "iF_Replace";
            
            public const string iF_ReplaceF = "iF_ReplaceF";
            
            public const string iF_Select = "iF_Select";
            
            public const string iF_ToggleFavourite = "iF_ToggleFavourite";
            
            /// <summary>
            /// "iF_WarnAll" is a prefix of iF_WarnAll1, iF_WarnAllN1 and iF_WarnAllN2. A test on
            /// "iF_WarnAllN" returns only the last two.
            /// </summary>
            public const string iF_WarnAll = "iF_WarnAll";
            
            public const string iF_WarnAll1 = "iF_WarnAll1";
            
            public const string iF_WarnAllN1 = "iF_WarnAllN1";
            
            public const string iF_WarnAllN2 = "iF_WarnAllN2";
            
            /// <summary>
            /// "iF_WarnLostAddCopyMess", "iF_WarnLostEditMess" and "iF_WarnLostEditTit" share
            /// "iF_WarnLost". The last two share "iF_WarnLostEdit" and end in "Mess" and "Tit", as
            /// iF_CodingActiveMess and iF_CodingActiveTit do.
            /// </summary>
            public const string iF_WarnLostAddCopyMess = "iF_WarnLostAddCopyMess";
            
            public const string iF_WarnLostEditMess = "iF_WarnLostEditMess";
            
            public const string iF_WarnLostEditTit = "iF_WarnLostEditTit";
            
            public const string iF_WarnNoExit = "iF_WarnNoExit";
            
            public const string iF_WarnOne = "iF_WarnOne";
            
            /// <summary>
            /// The "iF2_" group runs from iF2_AreaStyle to iF2_Width. Four of its keys end in
            /// "Style" (AreaStyle, LineStyle, PtStyle and TextStyle), and the bare Style is a
            /// separate key.
            /// </summary>
            public const string iF2_AreaStyle = "iF2_AreaStyle";
            
            public const string iF2_FeatName = "iF2_FeatName";
            
            public const string iF2_FeatType = "iF2_FeatType";
            
            public const string iF2_GFX = "iF2_GFX";
            
            public const string iF2_GFXelem = "iF2_GFXelem";
            
            public const string iF2_GIS = "iF2_GIS";
            
            public const string iF2_Height = "iF2_Height";
            
            public const string iF2_Layer = "iF2_Layer";
            
            public const string iF2_LineStyle = "iF2_LineStyle";
            
            public const string iF2_PtStyle = "iF2_PtStyle";
            
            public const string iF2_Radius = "iF2_Radius";
            
            public const string iF2_Rotation = "iF2_Rotation";
            
            public const string iF2_SymName = "iF2_SymName";
            
            /// <summary>
            /// StartsWith("iF") returns the "iF_", "iF2_" and "iFG_" keys and the "iFeature" keys,
            /// since each group parts from the others only at the third character. Within them,
            /// "iF2_SysNEW" and iFG_SysNONE share nothing beyond "iF".
            /// </summary>
            public const string iF2_SysNEW = "iF2_SysNEW";
            
            public const string iF2_TextStyle = "iF2_TextStyle";
            
            public const string iF2_Width = "iF2_Width";
            
            /// <summary>
            /// "iFeature" is a prefix of iFeatureFileExists, iFeatureRequired, iFeatureSaveError,
            /// iFeatureSaveOK and iFeatureToolTip, so StartsWith returns six keys. It is also the
            /// ending of ToggleiFeature, so EndsWith returns two.
            /// </summary>
            public const string iFeature = "iFeature";
            
            public const string iFeatureFileExists = "iFeatureFileExists";
            
            public const string iFeatureRequired = "iFeatureRequired";
            
            public const string iFeatureSaveError = "iFeatureSaveError";
            
            public const string iFeatureSaveOK = "iFeatureSaveOK";
            
            public const string iFeatureToolTip = "iFeatureToolTip";
            
            public const string iFG_SysNONE = "iFG_SysNONE";
            
            /// <summary>
            /// "Info" is a prefix of "Information" and of the three "Info_Stakeout_LL_" keys, so
            /// StartsWith("Info") returns five keys. "Info_" narrows the result to the three
            /// stakeout keys.
            /// </summary>
            public const string Info = "Info";
            
            /// <summary>
            /// "Info_Stakeout_LL_C_Error", "Info_Stakeout_LL_H_Error" and
            /// "Info_Stakeout_LL_V_Error" differ only in the single letter before "_Error".
            /// </summary>
            public const string Info_Stakeout_LL_C_Error = "Info_Stakeout_LL_C_Error";
            
            public const string Info_Stakeout_LL_H_Error = "Info_Stakeout_LL_H_Error";
            
            public const string Info_Stakeout_LL_V_Error = "Info_Stakeout_LL_V_Error";
            
            public const string Information = "Information";
            
            public const string InvalidCredentials = "InvalidCredentials";
            
            public const string InValidDataCorrection = "InValidDataCorrection";
            
            public const string IsExpired = "IsExpired";
            
            /// <summary>
            /// "KeepOn" is a prefix of "KeepOnTitle", so a prefix test on it returns both keys.
            /// </summary>
            public const string KeepOn = "KeepOn";
            
            public const string KeepOnTitle = "KeepOnTitle";
            
            /// <summary>
            /// "KeyPadInputError" and "KeyPadParsingError" share "KeyPad" with an upper-case 'P'.
            /// The "_Keypad" keys are a separate set that this prefix never reaches.
            /// </summary>
            public const string KeyPadInputError = "KeyPadInputError";
            
            public const string KeyPadParsingError = "KeyPadParsingError";
            
            /// <summary>
            /// The "language_" keys are lower case throughout, so a key built with a capitalised
            /// language word, such as "language_Dutch", equals no constant here.
            /// </summary>
            public const string language_chinese_simplified = "language_chinese_simplified";
            
            public const string language_chinese_traditional = "language_chinese_traditional";
            
            public const string language_dutch = "language_dutch";
            
            public const string language_french = "language_french";
            
            public const string language_greek = "language_greek";
            
            public const string language_spanish = "language_spanish";
            
            public const string language_turkish = "language_turkish";
            
            public const string LaunchpadLogging = "LaunchpadLogging";
            
            public const string LeaveMode = "LeaveMode";
            
            /// <summary>
            /// "License" begins ten keys, from LicenseDownloadFailed to LicenseValidation, and
            /// "LicenseValid" is a prefix of "LicenseValidation". LicenseExiredAt and
            /// LicenseExpired share "LicenseEx" and part at the tenth character, 'i' versus 'p'.
            /// </summary>
            public const string LicenseDownloadFailed = "LicenseDownloadFailed";
            
            public const string LicenseEnvironment = "LicenseEnvironment";
            
            public const string LicenseExiredAt = "LicenseExiredAt";
            
            public const string LicenseExpired = "LicenseExpired";
            
            public const string LicenseNotValid = "LicenseNotValid";
            
            public const string LicenseSerial = "LicenseSerial";
            
            public const string LicenseType = "LicenseType";
            
            public const string LicenseUpdateRecommended = "LicenseUpdateRecommended";
            
            public const string LicenseValid = "LicenseValid";
            
            public const string LicenseValidation = "LicenseValidation";
            
            public const string LineAndAreaOnly = "LineAndAreaOnly";
            
            /// <summary>
            /// "LinkFailed" and "LinkLicense" share "Link". LinkLicense ends in "License", as do
            /// AddProductLicense, ChooseConnectLicense, DownloadLicense and EnterLicense.
            /// </summary>
            public const string LinkFailed = "LinkFailed";
            
            public const string LinkLicense = "LinkLicense";
            
            /// <summary>
            /// The prefix "LoadingError" covers four keys: IsOldSolvarixCRS, Message, NewerFormat
            /// and OlderFormat. LoadingFailed and LoadingMap share only "Loading".
            /// </summary>
            public const string LoadingErrorIsOldSolvarixCRS = "LoadingErrorIsOldSolvarixCRS";
            
            public const string LoadingErrorMessage = "LoadingErrorMessage";
            
            public const string LoadingErrorNewerFormat = "LoadingErrorNewerFormat";
            
            public const string LoadingErrorOlderFormat = "LoadingErrorOlderFormat";
            
            public const string LoadingFailed = "LoadingFailed";
            
            public const string LoadingMap = "LoadingMap";
            
            /// <summary>
            /// "LocationSettings" is a prefix of "LocationSettingsDiscription", so a prefix test on
            /// it returns both keys.
            /// </summary>
            public const string LocationSettings = "LocationSettings";
            
            public const string LocationSettingsDiscription = "LocationSettingsDiscription";
            
            /// <summary>
            /// "loginCloudFailed" is a prefix of five keys: NoConnection, Permission,
            /// WrongCredentials, WrongPassword and WrongUser. "loginCloudFailedWrong" narrows the
            /// result to the last three. All these keys begin with a lower-case "login".
            /// </summary>
            public const string loginCloudFailed = "loginCloudFailed";
            
            public const string loginCloudFailedNoConnection = "loginCloudFailedNoConnection";
            
            public const string loginCloudFailedPermission = "loginCloudFailedPermission";
            
            public const string loginCloudFailedWrongCredentials = "loginCloudFailedWrongCredentials";
            
            public const string loginCloudFailedWrongPassword = "loginCloudFailedWrongPassword";
            
            public const string loginCloudFailedWrongUser = "loginCloudFailedWrongUser";
            
            public const string loginCloudProcess = "loginCloudProcess";
            
            public const string loginCloudSuccessful = "loginCloudSuccessful";
            
            /// <summary>
            /// "LongPressDelayDefaultSetting" and the key after it share "LongPressDelay" at the
            /// start and "Setting" at the end, and differ only in the word between them.
            /// </summary>
            public const string LongPressDelayDefaultSetting = "LongPressDelayDefaultSetting";
            
            public const string LongPressDelaySamsungSetting = "LongPressDelaySamsungSetting";
            
            public const string low = "low";
            
            /// <summary>
            /// "lp_creation" and "lp_modified" share "lp_" and differ only after it.
            /// </summary>
            public const string lp_creation = "lp_creation";
            
            public const string lp_modified = "lp_modified";
            
            public const string ManualStart = "ManualStart";
            
            public const string ManualStorageMigrationRequired = "ManualStorageMigrationRequired";
            
            public const string Manufacturer = "Manufacturer";
            
            public const string MapLogging = "MapLogging";
            
            public const string MapProperties = "MapProperties";
            
            /// <summary>
            /// "MapPublisherFormatLong", "MapPublisherStyleLong" and "MapPublisherTitle" share
            /// "MapPublisher". MapProperties shares only "Map".
            /// </summary>
            public const string MapPublisherFormatLong = "MapPublisherFormatLong";
            
            public const string MapPublisherStyleLong = "MapPublisherStyleLong";
            
            public const string MapPublisherTitle = "MapPublisherTitle";
            
            public const string Medium = "Medium";
            
            public const string MemoryLogging = "MemoryLogging";
            
            /// <summary>
            /// The "menu_" keys are lower case through the underscore and capitalise the next word,
            /// except menu_refresh. So "menu_Refresh" equals no constant.
            /// </summary>
            public const string menu_Application = "menu_Application";
            
            public const string menu_Debug = "menu_Debug";
            
            public const string menu_Display = "menu_Display";
            
            public const string menu_FaultTest = "menu_FaultTest";
            
            public const string menu_Map = "menu_Map";
            
            public const string menu_refresh = "menu_refresh";
            
            public const string menu_System = "menu_System";
            
            public const string morenodes = "morenodes";
            
            public const string MultiGFXreselect = "MultiGFXreselect";
            
            public const string MultipleUse = "MultipleUse";
            
            public const string navigate_line_tolerance = "navigate_line_tolerance";
            
            public const string NavigateToLinkOut = "NavigateToLinkOut";
            
            public const string needsToBeSpecified = "needsToBeSpecified";
            
            public const string new_and_modified_data = "new_and_modified_data";
            
            /// <summary>
            /// "NewAtSolvarix", "NewFirmwareAvailable" and "NewProject" share "New". _gl_New and
            /// _newproj1 do not begin with it.
            /// </summary>
            public const string NewAtSolvarix = "NewAtSolvarix";
            
            public const string NewFirmwareAvailable = "NewFirmwareAvailable";
            
            public const string NewProject = "NewProject";
            
            /// <summary>
            /// StartsWith("No") returns the capitalised "No..." and "Not..." keys, and also
            /// NodeDependencies, which begins "Node". noReceiverDefined and noSolvarixSubscription
            /// begin with a lower-case 'n' and are missed.
            /// </summary>
            public const string NoCatalystAntenna = "NoCatalystAntenna";
            
            public const string NoCloud = "NoCloud";
            
            public const string NodeDependencies = "NodeDependencies";
            
            public const string NoMoreSupportPerpetualLicense = "NoMoreSupportPerpetualLicense";
            
            public const string NoNetworkConnectionAvailable = "NoNetworkConnectionAvailable";
            
            /// <summary>
            /// "NoSolvarixAndroidSubscription" is a prefix of
            /// "NoSolvarixAndroidSubscriptionUpgradeNow". "noSolvarixSubscription" differs in the
            /// case of its first letter and has no "Android".
            /// </summary>
            public const string NoSolvarixAndroidSubscription = "NoSolvarixAndroidSubscription";
            
            public const string NoSolvarixAndroidSubscriptionUpgradeNow = "NoSolvarixAndroidSubscriptionUpgradeNow";
            
            public const string noSolvarixSubscription = "noSolvarixSubscription";
            
            public const string NoRasterFile = "NoRasterFile";
            
            public const string noReceiverDefined = "noReceiverDefined";
            
            public const string NoServerTemplate = "NoServerTemplate";
            
            public const string NoServerUserCrs = "NoServerUserCrs";
            
            public const string NotAllowedWhileSync = "NotAllowedWhileSync";
            
            public const string NotApplicable = "NotApplicable";
            
            /// <summary>
            /// "NoTCOrganisations" has an upper-case 'T' as its third letter, so StartsWith("Not")
            /// misses it, while that test returns NotAllowedWhileSync, NotApplicable,
            /// NotImplemented and NotValidProjectName.
            /// </summary>
            public const string NoTCOrganisations = "NoTCOrganisations";
            
            public const string NotImplemented = "NotImplemented";
            
            public const string NotValidProjectName = "NotValidProjectName";
            
            public const string NoValue = "NoValue";
            
            /// <summary>
            /// "np_Overwrite" is a prefix of "np_OverwriteHeader". OverwriteHeader, without "np_",
            /// is a separate key, and EndsWith("OverwriteHeader") returns it together with
            /// np_OverwriteHeader.
            /// </summary>
            public const string np_Overwrite = "np_Overwrite";
            
            public const string np_OverwriteHeader = "np_OverwriteHeader";
            
            public const string np_ProjectExists = "np_ProjectExists";
            
            public const string NTRIPSourcetable = "NTRIPSourcetable";
            
            public const string Observation = "Observation";
            
            public const string Oops = "Oops";
            
            public const string Opacity = "Opacity";
            
            public const string OpenProject = "OpenProject";
            
            public const string Other = "Other";
            
            /// <summary>
            /// "OverwriteHeader" and "OverwriteQuestion" share "Overwrite". The "np_Overwrite" keys
            /// are not reached by that prefix.
            /// </summary>
            public const string OverwriteHeader = "OverwriteHeader";
            
            public const string OverwriteQuestion = "OverwriteQuestion";
            
            /// <summary>
            /// "Password" is the ending of UserIDPassword, UserAndPassword, WMSUserPassword and
            /// loginCloudFailedWrongPassword, so EndsWith on this value returns five keys.
            /// </summary>
            public const string Password = "Password";
            
            /// <summary>
            /// "Solvarix" is a prefix of the six "Solvarix..." keys that follow it, so
            /// StartsWith("Solvarix") returns seven keys. The keys that begin "no" or "No" and
            /// contain the word later are missed.
            /// </summary>
            public const string Solvarix = "Solvarix";
            
            /// <summary>
            /// "SolvarixCRSDefinition" is a prefix of two keys, and "SolvarixCRSUserDefinition" is
            /// a prefix of two more. The first stem is not a prefix of the second, which has "User"
            /// before "Definition".
            /// </summary>
            public const string SolvarixCRSDefinitionIsMissing = "SolvarixCRSDefinitionIsMissing";
            
            public const string SolvarixCRSDefinitionNotSupported = "SolvarixCRSDefinitionNotSupported";
            
            public const string SolvarixCRSUserDefinitionIsMissing = "SolvarixCRSUserDefinitionIsMissing";
            
            public const string SolvarixCRSUserDefinitionNoShiftGridfiles = "SolvarixCRSUserDefinitionNoShiftGridfiles";
            
            /// <summary>
            /// "SolvarixLicensing" is a prefix of "SolvarixLicensingRegistrationAdvice".
            /// TIDLicensing also ends in "Licensing".
            /// </summary>
            public const string SolvarixLicensing = "SolvarixLicensing";
            
            public const string SolvarixLicensingRegistrationAdvice = "SolvarixLicensingRegistrationAdvice";
            
            public const string PerformanceLogging = "PerformanceLogging";
            
            /// <summary>
            /// The "Picker_" keys split into two sets: "Picker_Feature_but_" (remove, removeall)
            /// and "Picker_GNSS_Settings_" (four "but_" keys and label1).
            /// "Picker_Feature_but_remove" is a prefix of "Picker_Feature_but_removeall". Keys with
            /// "Picker" later, such as GNSSPicker_Title, are missed by StartsWith("Picker_").
            /// </summary>
            public const string Picker_Feature_but_remove = "Picker_Feature_but_remove";
            
            public const string Picker_Feature_but_removeall = "Picker_Feature_but_removeall";
            
            public const string Picker_GNSS_Settings_but_collectmode = "Picker_GNSS_Settings_but_collectmode";
            
            public const string Picker_GNSS_Settings_but_GNSS = "Picker_GNSS_Settings_but_GNSS";
            
            public const string Picker_GNSS_Settings_but_quality = "Picker_GNSS_Settings_but_quality";
            
            public const string Picker_GNSS_Settings_but_realtime = "Picker_GNSS_Settings_but_realtime";
            
            public const string Picker_GNSS_Settings_label1 = "Picker_GNSS_Settings_label1";
            
            /// <summary>
            /// "PickItemAddGIS", "PickItemDelete" and "PickItemEditGIS" share "PickItem". The
            /// endings "AddGIS" and "EditGIS" also close ContextMenuMapAddGIS and
            /// ContextMenuMapEditGIS.
            /// </summary>
            public const string PickItemAddGIS = "PickItemAddGIS";
            
            public const string PickItemDelete = "PickItemDelete";
            
            public const string PickItemEditGIS = "PickItemEditGIS";
            
            public const string PIN = "PIN";
            
            public const string PleaseSpecify = "PleaseSpecify";
            
            public const string PleaseVisitURL = "PleaseVisitURL";
            
            /// <summary>
            /// The "pn_" keys are lower case throughout, except pn_Active and pn_iFeatureMessage.
            /// "pn_defreeze" contains "freeze" but is not found by StartsWith("pn_freeze").
            /// </summary>
            public const string pn_Active = "pn_Active";
            
            public const string pn_defreeze = "pn_defreeze";
            
            public const string pn_freeze = "pn_freeze";
            
            public const string pn_iFeatureMessage = "pn_iFeatureMessage";
            
            public const string pn_issue = "pn_issue";
            
            public const string pn_muchdigits = "pn_muchdigits";
            
            public const string pn_noincrement = "pn_noincrement";
            
            public const string pn_notexist = "pn_notexist";
            
            public const string pn_problem = "pn_problem";
            
            public const string pn_valid = "pn_valid";
            
            /// <summary>
            /// "PNR" is a prefix of "PNRCode". The upper-case "PNR" is not a prefix of the
            /// lower-case "pn_" keys.
            /// </summary>
            public const string PNR = "PNR";
            
            public const string PNRCode = "PNRCode";
            
            public const string PointManager = "PointManager";
            
            /// <summary>
            /// "PointNumberFormatNoSupport", "PointNumberInUse" and "PointNumberInUseTitle" share
            /// "PointNumber", and "PointNumberInUse" is a prefix of "PointNumberInUseTitle".
            /// </summary>
            public const string PointNumberFormatNoSupport = "PointNumberFormatNoSupport";
            
            public const string PointNumberInUse = "PointNumberInUse";
            
            public const string PointNumberInUseTitle = "PointNumberInUseTitle";
            
            public const string PointSnap = "PointSnap";
            
            public const string PositionOutOfBounds = "PositionOutOfBounds";
            
            public const string Presets = "Presets";
            
            public const string Previous = "Previous";
            
            public const string PrintoutName = "PrintoutName";
            
            public const string ProcessingStatus = "ProcessingStatus";
            
            public const string ProcessorEnvironment = "ProcessorEnvironment";
            
            public const string ProductLicenseWithdrawn = "ProductLicenseWithdrawn";
            
            /// <summary>
            /// The "project_export_" keys are lower case with underscores.
            /// "project_export_finished" is a prefix of "project_export_finished_download_failed",
            /// and "project_export_status_" begins three keys, two of them continuing with
            /// "failed_".
            /// </summary>
            public const string project_export_and_download_finished = "project_export_and_download_finished";
            
            public const string project_export_downloading_configuration = "project_export_downloading_configuration";
            
            public const string project_export_finished = "project_export_finished";
            
            public const string project_export_finished_download_failed = "project_export_finished_download_failed";
            
            public const string project_export_settings_failed = "project_export_settings_failed";
            
            public const string project_export_status_failed_no_points = "project_export_status_failed_no_points";
            
            public const string project_export_status_failed_unknown = "project_export_status_failed_unknown";
            
            public const string project_export_status_unknown = "project_export_status_unknown";
            
            public const string ProjectCreating = "ProjectCreating";
            
            /// <summary>
            /// "ProjectList" is a prefix of "ProjectListRefresh", so a prefix test on it returns
            /// both keys.
            /// </summary>
            public const string ProjectList = "ProjectList";
            
            public const string ProjectListRefresh = "ProjectListRefresh";
            
            public const string ProjectLoadGraphics = "ProjectLoadGraphics";
            
            /// <summary>
            /// "ProjectLoading" begins eight keys, from ProjectLoadingCrs to ProjectLoadingVerify.
            /// ProjectLoadGraphics and ProjectLoadNodes share "ProjectLoad" but not
            /// "ProjectLoading".
            /// </summary>
            public const string ProjectLoadingCrs = "ProjectLoadingCrs";
            
            public const string ProjectLoadingFailed = "ProjectLoadingFailed";
            
            public const string ProjectLoadingInProgress = "ProjectLoadingInProgress";
            
            public const string ProjectLoadingRepair = "ProjectLoadingRepair";
            
            public const string ProjectLoadingStartingMap = "ProjectLoadingStartingMap";
            
            public const string ProjectLoadingTemplate = "ProjectLoadingTemplate";
            
            public const string ProjectLoadingTgl = "ProjectLoadingTgl";
            
            public const string ProjectLoadingVerify = "ProjectLoadingVerify";
            
            public const string ProjectLoadNodes = "ProjectLoadNodes";
            
            /// <summary>
            /// Under a case-sensitive test, the lower-case "project" keys are separate from the
            /// upper-case "Project" ones. "projectRepairing" begins three keys
            /// (FinishedSuccessfulMessage, FinishedTitle and Title), and "projectSaving" begins
            /// those three plus ExtendedText.
            /// </summary>
            public const string projectRepairingFinishedSuccessfulMessage = "projectRepairingFinishedSuccessfulMessage";
            
            public const string projectRepairingFinishedTitle = "projectRepairingFinishedTitle";
            
            public const string projectRepairingTitle = "projectRepairingTitle";
            
            public const string projectSavingExtendedText = "projectSavingExtendedText";
            
            public const string projectSavingFinishedSuccessfulMessage = "projectSavingFinishedSuccessfulMessage";
            
            public const string projectSavingFinishedTitle = "projectSavingFinishedTitle";
            
            public const string projectSavingTitle = "projectSavingTitle";
            
            public const string projectUploadExceptionAlreadyExists = "projectUploadExceptionAlreadyExists";
            
            /// <summary>
            /// "projectWizard" is a prefix of "projectWizardEnabled", so a prefix test on it
            /// returns both keys.
            /// </summary>
            public const string projectWizard = "projectWizard";
            
            public const string projectWizardEnabled = "projectWizardEnabled";
            
            public const string property_language = "property_language";
            
            public const string Property_Sensitivity = "Property_Sensitivity";
            
            public const string QuitSolvarix = "QuitSolvarix";
            
            public const string QuitSolvarixTitle = "QuitSolvarixTitle";
            
            public const string QuitProject = "QuitProject";
            
            public const string QuitProjectTitle = "QuitProjectTitle";
            
            public const string RadiusValue = "RadiusValue";
            
            public const string RealTimeCorrectionsTitle = "RealTimeCorrectionsTitle";
            
            public const string ReceivedData = "ReceivedData";
            
            public const string ReceiverNotAllowed = "ReceiverNotAllowed";
            
            public const string regionAsia = "regionAsia";
            
            public const string regionEurope = "regionEurope";
            
            public const string regionNorthAmerica = "regionNorthAmerica";
            
            public const string Remove = "Remove";
            
            public const string RepairNotSuccessfulMessage = "RepairNotSuccessfulMessage";
            
            public const string RepairProjectMessage = "RepairProjectMessage";
            
            public const string Replace = "Replace";
            
            public const string Reselect = "Reselect";
            
            public const string ResetTrialLicense = "ResetTrialLicense";
            
            public const string resolution = "resolution";
            
            public const string ResultActual = "ResultActual";
            
            public const string ResultLimit = "ResultLimit";
            
            public const string RMS = "RMS";
            
            public const string RTKAge = "RTKAge";
            
            public const string RTKnotsupported = "RTKnotsupported";
            
            public const string RTKService = "RTKService";
            
            public const string RTKTitle = "RTKTitle";
            
            public const string SaveGisRequiredToProceed = "SaveGisRequiredToProceed";
            
            public const string SavePreset = "SavePreset";
            
            public const string SavingErrorMessage = "SavingErrorMessage";
            
            public const string SavingFailed = "SavingFailed";
            
            public const string sc_created_android = "sc_created_android";
            
            public const string sc_CRS = "sc_CRS";
            
            public const string sc_dE = "sc_dE";
            
            public const string sc_dh = "sc_dh";
            
            public const string sc_Diff = "sc_Diff";
            
            public const string sc_dN = "sc_dN";
            
            public const string sc_S0 = "sc_S0";
            
            public const string sc_StartMessage = "sc_StartMessage";
            
            public const string sc_SubTitle = "sc_SubTitle";
            
            public const string sc_Title = "sc_Title";
            
            public const string search_projects = "search_projects";
            
            public const string select_graphic_notification = "select_graphic_notification";
            
            public const string select_lineElem_notification = "select_lineElem_notification";
            
            public const string SelectBluetoothdevice = "SelectBluetoothdevice";
            
            public const string SelectConnection = "SelectConnection";
            
            public const string SelectWifidevice = "SelectWifidevice";
            
            public const string SendDiagnostics = "SendDiagnostics";
            
            public const string SendLoadBackup = "SendLoadBackup";
            
            public const string SendSaveBackup = "SendSaveBackup";
            
            public const string SensorIsActive = "SensorIsActive";
            
            public const string Serial = "Serial";
            
            public const string SerialOnBord = "SerialOnBord";
            
            public const string ServiceName = "ServiceName";
            
            public const string setupLocationSplash = "setupLocationSplash";
            
            public const string setupRootDirectorySplash = "setupRootDirectorySplash";
            
            public const string ShareService = "ShareService";
            
            public const string showAllCasters = "showAllCasters";
            
            public const string showAllCRS = "showAllCRS";
            
            public const string ShowCommentsInMap = "ShowCommentsInMap";
            
            public const string Showfile = "Showfile";
            
            public const string showOnlyAssignedProjectsOnly = "showOnlyAssignedProjectsOnly";
            
            public const string ShowPointsInMap = "ShowPointsInMap";
            
            public const string ShowPointTextInMap = "ShowPointTextInMap";
            
            public const string SignIn = "SignIn";
            
            public const string SignInFailed = "SignInFailed";
            
            public const string SigningIn = "SigningIn";
            
            public const string SignOut = "SignOut";
            
            public const string SignUp = "SignUp";
            
            public const string Skyplot_BeiDou = "Skyplot_BeiDou";
            
            public const string Skyplot_Galileo = "Skyplot_Galileo";
            
            public const string Skyplot_GLONASS = "Skyplot_GLONASS";
            
            public const string Skyplot_GPS = "Skyplot_GPS";
            
            public const string Skyplot_InitialPDOP = "Skyplot_InitialPDOP";
            
            public const string Skyplot_InitialSatCount = "Skyplot_InitialSatCount";
            
            public const string Skyplot_PDOP = "Skyplot_PDOP";
            
            public const string Skyplot_QZSS = "Skyplot_QZSS";
            
            public const string Skyplot_RTX = "Skyplot_RTX";
            
            public const string Skyplot_SBAS = "Skyplot_SBAS";
            
            public const string Skyplot_Title = "Skyplot_Title";
            
            public const string SmoothZoom = "SmoothZoom";
            
            public const string Solution = "Solution";
            
            public const string StakeCoarseLimit = "StakeCoarseLimit";
            
            public const string stakeout_line_parallel_offset = "stakeout_line_parallel_offset";
            
            public const string StakeoutPicker_Title = "StakeoutPicker_Title";
            
            public const string StakeShowFineCircles = "StakeShowFineCircles";
            
            public const string StakeUseDynamicCoarse = "StakeUseDynamicCoarse";
            
            public const string starting_export = "starting_export";
            
            public const string startingApplicationSplash = "startingApplicationSplash";
            
            public const string startingSplash = "startingSplash";
            
            public const string startTMMCalibrate = "startTMMCalibrate";
            
            public const string StdDev = "StdDev";
            
            public const string Stream = "Stream";
            
            public const string Style = "Style";
            
            public const string SubscribeSolvarix = "SubscribeSolvarix";
            
            public const string SubscripeCloudService = "SubscripeCloudService";
            
            public const string SureToDeleteQueryPage = "SureToDeleteQueryPage";
            
            public const string SyncFinished = "SyncFinished";
            
            public const string SyncFirst = "SyncFirst";
            
            public const string Synchronize = "Synchronize";
            
            public const string SyncTemplates = "SyncTemplates";
            
            public const string tabDownload = "tabDownload";
            
            public const string TC_CheckCloudForFiles = "TC_CheckCloudForFiles";
            
            public const string TC_DownloadingTemplates = "TC_DownloadingTemplates";
            
            public const string TC_DownloadingUserCoordSystems = "TC_DownloadingUserCoordSystems";
            
            public const string TC_DownloadTemplate = "TC_DownloadTemplate";
            
            public const string TC_EstablishConnection = "TC_EstablishConnection";
            
            public const string TCP = "TCP";
            
            public const string TextValue = "TextValue";
            
            public const string TextViewIpAddress = "TextViewIpAddress";
            
            public const string TextViewPort = "TextViewPort";
            
            public const string TIDLicensing = "TIDLicensing";
            
            public const string TitleShowCommentsInMap = "TitleShowCommentsInMap";
            
            public const string TitleShowPointsInMap = "TitleShowPointsInMap";
            
            public const string tm_AutoCreate = "tm_AutoCreate";
            
            public const string tm_ChooseTemplate = "tm_ChooseTemplate";
            
            public const string tm_Coding = "tm_Coding";
            
            public const string tm_CreateTemplate = "tm_CreateTemplate";
            
            public const string tm_EnterName = "tm_EnterName";
            
            public const string tm_Exists = "tm_Exists";
            
            public const string tm_Layers = "tm_Layers";
            
            public const string tm_Lines = "tm_Lines";
            
            public const string tm_NewTemplate = "tm_NewTemplate";
            
            public const string tm_NoSelection = "tm_NoSelection";
            
            public const string tm_NotComplete = "tm_NotComplete";
            
            public const string tm_Points = "tm_Points";
            
            public const string tm_Symbols = "tm_Symbols";
            
            public const string tm_Template = "tm_Template";
            
            public const string TMMIsNotInstalled = "TMMIsNotInstalled";
            
            public const string TMMNotInstalled = "TMMNotInstalled";
            
            public const string ToggleiFeature = "ToggleiFeature";
            
            public const string TolerancesPropTitle = "TolerancesPropTitle";
            
            public const string TouchSensitivity = "TouchSensitivity";
            
            public const string TPSDKVersion = "TPSDKVersion";
            
            public const string TransformationResultsTitle = "TransformationResultsTitle";
            
            public const string TrialRequestCode = "TrialRequestCode";
            
            public const string TrialResetCode = "TrialResetCode";
            
            public const string trilat = "trilat";
            
            /// <summary>
            /// The four "Brimeto" keys sit after "trilat" rather than in alphabetical position.
            /// Position has no effect on lookup, so new keys need not follow this placement.
            /// </summary>
            public const string BrimetoConnect = "BrimetoConnect";
            
            public const string BrimetoConnectFailed = "BrimetoConnectFailed";
            
            public const string brimetoConnection = "brimetoConnection";
            
            public const string BrimetoConnectListPropertiesFailed = "BrimetoConnectListPropertiesFailed";
            
            public const string BrimetoCorrectionsHub = "BrimetoCorrectionsHub";
            
            public const string TryIt = "TryIt";
            
            public const string TryReconnect = "TryReconnect";
            
            public const string TSLogging = "TSLogging";
            
            public const string uiConfiguration = "uiConfiguration";
            
            public const string unknownValue = "unknownValue";
            
            public const string UnlimitedValid = "UnlimitedValid";
            
            public const string upload_required_header = "upload_required_header";
            
            public const string upload_required_message = "upload_required_message";
            
            public const string UploadFailed = "UploadFailed";
            
            public const string UploadFailedTryAgain = "UploadFailedTryAgain";
            
            public const string UploadIsRunning = "UploadIsRunning";
            
            public const string UserAndPassword = "UserAndPassword";
            
            public const string UserID = "UserID";
            
            public const string UserIDPassword = "UserIDPassword";
            
            public const string Username = "Username";
            
            public const string UserSendDiagnostics = "UserSendDiagnostics";
            
            public const string UseTransparentColor = "UseTransparentColor";
            
            public const string useVirtualPole = "useVirtualPole";
            
            public const string ValidAddress = "ValidAddress";
            
            public const string ValidateLicense = "ValidateLicense";
            
            public const string ValidIP = "ValidIP";
            
            public const string ValidPort = "ValidPort";
            
            public const string ValueStoringFailed = "ValueStoringFailed";
            
            public const string verifyDeviceSupportSplash = "verifyDeviceSupportSplash";
            
            public const string Version = "Version";
            
            public const string VersionChanged = "VersionChanged";
            
            public const string vertical_units = "vertical_units";
            
            public const string waitForDialogReady = "waitForDialogReady";
            
            public const string Walkthrough = "Walkthrough";
            
            public const string WalkthroughTextPage1 = "WalkthroughTextPage1";
            
            public const string WalkthroughTextPage2 = "WalkthroughTextPage2";
            
            public const string WalkthroughTextPage3 = "WalkthroughTextPage3";
            
            public const string WalkthroughTextPage4 = "WalkthroughTextPage4";
            
            public const string WalkthroughTextPage5 = "WalkthroughTextPage5";
            
            public const string WalkthroughTextPage6 = "WalkthroughTextPage6";
            
            public const string WalkthroughTextPage7 = "WalkthroughTextPage7";
            
            public const string WalkthroughTextPage8 = "WalkthroughTextPage8";
            
            public const string WalkthroughTextPage9 = "WalkthroughTextPage9";
            
            public const string WebsiteKey = "WebsiteKey";
            
            public const string WiFi = "WiFi";
            
            public const string WMSCapabilitiesDone = "WMSCapabilitiesDone";
            
            public const string WMSCapabilitiesError = "WMSCapabilitiesError";
            
            public const string WMSCapabilitiesSearch = "WMSCapabilitiesSearch";
            
            public const string WMSUserClientKey = "WMSUserClientKey";
            
            public const string WMSUserEditTitle = "WMSUserEditTitle";
            
            public const string WMSUserMapType = "WMSUserMapType";
            
            public const string WMSUserPassword = "WMSUserPassword";
            
            public const string WMSUserSettingsTitle = "WMSUserSettingsTitle";
            
            public const string WMSUserUserName = "WMSUserUserName";

            public const string WrongResetCode = "WrongResetCode";
            
            public const string zoomContainerToolTip = "zoomContainerToolTip";
            
            public const string zoomControl = "zoomControl";
            
            public const string ZoomHeader = "ZoomHeader";
            
            public const string zoomTo = "zoomTo";
        }
    }
}
