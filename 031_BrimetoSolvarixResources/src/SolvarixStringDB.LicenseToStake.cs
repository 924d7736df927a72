/*
 * Exposes a block of localized text entries as static, get-only string properties of the partial
 * class SolvarixStringDB, each read by passing its own literal key to the class's shared
 * ResourceManager together with its shared Culture. No getter stores its result, so every read
 * performs a fresh lookup, and the text follows whatever Culture holds at that moment. GetString
 * falls back from a specific culture to its parent cultures and then to the neutral resources, and
 * returns null when no resource set holds the key. In every getter here the key literal is spelled
 * exactly like the property name, so a renamed entry in the resource file has to be matched in the
 * literal. Getters never read one another, and the order in which they are declared has no effect
 * on any lookup.
 */
namespace Brimeto.Solvarix.Resources
{
    public partial class SolvarixStringDB {
        
        /// <summary>
        /// The key is matched exactly as written, "LicenseExiredAt"; an entry spelled any other way
        /// in the resource file counts as a different key, and this getter then returns null.
        /// </summary>
        public static string LicenseExiredAt {
            get {
                // GetString walks from the shared Culture toward the neutral resources and returns
                // the first match. For example, with Culture set to de-AT it tries the de-AT
                // resources, then de, then the neutral entry for "LicenseExiredAt".
                return SolvarixStringDB.ResourceManager.GetString("LicenseExiredAt", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// This is a separate key from LicenseExiredAt. When this one is not translated, the lookup
        /// falls back only to "LicenseExpired" in a parent culture, never to the other key.
        /// </summary>
        public static string LicenseExpired {
            get {
                // When the shared Culture is null, GetString uses the calling thread's
                // CurrentUICulture. Two threads with different UI cultures can then get different
                // text from this same property.
                return SolvarixStringDB.ResourceManager.GetString("LicenseExpired", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// This is independent of LicenseValid. Each getter reads its own key, so when only one of
        /// them is translated for the current culture, the two results can come from different
        /// cultures' resources.
        /// </summary>
        public static string LicenseNotValid {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LicenseNotValid", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// This getter does not read Serial or SerialOnBord. It returns only what is stored under
        /// "LicenseSerial", and null if that key is absent everywhere in the fallback chain.
        /// </summary>
        public static string LicenseSerial {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LicenseSerial", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Nothing is cached in this getter. Two reads make two lookups, and if Culture is changed
        /// between them, the second read can return a different culture's text.
        /// </summary>
        public static string LicenseType {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LicenseType", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Like every getter in this class, this one has no setter. The text can only change
        /// through the resource files or the shared Culture, never by assignment at run time.
        /// </summary>
        public static string LicenseUpdateRecommended {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LicenseUpdateRecommended", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads "LicenseValid" and nothing else. Lookup is by whole key, so a key that merely
        /// starts or ends with this text, such as LicenseValidation, is never matched in its place.
        /// </summary>
        public static string LicenseValid {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LicenseValid", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// This is a distinct key from LicenseValid. A missing "LicenseValidation" entry yields
        /// null or a parent-culture value rather than the shorter key's text.
        /// </summary>
        public static string LicenseValidation {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LicenseValidation", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// If the resource stored under "LineAndAreaOnly" is not a string, GetString throws
        /// InvalidOperationException instead of returning null, so callers see an exception, not a
        /// missing value.
        /// </summary>
        public static string LineAndAreaOnly {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LineAndAreaOnly", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads only "LinkFailed". This getter does not depend on LinkLicense being present, and
        /// the reverse holds too.
        /// </summary>
        public static string LinkFailed {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LinkFailed", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// If no resource set at all can be located for the culture chain, including the neutral
        /// one, GetString throws MissingManifestResourceException rather than returning null.
        /// </summary>
        public static string LinkLicense {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LinkLicense", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The compiler treats the property name and the key literal separately. Renaming the
        /// property leaves the "LoadingErrorIsOldSolvarixCRS" literal and the lookup intact, but
        /// editing only the literal breaks the match with the resource entry.
        /// </summary>
        public static string LoadingErrorIsOldSolvarixCRS {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LoadingErrorIsOldSolvarixCRS", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// This is the general member of the LoadingError group. The more specific keys below are
        /// looked up on their own and never fall back to this one.
        /// </summary>
        public static string LoadingErrorMessage {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LoadingErrorMessage", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "LoadingErrorNewerFormat" and "LoadingErrorOlderFormat" differ in a single word. Each
        /// needs its own entry, because GetString matches the full key.
        /// </summary>
        public static string LoadingErrorNewerFormat {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LoadingErrorNewerFormat", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The result follows Culture at the moment of the call. A value read before a culture
        /// change keeps the old text wherever the caller holds on to it.
        /// </summary>
        public static string LoadingErrorOlderFormat {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LoadingErrorOlderFormat", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// This is independent of SavingFailed and ProjectLoadingFailed. The three keys share no
        /// lookup, and each can be translated or left untranslated on its own.
        /// </summary>
        public static string LoadingFailed {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LoadingFailed", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads "LoadingMap" for the shared Culture. With Culture unset, the text depends on the
        /// UI culture of whichever thread reads it.
        /// </summary>
        public static string LoadingMap {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LoadingMap", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// LocationSettings and LocationSettingsDiscription are two separate keys. The second key
        /// is matched exactly as it is spelled here.
        /// </summary>
        public static string LocationSettings {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LocationSettings", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The key literal "LocationSettingsDiscription" must appear in the resource file with
        /// exactly this spelling. Otherwise the getter returns null.
        /// </summary>
        public static string LocationSettingsDiscription {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LocationSettingsDiscription", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The key starts with a lowercase letter. Unless the shared ResourceManager has IgnoreCase
        /// set, lookup is case-sensitive, so an entry named "LoginCloudFailed" would not be found.
        /// </summary>
        public static string loginCloudFailed {
            get {
                return SolvarixStringDB.ResourceManager.GetString("loginCloudFailed", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The loginCloudFailed keys are looked up one by one. A missing
        /// "loginCloudFailedNoConnection" does not fall back to "loginCloudFailed", only to the
        /// same key in a parent culture.
        /// </summary>
        public static string loginCloudFailedNoConnection {
            get {
                return SolvarixStringDB.ResourceManager.GetString("loginCloudFailedNoConnection", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// This is one more independent key in the loginCloudFailed group, returned as stored for
        /// the current culture.
        /// </summary>
        public static string loginCloudFailedPermission {
            get {
                return SolvarixStringDB.ResourceManager.GetString("loginCloudFailedPermission", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "loginCloudFailedWrongCredentials", "loginCloudFailedWrongPassword" and
        /// "loginCloudFailedWrongUser" are three separate entries. Choosing which one to show is
        /// left to the caller.
        /// </summary>
        public static string loginCloudFailedWrongCredentials {
            get {
                return SolvarixStringDB.ResourceManager.GetString("loginCloudFailedWrongCredentials", SolvarixStringDB.Culture);
            }
        }
        
        public static string loginCloudFailedWrongPassword {
            get {
                return SolvarixStringDB.ResourceManager.GetString("loginCloudFailedWrongPassword", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The lowercase first letter of "loginCloudFailedWrongUser" has to match the entry in the
        /// resource file, just as it does for the other login keys.
        /// </summary>
        public static string loginCloudFailedWrongUser {
            get {
                return SolvarixStringDB.ResourceManager.GetString("loginCloudFailedWrongUser", SolvarixStringDB.Culture);
            }
        }
        
        public static string loginCloudProcess {
            get {
                return SolvarixStringDB.ResourceManager.GetString("loginCloudProcess", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads the success entry of the login group. It has no tie to the failure keys, and the
        /// result depends only on the shared Culture.
        /// </summary>
        public static string loginCloudSuccessful {
            get {
                return SolvarixStringDB.ResourceManager.GetString("loginCloudSuccessful", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The long-press keys are separate entries. This getter reads only the default one and
        /// never consults the other.
        /// </summary>
        public static string LongPressDelayDefaultSetting {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LongPressDelayDefaultSetting", SolvarixStringDB.Culture);
            }
        }
        
        public static string LongPressDelaySamsungSetting {
            get {
                return SolvarixStringDB.ResourceManager.GetString("LongPressDelaySamsungSetting", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "low" is all lowercase, while "Medium" is capitalized. Each key is matched as written,
        /// so the resource file must keep these exact casings.
        /// </summary>
        public static string low {
            get {
                return SolvarixStringDB.ResourceManager.GetString("low", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The prefix is part of the key. "lp_creation" and "lp_modified" are matched as whole
        /// strings, with the underscore as an ordinary character.
        /// </summary>
        public static string lp_creation {
            get {
                return SolvarixStringDB.ResourceManager.GetString("lp_creation", SolvarixStringDB.Culture);
            }
        }
        
        public static string lp_modified {
            get {
                return SolvarixStringDB.ResourceManager.GetString("lp_modified", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads "ManualStart" and returns the stored text unchanged. Nothing is formatted or
        /// inserted by this getter.
        /// </summary>
        public static string ManualStart {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ManualStart", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads only "ManualStorageMigrationRequired". Whether this text is ever shown is decided
        /// by the callers, not here.
        /// </summary>
        public static string ManualStorageMigrationRequired {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ManualStorageMigrationRequired", SolvarixStringDB.Culture);
            }
        }
        
        public static string Manufacturer {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Manufacturer", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// MapLogging, MemoryLogging and PerformanceLogging are independent keys declared far
        /// apart. Declaration order does not group or link them in any lookup.
        /// </summary>
        public static string MapLogging {
            get {
                return SolvarixStringDB.ResourceManager.GetString("MapLogging", SolvarixStringDB.Culture);
            }
        }
        
        public static string MapProperties {
            get {
                return SolvarixStringDB.ResourceManager.GetString("MapProperties", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "MapPublisherFormatLong", "MapPublisherStyleLong" and "MapPublisherTitle" share a
        /// prefix, but each is looked up by its full name.
        /// </summary>
        public static string MapPublisherFormatLong {
            get {
                return SolvarixStringDB.ResourceManager.GetString("MapPublisherFormatLong", SolvarixStringDB.Culture);
            }
        }
        
        public static string MapPublisherStyleLong {
            get {
                return SolvarixStringDB.ResourceManager.GetString("MapPublisherStyleLong", SolvarixStringDB.Culture);
            }
        }
        
        public static string MapPublisherTitle {
            get {
                return SolvarixStringDB.ResourceManager.GetString("MapPublisherTitle", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// This is the capitalized member of the low/Medium pair. See the casing note at "low": the
        /// two are not looked up the same way by name.
        /// </summary>
        public static string Medium {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Medium", SolvarixStringDB.Culture);
            }
        }
        
        public static string MemoryLogging {
            get {
                return SolvarixStringDB.ResourceManager.GetString("MemoryLogging", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The menu_ keys mix casing after the prefix, for example "menu_Application" but
        /// "menu_refresh". Each is matched exactly as written.
        /// </summary>
        public static string menu_Application {
            get {
                return SolvarixStringDB.ResourceManager.GetString("menu_Application", SolvarixStringDB.Culture);
            }
        }
        
        public static string menu_Debug {
            get {
                return SolvarixStringDB.ResourceManager.GetString("menu_Debug", SolvarixStringDB.Culture);
            }
        }
        
        public static string menu_Display {
            get {
                return SolvarixStringDB.ResourceManager.GetString("menu_Display", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads "menu_FaultTest" like any other key. The property returns text only and runs no
        /// test itself.
        /// </summary>
        public static string menu_FaultTest {
            get {
                return SolvarixStringDB.ResourceManager.GetString("menu_FaultTest", SolvarixStringDB.Culture);
            }
        }
        
        public static string menu_Map {
            get {
                return SolvarixStringDB.ResourceManager.GetString("menu_Map", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "menu_refresh" is lowercase after the prefix. Unless IgnoreCase is set, an entry named
        /// "menu_Refresh" would not match it.
        /// </summary>
        public static string menu_refresh {
            get {
                return SolvarixStringDB.ResourceManager.GetString("menu_refresh", SolvarixStringDB.Culture);
            }
        }
        
        public static string menu_System {
            get {
                return SolvarixStringDB.ResourceManager.GetString("menu_System", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The key "morenodes" is all lowercase and written as one word, and it must appear in the
        /// resource file in that form.
        /// </summary>
        public static string morenodes {
            get {
                return SolvarixStringDB.ResourceManager.GetString("morenodes", SolvarixStringDB.Culture);
            }
        }
        
        public static string MultiGFXreselect {
            get {
                return SolvarixStringDB.ResourceManager.GetString("MultiGFXreselect", SolvarixStringDB.Culture);
            }
        }
        
        public static string MultipleUse {
            get {
                return SolvarixStringDB.ResourceManager.GetString("MultipleUse", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The underscores in "navigate_line_tolerance" are part of the key. The property name
        /// repeats them so that the property and the key stay identical.
        /// </summary>
        public static string navigate_line_tolerance {
            get {
                return SolvarixStringDB.ResourceManager.GetString("navigate_line_tolerance", SolvarixStringDB.Culture);
            }
        }
        
        public static string NavigateToLinkOut {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NavigateToLinkOut", SolvarixStringDB.Culture);
            }
        }
        
        public static string needsToBeSpecified {
            get {
                return SolvarixStringDB.ResourceManager.GetString("needsToBeSpecified", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// This getter reads a single key. It does not combine the separate "new" and "modified"
        /// entries of other groups.
        /// </summary>
        public static string new_and_modified_data {
            get {
                return SolvarixStringDB.ResourceManager.GetString("new_and_modified_data", SolvarixStringDB.Culture);
            }
        }
        
        public static string NewAtSolvarix {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NewAtSolvarix", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads "NewFirmwareAvailable" for the current culture. Any values the text may need are
        /// not supplied by this getter.
        /// </summary>
        public static string NewFirmwareAvailable {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NewFirmwareAvailable", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// NewProject and OpenProject are separate keys with no shared fallback between them.
        /// </summary>
        public static string NewProject {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NewProject", SolvarixStringDB.Culture);
            }
        }
        
        public static string NoCatalystAntenna {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NoCatalystAntenna", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads "NoCloud". The getter neither checks nor reports any connection state; it only
        /// returns the stored text.
        /// </summary>
        public static string NoCloud {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NoCloud", SolvarixStringDB.Culture);
            }
        }
        
        public static string NodeDependencies {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NodeDependencies", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "NoMoreSupportPerpetualLicense" is a single literal key. Its length makes no difference
        /// to how it is looked up.
        /// </summary>
        public static string NoMoreSupportPerpetualLicense {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NoMoreSupportPerpetualLicense", SolvarixStringDB.Culture);
            }
        }
        
        public static string NoNetworkConnectionAvailable {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NoNetworkConnectionAvailable", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The NoSolvarixAndroidSubscription keys begin with an uppercase "N", while
        /// "noSolvarixSubscription" below begins with a lowercase one. Each must match its own
        /// entry.
        /// </summary>
        public static string NoSolvarixAndroidSubscription {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NoSolvarixAndroidSubscription", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// This is a separate key from NoSolvarixAndroidSubscription. The longer name is not
        /// treated as a variant of the shorter one.
        /// </summary>
        public static string NoSolvarixAndroidSubscriptionUpgradeNow {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NoSolvarixAndroidSubscriptionUpgradeNow", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The lowercase "n" is part of the key. Unless the shared ResourceManager ignores case, a
        /// capitalized entry would leave this getter returning null.
        /// </summary>
        public static string noSolvarixSubscription {
            get {
                return SolvarixStringDB.ResourceManager.GetString("noSolvarixSubscription", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// NoRasterFile is declared after the noSolvarix keys, out of alphabetical order. Resource
        /// lookup is by name, so this ordering has no effect.
        /// </summary>
        public static string NoRasterFile {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NoRasterFile", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "noReceiverDefined" is another key with a lowercase first letter and is matched in
        /// exactly that form.
        /// </summary>
        public static string noReceiverDefined {
            get {
                return SolvarixStringDB.ResourceManager.GetString("noReceiverDefined", SolvarixStringDB.Culture);
            }
        }
        
        public static string NoServerTemplate {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NoServerTemplate", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "NoServerTemplate" and "NoServerUserCrs" are independent. A missing translation for one
        /// does not affect the other.
        /// </summary>
        public static string NoServerUserCrs {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NoServerUserCrs", SolvarixStringDB.Culture);
            }
        }
        
        public static string NotAllowedWhileSync {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NotAllowedWhileSync", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// NotApplicable and NoValue are separate entries, even where they might display similar
        /// text.
        /// </summary>
        public static string NotApplicable {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NotApplicable", SolvarixStringDB.Culture);
            }
        }
        
        public static string NoTCOrganisations {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NoTCOrganisations", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// This property only returns the resource text stored under "NotImplemented". Reading it
        /// throws no exception of its own and changes no state.
        /// </summary>
        public static string NotImplemented {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NotImplemented", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads "NotValidProjectName". The getter validates no project name; the caller decides
        /// when to use the text.
        /// </summary>
        public static string NotValidProjectName {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NotValidProjectName", SolvarixStringDB.Culture);
            }
        }
        
        public static string NoValue {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NoValue", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The np_ keys keep their prefix and casing exactly, so "np_Overwrite" and
        /// "np_OverwriteHeader" are two distinct lookups.
        /// </summary>
        public static string np_Overwrite {
            get {
                return SolvarixStringDB.ResourceManager.GetString("np_Overwrite", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// This is a separate key from the unprefixed "OverwriteHeader" further down. The prefix
        /// makes the two lookups unrelated.
        /// </summary>
        public static string np_OverwriteHeader {
            get {
                return SolvarixStringDB.ResourceManager.GetString("np_OverwriteHeader", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads "np_ProjectExists" on its own. It is not built from np_Overwrite or any other key.
        /// </summary>
        public static string np_ProjectExists {
            get {
                return SolvarixStringDB.ResourceManager.GetString("np_ProjectExists", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The key is written entirely in capitals, "NTRIPSourcetable", and is matched exactly as
        /// written.
        /// </summary>
        public static string NTRIPSourcetable {
            get {
                return SolvarixStringDB.ResourceManager.GetString("NTRIPSourcetable", SolvarixStringDB.Culture);
            }
        }
        
        public static string Observation {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Observation", SolvarixStringDB.Culture);
            }
        }
        
        public static string Oops {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Oops", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads "Opacity" and returns text, not a number. Any numeric value for opacity comes from
        /// elsewhere.
        /// </summary>
        public static string Opacity {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Opacity", SolvarixStringDB.Culture);
            }
        }
        
        public static string OpenProject {
            get {
                return SolvarixStringDB.ResourceManager.GetString("OpenProject", SolvarixStringDB.Culture);
            }
        }
        
        public static string Other {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Other", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// OverwriteHeader and OverwriteQuestion form a pair by name only. The two lookups run
        /// independently, and either can be null without affecting the other.
        /// </summary>
        public static string OverwriteHeader {
            get {
                return SolvarixStringDB.ResourceManager.GetString("OverwriteHeader", SolvarixStringDB.Culture);
            }
        }
        
        public static string OverwriteQuestion {
            get {
                return SolvarixStringDB.ResourceManager.GetString("OverwriteQuestion", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Password and PIN are get-only getters over resource text. They hold no entered value,
        /// and nothing assigned at run time passes through them.
        /// </summary>
        public static string Password {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Password", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The key "Solvarix" is just one of the names here and is looked up like every other
        /// entry.
        /// </summary>
        public static string Solvarix {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Solvarix", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The SolvarixCRS keys are looked up the same way as all others; nothing in this class ties
        /// them to any coordinate-system code.
        /// </summary>
        public static string SolvarixCRSDefinitionIsMissing {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SolvarixCRSDefinitionIsMissing", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The SolvarixCRS keys below are each read separately. When the "NotSupported" entry is
        /// absent, the lookup does not fall back to the "IsMissing" entry.
        /// </summary>
        public static string SolvarixCRSDefinitionNotSupported {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SolvarixCRSDefinitionNotSupported", SolvarixStringDB.Culture);
            }
        }
        
        public static string SolvarixCRSUserDefinitionIsMissing {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SolvarixCRSUserDefinitionIsMissing", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "SolvarixCRSUserDefinitionNoShiftGridfiles" is matched in full. A shorter prefix such as
        /// SolvarixCRSUserDefinition never stands in for it.
        /// </summary>
        public static string SolvarixCRSUserDefinitionNoShiftGridfiles {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SolvarixCRSUserDefinitionNoShiftGridfiles", SolvarixStringDB.Culture);
            }
        }
        
        public static string SolvarixLicensing {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SolvarixLicensing", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads only the registration-advice entry, which has no link to SolvarixLicensing beyond
        /// the shared prefix.
        /// </summary>
        public static string SolvarixLicensingRegistrationAdvice {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SolvarixLicensingRegistrationAdvice", SolvarixStringDB.Culture);
            }
        }
        
        public static string PerformanceLogging {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PerformanceLogging", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// In the Picker_ keys, casing changes within the name, for example "but_remove" against
        /// "but_GNSS". Every character has to match the resource file.
        /// </summary>
        public static string Picker_Feature_but_remove {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Picker_Feature_but_remove", SolvarixStringDB.Culture);
            }
        }
        
        public static string Picker_Feature_but_removeall {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Picker_Feature_but_removeall", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The Picker_GNSS_Settings keys are looked up one by one. Nothing here builds them from
        /// the shared prefix.
        /// </summary>
        public static string Picker_GNSS_Settings_but_collectmode {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Picker_GNSS_Settings_but_collectmode", SolvarixStringDB.Culture);
            }
        }
        
        public static string Picker_GNSS_Settings_but_GNSS {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Picker_GNSS_Settings_but_GNSS", SolvarixStringDB.Culture);
            }
        }
        
        public static string Picker_GNSS_Settings_but_quality {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Picker_GNSS_Settings_but_quality", SolvarixStringDB.Culture);
            }
        }
        
        public static string Picker_GNSS_Settings_but_realtime {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Picker_GNSS_Settings_but_realtime", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "Picker_GNSS_Settings_label1" ends in a digit that is part of the key. An entry without
        /// it would not be matched.
        /// </summary>
        public static string Picker_GNSS_Settings_label1 {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Picker_GNSS_Settings_label1", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// PickItemAddGIS, PickItemDelete and PickItemEditGIS are three separate lookups. None of
        /// them implies another.
        /// </summary>
        public static string PickItemAddGIS {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PickItemAddGIS", SolvarixStringDB.Culture);
            }
        }
        
        public static string PickItemDelete {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PickItemDelete", SolvarixStringDB.Culture);
            }
        }
        
        public static string PickItemEditGIS {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PickItemEditGIS", SolvarixStringDB.Culture);
            }
        }
        
        public static string PIN {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PIN", SolvarixStringDB.Culture);
            }
        }
        
        public static string PleaseSpecify {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PleaseSpecify", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Returns the stored text as is. No address is inserted by this getter, so any placeholder
        /// left in the text must be filled by the caller.
        /// </summary>
        public static string PleaseVisitURL {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PleaseVisitURL", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The pn_ keys all start with a lowercase prefix, and the part after it keeps its own
        /// casing, as in "pn_Active" against "pn_defreeze".
        /// </summary>
        public static string pn_Active {
            get {
                return SolvarixStringDB.ResourceManager.GetString("pn_Active", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "pn_defreeze" and "pn_freeze" are separate entries. One is not derived from the other.
        /// </summary>
        public static string pn_defreeze {
            get {
                return SolvarixStringDB.ResourceManager.GetString("pn_defreeze", SolvarixStringDB.Culture);
            }
        }
        
        public static string pn_freeze {
            get {
                return SolvarixStringDB.ResourceManager.GetString("pn_freeze", SolvarixStringDB.Culture);
            }
        }
        
        public static string pn_iFeatureMessage {
            get {
                return SolvarixStringDB.ResourceManager.GetString("pn_iFeatureMessage", SolvarixStringDB.Culture);
            }
        }
        
        public static string pn_issue {
            get {
                return SolvarixStringDB.ResourceManager.GetString("pn_issue", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads "pn_muchdigits" exactly as spelled. The getter counts no digits; it returns text
        /// only.
        /// </summary>
        public static string pn_muchdigits {
            get {
                return SolvarixStringDB.ResourceManager.GetString("pn_muchdigits", SolvarixStringDB.Culture);
            }
        }
        
        public static string pn_noincrement {
            get {
                return SolvarixStringDB.ResourceManager.GetString("pn_noincrement", SolvarixStringDB.Culture);
            }
        }
        
        public static string pn_notexist {
            get {
                return SolvarixStringDB.ResourceManager.GetString("pn_notexist", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// pn_problem and pn_issue are distinct keys that never fall back to each other.
        /// </summary>
        public static string pn_problem {
            get {
                return SolvarixStringDB.ResourceManager.GetString("pn_problem", SolvarixStringDB.Culture);
            }
        }
        
        public static string pn_valid {
            get {
                return SolvarixStringDB.ResourceManager.GetString("pn_valid", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads "PNR" by whole key. GetString does not match by prefix, so "PNRCode" below is
        /// never returned in its place.
        /// </summary>
        public static string PNR {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PNR", SolvarixStringDB.Culture);
            }
        }
        
        public static string PNRCode {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PNRCode", SolvarixStringDB.Culture);
            }
        }
        
        public static string PointManager {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PointManager", SolvarixStringDB.Culture);
            }
        }
        
        public static string PointNumberFormatNoSupport {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PointNumberFormatNoSupport", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// PointNumberInUse and PointNumberInUseTitle are a message/title pair by name only. Each
        /// can be translated independently of the other.
        /// </summary>
        public static string PointNumberInUse {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PointNumberInUse", SolvarixStringDB.Culture);
            }
        }
        
        public static string PointNumberInUseTitle {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PointNumberInUseTitle", SolvarixStringDB.Culture);
            }
        }
        
        public static string PointSnap {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PointSnap", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads "PositionOutOfBounds". The getter checks no position and returns only the stored
        /// text.
        /// </summary>
        public static string PositionOutOfBounds {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PositionOutOfBounds", SolvarixStringDB.Culture);
            }
        }
        
        public static string Presets {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Presets", SolvarixStringDB.Culture);
            }
        }
        
        public static string Previous {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Previous", SolvarixStringDB.Culture);
            }
        }
        
        public static string PrintoutName {
            get {
                return SolvarixStringDB.ResourceManager.GetString("PrintoutName", SolvarixStringDB.Culture);
            }
        }
        
        public static string ProcessingStatus {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProcessingStatus", SolvarixStringDB.Culture);
            }
        }
        
        public static string ProcessorEnvironment {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProcessorEnvironment", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads the entry for a withdrawn product license. Like the other License keys, it has no
        /// fallback to the related keys.
        /// </summary>
        public static string ProductLicenseWithdrawn {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProductLicenseWithdrawn", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The project_export_ keys are all lowercase with underscores. Each status text is a
        /// separate lookup, so adding a new status means adding both a key and a getter.
        /// </summary>
        public static string project_export_and_download_finished {
            get {
                return SolvarixStringDB.ResourceManager.GetString("project_export_and_download_finished", SolvarixStringDB.Culture);
            }
        }
        
        public static string project_export_downloading_configuration {
            get {
                return SolvarixStringDB.ResourceManager.GetString("project_export_downloading_configuration", SolvarixStringDB.Culture);
            }
        }
        
        public static string project_export_finished {
            get {
                return SolvarixStringDB.ResourceManager.GetString("project_export_finished", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "project_export_finished_download_failed" is not assembled from
        /// "project_export_finished" and another key. It is one literal entry.
        /// </summary>
        public static string project_export_finished_download_failed {
            get {
                return SolvarixStringDB.ResourceManager.GetString("project_export_finished_download_failed", SolvarixStringDB.Culture);
            }
        }
        
        public static string project_export_settings_failed {
            get {
                return SolvarixStringDB.ResourceManager.GetString("project_export_settings_failed", SolvarixStringDB.Culture);
            }
        }
        
        public static string project_export_status_failed_no_points {
            get {
                return SolvarixStringDB.ResourceManager.GetString("project_export_status_failed_no_points", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// project_export_status_failed_unknown and project_export_status_unknown differ by one
        /// word. GetString treats them as unrelated keys.
        /// </summary>
        public static string project_export_status_failed_unknown {
            get {
                return SolvarixStringDB.ResourceManager.GetString("project_export_status_failed_unknown", SolvarixStringDB.Culture);
            }
        }
        
        public static string project_export_status_unknown {
            get {
                return SolvarixStringDB.ResourceManager.GetString("project_export_status_unknown", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The ProjectLoading and ProjectLoad keys are independent texts. This class imposes no
        /// order in which they are read.
        /// </summary>
        public static string ProjectCreating {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProjectCreating", SolvarixStringDB.Culture);
            }
        }
        
        public static string ProjectList {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProjectList", SolvarixStringDB.Culture);
            }
        }
        
        public static string ProjectListRefresh {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProjectListRefresh", SolvarixStringDB.Culture);
            }
        }
        
        public static string ProjectLoadGraphics {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProjectLoadGraphics", SolvarixStringDB.Culture);
            }
        }
        
        public static string ProjectLoadingCrs {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProjectLoadingCrs", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// This is separate from LoadingFailed and SavingFailed, so each failure text is translated
        /// on its own.
        /// </summary>
        public static string ProjectLoadingFailed {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProjectLoadingFailed", SolvarixStringDB.Culture);
            }
        }
        
        public static string ProjectLoadingInProgress {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProjectLoadingInProgress", SolvarixStringDB.Culture);
            }
        }
        
        public static string ProjectLoadingRepair {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProjectLoadingRepair", SolvarixStringDB.Culture);
            }
        }
        
        public static string ProjectLoadingStartingMap {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProjectLoadingStartingMap", SolvarixStringDB.Culture);
            }
        }
        
        public static string ProjectLoadingTemplate {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProjectLoadingTemplate", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads "ProjectLoadingTgl", keeping the casing of the name exactly.
        /// </summary>
        public static string ProjectLoadingTgl {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProjectLoadingTgl", SolvarixStringDB.Culture);
            }
        }
        
        public static string ProjectLoadingVerify {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProjectLoadingVerify", SolvarixStringDB.Culture);
            }
        }
        
        public static string ProjectLoadNodes {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ProjectLoadNodes", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The projectRepairing and projectSaving keys begin with a lowercase "p", unlike the
        /// ProjectLoading keys above, and must match the resource file in that form.
        /// </summary>
        public static string projectRepairingFinishedSuccessfulMessage {
            get {
                return SolvarixStringDB.ResourceManager.GetString("projectRepairingFinishedSuccessfulMessage", SolvarixStringDB.Culture);
            }
        }
        
        public static string projectRepairingFinishedTitle {
            get {
                return SolvarixStringDB.ResourceManager.GetString("projectRepairingFinishedTitle", SolvarixStringDB.Culture);
            }
        }
        
        public static string projectRepairingTitle {
            get {
                return SolvarixStringDB.ResourceManager.GetString("projectRepairingTitle", SolvarixStringDB.Culture);
            }
        }
        
        public static string projectSavingExtendedText {
            get {
                return SolvarixStringDB.ResourceManager.GetString("projectSavingExtendedText", SolvarixStringDB.Culture);
            }
        }
        
        public static string projectSavingFinishedSuccessfulMessage {
            get {
                return SolvarixStringDB.ResourceManager.GetString("projectSavingFinishedSuccessfulMessage", SolvarixStringDB.Culture);
            }
        }
        
        public static string projectSavingFinishedTitle {
            get {
                return SolvarixStringDB.ResourceManager.GetString("projectSavingFinishedTitle", SolvarixStringDB.Culture);
            }
        }
        
        public static string projectSavingTitle {
            get {
                return SolvarixStringDB.ResourceManager.GetString("projectSavingTitle", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "projectUploadExceptionAlreadyExists" is ordinary text. Reading it raises no exception.
        /// </summary>
        public static string projectUploadExceptionAlreadyExists {
            get {
                return SolvarixStringDB.ResourceManager.GetString("projectUploadExceptionAlreadyExists", SolvarixStringDB.Culture);
            }
        }
        
        public static string projectWizard {
            get {
                return SolvarixStringDB.ResourceManager.GetString("projectWizard", SolvarixStringDB.Culture);
            }
        }
        
        public static string projectWizardEnabled {
            get {
                return SolvarixStringDB.ResourceManager.GetString("projectWizardEnabled", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "property_language" is lowercase, while "Property_Sensitivity" is capitalized. The two
        /// keys follow different casing, and each is matched as written.
        /// </summary>
        public static string property_language {
            get {
                return SolvarixStringDB.ResourceManager.GetString("property_language", SolvarixStringDB.Culture);
            }
        }
        
        public static string Property_Sensitivity {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Property_Sensitivity", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// QuitSolvarix and QuitSolvarixTitle are looked up separately, just like the QuitProject
        /// pair below.
        /// </summary>
        public static string QuitSolvarix {
            get {
                return SolvarixStringDB.ResourceManager.GetString("QuitSolvarix", SolvarixStringDB.Culture);
            }
        }
        
        public static string QuitSolvarixTitle {
            get {
                return SolvarixStringDB.ResourceManager.GetString("QuitSolvarixTitle", SolvarixStringDB.Culture);
            }
        }
        
        public static string QuitProject {
            get {
                return SolvarixStringDB.ResourceManager.GetString("QuitProject", SolvarixStringDB.Culture);
            }
        }
        
        public static string QuitProjectTitle {
            get {
                return SolvarixStringDB.ResourceManager.GetString("QuitProjectTitle", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Returns text only. Any radius number shown with it is supplied by the caller.
        /// </summary>
        public static string RadiusValue {
            get {
                return SolvarixStringDB.ResourceManager.GetString("RadiusValue", SolvarixStringDB.Culture);
            }
        }
        
        public static string RealTimeCorrectionsTitle {
            get {
                return SolvarixStringDB.ResourceManager.GetString("RealTimeCorrectionsTitle", SolvarixStringDB.Culture);
            }
        }
        
        public static string ReceivedData {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ReceivedData", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads "ReceiverNotAllowed" and makes no decision about receivers.
        /// </summary>
        public static string ReceiverNotAllowed {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ReceiverNotAllowed", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The region keys start with a lowercase "region" and are independent entries. Adding
        /// another region needs both a new key and a new getter.
        /// </summary>
        public static string regionAsia {
            get {
                return SolvarixStringDB.ResourceManager.GetString("regionAsia", SolvarixStringDB.Culture);
            }
        }
        
        public static string regionEurope {
            get {
                return SolvarixStringDB.ResourceManager.GetString("regionEurope", SolvarixStringDB.Culture);
            }
        }
        
        public static string regionNorthAmerica {
            get {
                return SolvarixStringDB.ResourceManager.GetString("regionNorthAmerica", SolvarixStringDB.Culture);
            }
        }
        
        public static string Remove {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Remove", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// RepairNotSuccessfulMessage and RepairProjectMessage are separate from the
        /// projectRepairing keys above, even though they share a theme.
        /// </summary>
        public static string RepairNotSuccessfulMessage {
            get {
                return SolvarixStringDB.ResourceManager.GetString("RepairNotSuccessfulMessage", SolvarixStringDB.Culture);
            }
        }
        
        public static string RepairProjectMessage {
            get {
                return SolvarixStringDB.ResourceManager.GetString("RepairProjectMessage", SolvarixStringDB.Culture);
            }
        }
        
        public static string Replace {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Replace", SolvarixStringDB.Culture);
            }
        }
        
        public static string Reselect {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Reselect", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The getter only reads text stored under "ResetTrialLicense". It resets nothing.
        /// </summary>
        public static string ResetTrialLicense {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ResetTrialLicense", SolvarixStringDB.Culture);
            }
        }
        
        public static string resolution {
            get {
                return SolvarixStringDB.ResourceManager.GetString("resolution", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// ResultActual and ResultLimit are two lookups whose texts are resolved independently for
        /// the current culture.
        /// </summary>
        public static string ResultActual {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ResultActual", SolvarixStringDB.Culture);
            }
        }
        
        public static string ResultLimit {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ResultLimit", SolvarixStringDB.Culture);
            }
        }
        
        public static string RMS {
            get {
                return SolvarixStringDB.ResourceManager.GetString("RMS", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The RTK keys mix casing, for example "RTKnotsupported" against "RTKService". Each must
        /// match its entry character for character.
        /// </summary>
        public static string RTKAge {
            get {
                return SolvarixStringDB.ResourceManager.GetString("RTKAge", SolvarixStringDB.Culture);
            }
        }
        
        public static string RTKnotsupported {
            get {
                return SolvarixStringDB.ResourceManager.GetString("RTKnotsupported", SolvarixStringDB.Culture);
            }
        }
        
        public static string RTKService {
            get {
                return SolvarixStringDB.ResourceManager.GetString("RTKService", SolvarixStringDB.Culture);
            }
        }
        
        public static string RTKTitle {
            get {
                return SolvarixStringDB.ResourceManager.GetString("RTKTitle", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads only "SaveGisRequiredToProceed". The getter checks no state before returning.
        /// </summary>
        public static string SaveGisRequiredToProceed {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SaveGisRequiredToProceed", SolvarixStringDB.Culture);
            }
        }
        
        public static string SavePreset {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SavePreset", SolvarixStringDB.Culture);
            }
        }
        
        public static string SavingErrorMessage {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SavingErrorMessage", SolvarixStringDB.Culture);
            }
        }
        
        public static string SavingFailed {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SavingFailed", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The sc_ keys keep their exact casing after the prefix. "sc_dE", "sc_dh" and "sc_dN"
        /// differ in letter case as well as letter, so each is its own lookup.
        /// </summary>
        public static string sc_created_android {
            get {
                return SolvarixStringDB.ResourceManager.GetString("sc_created_android", SolvarixStringDB.Culture);
            }
        }
        
        public static string sc_CRS {
            get {
                return SolvarixStringDB.ResourceManager.GetString("sc_CRS", SolvarixStringDB.Culture);
            }
        }
        
        public static string sc_dE {
            get {
                return SolvarixStringDB.ResourceManager.GetString("sc_dE", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "sc_dh" ends in a lowercase "h", unlike its neighbours "sc_dE" and "sc_dN". An uppercase
        /// entry would not match it.
        /// </summary>
        public static string sc_dh {
            get {
                return SolvarixStringDB.ResourceManager.GetString("sc_dh", SolvarixStringDB.Culture);
            }
        }
        
        public static string sc_Diff {
            get {
                return SolvarixStringDB.ResourceManager.GetString("sc_Diff", SolvarixStringDB.Culture);
            }
        }
        
        public static string sc_dN {
            get {
                return SolvarixStringDB.ResourceManager.GetString("sc_dN", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "sc_S0" ends in the digit zero, not the letter O. The key is matched character for
        /// character.
        /// </summary>
        public static string sc_S0 {
            get {
                return SolvarixStringDB.ResourceManager.GetString("sc_S0", SolvarixStringDB.Culture);
            }
        }
        
        public static string sc_StartMessage {
            get {
                return SolvarixStringDB.ResourceManager.GetString("sc_StartMessage", SolvarixStringDB.Culture);
            }
        }
        
        public static string sc_SubTitle {
            get {
                return SolvarixStringDB.ResourceManager.GetString("sc_SubTitle", SolvarixStringDB.Culture);
            }
        }
        
        public static string sc_Title {
            get {
                return SolvarixStringDB.ResourceManager.GetString("sc_Title", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "search_projects" is all lowercase with an underscore, unlike the surrounding keys, and
        /// it is matched as written.
        /// </summary>
        public static string search_projects {
            get {
                return SolvarixStringDB.ResourceManager.GetString("search_projects", SolvarixStringDB.Culture);
            }
        }
        
        public static string select_graphic_notification {
            get {
                return SolvarixStringDB.ResourceManager.GetString("select_graphic_notification", SolvarixStringDB.Culture);
            }
        }
        
        public static string select_lineElem_notification {
            get {
                return SolvarixStringDB.ResourceManager.GetString("select_lineElem_notification", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "SelectBluetoothdevice" and "SelectWifidevice" spell "device" in lowercase, and the
        /// resource entries must use the same casing.
        /// </summary>
        public static string SelectBluetoothdevice {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SelectBluetoothdevice", SolvarixStringDB.Culture);
            }
        }
        
        public static string SelectConnection {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SelectConnection", SolvarixStringDB.Culture);
            }
        }
        
        public static string SelectWifidevice {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SelectWifidevice", SolvarixStringDB.Culture);
            }
        }
        
        public static string SendDiagnostics {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SendDiagnostics", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// SendLoadBackup and SendSaveBackup are separate entries that differ only in the middle
        /// word.
        /// </summary>
        public static string SendLoadBackup {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SendLoadBackup", SolvarixStringDB.Culture);
            }
        }
        
        public static string SendSaveBackup {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SendSaveBackup", SolvarixStringDB.Culture);
            }
        }
        
        public static string SensorIsActive {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SensorIsActive", SolvarixStringDB.Culture);
            }
        }
        
        public static string Serial {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Serial", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The key "SerialOnBord" must appear exactly as spelled here, or this getter returns null.
        /// </summary>
        public static string SerialOnBord {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SerialOnBord", SolvarixStringDB.Culture);
            }
        }
        
        public static string ServiceName {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ServiceName", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "setupLocationSplash" and "setupRootDirectorySplash" begin with a lowercase letter and
        /// are matched in that form.
        /// </summary>
        public static string setupLocationSplash {
            get {
                return SolvarixStringDB.ResourceManager.GetString("setupLocationSplash", SolvarixStringDB.Culture);
            }
        }
        
        public static string setupRootDirectorySplash {
            get {
                return SolvarixStringDB.ResourceManager.GetString("setupRootDirectorySplash", SolvarixStringDB.Culture);
            }
        }
        
        public static string ShareService {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ShareService", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// "showAllCasters" and "showAllCRS" are two separate lowercase-initial keys, each resolved
        /// on its own.
        /// </summary>
        public static string showAllCasters {
            get {
                return SolvarixStringDB.ResourceManager.GetString("showAllCasters", SolvarixStringDB.Culture);
            }
        }
        
        public static string showAllCRS {
            get {
                return SolvarixStringDB.ResourceManager.GetString("showAllCRS", SolvarixStringDB.Culture);
            }
        }
        
        public static string ShowCommentsInMap {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ShowCommentsInMap", SolvarixStringDB.Culture);
            }
        }
        
        public static string Showfile {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Showfile", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads "showOnlyAssignedProjectsOnly", and the key is matched exactly as it is written.
        /// </summary>
        public static string showOnlyAssignedProjectsOnly {
            get {
                return SolvarixStringDB.ResourceManager.GetString("showOnlyAssignedProjectsOnly", SolvarixStringDB.Culture);
            }
        }
        
        public static string ShowPointsInMap {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ShowPointsInMap", SolvarixStringDB.Culture);
            }
        }
        
        public static string ShowPointTextInMap {
            get {
                return SolvarixStringDB.ResourceManager.GetString("ShowPointTextInMap", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// SignIn, SignInFailed, SigningIn, SignOut and SignUp are five independent keys. None
        /// falls back to another.
        /// </summary>
        public static string SignIn {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SignIn", SolvarixStringDB.Culture);
            }
        }
        
        public static string SignInFailed {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SignInFailed", SolvarixStringDB.Culture);
            }
        }
        
        public static string SigningIn {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SigningIn", SolvarixStringDB.Culture);
            }
        }
        
        public static string SignOut {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SignOut", SolvarixStringDB.Culture);
            }
        }
        
        public static string SignUp {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SignUp", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The Skyplot_ keys are separate entries per name. The getter applies no mapping or
        /// ordering between them.
        /// </summary>
        public static string Skyplot_BeiDou {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Skyplot_BeiDou", SolvarixStringDB.Culture);
            }
        }
        
        public static string Skyplot_Galileo {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Skyplot_Galileo", SolvarixStringDB.Culture);
            }
        }
        
        public static string Skyplot_GLONASS {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Skyplot_GLONASS", SolvarixStringDB.Culture);
            }
        }
        
        public static string Skyplot_GPS {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Skyplot_GPS", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Skyplot_InitialPDOP and Skyplot_PDOP are distinct keys. The longer one never resolves to
        /// the shorter one's text.
        /// </summary>
        public static string Skyplot_InitialPDOP {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Skyplot_InitialPDOP", SolvarixStringDB.Culture);
            }
        }
        
        public static string Skyplot_InitialSatCount {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Skyplot_InitialSatCount", SolvarixStringDB.Culture);
            }
        }
        
        public static string Skyplot_PDOP {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Skyplot_PDOP", SolvarixStringDB.Culture);
            }
        }
        
        public static string Skyplot_QZSS {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Skyplot_QZSS", SolvarixStringDB.Culture);
            }
        }
        
        public static string Skyplot_RTX {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Skyplot_RTX", SolvarixStringDB.Culture);
            }
        }
        
        public static string Skyplot_SBAS {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Skyplot_SBAS", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Reads the Skyplot title entry, independently of the entries named after individual
        /// systems above.
        /// </summary>
        public static string Skyplot_Title {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Skyplot_Title", SolvarixStringDB.Culture);
            }
        }
        
        public static string SmoothZoom {
            get {
                return SolvarixStringDB.ResourceManager.GetString("SmoothZoom", SolvarixStringDB.Culture);
            }
        }
        
        public static string Solution {
            get {
                return SolvarixStringDB.ResourceManager.GetString("Solution", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// The Stake keys begin with "Stake", while "stakeout_line_parallel_offset" begins in
        /// lowercase. Each is matched with its own casing.
        /// </summary>
        public static string StakeCoarseLimit {
            get {
                return SolvarixStringDB.ResourceManager.GetString("StakeCoarseLimit", SolvarixStringDB.Culture);
            }
        }
        
        public static string stakeout_line_parallel_offset {
            get {
                return SolvarixStringDB.ResourceManager.GetString("stakeout_line_parallel_offset", SolvarixStringDB.Culture);
            }
        }
        
        public static string StakeoutPicker_Title {
            get {
                return SolvarixStringDB.ResourceManager.GetString("StakeoutPicker_Title", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// Returns only text stored under "StakeShowFineCircles". No setting is read or changed.
        /// </summary>
        public static string StakeShowFineCircles {
            get {
                return SolvarixStringDB.ResourceManager.GetString("StakeShowFineCircles", SolvarixStringDB.Culture);
            }
        }
        
        /// <summary>
        /// This is the last getter of this part. It follows the same pattern: a fresh lookup of its
        /// own key under the shared Culture, with null when no resource set holds the key.
        /// </summary>
        public static string StakeUseDynamicCoarse {
            get {
                return SolvarixStringDB.ResourceManager.GetString("StakeUseDynamicCoarse", SolvarixStringDB.Culture);
            }
        }
    }
}
