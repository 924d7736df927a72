/*
 * Declares the navigation surface that core code calls to change pages, open dialogs, and show
 * snack bars, toasts and alerts. The current page is exposed and settable through CurrentPageType.
 * Every method returns void, so dialogs and pages that hand a result back do it through an Action
 * callback passed in by the caller.
 */
using System.Collections.Generic;
using System.Drawing;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Utils.Interfaces
{
    public interface INavigationManager
    {
        PageType CurrentPageType { get; set; }

        /// <summary>
        /// graphicId defaults to -1 when the argument is left out, as do caller in ShowPage and
        /// graphicId in ShowGisDisplayPage.
        /// </summary>
        void ShowCameraPage(bool measurePoint, int graphicId = -1);

        void ShowSketchPage(string fileName = null);

        void ShowEntryPage(bool startProjectActivity);

        void ShowProjectSelectionPage();

        void ShowPointManagerPage();

        void ShowButtonBarConfigurationPage();

        void ShowGisRecordManagerPage(string gisDefinitionName, string gisDefinitionLabel);

        void ShowGisRecordSelectionPage(string gisDefinitionName, string relationshipIndexName, RelationshipType relationshipType, List<string> selectedSolvarixGuidList, string sourceGisId, string sourceTableName);

        void ShowEditNodePage(int nodeId, int nodeType);

        void ShowSplashPage(bool requestLogout, BrimetoEndpointType brimetoEndpointType);

        void ShowGisDisplayPage(GisEntryStatus gisEntryStatus, int graphicId = -1, string tableName = null, string gisId = null, string sourceGisId = null);

        /// <summary>
        /// Unlike ShowDialog, which takes the bare SolvarixProjectModel, this takes it wrapped in
        /// NotificationBase; callback, caller and url are optional.
        /// </summary>
        void ShowPage(PageType pageType, NotificationBase<Cloud.Model.SolvarixProjectModel> solvarixProjectViewModel = null,
            System.Action<object> callback = null,
            int caller = -1,
            string url = null);

        void PopPage();

        /// <summary>
        /// Two overloads: this one takes a CurrentProgressType and an optional int progress
        /// defaulting to -1, the other takes free text with an optional action button.
        /// </summary>
        void ShowSnackBar(CurrentProgressType currentProgressType, int? progress = -1);

        void ShowSnackBar(string content, string actionTitle = null, System.Action action = null, int? anchorResource = null);

        void ShowToast(string message, ToastType toastType);

        void HideCurrentDialog();

        /// <summary>
        /// dialogType picks an entry of DialogType; progress here is a nullable double, while the
        /// snack bar's progress is a nullable int.
        /// </summary>
        void ShowDialog(
            DialogType dialogType,
            System.Action<object> callback = null,
            double? progress = null,
            bool reuseDialog = false,
            Cloud.Model.SolvarixProjectModel solvarixProjectModel = null,
            bool disableBackButton = false);

        /// <summary>
        /// T is inferred from optionsList, and callback receives a value of that same T.
        /// </summary>
        void ShowSelectionDialog<T>(DialogType dialogType, List<T> optionsList, System.Action<T> callback, string title = "", string subTitle = "");

        void ShowLicenseInfoDialog(List<string> elements, System.Action callback = null);

        void ShowAlert(string getTranslationFromId, string message);

        void ShowChoiceAlert(string title, string message, List<string> buttonLabelList, System.Action<int> callback, string resourceIcon = null);

        void ShowTimeBombDialog(int numberOfDaysRemaining);

        /// <summary>
        /// Used on Windows to open a partner app or navigation app to find a coordinate
        /// </summary>
        void LinkOutNavigateTo(double latitude, double longitude);

        void ShowTglDialog(System.Action<bool> action, List<string> missingFiles);

        void ShowSendDiagnostics(System.Action<int, ChoiceAlertID, object> callback, Solvarix.TypesAndEnums.DiagnosticsType diagnosticsType);

        void ShowColorPicker(Color layerColor, System.Action<Color> callback);

        void ShowMySolvarixManager(System.Action callback);
        void TriggerAppRestart();
    }
}
