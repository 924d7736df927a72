/*
 * Runs a multi-page dialog fragment where the user names a GNSS correction configuration, picks a
 * correction service the receiver supports, fills in that service's details and hands the result
 * back through a callback. All pages sit in one view, and ShowPage shows one page at a time while
 * the two navigation buttons step by currentMode. Every page writes into the shared
 * correctionParams and bearerParams. The "RTKService" shared preferences hold the edit flag,
 * config id, stream and parameters: OnCreateView writes them and OnResume reads them back. NTRIP
 * casters come from a shipped file and a user file, and the user file is rewritten after edits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using Android.App;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;

using Newtonsoft.Json;
using Brimeto.Solvarix.Core.Driver;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Application.ViewModels.ProjectPage.GnssBaseCorrection;
using Brimeto.Solvarix.Application.ViewModels.ProjectPage.GnssBaseCorrection.Result;
using Brimeto.Solvarix.Storage.Core.Types;


namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    /// <summary>
    /// RTKServiceDialog
    /// This dialog lets you configure the correction service, the link connection and the correction mode.
    /// This UI is a fragment oriented.
    /// </summary>
    public partial class RTKServiceDialog : InSphereDialogFragment
    {
        #region Class Members
        /// <summary>
        /// Request code for the Catalyst app started by OnStartCatalystClick; OnActivityResult
        /// ignores every other code, so both ends depend on this value.
        /// </summary>
        private const int CatalystRequestCode = 1000;

        /// <summary>
        /// Services fetched from DependencyManager in the parameterless constructor, which every
        /// construction path runs through this().
        /// </summary>
        readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
        readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider folderProvider;
        readonly ISounds sounds;
        readonly IToastManager toastManager;
        /// <summary>
        /// Taken from the application model rather than DependencyManager; its GNSSUnit may be
        /// null, and the code below checks that before it uses the receiver.
        /// </summary>
        readonly ISolvarix solvarix;

        /// <summary>
        /// Shipped caster list; LoadCasters reads it and marks its entries as not user defined.
        /// </summary>
        private string CastersFilePath => Path.Combine(folderProvider.NtripDir, "NTRIPcasters.txt");
        /// <summary>
        /// User caster file; LoadCasters reads it and SaveUserCasters replaces it whole, including
        /// the kept lines of other countries.
        /// </summary>
        private string UserCastersFilePath => Path.Combine(folderProvider.NtripDir, "NTRIPcasters.usr");

        /// <summary>
        /// Opened on first use and then cached in preferences; it needs Activity, so it only works
        /// once the fragment is attached.
        /// </summary>
        private ISharedPreferences ServicePreferences => preferences ?? (preferences = Activity.GetSharedPreferences("RTKService", FileCreationMode.Private));

        /// <summary>
        /// Kept in the same preferences under "ShowAllCaster", default false, so the checkbox state
        /// survives the dialog; the setter commits synchronously.
        /// </summary>
        private bool ShowAllCasters
        {
            get => ServicePreferences.GetBoolean("ShowAllCaster", false);
            set
            {
                var edit = ServicePreferences.Edit();
                edit.PutBoolean("ShowAllCaster", value);
                edit.Commit();
            }
        }

        /// <summary>
        /// Pages of the dialog. None and Service both show the service selection page, and CATALYST
        /// shows the RTX page; both button handlers switch on this value to choose the next step.
        /// </summary>
        private enum Mode
        {
            None = 0,
            Bearer = 1,
            NTRIPClient = 2,
            Setup = 3,
            CATALYST = 4,
            External = 5,
            Service = 6,
        }

        Mode currentMode;                                               // the page currently shown
        View rootView;                                                  // the fragment working view
        /// <summary>
        /// Null when Android recreated the fragment through the parameterless constructor; the save
        /// paths then send a notification instead of calling it.
        /// </summary>
        readonly Action<int, int, Intent> resultCallback;               // the callback function to hand over the selected configuration
        int serviceRequestCode;                                         // the request code handed back through the callback

        // Navigation buttons
        static Button leftButton;
        /// <summary>
        /// These fields are static, so they are shared by all instances and reachable from
        /// ServiceCheckedChangeListener, which has no reference to the dialog; OnCreateView and
        /// ReferenceStrings assign them again on each creation.
        /// </summary>
        static Button rightButton;
        static string cancelText;
        static string nextText;
        static string saveText;

        // Caster input
        static EditText hostEdit;
        /// <summary>
        /// Static for the same reason: BearerCheckedChangeListener shows or hides this layout
        /// directly.
        /// </summary>
        static LinearLayout bearerCredentialsLayout;
        /// <summary>
        /// Set by ServiceCheckedChangeListener and true only while the internal NTRIP option is
        /// checked; UpdateSelectedCaster passes it as showWarning, so host and port toasts appear
        /// only for that service.
        /// </summary>
        static bool ntripSelected;

        EditText configNameEdit;

        // Correction mode options
        RadioButton internalNtripRadio;
        /// <summary>
        /// Found first in OnCreateView and again in SetupServicePage; ArrangeCatalystOptions may
        /// move these options within their radio group.
        /// </summary>
        RadioButton externalNtripRadio;
        RadioButton externalRtbRadio;
        RadioButton gnssBaseRadio;
        RadioButton rtxRadio;
        RadioButton sbasRadio;
        RadioButton catalystRadio;
        Button startCatalystButton;
        Button radioSettingsButton;
        Button gprsPresetsButton;

        // Bearer
        RadioButton otherBearerRadio;
        /// <summary>
        /// Looked up in SetupBearerPage and again in ApplyBearerParameters.
        /// </summary>
        RadioButton phoneBearerRadio;
        EditText apnEdit;
        EditText userIdEdit;
        EditText passwordEdit;
        EditText pinEdit;

        // NTRIP
        ImageButton casterTableButton;
        Spinner casterSpinner;
        Button sourceTableButton;
        CheckBox rtcmOnlineCheckBox;
        CheckBox showAllCastersCheckBox;
        EditText portEdit;
        EditText ntripUserEdit;
        EditText ntripPasswordEdit;

        // External receiver
        EditText externalHostEdit;
        EditText externalPortEdit;
        Spinner formatSpinner;

        bool casterEdited;              // host or port of the selected caster have been edited
        /// <summary>
        /// While true, OnCasterTextChanged does not mark the caster as edited.
        /// </summary>
        bool casterEditLocked;
        /// <summary>
        /// Set when OnCasterItemSelected moves the spinner back to an edited caster, so that the
        /// selection event caused by the move is swallowed once.
        /// </summary>
        bool ignoreNextSelection;

        // RTX / Catalyst
        RadioButton rtxInternalRadio;
        RadioButton rtxExternalRadio;
        TextView catStatusText;
        EditText catKeyEdit;
        Button applyCatButton;

        readonly bool restoredInstance;     // true if the dialog was recreated and has to restore its state from the preferences
        /// <summary>
        /// When true, OnCreateView loads configuration configId from the receiver and
        /// SetupServicePage preselects its service and name.
        /// </summary>
        bool editMode;
        /// <summary>
        /// -1 until the second constructor sets it or the preferences give it back.
        /// </summary>
        int configId;
        bool userCastersChanged;            // flag that indicates that an update of the user defined casters file should be performed
        string configName;
        /// <summary>
        /// Device-level and configuration-level modes, set together by OnServiceRadioClick and the
        /// Apply methods and sent as "ServiceGDevType" and "ServiceCorrMode".
        /// </summary>
        GPS_CorrectionMode deviceCorrectionMode;
        GpsCorrectionMode correctionMode;
        ISharedPreferences preferences;
        radiotype radioType;
        streamtype streamType;
        /// <summary>
        /// Result of the last successful GetSourceTable call; OnDataStreamSelected indexes its
        /// DataStreams with the tapped position.
        /// </summary>
        SourceTable sourceTable;

        /// <summary>
        /// OnCreateView and OnResume set this true only if the receiver supports both GPRS and
        /// external GPRS; it decides whether the bearer page comes before the NTRIP page.
        /// </summary>
        bool supportsGprs = true;
        readonly Internet internet = new Internet();                   // used to get "datastreams" from Casters
        int selectedCasterIndex = -1;                                   // index of currently selected caster in Casters List
        readonly GPRS_BEARER_params bearerParams = new GPRS_BEARER_params();
        /// <summary>
        /// Starts as a placeholder named "unset" with mode None until the preferences or the
        /// receiver fill it.
        /// </summary>
        readonly GpsCorrCombinedParamsParcel correctionParams = new GpsCorrCombinedParamsParcel(new GPS_CorrCombined_params("unset", GpsCorrectionMode.None));
        readonly List<CasterRecord> casters = new List<CasterRecord>();
        readonly List<string> otherUserCasterLines = new List<string>();   // user caster lines of other countries, not listed
        /// <summary>
        /// Spinner labels "country - name", rebuilt by LoadCasters in the same order as casters, so
        /// one spinner position indexes both lists.
        /// </summary>
        readonly List<string> casterNames = new List<string>();
        /// <summary>
        /// Copied from the chosen datastream's NMEA flag; true until a datastream is chosen.
        /// </summary>
        bool sendNmea = true;
        /// <summary>
        /// Empty until a datastream or a format is chosen; SetupExternalPage maps every value other
        /// than "CMR+" and "CMRX" to the RTCM30 entry.
        /// </summary>
        string dataFormat = "";
        string mountPoint = "";     // the current selected Mountpoint
        /// <summary>
        /// Reference frame parts taken from a datastream's Misc JSON; ApplyNtripParameters writes
        /// the id to UID1 and "name;epoch" to UID2.
        /// </summary>
        string referenceFrameId = "";
        string referenceFrameEpoch = "";
        string referenceFrameName = "";
        /// <summary>
        /// -1 until LoadRadioSettings or the radio settings dialog supplies a channel.
        /// </summary>
        int radioChannel = -1;
        /// <summary>
        /// Filled by OnBearerPresetsClick in the same order as the provider names shown, so the
        /// tapped index selects the matching preset.
        /// </summary>
        readonly List<gprsconfig> bearerPresets = new List<gprsconfig>();
        #endregion

        #region properties
        /// <summary>
        /// Used when Android recreates the fragment: restoredInstance stays true, so OnCreateView
        /// reads the edit flag, config id, parameters and stream back from the preferences, and
        /// resultCallback stays null.
        /// </summary>
        public RTKServiceDialog()
        {
            diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            folderProvider = DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>();
            sounds = DependencyManager.Get<ISounds>();
            toastManager = DependencyManager.Get<IToastManager>();
            solvarix = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix;
            editMode = false;
            ignoreNextSelection = false;
            restoredInstance = true;
            configId = -1;        // index of GPS config (output).
        }

        /// <summary>
        /// Used for a new dialog; OnCreateView writes the edit flag and config id to the
        /// preferences so that a later recreation finds them.
        /// </summary>
        public RTKServiceDialog(bool editMode, int configId, int requestCode, Action<int, int, Intent> action) : this()
        {
            this.editMode = editMode;
            restoredInstance = false;
            this.configId = configId;
            serviceRequestCode = requestCode;
            resultCallback = action;
        }
        #endregion

        #region implementation of Dialog
        /// <summary>
        /// OnCreateDialog
        /// </summary>
        /// <param name="savedInstanceState"></param>
        /// <returns></returns>
        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            // Key events of the dialog go to OurOnKeyListener, which is given this fragment as
            // OurBoss.
            Android.App.Dialog dialog = base.OnCreateDialog(savedInstanceState);
            OurOnKeyListener onKeyListener = new OurOnKeyListener() { OurBoss = this };         // must be set to override standard onKey fuctionality
            dialog.SetOnKeyListener(onKeyListener);                                             // ..
            return dialog;
        }

        /// <summary>
        /// OnCreateView
        /// </summary>
        /// <param name="inflater"></param>
        /// <param name="container"></param>
        /// <param name="savedInstanceState"></param>
        /// <returns></returns>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            //Fill in the view
            rootView = base.OnCreateView(inflater, container, savedInstanceState);

            //set the layout
            rootView = inflater.Inflate(Resource.Layout.view_rtk_service, container, false);

            //the dialog can only be left through its buttons
            Cancelable = false;
            // The soft keyboard starts hidden when the dialog window opens.
            Dialog.SetTitle(Resources.GetString(Resource.String.connect_title));
            Dialog.Window.SetSoftInputMode(SoftInput.StateHidden);

            // Views are looked up and wired once here; several of these fields are assigned again
            // by the Setup methods, which find the same views by id.
            leftButton = rootView.FindViewById<Button>(Resource.Id.ReadyButtonLeft);
            leftButton.Click += OnLeftButtonClick;
            rightButton = rootView.FindViewById<Button>(Resource.Id.ReadyButtonRight);
            rightButton.Click += OnRightButtonClick;
            casterTableButton = rootView.FindViewById<ImageButton>(Resource.Id.AdButton);
            casterTableButton.Click += OnCasterTableClick;
            casterSpinner = rootView.FindViewById<Spinner>(Resource.Id.MountpointSpinner);
            casterSpinner.ItemSelected += OnCasterItemSelected;

            //Correction mode options
            internalNtripRadio = rootView.FindViewById<RadioButton>(Resource.Id.NTRIP_RTK_InternalRcvr);
            internalNtripRadio.Click += OnServiceRadioClick;
            externalNtripRadio = rootView.FindViewById<RadioButton>(Resource.Id.NTRIP_RTK_ExternalRcvr);
            externalNtripRadio.Click += OnServiceRadioClick;
            externalRtbRadio = rootView.FindViewById<RadioButton>(Resource.Id.RB_rtk_external_nfd);
            externalRtbRadio.Click += OnServiceRadioClick;
            gnssBaseRadio = rootView.FindViewById<RadioButton>(Resource.Id.RB_internalGPRS);
            gnssBaseRadio.Click += OnServiceRadioClick;
            rtxRadio = rootView.FindViewById<RadioButton>(Resource.Id.RB_internalRTX);
            rtxRadio.Click += OnServiceRadioClick;
            sbasRadio = rootView.FindViewById<RadioButton>(Resource.Id.gnssbase);
            sbasRadio.Click += OnServiceRadioClick;
            catalystRadio = rootView.FindViewById<RadioButton>(Resource.Id.cat_ondemand);
            catalystRadio.Click += OnServiceRadioClick;

            startCatalystButton = rootView.FindViewById<Button>(Resource.Id.button_start_catalyst);
            startCatalystButton.Click += OnStartCatalystClick;
            radioSettingsButton = rootView.FindViewById<Button>(Resource.Id.ReadyButtonLeft2);
            radioSettingsButton.Click += OnRadioSettingsClick;

            // Status and setting
            applyCatButton = rootView.FindViewById<Button>(Resource.Id.ApplyCAT_Code);
            applyCatButton.Click += OnApplyCatCodeClick;
            gprsPresetsButton = rootView.FindViewById<Button>(Resource.Id.button_gprs_presets);
            gprsPresetsButton.Click += OnBearerPresetsClick;
            sourceTableButton = rootView.FindViewById<Button>(Resource.Id.NTRIPcasterFetchSourcetable);
            sourceTableButton.Click += OnSourceTableClick;

            hostEdit = rootView.FindViewById<EditText>(Resource.Id.editShortTextLine_domainIP);
            hostEdit.TextChanged += OnCasterTextChanged;
            portEdit = rootView.FindViewById<EditText>(Resource.Id.PortNumber);
            portEdit.TextChanged += OnCasterTextChanged;
            ntripUserEdit = rootView.FindViewById<EditText>(Resource.Id.ntrip_userid);
            ntripPasswordEdit = rootView.FindViewById<EditText>(Resource.Id.ntrip_password);

            rtcmOnlineCheckBox = rootView.FindViewById<CheckBox>(Resource.Id.cb_rtcm_online);
            bearerCredentialsLayout = rootView.FindViewById<LinearLayout>(Resource.Id.socketConnectParameters);
            externalHostEdit = rootView.FindViewById<EditText>(Resource.Id.edit_ext_host);
            externalPortEdit = rootView.FindViewById<EditText>(Resource.Id.edit_ext_port);
            formatSpinner = rootView.FindViewById<Spinner>(Resource.Id.spinner_format);
            formatSpinner.ItemSelected += OnFormatSelected;

            // PageToShow returns currentMode unchanged, so a new instance starts on Mode.None
            // (value 0), the service selection page.
            currentMode = PageToShow();

            // A recreated dialog has no constructor arguments, so it restores them and the
            // parameters from the preferences; missing keys give edit mode false, config id -1 and
            // the fetch caption as stream.
            if ( restoredInstance )
            {
                editMode = ServicePreferences.GetBoolean("Edit", false);
                configId = ServicePreferences.GetInt("ConfigID", -1);
                correctionParams.Load(ServicePreferences);
                mountPoint = ServicePreferences.GetString("SelectedStream", Resources.GetString(Resource.String.txt2Calc));
            }
            else
            {
                // A new dialog stores its arguments so that a recreation of this fragment can read
                // them.
                ISharedPreferencesEditor pref = ServicePreferences.Edit();
                pref.PutBoolean("Edit", editMode);
                pref.PutInt("ConfigID", configId);
                pref.Commit();
            }
            if ( solvarix.GNSSUnit != null )
            {
                // Bearer settings come from the receiver in every mode, not only when editing.
                bearerParams.CopyFrom(solvarix.GNSSUnit.LoadBEARERconfig());
                if ( editMode )                                          // load the configuration to be edited
                {
                    // The loaded configuration is written to the preferences at once, because
                    // OnResume loads correctionParams from the preferences and would otherwise
                    // replace it with older values.
                    correctionParams.Parameter.CopyFrom( solvarix.GNSSUnit.LoadRealTimeConfig(configId) );
                    ISharedPreferencesEditor pref = ServicePreferences.Edit();
                    correctionParams.Save(pref);
                    pref.Commit();
                }
                // Both GPRS flags are needed for the bearer page, while SetupServicePage shows the
                // NTRIP options if either flag is set.
                if ( solvarix.GNSSUnit.supportsGPRS && solvarix.GNSSUnit.supportsGPRSExternal ) supportsGprs = true; else supportsGprs = false;
                // Without internal or external radio support the radio option and its settings
                // button are hidden; SetupServicePage sets their visibility again later from
                // supportsRADIO and the check state.
                if (!solvarix.GNSSUnit.supportsRADIO && !solvarix.GNSSUnit.supportsRADIOExternal)
                {
                    gnssBaseRadio.Visibility = ViewStates.Gone;
                    radioSettingsButton.Visibility = ViewStates.Gone;
                }
                else
                {
                    gnssBaseRadio.Visibility = ViewStates.Visible;
                    radioSettingsButton.Visibility = ViewStates.Visible;
                }
            }
            // The handler is attached only after the checkbox has been set from the stored
            // preference, so setting it here does not reload the casters.
            showAllCastersCheckBox = rootView.FindViewById<CheckBox>(Resource.Id.cb_showallcaster);
            showAllCastersCheckBox.Checked = ShowAllCasters;
            showAllCastersCheckBox.CheckedChange += OnShowAllCastersChanged;
            return rootView;
        }

        /// <summary>
        /// Stores the choice and reloads the casters with or without the country filter.
        /// </summary>
        private void OnShowAllCastersChanged(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            ShowAllCasters = showAllCastersCheckBox.Checked;
            LoadCasters(showAllCastersCheckBox.Checked);
        }

        /// <summary>
        /// ReferenceStrings redefined function
        /// </summary>
        public override void ReferenceStrings()
        {
            // Sets every label from resources. An exception at one view is logged and stops the
            // rest, so the labels after it and the three stored button texts keep their previous
            // values.
            try
            {
                // Configuration name
                rootView.FindViewById<TextView>(Resource.Id.GpsConfigTitle_Title).Text = Resources.GetString(Resource.String.GpsConfigTitle_Title);

                // RTX page
                rootView.FindViewById<TextView>(Resource.Id.caption_rtx_status).Text = Resources.GetString(Resource.String.rtx_status_caption);
                rootView.FindViewById<TextView>(Resource.Id.caption_rtx_key).Text = Resources.GetString(Resource.String.rtx_key_caption);

                // NTRIP page
                rootView.FindViewById<TextView>(Resource.Id.caption_ntrip_caster).Text = Resources.GetString(Resource.String.ntrip_caster);
                rootView.FindViewById<TextView>(Resource.Id.caption_ntrip_host).Text = Resources.GetString(Resource.String.ntrip_host);
                rootView.FindViewById<TextView>(Resource.Id.caption_ntrip_port).Text = Resources.GetString(Resource.String.ntrip_port);

                // External receiver page
                rootView.FindViewById<TextView>(Resource.Id.caption_ext_host).Text = Resources.GetString(Resource.String.ntrip_host);
                rootView.FindViewById<TextView>(Resource.Id.caption_ext_port).Text = Resources.GetString(Resource.String.ntrip_port);
                rootView.FindViewById<TextView>(Resource.Id.caption_ext_stream).Text = Resources.GetString(Resource.String.ntrip_stream);

                rootView.FindViewById<TextView>(Resource.Id.caption_ntrip_credentials).Text = Resources.GetString(Resource.String.ntrip_credentials);
                rootView.FindViewById<TextView>(Resource.Id.caption_ntrip_mountpoint).Text = Resources.GetString(Resource.String.mountpoint);
                rootView.FindViewById<TextView>(Resource.Id.caption_ntrip_format).Text = Resources.GetString(Resource.String.ntrip_format);
                rootView.FindViewById<TextView>(Resource.Id.caption_rtx).Text = Resources.GetString(Resource.String.rtx_caption);
                rootView.FindViewById<TextView>(Resource.Id.caption_external_details).Text = Resources.GetString(Resource.String.external_details);
                rootView.FindViewById<TextView>(Resource.Id.caption_external).Text = Resources.GetString(Resource.String.external_caption);
                rootView.FindViewById<TextView>(Resource.Id.caption_ext_mountpoint).Text = Resources.GetString(Resource.String.mountpoint);
                rootView.FindViewById<TextView>(Resource.Id.caption_ext_format).Text = Resources.GetString(Resource.String.ntrip_format);

                // Main page: selection of the services
                rootView.FindViewById<TextView>(Resource.Id.caption_service_select).Text = Resources.GetString(Resource.String.service_select_caption);
                rootView.FindViewById<TextView>(Resource.Id.caption_config_name).Text = Resources.GetString(Resource.String.config_name);
                rootView.FindViewById<TextView>(Resource.Id.caption_rtk_service).Text = Resources.GetString(Resource.String.rtk_service_caption);
                ((TextView)rootView.FindViewById<RadioButton>(Resource.Id.NTRIP_RTK_InternalRcvr)).Text = Resources.GetString(Resource.String.rtk_internal_ntrip);
                ((TextView)rootView.FindViewById<RadioButton>(Resource.Id.NTRIP_RTK_ExternalRcvr)).Text = Resources.GetString(Resource.String.rtk_external_ntrip);
                ((TextView)rootView.FindViewById<RadioButton>(Resource.Id.RB_rtk_external_nfd)).Text = Resources.GetString(Resource.String.rtk_external_rtb);
                ((TextView)rootView.FindViewById<RadioButton>(Resource.Id.RB_internalGPRS)).Text = Resources.GetString(Resource.String.rtk_radio);
                ((TextView)rootView.FindViewById<RadioButton>(Resource.Id.RB_internalRTX)).Text = Resources.GetString(Resource.String.rtk_internal_rtx);
                ((TextView)rootView.FindViewById<RadioButton>(Resource.Id.gnssbase)).Text = Resources.GetString(Resource.String.rtk_sbas);
                ((TextView)rootView.FindViewById<RadioButton>(Resource.Id.cat_ondemand)).Text = Resources.GetString(Resource.String.cat_ondemand);

                // RTX page: internal or external use
                ((TextView)rootView.FindViewById<RadioButton>(Resource.Id.RB_rtx_internal)).Text = Resources.GetString(Resource.String.rtx_use_internal);
                ((TextView)rootView.FindViewById<RadioButton>(Resource.Id.RB_rtx_external)).Text = Resources.GetString(Resource.String.rtx_use_external);

                // Bearer page: use other or the phone's connection
                ((TextView)rootView.FindViewById<RadioButton>(Resource.Id.RB_useother)).Text = Resources.GetString(Resource.String.gprs_use_other);
                ((TextView)rootView.FindViewById<RadioButton>(Resource.Id.RB_useinternal)).Text = Resources.GetString(Resource.String.gprs_use_phone);

                // NTRIP page: options
                ((TextView)rootView.FindViewById<CheckBox>(Resource.Id.cb_rtcm_online)).Text = Resources.GetString(Resource.String.rtcm_online);
                ((TextView)rootView.FindViewById<CheckBox>(Resource.Id.cb_showallcaster)).Text = Resources.GetString(Resource.String.showallcaster);

                // Navigation buttons
                ((TextView)rootView.FindViewById<SolvarixButton>(Resource.Id.ReadyButtonLeft)).Text = Resources.GetString(Resource.String.readystring);
                ((TextView)rootView.FindViewById<SolvarixButton>(Resource.Id.ReadyButtonRight)).Text = Resources.GetString(Resource.String.next_button);

                ((TextView)rootView.FindViewById<Button>(Resource.Id.ApplyCAT_Code)).Text = Resources.GetString(Resource.String.cat_apply);
                ((TextView)rootView.FindViewById<Button>(Resource.Id.NTRIPcasterFetchSourcetable)).Text = Resources.GetString(Resource.String.txt2Calc);
                ((TextView)rootView.FindViewById<Button>(Resource.Id.button_gprs_presets)).Text = Resources.GetString(Resource.String.preset_button);
                ((TextView)rootView.FindViewById<Button>(Resource.Id.ReadyButtonLeft2)).Text = Resources.GetString(Resource.String.radio_settings);

                // Kept in static fields for ServiceCheckedChangeListener, which swaps the button
                // texts when the service choice changes.
                cancelText = Resources.GetString(Resource.String.cancel_button);
                nextText = Resources.GetString(Resource.String.next_button);
                saveText = Resources.GetString(Resource.String.save_button);
            }
            catch (Exception threx)
            {
                diagnostics.CommonDiagnostics(threx);
            }
        }

        /// <summary>
        /// OnResume redefined function
        /// </summary>
        public override void OnResume()
        {
            // Runs after OnCreateView and again whenever the dialog comes back to the front, such
            // as after the Catalyst app. It reloads mode, flags, stream and correctionParams from
            // the preferences, then every Setup method refills its page before ShowPage shows the
            // current one.
            base.OnResume();
            editMode = ServicePreferences.GetBoolean("Edit", false);
            configId = ServicePreferences.GetInt("ConfigID", -1);
            currentMode = PageToShow();
            mountPoint = ServicePreferences.GetString("SelectedStream", Resources.GetString(Resource.String.txt2Calc));
            correctionParams.Load(ServicePreferences);
            if (solvarix.GNSSUnit != null)
            {
                if (solvarix.GNSSUnit.supportsGPRS && solvarix.GNSSUnit.supportsGPRSExternal) supportsGprs = true; else supportsGprs = false;
            }
            SetupServicePage();
            SetupBearerPage();
            LoadCasters(ShowAllCasters);
            SetupRtxPage();
            LoadRadioSettings();
            ShowPage(currentMode);
        }

        /// <summary>
        /// The back key behaves like the left button: it steps back one page or closes the dialog.
        /// </summary>
        public override void OurOnBackPressed()
        {
            OnLeftButtonClick(null, null);
        }

        /// <summary>
        /// The catalyst app has finished: refresh the licence
        /// </summary>
        public override async void OnActivityResult(int requestCode, int resultCode, Intent data)
        {
            // Only the result of the Catalyst app started with CatalystRequestCode counts, and
            // then the licence is refreshed on the receiver; being async void, a failing refresh
            // is not seen by the caller.
            if (requestCode != CatalystRequestCode || solvarix.GNSSUnit == null) return;
            await solvarix.GNSSUnit.RefreshCatalystLicense();
        }
        #endregion

        /// <summary>
        /// Left button clicked: close the dialog or go back one page
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLeftButtonClick(object sender, EventArgs e)
        {
            // Back navigation: from the NTRIP page to the bearer page when supportsGprs is set,
            // otherwise to the service page; from the bearer, RTX and external pages to the
            // service page. On the service page the dialog closes without saving.
            switch ( currentMode )
            {
                case Mode.None:
                case Mode.Service:
                    CloseDialog();                  // Just close the dialog
                    break;
                case Mode.NTRIPClient:
                    // Leaving the NTRIP page drops the edit mark, so unsaved edits of a user
                    // caster are not checked on the next caster change.
                    ResetCasterEdited();
                    if ( supportsGprs ) ShowPage(Mode.Bearer);
                    else ShowPage(Mode.None);
                    break;
                case Mode.Bearer:
                case Mode.CATALYST:
                case Mode.External:
                    ShowPage(Mode.None);
                    break;
            }
        }

        /// <summary>
        /// Right button clicked: go on to the next page or save
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnRightButtonClick(object sender, EventArgs e)
        {
            // Forward navigation: the service page decides the next step, the bearer page moves on
            // to NTRIP, and the NTRIP, external and RTX pages check and save.
            switch ( currentMode )
            {
                case Mode.None:
                case Mode.Service:
                    ApplyServiceSelection();
                    break;
                case Mode.Bearer:
                    SaveBearerAndContinue();
                    break;
                case Mode.NTRIPClient:
                    SaveNtripService();
                    break;
                case Mode.External:
                    SaveExternalService();
                    break;
                case Mode.CATALYST:
                    SaveRtxService();
                    break;
            }
        }

        /// <summary>
        /// Save the GNSS base radio service and close the dialog
        /// </summary>
        private void SaveRadioService()
        {
            // Copies the radio choice into correctionParams and reports it; result code -1 is
            // Android's RESULT_OK. Without a callback, as after recreation, only a notification is
            // shown, and in both cases the dialog closes.
            ApplyRadioParameters();
            if ( resultCallback != null )
            {
                Intent intent = new Intent();
                intent.PutExtra("ServiceNewName", configName);
                intent.PutExtra("ServiceGDevType", (int)deviceCorrectionMode);
                intent.PutExtra("ServiceCorrMode", (int)correctionMode);
                intent.PutExtra("RTX_Internal", correctionParams.Parameter.RADIO.UseInternal);
                intent.PutExtra("ServiceData", (IParcelable)correctionParams);
                resultCallback(serviceRequestCode, -1, intent);
            }
            else solvarix.SendNotification(Resources.GetString(Resource.String.gnsstoast), ToastType.Info);
            CloseDialog();
        }

        /// <summary>
        /// Save the RTX service and close the dialog
        /// </summary>
        private void SaveRtxService()
        {
            // Same reporting as SaveRadioService, with the RTX flag under the shared
            // "RTX_Internal" key.
            ApplyRtxParameters();
            if (resultCallback != null)
            {
                Intent intent = new Intent();
                intent.PutExtra("ServiceNewName", configName);
                intent.PutExtra("ServiceGDevType", (int)deviceCorrectionMode);
                intent.PutExtra("ServiceCorrMode", (int)correctionMode);
                intent.PutExtra("RTX_Internal", correctionParams.Parameter.RTX.UseInternal);
                intent.PutExtra("ServiceData", (IParcelable)correctionParams);
                resultCallback(serviceRequestCode, -1, intent);
            }
            else solvarix.SendNotification(Resources.GetString(Resource.String.gnsstoast), ToastType.Info);
            CloseDialog();
        }

        /// <summary>
        /// Save the external receiver configuration and close the dialog
        /// </summary>
        private void SaveExternalService()
        {
            // Invalid host or port keeps the dialog open, with a toast from the validators;
            // otherwise the bearer settings go to the receiver before the configuration is
            // reported.
            if ( ! ApplyExternalParameters(true) ) return;
            IGNSSUnit gnssunit = solvarix.GNSSUnit;
            if ( gnssunit != null ) gnssunit.SaveBEARERconfig( bearerParams );
            if ( resultCallback != null )
            {
                Intent intent = new Intent();
                intent.PutExtra("ServiceNewName", configName);
                intent.PutExtra("ServiceGDevType", (int)deviceCorrectionMode);
                intent.PutExtra("ServiceCorrMode", (int)correctionMode);
                intent.PutExtra("ServiceData", (IParcelable)correctionParams);
                resultCallback(serviceRequestCode, -1, intent);
            }
            else solvarix.SendNotification(Resources.GetString(Resource.String.gnsstoast), ToastType.Info);
            CloseDialog();
        }

        /// <summary>
        /// Save the NTRIP configuration and close the dialog
        /// </summary>
        private void SaveNtripService()
        {
            // ApplyNtripParameters also writes changed user casters; false means invalid input and
            // keeps the NTRIP page open.
            if ( ! ApplyNtripParameters( true ) ) return;
            IGNSSUnit gnssunit = solvarix.GNSSUnit;
            if ( gnssunit != null ) gnssunit.SaveBEARERconfig( bearerParams );
            if ( resultCallback != null )
            {
                Intent intent = new Intent();
                intent.PutExtra("ServiceNewName", configName);
                intent.PutExtra("ServiceGDevType", (int)deviceCorrectionMode);
                intent.PutExtra("ServiceCorrMode", (int)correctionMode);
                intent.PutExtra("ServiceData", (IParcelable)correctionParams);
                resultCallback(serviceRequestCode, -1, intent);
            }
            else solvarix.SendNotification(Resources.GetString(Resource.String.gnsstoast), ToastType.Info);
            CloseDialog();
        }

        /// <summary>
        /// Take over the bearer input and go on to the NTRIP configuration
        /// </summary>
        private void SaveBearerAndContinue()
        {
            // Takes the bearer fields over without checks and moves on; they reach the receiver
            // only when the NTRIP page is saved.
            ApplyBearerParameters();
            ShowPage(Mode.NTRIPClient);
        }

        /// <summary>
        /// Main page: go on with the selected service
        /// </summary>
        private void ApplyServiceSelection()
        {
            // The configuration name is required for every service; an empty or blank name beeps,
            // shows a toast and stays on the page.
            EditText nameEdit = (EditText)rootView.FindViewById(Resource.Id.GPSINT_CommonName);
            configName = nameEdit.Text.Trim();
            if ( configName.Equals(string.Empty) )
            {
                sounds.PlayBeep(Brimeto.Solvarix.TypesAndEnums.SolvarixSoundType.Alert);
                toastManager.ShowToastShort(Resources.GetString(Resource.String.config_name) + " " + Resources.GetString(Resource.String.must_not_be_empty), ToastType.Info);
                return;
            }
            // The first checked option decides. Internal NTRIP passes through the bearer page only
            // when supportsGprs is set; external NTRIP and RTX open their own pages.
            if ( internalNtripRadio.Checked )
            {
                if ( supportsGprs ) ShowPage(Mode.Bearer);
                else ShowPage(Mode.NTRIPClient);
                return;
            }
            if ( externalNtripRadio.Checked )
            {
                ShowPage(Mode.External);
                return;
            }
            if ( rtxRadio.Checked )
            {
                ShowPage(Mode.CATALYST);
                return;
            }
            // SBAS needs no further page and is reported at once; its Intent carries no
            // "ServiceData".
            if ( sbasRadio.Checked )
            {
                ApplySbasParameters();
                if ( resultCallback != null )
                {
                    Intent intent = new Intent();
                    intent.PutExtra("ServiceNewName", configName);
                    intent.PutExtra("ServiceGDevType", (int)deviceCorrectionMode);
                    intent.PutExtra("ServiceCorrMode", (int)correctionMode);
                    resultCallback(serviceRequestCode, -1, intent);
                }
                else solvarix.SendNotification(Resources.GetString(Resource.String.gnsstoast), ToastType.Info);
                CloseDialog();
                return;
            }
            // Catalyst On Demand is also reported at once, with the RTX flag but without
            // "ServiceData".
            if ( catalystRadio.Checked )
            {
                ApplyCatalystParameters();
                if ( resultCallback != null )
                {
                    Intent intent = new Intent();
                    intent.PutExtra("ServiceNewName", configName);
                    intent.PutExtra("ServiceGDevType", (int)deviceCorrectionMode);
                    intent.PutExtra("ServiceCorrMode", (int)correctionMode);
                    intent.PutExtra("RTX_Internal", correctionParams.Parameter.RTX.UseInternal);
                    resultCallback(serviceRequestCode, -1, intent);
                }
                else solvarix.SendNotification(Resources.GetString(Resource.String.gnsstoast), ToastType.Info);
                CloseDialog();
                return;
            }
            // SaveRadioService reports the radio settings and dismisses the dialog before the
            // service page is set.
            if ( gnssBaseRadio.Checked )
            {
                SaveRadioService();
                ShowPage(Mode.Service);
            }
        }

        /// <summary>
        /// Open the table of the NTRIP casters
        /// </summary>
        private void OnCasterTableClick(object sender, EventArgs e)
        {
            // Changed user casters are written first, so the caster table reads the current file;
            // invalid host or port of an edited user caster keeps the table closed. The chosen
            // caster comes back through OnCasterSelected.
            try
            {
                if ( ! SaveUserCasters() ) return;
                var transaction = ParentFragmentManager.BeginTransaction();
                new NTRIPSettingsFragment( OnCasterSelected ).Show( transaction, "ntripCasterDialog" );
            }
            catch (Exception threx)
            {
                diagnostics.CommonDiagnostics(threx);
            }
        }

        /// <summary>
        /// Text of the host or port field has been changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnCasterTextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // Once set, the mark stays until ResetCasterEdited. Only changes while the field has
            // focus count, so text that code puts into an unfocused field does not mark the
            // caster.
            if ( casterEdited ) return;
            try
            {
                EditText editTextInput = sender as EditText;
                if ( editTextInput == null ) return;
                if ( ! casterEditLocked )
                {
                    if ( editTextInput.HasFocus )            // only input of the user counts
                    {
                        if ( ! editTextInput.Text.Equals( e.Text ) ) casterEdited = true;
                    }
                }
            }
            catch (Exception threx)
            {
                diagnostics.CommonDiagnostics(threx);
            }
        }

        /// <summary>
        /// Clears the edit mark after an edit has been taken over or dropped, as on a caster or
        /// page change.
        /// </summary>
        private void ResetCasterEdited()
        {
            casterEdited = false;
        }

        /// <summary>
        /// Take over host and port of a user defined caster
        /// </summary>
        private bool UpdateSelectedCaster()
        {
            // True when there is nothing to check: no valid selection, or a shipped caster, whose
            // fields are disabled. For a user caster each changed value is copied into the record
            // and marks the file for rewrite; for example, port "2101" edited to "2102" sets
            // PortNumber to "2102" and userCastersChanged to true.
            ResetCasterEdited();
            if ( selectedCasterIndex < 0 || selectedCasterIndex >= casters.Count ) return true;
            CasterRecord casterRecord = casters[ selectedCasterIndex ];
            if ( casterRecord == null || ! casterRecord.UserDefined ) return true;
            // Toasts appear only while internal NTRIP is the checked service.
            if ( ! IsValidHost( hostEdit, ntripSelected ) ) return false;
            if ( ! IsValidPort( portEdit, ntripSelected ) ) return false;
            if ( casterRecord.DomainIP != hostEdit.Text.Trim() )
            {
                casterRecord.DomainIP = hostEdit.Text.Trim();
                userCastersChanged = true;
            }
            if ( casterRecord.PortNumber != portEdit.Text.Trim() )
            {
                casterRecord.PortNumber = portEdit.Text.Trim();
                userCastersChanged = true;
            }
            return true;
        }

        /// <summary>
        /// Check the host (IP address or host name)
        /// </summary>
        /// <param name="edit"></param>
        /// <param name="showWarning"></param>
        private bool IsValidHost(EditText edit, bool showWarning)
        {
            string host = edit.Text.Trim();
            bool empty = String.IsNullOrEmpty( host );
            bool valid = true;
            if ( ! empty )
            {
                valid = SolvarixString.IsValidIPAddress( host );
                if ( ! valid ) valid = SolvarixString.IsValidHostname( host );
            }
            if ( ! empty && valid ) return true;
            if ( showWarning )
            {
                toastManager.ShowToastShort(Resources.GetString(Resource.String.penmaootherserverinvaid), ToastType.Info);
            }
            return false;
        }

        /// <summary>
        /// Check the port number
        /// </summary>
        /// <param name="edit"></param>
        /// <param name="showWarning"></param>
        private bool IsValidPort(EditText edit, bool showWarning)
        {
            // The port must be non-blank after trimming and pass isvalidint; no range of port
            // numbers is checked here.
            bool empty = String.IsNullOrEmpty( edit.Text.Trim() );
            bool valid = false;
            if ( ! empty ) valid = SolvarixStringExtension.isvalidint( edit.Text.Trim() );
            if ( ! empty && valid ) return true;
            if ( showWarning )
            {
                toastManager.ShowToastShort(Resources.GetString(Resource.String.gpsportinvalid), ToastType.Info);
            }
            return false;
        }

        /// <summary>
        /// Write the user defined casters to their file if they have been changed
        /// </summary>
        private bool SaveUserCasters()
        {
            // An invalid user caster stops the save with false; otherwise the file is written only
            // when something changed.
            bool result = UpdateSelectedCaster(); if ( ! result ) return false;
            if ( ! userCastersChanged ) return true;     // nothing has been changed
            userCastersChanged = false;
            List<string> userLines = new List<string>();
            // Walks backwards because AddCasters inserts each user caster at the front, reversing
            // their order; file lines A, B, C load as C, B, A before the shipped casters, and
            // walking from the end collects A, B, C again.
            int casterIndex = casters.Count - 1;
            while ( casterIndex >= 0 )
            {
                CasterRecord casterRecord = casters[ casterIndex ];
                if ( casterRecord != null && casterRecord.UserDefined ) userLines.Add( casterRecord.CasterLine() );
                casterIndex--;
            }
            // The user casters of other countries, left out of the list, follow as read (after the
            // listed ones, so a line of another country may move down the file).
            userLines.AddRange(otherUserCasterLines);
            // The user file is replaced by these lines.
            SolvarixString.WriteTextListToFile(UserCastersFilePath, userLines);
            return true;
        }

        /// <summary>
        /// Close the dialog
        /// </summary>
        private void CloseDialog()
        {
            // Resetting the mode first means that this instance starts on the service page if it
            // is shown again.
            currentMode = Mode.None;
            Dismiss();
        }

        /// <summary>
        /// A caster has been chosen in the caster table: fill the list and select it
        /// </summary>
        /// <param name="casterRecord"></param>
        private void OnCasterSelected(CasterRecord casterRecord)
        {
            // Reloads the lists, since the caster table may have changed the user file, then
            // rebuilds the spinner from casterNames.
            LoadCasters(ShowAllCasters);
            try
            {
                //Fill list
                casterSpinner.Adapter = new ArrayAdapter(Activity, Resource.Layout.support_simple_spinner_dropdown_item_90deg, casterNames);
                casterSpinner.Invalidate();
                // Casters are matched by their label "country - name", the form casterNames uses,
                // such as "XYZ - Example"; the first match wins.
                string casterName = casterRecord.CountryCode + " - " + casterRecord.CasterName;
                //Position to selected Caster
                if ( casters.Count > 0 )
                {
                    int selectedIndex = -1;
                    int casterIndex = 0;
                    foreach (CasterRecord caster in casters)
                    {
                        if ((caster.CountryCode + " - " + caster.CasterName).Equals(casterName))
                        {
                            selectedIndex = casterIndex;
                            break;
                        }
                        casterIndex++;
                    }
                    // When the position changes, the spinner's selection event lets
                    // OnCasterItemSelected fill host and port from the matched caster.
                    if ( selectedIndex >= 0 && selectedIndex < casterSpinner.Count ) casterSpinner.SetSelection( selectedIndex );
                }
                rootView.Invalidate();
                rootView.PostInvalidate();
            }
            catch (Exception threx)
            {
                diagnostics.CommonDiagnostics(threx);
            }
        }

        /// <summary>
        /// CommonName = Config Name
        /// </summary>
        private void UpdateConfigName()
        {
            // Every Apply method starts here, so the name in the field replaces any CommonName
            // loaded from the preferences or the receiver.
            correctionParams.Parameter.CommonName = configName = configNameEdit.Text.Trim();
        }

        /// <summary>
        /// Copy the NTRIP input into the configuration
        /// </summary>
        /// <param name="showWarning"></param>
        private bool ApplyNtripParameters(bool showWarning)
        {
            // User caster edits are checked and written first; a failure returns before anything
            // is copied.
            if ( ! SaveUserCasters() ) return false;
            UpdateConfigName();
            int selectedItemPosition = casterSpinner.SelectedItemPosition;
            GPS_CorrCombined_params parameter = correctionParams.Parameter;

            // Only internal NTRIP sets the modes here; for any other checked service the checks
            // below stay silent.
            if ( internalNtripRadio.Checked )
            {
                deviceCorrectionMode = GPS_CorrectionMode.GPRS;
                correctionMode = GpsCorrectionMode.INT;
                parameter.mode = GpsCorrectionMode.INT;
            }
            else
            {
                showWarning = false;
            }
            // Only copy if the indexing makes sense
            if ( selectedItemPosition >= 0 && selectedItemPosition < casterNames.Count
                && IsValidHost( hostEdit, showWarning ) && IsValidPort( portEdit, showWarning )
                && sourceTableButton.Text.Trim() != "" )
            {
                // Copying requires a caster position inside casterNames, a valid host and port,
                // and non-blank text on the sourcetable button, which shows the chosen mountpoint
                // or the fetch caption; otherwise nothing is copied and false is returned.
                parameter.NTRIP.CasterID = casterSpinner.SelectedItem.ToString();
                parameter.NTRIP.Host.Address = hostEdit.Text.Trim();
                parameter.NTRIP.Host.Port = portEdit.Text.Trim();
                parameter.NTRIP.UserID = ntripUserEdit.Text.Trim();
                parameter.NTRIP.Password = ntripPasswordEdit.Text.Trim();
                parameter.NTRIP.MountPoint = mountPoint;
                parameter.NTRIP.SendNMEA = sendNmea;
                // The phone bearer is used only when supportsGprs is set and the phone option is
                // checked; the value is mirrored into the top-level UseInternal.
                parameter.NTRIP.UseInternal = false;
                if ( supportsGprs )
                {
                    if ( phoneBearerRadio.Checked ) parameter.NTRIP.UseInternal = true;
                    else parameter.NTRIP.UseInternal = false;
                }
                parameter.UseInternal = parameter.NTRIP.UseInternal;
                parameter.NTRIP.Format = dataFormat;
                parameter.NTRIP.UseRTCMOnlineTransformation = rtcmOnlineCheckBox.Checked;
                parameter.NTRIP.UID1 = referenceFrameId;
                // UID2 joins name and epoch, for example "FRAME;2020.0"; if either part is empty,
                // UID2 is the empty string.
                parameter.NTRIP.UID2 = (!String.IsNullOrEmpty(referenceFrameName) && !String.IsNullOrEmpty(referenceFrameEpoch)) ? (referenceFrameName + ";" + referenceFrameEpoch) : string.Empty;
                return true;
            }
            // Reached with invalid input; for services other than internal NTRIP no warning is
            // shown.
            if ( showWarning )
            {
                solvarix.messx_SimpleWarning(Resources.GetString(Resource.String.gpomessageinvaliduserinput), "NTRIP Setup");
            }
            return false;
        }

        /// <summary>
        /// Copy the external receiver's host, port and format into the configuration; an invalid
        /// host or port stops the save.
        /// </summary>
        private bool ApplyExternalParameters(bool showWarning)
        {
            // The name is taken over even when the address check then fails. The modes come from
            // the earlier click on the external option; only address, port and format are copied
            // here.
            UpdateConfigName();
            if ( ! IsValidHost( externalHostEdit, showWarning ) || ! IsValidPort( externalPortEdit, showWarning ) ) return false;
            correctionParams.Parameter.NTRIP.Host.Address = externalHostEdit.Text.Trim();
            correctionParams.Parameter.NTRIP.Host.Port = externalPortEdit.Text.Trim();
            correctionParams.Parameter.NTRIP.Format = dataFormat;
            return true;
        }

        /// <summary>
        /// Copy the RTX selection into the configuration
        /// </summary>
        private void ApplyRtxParameters()
        {
            UpdateConfigName();
            // Like the other mode Apply methods, this acts only when its own option is checked;
            // for another service it just updates the name.
            if ( rtxRadio.Checked )
            {
                deviceCorrectionMode = GPS_CorrectionMode.RTX;
                correctionMode = GpsCorrectionMode.RTX;
                correctionParams.Parameter.mode = GpsCorrectionMode.RTX;
                // The internal or external choice of the RTX page sets both the top-level flag and
                // the RTX flag.
                correctionParams.Parameter.UseInternal = rtxInternalRadio.Checked;
                correctionParams.Parameter.RTX.UseInternal = rtxInternalRadio.Checked;
            }
        }

        /// <summary>
        /// Copy the SBAS selection into the configuration
        /// </summary>
        private void ApplySbasParameters()
        {
            UpdateConfigName();
            if ( sbasRadio.Checked )
            {
                deviceCorrectionMode = GPS_CorrectionMode.SBAS;
                correctionMode = GpsCorrectionMode.SBAS;
                correctionParams.Parameter.mode = GpsCorrectionMode.SBAS;
            }
        }

        /// <summary>
        /// Copy the Catalyst On Demand selection into the configuration
        /// </summary>
        private void ApplyCatalystParameters()
        {
            UpdateConfigName();
            if ( catalystRadio.Checked )
            {
                deviceCorrectionMode = GPS_CorrectionMode.BrimetoHub;
                correctionMode = GpsCorrectionMode.INT_CAT;
                correctionParams.Parameter.mode = GpsCorrectionMode.INT_CAT;
            }
        }

        /// <summary>
        /// Copy the GNSS base radio settings into the configuration
        /// </summary>
        private void ApplyRadioParameters()
        {
            UpdateConfigName();
            if ( gnssBaseRadio.Checked )
            {
                // Radio base correction uses device mode RADIO but configuration mode GPRS;
                // SetupServicePage maps GPRS back to the radio option when editing.
                deviceCorrectionMode = GPS_CorrectionMode.RADIO;
                correctionMode = GpsCorrectionMode.GPRS;
                correctionParams.Parameter.mode = GpsCorrectionMode.GPRS;
                // Only the internal radio type counts as internal use; type, channel and stream
                // come from LoadRadioSettings or the radio settings dialog.
                correctionParams.Parameter.RADIO.UseInternal = radioType == radiotype.Internal;
                correctionParams.Parameter.RADIO.radioType = radioType;
                correctionParams.Parameter.RADIO.channel = radioChannel;
                correctionParams.Parameter.RADIO.stream = streamType;
            }
        }

        /// <summary>
        /// Copy the bearer input into the bearer configuration
        /// </summary>
        private void ApplyBearerParameters()
        {
            // The views are looked up again here. The bearer texts are taken as typed, without
            // trimming or checks.
            UpdateConfigName();
            phoneBearerRadio = (RadioButton)rootView.FindViewById(Resource.Id.RB_useinternal);
            apnEdit = (EditText)rootView.FindViewById(Resource.Id.editTextSocketAPN);
            bearerParams.APN = apnEdit.Text;
            userIdEdit = (EditText)rootView.FindViewById(Resource.Id.editTextSocketUsername);
            bearerParams.UserID = userIdEdit.Text;
            passwordEdit = (EditText)rootView.FindViewById(Resource.Id.editTextSocketPassword);
            bearerParams.Password = passwordEdit.Text;
            pinEdit = (EditText)rootView.FindViewById(Resource.Id.editTextSocketPIN);
            bearerParams.Pin = pinEdit.Text;
            // The bearer choice also goes into NTRIP.UseInternal, which ApplyNtripParameters sets
            // again when the NTRIP page is saved.
            bool useInternal = phoneBearerRadio.Checked;
            correctionParams.Parameter.UseInternal = useInternal;
            correctionParams.Parameter.NTRIP.UseInternal = useInternal;
        }

        /// <summary>
        /// The page to (re)show: the one shown last, or the service choice for a new dialog.
        /// </summary>
        private Mode PageToShow()
        {
            // Returns the current mode as it stands; after CloseDialog that is None.
            return currentMode;
        }

        /// <summary>
        /// Switch between the service pages
        /// </summary>
        /// <param name="mode"></param>
        private void ShowPage(Mode mode)
        {
            // All five page sections are looked up on each call; each case shows one, hides the
            // others, sets the button texts and refills its page.
            View setupPage = rootView.FindViewById(Resource.Id.page_setup);
            View bearerPage = rootView.FindViewById(Resource.Id.page_bearer);
            View ntripPage = rootView.FindViewById(Resource.Id.page_ntrip);
            View rtxPage = rootView.FindViewById(Resource.Id.page_rtx);
            View externalPage = rootView.FindViewById(Resource.Id.page_external);
            try
            {
                switch (mode)
                {
                    case Mode.Bearer:
                        setupPage.Visibility = ViewStates.Gone;
                        bearerPage.Enabled = true;
                        bearerPage.Visibility = ViewStates.Visible;
                        ntripPage.Visibility = ViewStates.Gone;
                        rtxPage.Visibility = ViewStates.Gone;
                        externalPage.Visibility = ViewStates.Gone;
                        leftButton.Text = Resources.GetString(Resource.String.readystring);
                        rightButton.Text = Resources.GetString(Resource.String.next_button);
                        SetupBearerPage();
                        break;
                    case Mode.NTRIPClient:
                        setupPage.Visibility = ViewStates.Gone;
                        bearerPage.Visibility = ViewStates.Gone;
                        ntripPage.Enabled = true;
                        ntripPage.Visibility = ViewStates.Visible;
                        rtxPage.Visibility = ViewStates.Gone;
                        externalPage.Visibility = ViewStates.Gone;
                        leftButton.Text = Resources.GetString(Resource.String.readystring);
                        rightButton.Text = Resources.GetString(Resource.String.save_button);
                        LoadCasters(ShowAllCasters);
                        break;
                    case Mode.External:
                        setupPage.Visibility = ViewStates.Gone;
                        bearerPage.Visibility = ViewStates.Gone;
                        ntripPage.Visibility = ViewStates.Gone;
                        externalPage.Visibility = ViewStates.Visible;
                        externalPage.Enabled = true;
                        rtxPage.Visibility = ViewStates.Gone;
                        leftButton.Text = Resources.GetString(Resource.String.readystring);
                        rightButton.Text = Resources.GetString(Resource.String.save_button);
                        SetupExternalPage();
                        break;
                    case Mode.CATALYST:
                        setupPage.Visibility = ViewStates.Gone;
                        bearerPage.Visibility = ViewStates.Gone;
                        ntripPage.Visibility = ViewStates.Gone;
                        externalPage.Visibility = ViewStates.Gone;
                        rtxPage.Enabled = true;
                        rtxPage.Visibility = ViewStates.Visible;
                        leftButton.Text = Resources.GetString(Resource.String.readystring);
                        rightButton.Text = Resources.GetString(Resource.String.save_button);
                        SetupRtxPage();
                        break;
                    // On the service page the button texts are only replaced in edit mode,
                    // otherwise they stay as the last page or listener set them; the RTX status is
                    // refreshed here too.
                    case Mode.Service:
                        setupPage.Visibility = ViewStates.Visible;
                        bearerPage.Visibility = ViewStates.Gone;
                        ntripPage.Visibility = ViewStates.Gone;
                        externalPage.Visibility = ViewStates.Gone;
                        rtxPage.Visibility = ViewStates.Gone;
                        if (editMode)
                        {
                            leftButton.Text = Resources.GetString(Resource.String.readystring);
                            rightButton.Text = Resources.GetString(Resource.String.save_button);
                        }
                        SetupRtxPage();
                        break;
                    // None, Setup and any other value show the service selection page.
                    default:
                        setupPage.Enabled = true;
                        setupPage.Visibility = ViewStates.Visible;
                        bearerPage.Visibility = ViewStates.Gone;
                        ntripPage.Visibility = ViewStates.Gone;
                        rtxPage.Visibility = ViewStates.Gone;
                        externalPage.Visibility = ViewStates.Gone;
                        leftButton.Text = Resources.GetString(Resource.String.readystring);
                        rightButton.Text = Resources.GetString(Resource.String.next_button);
                        SetupServicePage();
                        break;
                }
                // The mode changes only after the switch worked; an exception is logged and the
                // previous mode kept.
                currentMode = mode;
                rootView.Invalidate();
            }
            catch (Exception threx)
            {
                diagnostics.CommonDiagnostics(threx);
            }
        }

        /// <summary>
        /// Fill the page of the external receiver
        /// </summary>
        private void SetupExternalPage()
        {
            // Filled from the same NTRIP host fields that the internal NTRIP page uses.
            externalHostEdit.Text = correctionParams.Parameter.NTRIP.Host.Address;
            externalPortEdit.Text = correctionParams.Parameter.NTRIP.Host.Port;
            // Fixed list of offered formats; its order gives the indexes below.
            List<string> formats = new List<string>() { "CMR+", "CMRX", "RTCM30" };
            formatSpinner.Adapter = new ArrayAdapter(Activity, Resource.Layout.support_simple_spinner_dropdown_item_90deg, formats);
            formatSpinner.Invalidate();
            string format = dataFormat;
            int index;
            // "CMRX" selects index 1, while "Auto", "" or any other value selects RTCM30 at index
            // 2; when the spinner reports the selection, OnFormatSelected stores that item in
            // dataFormat.
            if (format == "CMR+") index = 0;
            else if (format == "CMRX") index = 1;
            else index = 2;
            formatSpinner.SetSelection(index);
        }

        /// <summary>
        /// Put Catalyst On Demand on top of the service options and select it
        /// </summary>
        /// <param name="group"></param>
        private void ArrangeCatalystOptions(RadioGroup group)
        {
            // Runs on each SetupServicePage call while Catalyst is supported.
            if (group == null) return;
            if (rtxRadio != null) rtxRadio.Visibility = ViewStates.Gone;
            // The group is emptied and the seven options added back in a fixed order with Catalyst
            // first, already checked; the RTX option stays in the group but hidden.
            group.RemoveAllViews();
            if (catalystRadio != null) catalystRadio.Checked = true;
            if (internalNtripRadio != null) internalNtripRadio.Checked = false;
            if (externalNtripRadio != null) externalNtripRadio.Checked = false;
            if (catalystRadio != null) group.AddView(catalystRadio);
            if (sbasRadio != null) group.AddView(sbasRadio);
            if (rtxRadio != null) group.AddView(rtxRadio);
            if (gnssBaseRadio != null) group.AddView(gnssBaseRadio);
            if (externalRtbRadio != null) group.AddView(externalRtbRadio);
            if (internalNtripRadio != null) group.AddView(internalNtripRadio);
            if (externalNtripRadio != null) group.AddView(externalNtripRadio);
        }

        /// <summary>
        /// Fill the main page: only the services supported by the receiver are shown
        /// </summary>
        private void SetupServicePage()
        {
            // All options are hidden first and then shown by the receiver's support flags; without
            // a receiver all stay hidden.
            RadioGroup serviceGroup = (RadioGroup)rootView.FindViewById(Resource.Id.radiogroup_service);
            internalNtripRadio = rootView.FindViewById<RadioButton>(Resource.Id.NTRIP_RTK_InternalRcvr);
            if (internalNtripRadio != null) internalNtripRadio.Visibility = ViewStates.Gone;
            externalNtripRadio = rootView.FindViewById<RadioButton>(Resource.Id.NTRIP_RTK_ExternalRcvr);
            if (externalNtripRadio != null) externalNtripRadio.Visibility = ViewStates.Gone;
            externalRtbRadio = rootView.FindViewById<RadioButton>(Resource.Id.RB_rtk_external_nfd);
            if (externalRtbRadio != null) externalRtbRadio.Visibility = ViewStates.Gone;
            gnssBaseRadio = rootView.FindViewById<RadioButton>(Resource.Id.RB_internalGPRS);
            if (gnssBaseRadio != null) gnssBaseRadio.Visibility = ViewStates.Gone;
            rtxRadio = rootView.FindViewById<RadioButton>(Resource.Id.RB_internalRTX);
            if (rtxRadio != null) rtxRadio.Visibility = ViewStates.Gone;
            sbasRadio = rootView.FindViewById<RadioButton>(Resource.Id.gnssbase);
            if (sbasRadio != null) sbasRadio.Visibility = ViewStates.Gone;
            catalystRadio = rootView.FindViewById<RadioButton>(Resource.Id.cat_ondemand);
            if (catalystRadio != null) catalystRadio.Visibility = ViewStates.Gone;
            configNameEdit = (EditText)rootView.FindViewById(Resource.Id.GPSINT_CommonName);

            if (solvarix.GNSSUnit != null)
            {
                // Either GPRS flag shows both NTRIP options, while the bearer page needs both
                // flags through supportsGprs.
                if (solvarix.GNSSUnit.supportsGPRS || solvarix.GNSSUnit.supportsGPRSExternal)
                {
                    if (internalNtripRadio != null) internalNtripRadio.Visibility = ViewStates.Visible;
                    if (externalNtripRadio != null) externalNtripRadio.Visibility = ViewStates.Visible;
                }
                if (solvarix.GNSSUnit.supportsRTX)
                {
                    if (rtxRadio != null) rtxRadio.Visibility = ViewStates.Visible;
                }
                if (solvarix.GNSSUnit.supportsSBAS)
                {
                    if (sbasRadio != null) sbasRadio.Visibility = ViewStates.Visible;
                }
                // With Catalyst support, ArrangeCatalystOptions hides RTX again even if
                // supportsRTX showed it, and checks Catalyst.
                if (solvarix.GNSSUnit.supportsCatalyst)
                {
                    if (catalystRadio != null) catalystRadio.Visibility = ViewStates.Visible;
                    ArrangeCatalystOptions(serviceGroup);
                }
                if (solvarix.GNSSUnit.supportsRADIO)
                {
                    if (gnssBaseRadio != null) gnssBaseRadio.Visibility = ViewStates.Visible;
                }
            }
            // In edit mode the check set above is cleared and the option of the loaded mode is
            // checked; a mode without a case here, such as RTB_EXT, leaves no option checked.
            if (editMode)
            {
                serviceGroup.ClearCheck();
                configNameEdit.Text = correctionParams.Parameter.CommonName;
                switch (correctionParams.Parameter.mode)
                {
                    case GpsCorrectionMode.INT:
                        if (internalNtripRadio != null) internalNtripRadio.Checked = true;
                        break;
                    case GpsCorrectionMode.GPRS:
                        if (gnssBaseRadio != null) gnssBaseRadio.Checked = true;
                        break;
                    case GpsCorrectionMode.SBAS:
                        if (sbasRadio != null) sbasRadio.Checked = true;
                        break;
                    case GpsCorrectionMode.RTX:
                        if (rtxRadio != null) rtxRadio.Checked = true;
                        break;
                    case GpsCorrectionMode.INT_CAT:
                        if (catalystRadio != null) catalystRadio.Checked = true;
                        break;
                    case GpsCorrectionMode.EXT:
                        if (externalNtripRadio != null) externalNtripRadio.Checked = true;
                        break;
                }
            }
            // The Catalyst start and radio settings buttons show only when their option is both
            // supported and checked.
            if (startCatalystButton != null) startCatalystButton.Visibility = ViewStates.Gone;
            if (solvarix.GNSSUnit != null && solvarix.GNSSUnit.supportsCatalyst && startCatalystButton != null
                && catalystRadio != null && catalystRadio.Checked)
            {
                startCatalystButton.Visibility = ViewStates.Visible;
            }
            if (radioSettingsButton != null) radioSettingsButton.Visibility = ViewStates.Gone;
            if (solvarix.GNSSUnit != null && solvarix.GNSSUnit.supportsRADIO && radioSettingsButton != null
                && gnssBaseRadio != null && gnssBaseRadio.Checked)
            {
                radioSettingsButton.Visibility = ViewStates.Visible;
            }
            // A new listener replaces the previous one on each call and adapts the button texts
            // when the check changes.
            serviceGroup.SetOnCheckedChangeListener(new ServiceCheckedChangeListener());
        }

        /// <summary>
        /// A service option on the main page has been clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnServiceRadioClick(object sender, EventArgs e)
        {
            // Applies a clicked option at once: the modes are set, and the right button reads Next
            // for services with a further page and Save for those reported directly. Both extra
            // buttons are hidden first and shown again only for their own option.
            startCatalystButton.Visibility = ViewStates.Gone;
            radioSettingsButton.Visibility = ViewStates.Gone;
            if ( internalNtripRadio.Checked )              // internal receiver, NTRIP
            {
                rightButton.Text = Resources.GetString( Resource.String.next_button );
                deviceCorrectionMode = GPS_CorrectionMode.GPRS;
                correctionMode = GpsCorrectionMode.INT;
                correctionParams.Parameter.mode = GpsCorrectionMode.INT;
                return;
            }
            if ( externalNtripRadio.Checked )              // external receiver, NTRIP
            {
                rightButton.Text = Resources.GetString(Resource.String.next_button);
                deviceCorrectionMode = GPS_CorrectionMode.GPRS;
                correctionMode = GpsCorrectionMode.EXT;
                correctionParams.Parameter.mode = GpsCorrectionMode.EXT;
                return;
            }
            if ( externalRtbRadio.Checked )
            {
                rightButton.Text = Resources.GetString( Resource.String.next_button );
                deviceCorrectionMode = GPS_CorrectionMode.none;
                correctionMode = GpsCorrectionMode.RTB_EXT;
                correctionParams.Parameter.mode = GpsCorrectionMode.RTB_EXT;
                return;
            }
            if ( rtxRadio.Checked )
            {
                rightButton.Text = Resources.GetString( Resource.String.next_button );
                deviceCorrectionMode = GPS_CorrectionMode.RTX;
                correctionMode = GpsCorrectionMode.RTX;
                correctionParams.Parameter.mode = GpsCorrectionMode.RTX;
                return;
            }
            // Catalyst is saved directly and offers the button that starts the Catalyst app.
            if ( catalystRadio.Checked )     // Catalyst On Demand
            {
                rightButton.Text = Resources.GetString( Resource.String.save_button );
                deviceCorrectionMode = GPS_CorrectionMode.BrimetoHub;
                correctionMode = GpsCorrectionMode.INT_CAT;
                correctionParams.Parameter.mode = GpsCorrectionMode.INT_CAT;
                startCatalystButton.Visibility = ViewStates.Visible;
                return;
            }
            if ( sbasRadio.Checked )
            {
                rightButton.Text = Resources.GetString( Resource.String.save_button );
                deviceCorrectionMode = GPS_CorrectionMode.SBAS;
                correctionMode = GpsCorrectionMode.SBAS;
                correctionParams.Parameter.mode = GpsCorrectionMode.SBAS;
                return;
            }
            // Radio base uses device mode RADIO with configuration mode GPRS, as in
            // ApplyRadioParameters.
            if ( gnssBaseRadio.Checked )     // GNSS Base correction by radio
            {
                rightButton.Text = Resources.GetString( Resource.String.save_button );
                deviceCorrectionMode = GPS_CorrectionMode.RADIO;
                correctionMode = GpsCorrectionMode.GPRS;
                correctionParams.Parameter.mode = GpsCorrectionMode.GPRS;
                radioSettingsButton.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Fill the RTX page: use and licence status
        /// </summary>
        private void SetupRtxPage()
        {
            // The internal or external choice follows the loaded RTX flag.
            TextView statusCaption = rootView.FindViewById<TextView>(Resource.Id.caption_rtx_status);
            TextView keyCaption = rootView.FindViewById<TextView>(Resource.Id.caption_rtx_key);
            catStatusText = (TextView)rootView.FindViewById(Resource.Id.CAT_KeyStatus);
            catKeyEdit = (EditText)rootView.FindViewById(Resource.Id.CAT_keyCode);
            applyCatButton = (Button)rootView.FindViewById(Resource.Id.ApplyCAT_Code);
            rtxInternalRadio = rootView.FindViewById<RadioButton>(Resource.Id.RB_rtx_internal);
            rtxExternalRadio = rootView.FindViewById<RadioButton>(Resource.Id.RB_rtx_external);
            if (correctionParams.Parameter.RTX.UseInternal)
            {
                if (rtxInternalRadio != null) rtxInternalRadio.Checked = true;
            }
            else
            {
                if (rtxExternalRadio != null) rtxExternalRadio.Checked = true;
            }
            // The status, key field and apply button show only while the receiver runs. The first
            // subscription whose name contains "rtx" in any letter case gives the licence end
            // date; if none matches, the status text stays as it was.
            if (solvarix.GNSSUnit != null && solvarix.GNSSUnit.Running)
            {
                if (statusCaption != null) statusCaption.Visibility = ViewStates.Visible;
                if (keyCaption != null) keyCaption.Visibility = ViewStates.Visible;
                catStatusText.Visibility = ViewStates.Visible;
                catKeyEdit.Visibility = ViewStates.Visible;
                applyCatButton.Visibility = ViewStates.Visible;
                foreach (var subscription in solvarix.GNSSUnit.deviceInfo.Subscriptions)
                {
                    if (subscription.Name.ToLower().Contains("rtx"))
                    {
                        ShowLicenceStatus(subscription.DateEnd);
                        return;
                    }
                }
                return;
            }
            // Without a running receiver the licence part of the page is hidden.
            if (statusCaption != null) statusCaption.Visibility = ViewStates.Gone;
            if (keyCaption != null) keyCaption.Visibility = ViewStates.Gone;
            catStatusText.Visibility = ViewStates.Gone;
            catKeyEdit.Visibility = ViewStates.Gone;
            applyCatButton.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// Take over the radio settings of the configuration
        /// </summary>
        private void LoadRadioSettings()
        {
            // Copies the radio settings into fields, which the radio settings dialog starts from
            // and ApplyRadioParameters writes back.
            radioType = correctionParams.Parameter.RADIO.radioType;
            radioChannel = correctionParams.Parameter.RADIO.channel;
            streamType = correctionParams.Parameter.RADIO.stream;
        }

        /// <summary>
        /// Start Catalyst
        /// </summary>
        private void OnStartCatalystClick(object sender, EventArgs e)
        {
            //Start catalyst only if catalyst is the active service
            if (catalystRadio == null || !catalystRadio.Checked) return;
            // The Catalyst app is started through an implicit Intent with its action string; if no
            // app handles it, Android throws and the catch logs the error and notifies the user.
            // The result arrives in OnActivityResult with CatalystRequestCode.
            try
            {
                //Log
                diagnostics.CommonEvent("Start_CAT_OnDemand", null);

                //TMC Start
                Intent intent = new Intent("com.brimeto.tmm.ONDEMAND");
                StartActivityForResult(intent, CatalystRequestCode);
            }
            catch (Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "OnStartCatalystOnDemand: app <com.brimeto.tmm> not installed");
                solvarix.SendNotification(Resources.GetString(Resource.String.error_appstart_tmmobile), ToastType.Error);
            }
        }

        /// <summary>
        /// Open the settings of the GNSS base radio
        /// </summary> 
        private void OnRadioSettingsClick(object sender, EventArgs e)
        {
            // Subscribing before the radio dialog opens ensures its result message is received;
            // the handler unsubscribes on the first result.
            if ( gnssBaseRadio == null || ! gnssBaseRadio.Checked ) return;
            Xamarin.Forms.MessagingCenter.Subscribe<GnssBaseCorrectionViewModel, GnssBaseCorrectionResult>(this, "GnssBaseCorrectionResult", OnGnssBaseCorrectionResult);
            var transaction = Activity.SupportFragmentManager.BeginTransaction();
            GnssBaseCorrectionsDialog gnssBaseCorrectionsDialog = new GnssBaseCorrectionsDialog();
            // The radio dialog starts from the current type, channel and stream.
            gnssBaseCorrectionsDialog.SetCurrentRadioCorrectionSettings(radioType, radioChannel, streamType, false);
            gnssBaseCorrectionsDialog.Show(transaction, "GNSSService_Chooser");
        }

        private void OnGnssBaseCorrectionResult(object sender, GnssBaseCorrectionResult result)
        {
            // Unsubscribes first, so each opening of the radio dialog delivers at most one result;
            // a null result keeps the old settings, a valid one is stored and the service page
            // shown again.
            Xamarin.Forms.MessagingCenter.Unsubscribe<GnssBaseCorrectionViewModel, GnssBaseCorrectionResult>(this, "GnssBaseCorrectionResult");
            if ( result == null ) return;
            radioType = result.RadioType;
            radioChannel = result.ChannelNumber;
            streamType = result.StreamType;
            ShowPage(Mode.Service);
        }

        /// <summary>
        /// Send the subscription unlock code to the receiver
        /// </summary>
        private void OnApplyCatCodeClick(object sender, EventArgs e)
        {
            // Unlocking needs a running receiver; otherwise only the failed status is shown.
            if ( solvarix.GNSSUnit == null || ! solvarix.GNSSUnit.Running )
            {
                catStatusText.Text = Resources.GetString(Resource.String.cat_unlock_failed);
                return;
            }
            string code = catKeyEdit.Text.Trim();
            DateTime dateEnd = default;
            // On success the receiver gives the licence end date; the GNSS is then stopped and the
            // user is asked to restart the receiver.
            if ( ! solvarix.GNSSUnit.SendSubscriptionUnlockCode(code, out dateEnd) )
            {
                catStatusText.Text = Resources.GetString(Resource.String.cat_unlock_failed);
                return;
            }
            ShowLicenceStatus(dateEnd);
            solvarix.GNSSUnit.StopGPS(false);
            solvarix.messx_SimpleWarning(Resources.GetString(Resource.String.restart_receiver) + " GNSS", Resources.GetString(Resource.String.cat_messagetitle));
        }

        /// <summary>
        /// Show the state of the licence
        /// </summary>
        private void ShowLicenceStatus(DateTime dateEnd)
        {
            // DateTime.MinValue means no licence; otherwise the date is compared with local now,
            // so an end date yesterday shows expired with the date and one next month shows valid.
            if ( dateEnd == DateTime.MinValue )
            {
                catStatusText.Text = Resources.GetString(Resource.String.licence_none);
                return;
            }
            if ( dateEnd < DateTime.Now ) catStatusText.Text = Resources.GetString(Resource.String.licence_expired) + ": " + dateEnd.ToShortDateString();
            else catStatusText.Text = Resources.GetString(Resource.String.licence_valid) + ": " + dateEnd.ToShortDateString();
        }

        /// <summary>
        /// Fill the bearer page
        /// </summary>
        private void SetupBearerPage()
        {
            // Fills the bearer fields from bearerParams.
            RadioGroup bearerGroup = (RadioGroup)rootView.FindViewById(Resource.Id.radiogroup_bearer);
            otherBearerRadio = (RadioButton)rootView.FindViewById(Resource.Id.RB_useother);
            phoneBearerRadio = (RadioButton)rootView.FindViewById(Resource.Id.RB_useinternal);
            apnEdit = (EditText)rootView.FindViewById(Resource.Id.editTextSocketAPN);
            apnEdit.Text = bearerParams.APN;
            userIdEdit = (EditText)rootView.FindViewById(Resource.Id.editTextSocketUsername);
            userIdEdit.Text = bearerParams.UserID;
            passwordEdit = (EditText)rootView.FindViewById(Resource.Id.editTextSocketPassword);
            passwordEdit.Text = bearerParams.Password;
            pinEdit = (EditText)rootView.FindViewById(Resource.Id.editTextSocketPIN);
            pinEdit.Text = bearerParams.Pin;
            // The check is cleared before the listener is attached and the stored choice set
            // afterwards, so the listener sees the final choice and shows or hides the credentials
            // to match.
            bearerGroup.ClearCheck();
            bearerGroup.SetOnCheckedChangeListener(new BearerCheckedChangeListener());
            otherBearerRadio.Checked = !correctionParams.Parameter.NTRIP.UseInternal;
            phoneBearerRadio.Checked = correctionParams.Parameter.NTRIP.UseInternal;
        }

        /// <summary>
        /// Show the GPRS bearer presets
        /// </summary>
        private void OnBearerPresetsClick(object sender, EventArgs e)
        {
            // Presets are read anew from "Bearers.txt" in the NTRIP folder on each click.
            bearerPresets.Clear();
            List<string> lines = new List<string>();
            List<string> fields = new List<string>();
            List<string> providers = new List<string>();
            string path = Path.Combine(folderProvider.NtripDir, "Bearers.txt");
            // Reading happens outside the try, so only parsing failures below get the warning.
            SolvarixStringExtension.ReadTextListFromFile( path, ref lines );
            try
            {
                foreach ( string text in lines )
                {
                    if ( text.Length > 0 )
                    { 
                        fields.Clear();
                        SolvarixString.SplitLineTextAtCommas( text, ref fields );
                        // A line needs at least six comma separated fields to become a preset;
                        // shorter lines are skipped.
                        if ( fields.Count <= 5 ) continue;
                        // Preset and provider name are added together, keeping both lists in the
                        // same order.
                        gprsconfig gprsconfig = new gprsconfig( ref fields );
                        bearerPresets.Add( gprsconfig );
                        providers.Add( gprsconfig.provider );
                    }
                }
            }
            catch ( Exception ex )
            {
                // Any parsing failure drops the whole list and shows the file path with the error
                // message.
                solvarix.messx_SimpleWarning(Resources.GetString(Resource.String.gpoinfomessagebearerfailure) + " " + path + " " + Resources.GetString(Resource.String.gpoinfomessagebearerfailure2) + " " + ex.Message, "GPRS Bearer Presets");
                return;
            }
            AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
            builder.SetTitle (Resources.GetString(Resource.String.gpo_ipp_button_cap));
            builder.SetItems( providers.ToArray(), OnBearerPresetSelected );
            ConnectControlHelper.AlertDialogTitleDividerHelper(builder.Show());
        }

        /// <summary>
        /// A bearer preset has been chosen: take over its values
        /// </summary>
        private void OnBearerPresetSelected(object sender, DialogClickEventArgs e)
        {
            // Out-of-range indexes are ignored; the preset's values go into bearerParams and into
            // the visible fields.
            int which = e.Which;
            if ( which < 0 || which >= bearerPresets.Count ) return;
            bearerParams.APN = bearerPresets[which].apn;
            bearerParams.UserID = bearerPresets[which].userid;
            bearerParams.Password = bearerPresets[which].password;
            bearerParams.Pin = bearerPresets[which].pin;
            apnEdit.Text = bearerParams.APN;
            userIdEdit.Text = bearerParams.UserID;
            passwordEdit.Text = bearerParams.Password;
            pinEdit.Text = bearerParams.Pin;
        }

        /// <summary>
        /// NTRIP sourcetable -Button clicked
        /// </summary>
        private void OnSourceTableClick(object sender, EventArgs e)
        {
            // Host and port are taken from the fields first, so the fetch uses what is shown,
            // including unsaved edits.
            StoreHostAndPort();
            sourceTable = GetSourceTable( correctionParams.Parameter.NTRIP.Host.Address, correctionParams.Parameter.NTRIP.Host.Port );
            if ( sourceTable == null ) return;
            ResetCasterEdited();
            // if sourcetable is active show a separate alert dialog box for datastream choice
            if ( ! sourceTable.ManualOverride )
            {
                // A table in manual override mode shows no list; otherwise the user picks a
                // datastream by its mountpoint.
                AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
                builder.SetTitle(Resources.GetString(Resource.String.ntripcasterdatastreamlist));
                builder.SetItems( sourceTable.DataStreams.Select(datastream => datastream.MountPoint).ToArray(), OnDataStreamSelected );
                ConnectControlHelper.AlertDialogTitleDividerHelper(builder.Show());
            }
        }

        /// <summary>
        /// A datastream has been chosen: take over mountpoint, format and reference frame
        /// </summary>
        private void OnDataStreamSelected(object sender, DialogClickEventArgs e)
        {
            // Out-of-range choices are ignored. The button then shows the mountpoint, the
            // non-blank text that ApplyNtripParameters requires.
            int which = e.Which;
            if ( which < 0 || which >= sourceTable.DataStreams.Count ) return;
            SourceTable.NTRIPDataStream dataStream = sourceTable.DataStreams[which];
            Button button = (Button)rootView.FindViewById(Resource.Id.NTRIPcasterFetchSourcetable);
            button.Text = dataStream.MountPoint;
            mountPoint = dataStream.MountPoint;
            // Any non-zero NMEA value means NMEA is sent; a known data format is taken as given,
            // an unknown one becomes "Auto".
            sendNmea = dataStream.NMEA != 0;
            if ( dataStream.DataFormat != SourceTable.DataFormatType.Unknown ) dataFormat = dataStream.Format;
            else dataFormat = "Auto";
            // The "REF" text check avoids parsing Misc fields that are not reference frame JSON. A
            // Misc field that contains "REF" but is not valid JSON is free text and carries no
            // reference frame.
            if ( String.IsNullOrEmpty(dataStream.Misc) || ! dataStream.Misc.Contains("REF") ) return;
            // For example, Misc {"REF":{"NAME":"FRAME","ID":"7","EPOCH":"2020.0"}} gives id "7",
            // name "FRAME" and epoch "2020.0", and the button shows the mountpoint followed by
            // "(FRAME - 2020.0)" on a new line.
            NtripReferenceFrameData ntripReferenceFrameData;
            try { ntripReferenceFrameData = JsonConvert.DeserializeObject<NtripReferenceFrameData>(dataStream.Misc); }
            catch ( JsonException ) { return; }
            // JSON without a REF object leaves the previous reference frame values.
            if ( ntripReferenceFrameData?.Ref == null ) return;
            referenceFrameId = ntripReferenceFrameData.Ref.Id;
            referenceFrameEpoch = ntripReferenceFrameData.Ref.Epoch;
            referenceFrameName = ntripReferenceFrameData.Ref.Name;
            button.Text = button.Text + "\n(" + referenceFrameName + " - " + ntripReferenceFrameData.Ref.Epoch + ")";
        }

        /// <summary>
        /// Fetch the sourcetable of a caster
        /// </summary>
        private SourceTable GetSourceTable(string host, string port)
        {
            // Returns null in four cases, each with its own warning: no internet, an exception, no
            // table, or a table without datastreams.
            SourceTable table = null;
            bool showError = true;
            try
            {
                if (Xamarin.Essentials.Connectivity.NetworkAccess != Xamarin.Essentials.NetworkAccess.Internet)
                {
                    solvarix.messx_SimpleWarning(Resources.GetString(Resource.String.no_internet), Resources.GetString(Resource.String.ntrip_sourcetable_title));
                    return null;
                }
                // The table is fetched without credentials.
                table = internet.GetSourceTable(host, port, "", "");
            }
            catch (Exception ex)
            {
                // Clearing showError stops a second warning about an empty table after the
                // exception message.
                showError = false;
                solvarix.messx_SimpleWarning(Resources.GetString(Resource.String.sourcetable_error) + ex.Message, "NTRIP Sourcetable");
                table = null;
            }
            if (table == null && showError)
            {
                solvarix.messx_SimpleWarning(Resources.GetString(Resource.String.sourcetable_empty), Resources.GetString(Resource.String.ntrip_sourcetable_title));
            }
            if (table != null && table.DataStreams.Count < 1)
            {
                solvarix.messx_SimpleWarning(Resources.GetString(Resource.String.sourcetable_nostreams), Resources.GetString(Resource.String.ntrip_sourcetable_title));
                table = null;
            }
            return table;
        }

        private void OnFormatSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // Stores the text of the chosen format item.
            Spinner spinner = (Spinner)sender;
            dataFormat = (string)spinner.GetItemAtPosition(e.Position);
        }

        /// <summary>
        /// A caster has been selected in the list
        /// </summary>
        private void OnCasterItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
            // If the user caster being left has invalid edits, the spinner moves back to it and
            // the selection event this causes is ignored, so the edits stay in place.
            if ( casterEdited && ! UpdateSelectedCaster() )
            {
                // the input is invalid: stay on the edited caster
                ignoreNextSelection = true;
                if ( casterSpinner != null ) casterSpinner.SetSelection(selectedCasterIndex);
                return;
            }
            // Consumes the single event caused by the move back above.
            if ( ignoreNextSelection )
            {
                ignoreNextSelection = false;
                return;
            }
            selectedCasterIndex = e.Position;
            if ( selectedCasterIndex < 0 || selectedCasterIndex >= casters.Count ) return;
            CasterRecord casterRecord = casters[selectedCasterIndex];
            // Spaces are removed from the host, so " ex ample.org " becomes "example.org"; only
            // user casters can be edited, and a shipped caster clears any edit mark.
            hostEdit.Text = casterRecord.DomainIP.Trim().Replace(" ", "");
            hostEdit.Invalidate();
            hostEdit.Enabled = casterRecord.UserDefined;
            portEdit.Text = casterRecord.PortNumber.Trim();
            portEdit.Enabled = casterRecord.UserDefined;
            StoreHostAndPort();
            if ( ! casterRecord.UserDefined ) ResetCasterEdited();
        }

        private void StoreHostAndPort()
        {
            // Copied as shown, without trimming; ApplyNtripParameters later stores trimmed values.
            correctionParams.Parameter.NTRIP.Host.Address = hostEdit.Text;
            correctionParams.Parameter.NTRIP.Host.Port = portEdit.Text;
        }

        /// <summary>
        /// Read the casters and the user defined casters
        /// </summary>
        /// <param name="showAll">false: only the casters of the current country</param>
        private void LoadCasters(bool showAll)
        {
            // Rebuilds casters and the kept lines of other countries from both files on each call.
            casters.Clear();
            otherUserCasterLines.Clear();
            RTKServiceFilter filter = new RTKServiceFilter();
            var applicationManager = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager;
            // The country is the GeoIP code converted to three letters; if none is found, every
            // caster is shown.
            string countryCode = filter.ThreeLettersISOCountryCode(applicationManager?.GeoIP?.country_code);
            if ( String.IsNullOrEmpty(countryCode) ) showAll = true;
            List<string> lines = SolvarixStringExtension.ReadTextListFromFile(CastersFilePath);
            List<string> userLines = SolvarixStringExtension.ReadTextListFromFile(UserCastersFilePath);
            try
            {
                // Each file is parsed in its own try, so a failure in one does not stop the other,
                // and casters added before the failure stay.
                AddCasters(countryCode, lines, false, showAll);
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
                solvarix.messx_SimpleWarning(Resources.GetString(Resource.String.gpoinfomessagebearerfailure) + " " + CastersFilePath + " " + Resources.GetString(Resource.String.gpoinfomessagebearerfailure2) + " " + ex.Message, "NTRIP Casters Error");
            }
            // Only the shipped casters are sorted, by CasterRecord's own ordering; the user
            // casters are inserted ahead of them afterwards.
            casters.Sort();
            try
            {
                AddCasters(countryCode, userLines, true, showAll);
            }
            catch (Exception ex)
            {
                diagnostics.GNSSDiagnostics(ex, "");
                solvarix.messx_SimpleWarning(Resources.GetString(Resource.String.gpoinfomessagebearerfailure) + " " + UserCastersFilePath + " " + Resources.GetString(Resource.String.gpoinfomessagebearerfailure2) + " " + ex.Message, "NTRIP Casters Error");
            }
            // With no casters at all the spinner labels keep their previous entries.
            if ( ! casters.Any() ) return;
            casterNames.Clear();
            casterNames.AddRange(casters.Select(caster => caster.CountryCode + " - " + caster.CasterName).ToList());
        }

        /// <summary>
        /// Add the casters ("CAS" lines) of a file
        /// </summary>
        private void AddCasters(string countryCode, List<string> lines, bool userDefined, bool showAll)
        {
            // A caster line is semicolon separated, starts with "CAS" and has at least ten fields;
            // the tag is removed and the rest builds the record.
            List<string> fields = new List<string>();
            foreach (string line in lines.Where(text => text.Length > 0))
            {
                fields.Clear();
                SolvarixString.SplitLineTextAtSemicolon(line, ref fields);
                if (fields.Count < 10 || !string.Equals(fields[0], "CAS")) continue;
                fields.RemoveAt(0);
                CasterRecord casterRecord = new CasterRecord(ref fields);
                // Records without a caster name are skipped.
                if (string.IsNullOrEmpty(casterRecord.CasterName)) continue;
                casterRecord.UserDefined = userDefined;
                // An empty country code becomes "???", which is also what the spinner label shows.
                if (casterRecord.CountryCode == "") casterRecord.CountryCode = "???";
                if (showAll || casterRecord.CountryCode.Equals(countryCode))
                {
                    // Each user caster is inserted at the front; user lines filtered out by
                    // country are kept as read so SaveUserCasters can write them back.
                    if (userDefined) casters.Insert(0, casterRecord);
                    else casters.Add(casterRecord);
                }
                else if (userDefined) otherUserCasterLines.Add(line);
            }
        }

        private bool IsSelectedCaster(CasterRecord casterRecord)
        {
            // True when the record's label equals the CasterID that ApplyNtripParameters stored
            // from the spinner's selected label.
            return string.Equals(casterRecord.CountryCode + " - " + casterRecord.CasterName, correctionParams.Parameter.NTRIP.CasterID);
        }

        private void CheckShowAllCasters()
        {
            // If the box was unchecked, the change fires CheckedChange, so OnShowAllCastersChanged
            // stores the preference and reloads all casters.
            showAllCastersCheckBox.Checked = true;
        }

        /// <summary>
        /// Shows the credentials of the bearer only if another bearer than the phone is used
        /// </summary>
        private class BearerCheckedChangeListener : Java.Lang.Object, RadioGroup.IOnCheckedChangeListener
        {
            /// <summary>
            /// Has no outer instance and works through the static bearerCredentialsLayout set in
            /// OnCreateView.
            /// </summary>
            public void OnCheckedChanged(RadioGroup group, int checkedId)
            {
                // ClearCheck reports -1, which matches neither branch and leaves the layout as it
                // is.
                if (bearerCredentialsLayout == null) return;
                // The "other" bearer shows the credentials, and the phone hides them.
                if (checkedId == Resource.Id.RB_useother)
                {
                    bearerCredentialsLayout.Visibility = ViewStates.Visible;
                }
                else if (checkedId == Resource.Id.RB_useinternal)
                {
                    bearerCredentialsLayout.Visibility = ViewStates.Gone;
                }
            }
        }

        /// <summary>
        /// Adapts the navigation buttons to the selected service
        /// </summary>
        private class ServiceCheckedChangeListener : Java.Lang.Object, RadioGroup.IOnCheckedChangeListener
        {
            /// <summary>
            /// Works only through static button fields and texts; the texts are empty until
            /// ReferenceStrings has run.
            /// </summary>
            public void OnCheckedChanged(RadioGroup group, int checkedId)
            {
                if (checkedId == Resource.Id.NTRIP_RTK_InternalRcvr)
                {
                    leftButton.Text = cancelText;
                    rightButton.Text = nextText;
                    ntripSelected = true;
                    return;
                }
                if (checkedId == Resource.Id.RB_internalRTX)
                {
                    leftButton.Text = cancelText;
                    rightButton.Text = nextText;
                    ntripSelected = false;
                    return;
                }
                // Both the SBAS option (id gnssbase) and the radio option (id RB_internalGPRS) are
                // reported directly, so the right button reads Save.
                if (checkedId == Resource.Id.gnssbase)
                {
                    leftButton.Text = cancelText;
                    rightButton.Text = saveText;
                    ntripSelected = false;
                    return;
                }
                if (checkedId == Resource.Id.RB_internalGPRS)
                {
                    leftButton.Text = cancelText;
                    rightButton.Text = saveText;
                    ntripSelected = false;
                    return;
                }
                // Any other option keeps the button texts and clears ntripSelected.
                ntripSelected = false;
            }
        }

        /// <summary>
        /// Reference frame information of a datastream (JSON in the "misc" field of the sourcetable)
        /// </summary>
        public class NtripReferenceFrameData
        {
            /// <summary>
            /// Deserialized from a datastream's Misc field; a missing "REF" key leaves Ref null,
            /// which OnDataStreamSelected checks.
            /// </summary>
            [JsonProperty("REF")]
            public Ref Ref { get; set; }
        }

        /// <summary>
        /// Fields of the "REF" object, all read as strings.
        /// </summary>
        public class Ref
        {
            [JsonProperty("NAME")]
            public string Name { get; set; }

            [JsonProperty("ID")]
            public string Id { get; set; }

            [JsonProperty("EPOCH")]
            public string Epoch { get; set; }
        }
    }
}
