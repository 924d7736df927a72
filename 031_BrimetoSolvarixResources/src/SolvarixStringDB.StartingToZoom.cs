/*
 * Exposes localized text, from starting_export through zoomTo, as static read-only string
 * properties on SolvarixStringDB. Each property is an expression-bodied getter that passes its own
 * key and the class's Culture value to ResourceManager.GetString. Nothing is cached here, so every
 * read performs a fresh lookup. Because the lookup happens at read time, the text reflects
 * whatever Culture yields at that moment: reading Version before and after a culture change can
 * give two different strings. The file also holds a private static culture field seeded from the
 * current UI culture.
 */
using System;
using System.CodeDom.Compiler;
using System.Globalization;
using System.Resources;

namespace Brimeto.Solvarix.Resources
{
    public partial class SolvarixStringDB
    {
        /// <summary>
        /// The quoted key matches the property name character for character, including case and
        /// underscores, but only the quoted text is used for the lookup. A property can be renamed
        /// for callers as long as its quoted key still equals the entry in the resource data.
        /// Changing the quoted key alone makes the lookup miss. With the
        /// System.Resources.ResourceManager imported above, a missing key yields null rather than
        /// an exception, and callers receive that null unchanged.
        /// </summary>
        public static string starting_export => ResourceManager.GetString("starting_export", Culture);
        public static string startingApplicationSplash => ResourceManager.GetString("startingApplicationSplash", Culture);
        public static string startingSplash => ResourceManager.GetString("startingSplash", Culture);
        public static string startTMMCalibrate => ResourceManager.GetString("startTMMCalibrate", Culture);
        public static string StdDev => ResourceManager.GetString("StdDev", Culture);
        public static string Stream => ResourceManager.GetString("Stream", Culture);
        public static string Style => ResourceManager.GetString("Style", Culture);
        public static string SubscribeSolvarix => ResourceManager.GetString("SubscribeSolvarix", Culture);
        /// <summary>
        /// SubscripeCloudService is looked up by exactly that spelling. The resource entry must
        /// carry the same text for the lookup to find it, and it is a different key from
        /// SubscribeSolvarix on the line above.
        /// </summary>
        public static string SubscripeCloudService => ResourceManager.GetString("SubscripeCloudService", Culture);
        public static string SureToDeleteQueryPage => ResourceManager.GetString("SureToDeleteQueryPage", Culture);
        public static string SyncFinished => ResourceManager.GetString("SyncFinished", Culture);
        public static string SyncFirst => ResourceManager.GetString("SyncFirst", Culture);
        public static string Synchronize => ResourceManager.GetString("Synchronize", Culture);
        public static string SyncTemplates => ResourceManager.GetString("SyncTemplates", Culture);
        public static string tabDownload => ResourceManager.GetString("tabDownload", Culture);
        /// <summary>
        /// The TC_ prefix is simply part of each key's text. Every one of these properties is still
        /// an independent lookup, and the prefix carries no grouping behaviour of its own.
        /// </summary>
        public static string TC_CheckCloudForFiles => ResourceManager.GetString("TC_CheckCloudForFiles", Culture);
        public static string TC_DownloadingTemplates => ResourceManager.GetString("TC_DownloadingTemplates", Culture);
        public static string TC_DownloadingUserCoordSystems => ResourceManager.GetString("TC_DownloadingUserCoordSystems", Culture);
        public static string TC_DownloadTemplate => ResourceManager.GetString("TC_DownloadTemplate", Culture);
        public static string TC_EstablishConnection => ResourceManager.GetString("TC_EstablishConnection", Culture);
        public static string TCP => ResourceManager.GetString("TCP", Culture);
        public static string TextValue => ResourceManager.GetString("TextValue", Culture);
        public static string TextViewIpAddress => ResourceManager.GetString("TextViewIpAddress", Culture);
        public static string TextViewPort => ResourceManager.GetString("TextViewPort", Culture);
        public static string TIDLicensing => ResourceManager.GetString("TIDLicensing", Culture);
        public static string TitleShowCommentsInMap => ResourceManager.GetString("TitleShowCommentsInMap", Culture);
        public static string TitleShowPointsInMap => ResourceManager.GetString("TitleShowPointsInMap", Culture);
        /// <summary>
        /// The tm_ keys are lowercase-prefixed. By default, ResourceManager compares keys
        /// case-sensitively unless its IgnoreCase flag is set, so a key such as tm_Template must
        /// keep its exact casing to match the resource entry.
        /// </summary>
        public static string tm_AutoCreate => ResourceManager.GetString("tm_AutoCreate", Culture);
        public static string tm_ChooseTemplate => ResourceManager.GetString("tm_ChooseTemplate", Culture);
        public static string tm_Coding => ResourceManager.GetString("tm_Coding", Culture);
        public static string tm_CreateTemplate => ResourceManager.GetString("tm_CreateTemplate", Culture);
        public static string tm_EnterName => ResourceManager.GetString("tm_EnterName", Culture);
        public static string tm_Exists => ResourceManager.GetString("tm_Exists", Culture);
        public static string tm_Layers => ResourceManager.GetString("tm_Layers", Culture);
        public static string tm_Lines => ResourceManager.GetString("tm_Lines", Culture);
        public static string tm_NewTemplate => ResourceManager.GetString("tm_NewTemplate", Culture);
        public static string tm_NoSelection => ResourceManager.GetString("tm_NoSelection", Culture);
        public static string tm_NotComplete => ResourceManager.GetString("tm_NotComplete", Culture);
        public static string tm_Points => ResourceManager.GetString("tm_Points", Culture);
        public static string tm_Symbols => ResourceManager.GetString("tm_Symbols", Culture);
        public static string tm_Template => ResourceManager.GetString("tm_Template", Culture);
        /// <summary>
        /// TMMIsNotInstalled and TMMNotInstalled are two separate keys that can hold different
        /// text. Neither is an alias of the other, and choosing between them selects a different
        /// resource entry.
        /// </summary>
        public static string TMMIsNotInstalled => ResourceManager.GetString("TMMIsNotInstalled", Culture);
        public static string TMMNotInstalled => ResourceManager.GetString("TMMNotInstalled", Culture);
        public static string ToggleiFeature => ResourceManager.GetString("ToggleiFeature", Culture);
        public static string TolerancesPropTitle => ResourceManager.GetString("TolerancesPropTitle", Culture);
        public static string TouchSensitivity => ResourceManager.GetString("TouchSensitivity", Culture);
        public static string TPSDKVersion => ResourceManager.GetString("TPSDKVersion", Culture);
        public static string TransformationResultsTitle => ResourceManager.GetString("TransformationResultsTitle", Culture);
        public static string TrialRequestCode => ResourceManager.GetString("TrialRequestCode", Culture);
        public static string TrialResetCode => ResourceManager.GetString("TrialResetCode", Culture);
        public static string trilat => ResourceManager.GetString("trilat", Culture);
        /// <summary>
        /// These Brimeto entries sit out of alphabetical order among the T keys. Declaration order
        /// has no effect on lookup, so entries can be reordered or inserted anywhere in the class
        /// without changing any result.
        /// </summary>
        public static string BrimetoConnect => ResourceManager.GetString("BrimetoConnect", Culture);
        public static string BrimetoConnectFailed => ResourceManager.GetString("BrimetoConnectFailed", Culture);
        /// <summary>
        /// brimetoConnection differs from BrimetoConnect in both its first-letter case and its
        /// suffix. Under case-sensitive lookup, the lowercase b is part of the key and must be
        /// kept.
        /// </summary>
        public static string brimetoConnection => ResourceManager.GetString("brimetoConnection", Culture);
        public static string BrimetoConnectListPropertiesFailed => ResourceManager.GetString("BrimetoConnectListPropertiesFailed", Culture);
        public static string BrimetoCorrectionsHub => ResourceManager.GetString("BrimetoCorrectionsHub", Culture);
        public static string TryIt => ResourceManager.GetString("TryIt", Culture);
        public static string TryReconnect => ResourceManager.GetString("TryReconnect", Culture);
        public static string TSLogging => ResourceManager.GetString("TSLogging", Culture);
        public static string uiConfiguration => ResourceManager.GetString("uiConfiguration", Culture);
        public static string unknownValue => ResourceManager.GetString("unknownValue", Culture);
        public static string UnlimitedValid => ResourceManager.GetString("UnlimitedValid", Culture);
        public static string upload_required_header => ResourceManager.GetString("upload_required_header", Culture);
        public static string upload_required_message => ResourceManager.GetString("upload_required_message", Culture);
        public static string UploadFailed => ResourceManager.GetString("UploadFailed", Culture);
        public static string UploadFailedTryAgain => ResourceManager.GetString("UploadFailedTryAgain", Culture);
        public static string UploadIsRunning => ResourceManager.GetString("UploadIsRunning", Culture);
        /// <summary>
        /// UserAndPassword, UserID, UserIDPassword and Username are four distinct keys, each
        /// resolved on its own. Swapping one for another changes which entry is shown, not just its
        /// wording.
        /// </summary>
        public static string UserAndPassword => ResourceManager.GetString("UserAndPassword", Culture);
        public static string UserID => ResourceManager.GetString("UserID", Culture);
        public static string UserIDPassword => ResourceManager.GetString("UserIDPassword", Culture);
        public static string Username => ResourceManager.GetString("Username", Culture);
        public static string UserSendDiagnostics => ResourceManager.GetString("UserSendDiagnostics", Culture);
        public static string UseTransparentColor => ResourceManager.GetString("UseTransparentColor", Culture);
        public static string useVirtualPole => ResourceManager.GetString("useVirtualPole", Culture);
        public static string ValidAddress => ResourceManager.GetString("ValidAddress", Culture);
        public static string ValidateLicense => ResourceManager.GetString("ValidateLicense", Culture);
        public static string ValidIP => ResourceManager.GetString("ValidIP", Culture);
        public static string ValidPort => ResourceManager.GetString("ValidPort", Culture);
        public static string ValueStoringFailed => ResourceManager.GetString("ValueStoringFailed", Culture);
        public static string verifyDeviceSupportSplash => ResourceManager.GetString("verifyDeviceSupportSplash", Culture);
        public static string Version => ResourceManager.GetString("Version", Culture);
        public static string VersionChanged => ResourceManager.GetString("VersionChanged", Culture);
        public static string vertical_units => ResourceManager.GetString("vertical_units", Culture);
        public static string waitForDialogReady => ResourceManager.GetString("waitForDialogReady", Culture);
        public static string Walkthrough => ResourceManager.GetString("Walkthrough", Culture);
        /// <summary>
        /// The walkthrough pages are nine separate properties numbered 1 through 9, with no indexed
        /// accessor in this class. Code that steps through pages by number must map each number to
        /// its own property, for example page 3 to WalkthroughTextPage3. Adding a tenth page needs
        /// both a new property and a matching resource entry.
        /// </summary>
        public static string WalkthroughTextPage1 => ResourceManager.GetString("WalkthroughTextPage1", Culture);
        public static string WalkthroughTextPage2 => ResourceManager.GetString("WalkthroughTextPage2", Culture);
        public static string WalkthroughTextPage3 => ResourceManager.GetString("WalkthroughTextPage3", Culture);
        public static string WalkthroughTextPage4 => ResourceManager.GetString("WalkthroughTextPage4", Culture);
        public static string WalkthroughTextPage5 => ResourceManager.GetString("WalkthroughTextPage5", Culture);
        public static string WalkthroughTextPage6 => ResourceManager.GetString("WalkthroughTextPage6", Culture);
        public static string WalkthroughTextPage7 => ResourceManager.GetString("WalkthroughTextPage7", Culture);
        public static string WalkthroughTextPage8 => ResourceManager.GetString("WalkthroughTextPage8", Culture);
        public static string WalkthroughTextPage9 => ResourceManager.GetString("WalkthroughTextPage9", Culture);
        public static string WebsiteKey => ResourceManager.GetString("WebsiteKey", Culture);
        public static string WiFi => ResourceManager.GetString("WiFi", Culture);
        public static string WMSCapabilitiesDone => ResourceManager.GetString("WMSCapabilitiesDone", Culture);
        public static string WMSCapabilitiesError => ResourceManager.GetString("WMSCapabilitiesError", Culture);
        public static string WMSCapabilitiesSearch => ResourceManager.GetString("WMSCapabilitiesSearch", Culture);
        /// <summary>
        /// The WMSUser keys are independent lookups like the rest. Any of them whose entry is
        /// absent from the resource data for every fallback culture yields null.
        /// </summary>
        public static string WMSUserClientKey => ResourceManager.GetString("WMSUserClientKey", Culture);
        public static string WMSUserEditTitle => ResourceManager.GetString("WMSUserEditTitle", Culture);
        public static string WMSUserMapType => ResourceManager.GetString("WMSUserMapType", Culture);
        public static string WMSUserPassword => ResourceManager.GetString("WMSUserPassword", Culture);
        public static string WMSUserSettingsTitle => ResourceManager.GetString("WMSUserSettingsTitle", Culture);
        public static string WMSUserUserName => ResourceManager.GetString("WMSUserUserName", Culture);
        public static string WrongResetCode => ResourceManager.GetString("WrongResetCode", Culture);
        /// <summary>
        /// zoomContainerToolTip, zoomControl and zoomTo start with a lowercase z, while ZoomHeader
        /// starts with an uppercase Z. Each casing is part of its key and must match the resource
        /// entry exactly.
        /// </summary>
        public static string zoomContainerToolTip => ResourceManager.GetString("zoomContainerToolTip", Culture);
        public static string zoomControl => ResourceManager.GetString("zoomControl", Culture);
        public static string ZoomHeader => ResourceManager.GetString("ZoomHeader", Culture);
        /// <summary>
        /// zoomTo is the last key in this block. Like every getter above, it runs its lookup on
        /// each read, so callers that need a stable string across a culture change should read it
        /// once and keep the result.
        /// </summary>
        public static string zoomTo => ResourceManager.GetString("zoomTo", Culture);

        /// <summary>
        /// Assigned when the type's static fields are initialized, from the UI culture of the
        /// thread that runs that initialization. Later changes to CultureInfo.CurrentUICulture
        /// leave this value as it was. The field is not readonly, so code inside SolvarixStringDB
        /// may reassign it after initialization.
        /// </summary>
        private static CultureInfo _resourceCulture = CultureInfo.CurrentUICulture;
    }
}
