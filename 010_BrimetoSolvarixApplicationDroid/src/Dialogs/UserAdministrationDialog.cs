/*
 * Shows a dialog where the user picks a cloud service from a spinner, types credentials where that
 * service needs them, and signs in. OnCreateView fills the inputs from the repository's stored
 * login model and selects the active service. Each edit is compared with that stored model to
 * decide whether the save button appears. Saving verifies a new login model through the
 * repository. A failure shows the reason in the status text; a success runs Logout, and the
 * LoggingOut event then applies the new service and credentials, starts a sync, calls the optional
 * callback and navigates away.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.Droid.Adapter;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public partial class UserAdministrationDialog : InSphereDialogFragment
    {
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
        private readonly IRepositoryManager repositoryManager;
        private readonly IAuthenticationHandler authenticationHandler;
        private readonly INavigationManager navigationManager;
        private readonly IToastManager toastManager;
        private View rootView;
        private LinearLayout inputLayout;
        private LinearLayout logoutLayout;
        private LinearLayout pt11Layout;
        private Spinner serviceSpinner;
        private TextView userNameText;
        private TextView passwordText;
        private TextView loginResultText;
        private TextView solvarixUserNameText;
        private TextView solvarixPasswordText;
        private CheckBox switchOrgCheckBox;
        private SolvarixButton saveButton;
        private SolvarixButton logoutButton;
        private ListToStringAdapter<CloudServiceModel> serviceAdapter;
        /// <summary>
        /// Login model read from the repository when the view is created; OnInputChanged compares
        /// every edit against it to decide whether anything changed.
        /// </summary>
        private CloudLoginModel currentLoginModel;
        /// <summary>
        /// Model of the latest login attempt, set in LoginAsync and read later by OnLoggingOut,
        /// which runs only after the repository has started logging out.
        /// </summary>
        private CloudLoginModel loginModel;
        /// <summary>
        /// Optional; invoked with the new login model after a successful login. The parameterless
        /// constructor leaves it null, so then nobody is notified.
        /// </summary>
        private readonly Action<object> loginCallback;

        /// <summary>
        /// Resolves the same services as the other constructor, but with no callback.
        /// </summary>
        public UserAdministrationDialog()
        {
            diagnostics                          = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            
                     repositoryManager         = DependencyManager.Get<IRepositoryManager>();
                     authenticationHandler     = DependencyManager.Get<IAuthenticationHandler>();
                     toastManager              = DependencyManager.Get<IToastManager>();
                     loginCallback             = null;
                     navigationManager         = DependencyManager.Get<INavigationManager>();
        }

        public UserAdministrationDialog(Action<object> callback = null)
        {
            diagnostics                          = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
                     repositoryManager           = DependencyManager.Get<IRepositoryManager>();
                     authenticationHandler       = DependencyManager.Get<IAuthenticationHandler>();
                     toastManager                = DependencyManager.Get<IToastManager>();
                     loginCallback               = callback;
                     navigationManager           = DependencyManager.Get<INavigationManager>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // attachToRoot is false because the fragment returns the view itself rather than
            // adding it to the container.
            rootView = inflater.Inflate(Resource.Layout.dialog_administration, container, false);
            FindViews();
            Dialog.SetTitle(Resource.String.solvarix_account);

            // Must be set before ShowStoredCredentials and before the spinner can raise
            // ItemSelected, because both read currentLoginModel.
            this.currentLoginModel = repositoryManager.LoginModel;
            ShowStoredCredentials();
            SetupServiceSpinner();

            // Starts as false, so the box stays unchecked unless FindEntry writes a stored value
            // into it.
            var isChecked = false;
            config.FindEntry(ConfigurationKeyEnum.SwitchOrgCredentials.ToString(), ref isChecked);
            switchOrgCheckBox.Checked = isChecked;

            // Handlers are attached only after the hint, password text and checkbox were filled,
            // so those programmatic assignments do not count as user edits.
            try
            {
                saveButton.Click                      += OnSaveClicked;
                solvarixUserNameText.TextChanged        += OnInputChanged;
                logoutButton.Click                    += OnLogoutClicked;
                solvarixPasswordText.TextChanged        += OnInputChanged;
                switchOrgCheckBox.CheckedChange       += OnInputChanged;
            }
            catch (Exception e)
            {diagnostics.CommonDiagnostics(e, "");}

            return rootView;
        }

        public override void ReferenceStrings()
        {
        }

        /// <summary>
        /// Only ever makes the save button visible, never hides it again, so once shown it stays
        /// until a save toggles it.
        /// </summary>
        private void OnInputChanged(Object sender, EventArgs  eventArgs)
        {
            if (saveButton.Visibility == ViewStates.Visible)
                return;

            // An empty user name falls back to the hint, which holds the stored name, so a blank
            // field counts as unchanged. For example, with stored user "u1", an empty field, the
            // same password and the same service, no check below fires and the button stays
            // hidden.
            var userName = solvarixUserNameText.Text.Trim();
            if (string.IsNullOrEmpty(userName))
                userName = solvarixUserNameText.Hint.Trim();

            var p = new CloudLoginModel
                    {
                        ServiceModel      = serviceAdapter[serviceSpinner.SelectedItemPosition],
                        NetworkCredential = new NetworkCredential(userName, solvarixPasswordText.Text.Trim())
                    };
            // Any difference in mode, URL, user name or password marks a change. string.Equals
            // here is ordinal and case-sensitive, and two nulls compare equal.
            bool settingsChanged               = p.ServiceModel.CloudMode != currentLoginModel.ServiceModel.CloudMode;
            if (!string.Equals(p.ServiceModel.Url, currentLoginModel.ServiceModel.Url))            settingsChanged                                  = true;
            if (!string.Equals(p.NetworkCredential.UserName, currentLoginModel.NetworkCredential.UserName)) settingsChanged                               = true;
            if (!string.Equals(p.NetworkCredential.Password, currentLoginModel.NetworkCredential.Password)) settingsChanged                               = true;

            // The checkbox is compared with the value re-read from configuration on each call.
            // After a save has stored a new value, it becomes the baseline.
            bool isChecked = false;
            config.FindEntry(ConfigurationKeyEnum.SwitchOrgCredentials.ToString(), ref isChecked);
            if (switchOrgCheckBox.Checked != isChecked) settingsChanged = true;

            if (settingsChanged)
                saveButton.Visibility = ViewStates.Visible;
        }

        /// <summary>
        /// Must run right after inflation and before any other method touches these fields. An id
        /// missing from the layout leaves its field null.
        /// </summary>
        private void FindViews()
        {
            serviceSpinner       = rootView.FindViewById<Spinner>(Resource.Id.userNameSpinner);
            pt11Layout           = rootView.FindViewById<LinearLayout>(Resource.Id.linearLayoutPT11);
            userNameText         = rootView.FindViewById<TextView>(Resource.Id.userNameText);
            passwordText         = rootView.FindViewById<TextView>(Resource.Id.passwordText);
            loginResultText      = rootView.FindViewById<TextView>(Resource.Id.loginResult);
            inputLayout          = rootView.FindViewById<LinearLayout>(Resource.Id.linearLayoutInput);
            logoutLayout         = rootView.FindViewById<LinearLayout>(Resource.Id.linearLayoutLogout);
            saveButton           = rootView.FindViewById<SolvarixButton>(Resource.Id.dialogSaveButton);
            logoutButton         = rootView.FindViewById<SolvarixButton>(Resource.Id.logoutButton);
            solvarixUserNameText   = rootView.FindViewById<TextView>(Resource.Id.solvarix_username);
            solvarixPasswordText   = rootView.FindViewById<TextView>(Resource.Id.solvarix_password);
            switchOrgCheckBox    = rootView.FindViewById<CheckBox>(Resource.Id.chk_switchOrg);
        }

        /// <summary>
        /// The stored user name goes in as a hint, not as text, which is what makes an empty user
        /// name field mean "keep the stored name". If the stored model or its credential is null,
        /// the exception is logged and the fields stay empty.
        /// </summary>
        private void ShowStoredCredentials()
        {
            try
            {
                solvarixUserNameText.Hint = currentLoginModel.NetworkCredential.UserName;
                solvarixPasswordText.Text = currentLoginModel.NetworkCredential.Password;
            }
            catch (Exception e)
            {
                diagnostics.CommonDiagnostics(e.Message, e.StackTrace);
            }
        }

        private void SetupServiceSpinner()
        {
            if (serviceSpinner == null)
            {
                diagnostics.CommonDiagnostics("Can't set service spinner in UserAdministrationDialog.");
                return;
            }

            // FindIndex yields -1 when no shared service matches the repository's current mode and
            // URL.
            var       sz           = repositoryManager.ShareServices;
            var       index        = sz.FindIndex(IsCurrentService);
            serviceAdapter         = new ListToStringAdapter<CloudServiceModel>(Activity, sz);
            // Subscribed before the adapter and selection are set, so the initial selection also
            // reaches OnServiceSelected and sets which fields are visible.
            serviceSpinner.ItemSelected        += OnServiceSelected;
            serviceSpinner.Adapter             = serviceAdapter;
            serviceSpinner.SetSelection(index);
        }

        /// <summary>
        /// Maps the selected service's mode to field visibility; a mode not listed leaves
        /// visibility as it was. Afterwards it re-runs the change check, since switching service
        /// alone can reveal the save button.
        /// </summary>
        private void OnServiceSelected(Object sender, AdapterView.ItemSelectedEventArgs itemSelectedEventArgs)
        {
            CloudServiceModel serviceModel = null;
            var       items                = serviceAdapter;

            if (items != null) serviceModel = items[itemSelectedEventArgs.Position];

            if (serviceModel == null) return;

            switch (serviceModel.CloudMode)
            {
                case CloudMode.UnSet: ShowTestingFields();
                    break;
                case CloudMode.BrimetoMaps: ShowSdkFields();
                    break;
                case CloudMode.Connect: ShowSolvarixCloudFields();
                    break;
                case CloudMode.WebDAV: ShowPt11Fields();
                    break;
            }
            OnInputChanged(null, null);
        }

        /// <summary>
        /// Used for CloudMode.UnSet.
        /// </summary>
        private void ShowTestingFields()
        {
            userNameText.Visibility       = ViewStates.Gone;
            solvarixUserNameText.Visibility = ViewStates.Gone;
            switchOrgCheckBox.Visibility  = ViewStates.Gone;
            solvarixPasswordText.Visibility = ViewStates.Gone;
            passwordText.Visibility       = ViewStates.Gone;
        }

        /// <summary>
        /// SolvarixCloud hides every credential field, just as Testing does.
        /// </summary>
        private void ShowSolvarixCloudFields()
        {
            userNameText.Visibility               = ViewStates.Gone;
            solvarixUserNameText.Visibility         = ViewStates.Gone;
            switchOrgCheckBox.Visibility          = ViewStates.Gone;
            solvarixPasswordText.Visibility         = ViewStates.Gone;
            passwordText.Visibility               = ViewStates.Gone;
        }

        /// <summary>
        /// The SDK service signs in without typed credentials, so every credential field is hidden.
        /// </summary>
        private void ShowSdkFields()
        {
            userNameText.Visibility         = ViewStates.Gone;
            solvarixUserNameText.Visibility   = ViewStates.Gone;
            switchOrgCheckBox.Visibility    = ViewStates.Gone;
            solvarixPasswordText.Visibility   = ViewStates.Gone;
            passwordText.Visibility         = ViewStates.Gone;
        }

        /// <summary>
        /// Used for WebDAV, the only mode here that shows the user name and password labels and
        /// inputs. The switch-organisation checkbox stays hidden in every mode.
        /// </summary>
        private void ShowPt11Fields()
        {
            userNameText.Visibility                = ViewStates.Visible;
            solvarixUserNameText.Visibility          = ViewStates.Visible;
            switchOrgCheckBox.Visibility           = ViewStates.Gone;
            solvarixPasswordText.Visibility          = ViewStates.Visible;
            passwordText.Visibility                = ViewStates.Visible;
        }

        /// <summary>
        /// Stores the checkbox state in configuration first, so it is saved even when the field
        /// check below rejects the input or the login fails.
        /// </summary>
        private async void OnSaveClicked(Object sender, EventArgs eventArgs)
        {
            config.UpdateEntry(ConfigurationKeyEnum.SwitchOrgCredentials.ToString(),
                               switchOrgCheckBox.Checked);
            var username          = solvarixUserNameText.Text.Trim();

            if (string.IsNullOrEmpty(username))
                username          = solvarixUserNameText.Hint.Trim();

            var password          = solvarixPasswordText.Text.Trim();
            // Reads the adapter's Items list at the spinner position; a null entry makes the click
            // do nothing beyond the configuration update.
            var serviceModel      = serviceAdapter.Items[serviceSpinner.SelectedItemPosition];
            if (serviceModel != null)
            {
                try
                {
                    // Testing, SDK and SolvarixCloud logins go ahead without a user name or
                    // password; every other mode needs both, otherwise only a failure toast is
                    // shown.
                    if (serviceModel.CloudMode == CloudMode.UnSet || serviceModel.CloudMode == CloudMode.BrimetoMaps || serviceModel.CloudMode == CloudMode.Connect ||
                        (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password)))
                    {
                        // Hidden while the login is in flight so it cannot be pressed again, then
                        // shown again after LoginAsync returns, whatever the login result.
                        SetSaveButtonVisible(false);
                        await LoginAsync(serviceModel, username, password);
                        SetSaveButtonVisible(true);
                    }
                    else
                    {
                        toastManager.ShowToastShort(Resources.GetString(Resource.String.verify_failed_20224), ToastType.Failure);
                    }
                }
                catch (Exception e)
                {
                    diagnostics.CommonDiagnostics(e.Message, e.StackTrace);
                }
            }
        }

        private void SetSaveButtonVisible(bool isVisible)
        {
            // Posted to the main thread because after an await the code may resume on another
            // thread, and Android views must be changed on the UI thread.
            MainThread.BeginInvokeOnMainThread(() => saveButton.Visibility = isVisible ? ViewStates.Visible : ViewStates.Gone);
        }

        /// <summary>
        /// Shows the progress text for every mode except UnSet. The attempted model is kept in a
        /// field because OnLoggingOut needs it later.
        /// </summary>
        private async Task LoginAsync(CloudServiceModel serviceModel, string userName, string password)
        {
            if (serviceModel.CloudMode != CloudMode.UnSet)
                MainThread.BeginInvokeOnMainThread(ShowLoginProgress);

            loginModel = new CloudLoginModel
                 {
                     ServiceModel = serviceModel, 
                     NetworkCredential = new NetworkCredential(userName, password)
                 };
            var result = await repositoryManager.VerifyLogin(loginModel);
            // A null result counts as a failed login; GetLoginMessage then gives the default
            // message.
            if (result == null || result.LoginStatus != LoginStatus.LoginSuccessful)
            {
                // On failure, the input layout is shown again and the logout and PT11 layouts are
                // hidden, so the user can correct the input and retry.
                MainThread.BeginInvokeOnMainThread(() =>
                                                   {
                                                       loginResultText.Text    = GetLoginMessage(result);
                                                       logoutLayout.Visibility = ViewStates.Gone;
                                                       inputLayout.Visibility  = ViewStates.Visible;
                                                       pt11Layout.Visibility   = ViewStates.Gone;
                                                   });
                return;
            }

            // On success, nothing is applied directly. The handler is attached first and Logout is
            // awaited, so the new service and credentials are applied only when the repository
            // raises LoggingOut.
            repositoryManager.LoggingOut += OnLoggingOut;
            await repositoryManager.Logout();
        }

        /// <summary>
        /// Detaches itself first, so each successful login is handled once and repeated logins do
        /// not stack handlers.
        /// </summary>
        private async void OnLoggingOut(object sender, EventArgs eventArgs)
        {
            repositoryManager.LoggingOut -= OnLoggingOut;
            new CloudServiceProvider().SelectedServiceModel = loginModel.ServiceModel;
            // Hands the verified mode and credential to the authentication handler; the checkbox
            // value was stored earlier in OnSaveClicked.
            authenticationHandler.SetCredentials(loginModel.ServiceModel.CloudMode, loginModel.NetworkCredential);
            MainThread.BeginInvokeOnMainThread(ShowLogoutLayout);
            // The sync runs on the thread pool and is not awaited, so the callback and navigation
            // below do not wait for it.
            Task.Run(() => SyncAsync());
            loginCallback?.Invoke(loginModel);
            // Keeps the logout layout visible for one second before switching to project selection
            // and closing the dialog.
            await Task.Delay(1000);
            navigationManager.ShowPage(PageType.LaunchPadProjectSelection, null, null, -1, null);
            Dismiss();
        }

        private string GetLoginMessage(LoginResult loginResult)
        {
            // A message sent by the service takes precedence; the fixed text for each status is
            // used only when that message is empty; no result gives the default text.
            if (!string.IsNullOrEmpty(loginResult?.LoginFailedMessage))
                return loginResult.LoginFailedMessage;
            // Any status not listed, including LoginSuccessful, falls to the default text.
            switch (loginResult?.LoginStatus)
            {
                case LoginStatus.LoginFailedPermission:
                    return Resources.GetString(Resource.String.login_message_no_license);
                case LoginStatus.LoginFailedNoConnection:
                    return Resources.GetString(Resource.String.login_message_no_network);
                case LoginStatus.LoginFailedWrongCredentials:
                    return Resources.GetString(Resource.String.login_message_wrong_credentials);
                case LoginStatus.TdcIsNotRunning:
                    return Resources.GetString(Resource.String.login_message_tdc_not_running);
                case LoginStatus.WrongAction:
                    return Resources.GetString(Resource.String.login_message_wrong_action);
                default:
                    return Resources.GetString(Resource.String.login_message_default);
            }
        }

        /// <summary>
        /// Only closes the dialog; it does not call the repository or clear stored credentials.
        /// </summary>
        private void OnLogoutClicked(Object sender, EventArgs thisVar)
        {
            Dismiss();
        }

        /// <summary>
        /// A service matches only if both the mode and the URL are equal; for example, the same
        /// mode with a different URL does not match.
        /// </summary>
        private bool IsCurrentService(CloudServiceModel code)
        {
            return code.CloudMode == repositoryManager.ServiceModel.CloudMode && string.Equals(code.Url, repositoryManager.ServiceModel.Url);
        }

        /// <summary>
        /// Posted from LoginAsync through MainThread, because it writes to a view.
        /// </summary>
        private void ShowLoginProgress()
        {
            loginResultText.Text = Resources.GetString(Resource.String.loginCloudProcess);
        }

        /// <summary>
        /// The reverse of the failure branch in LoginAsync: shows the logout layout and hides the
        /// input and PT11 layouts.
        /// </summary>
        private void ShowLogoutLayout()
        {
            logoutLayout.Visibility = ViewStates.Visible;
            inputLayout.Visibility  = ViewStates.Gone;
            pt11Layout.Visibility   = ViewStates.Gone;
        }

        /// <summary>
        /// Started from OnLoggingOut through Task.Run and not awaited there, so its completion is
        /// not observed by the dialog.
        /// </summary>
        private async Task SyncAsync()
        {
            await repositoryManager.Sync();
        }
    }
}
