/*
 * Lets the user choose a GNSS receiver: manufacturer, model, external antenna, connection and the
 * virtual pole option. It then writes that choice to the rover or base record of the driver model
 * and applies it to solvarix. The dialog runs either as a fragment that inflates its own page or
 * around a wizard page passed in; both paths reach InitializeView, which wires the widgets and
 * then calls LoadSettings before FillSpinners. Those two read the stored choice into
 * Gpsmanufacturer, LocalModel, ExternalGNSSAntenna and the working sdkParams, and FillModels
 * rebuilds the model list whenever the manufacturer changes. Spinner handlers and the connection
 * flow through SelectCommunicationHelper update that same shared state. Confirm runs StoreValues,
 * while cancel and back push the snapshot in previousDevice back to solvarix.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Driver;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.TypesAndEnums;
using SolvarixModel = Brimeto.Solvarix.Core.Model.Model;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public partial class GNSSReceiverDialog : InSphereDialogFragment
    {
        /// <summary>
        /// Snapshot of the device that was configured when the dialog opened. RestorePreviousDevice
        /// pushes it back to solvarix when the user cancels or presses back, so a trial selection
        /// made while testing the connection or reading receiver info does not stay active.
        /// </summary>
        private class PreviousDevice
        {
            /// <summary>
            /// Manufacturer, model and antenna start at the values set in the constructor and are
            /// overwritten by LoadSettings only for the cases it handles.
            /// </summary>
            private gpsmanufacturer manufacturer;

            private GpsModel gnssModel;

            private TrotterGnssAntenna antenna;

            /// <summary>
            /// Created once and never replaced; LoadSettings fills it in place with CopyFrom, so
            /// RestorePreviousDevice sees the connection that was active when the settings were
            /// loaded.
            /// </summary>
            private readonly BrimetoPrecisionSDKparams parameters;

            public gpsmanufacturer Manufacturer
            {
                get
                {
                    return manufacturer;
                }
                set
                {
                    manufacturer = value;
                }
            }

            public GpsModel GnssModel
            {
                get
                {
                    return gnssModel;
                }
                set
                {
                    gnssModel = value;
                }
            }

            public TrotterGnssAntenna Antenna
            {
                get
                {
                    return antenna;
                }
                set
                {
                    antenna = value;
                }
            }

            public BrimetoPrecisionSDKparams Parameters => parameters;

            public PreviousDevice()
            {
                // These defaults last wherever LoadSettings does not write the snapshot. In base
                // mode the antenna stays Intern, and with a device given to the constructor in
                // rover mode all three stay as set here unless the manufacturer fallback replaces
                // them.
                Manufacturer = default(gpsmanufacturer);
                GnssModel = default(GpsModel);
                Antenna = TrotterGnssAntenna.Intern;
                parameters = new BrimetoPrecisionSDKparams();
            }
        }

        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;

        private readonly IGNSSDriverModel gnssDriverModel;

        private readonly ICatalystUtilities catalystUtilities;

        private readonly IToastManager toastManager;

        private readonly IBrimetoLicensingV2 licensing;

        /// <summary>
        /// A helper owned by this dialog. OnConnectionChoice subscribes to its
        /// CommunicationRequested event just before a query, and OnCommunicationRequested
        /// unsubscribes on the first callback.
        /// </summary>
        private readonly SelectCommunicationHelper communicationHelper;

        /// <summary>
        /// Passed unchanged to GNSSReceiverInfoDialog when the info button opens it.
        /// </summary>
        private const int GnssInfoRequestCode = 1445;

        /// <summary>
        /// The connection being edited. ClearConnection replaces the whole object rather than
        /// resetting its fields, so a reference kept elsewhere does not follow later edits.
        /// </summary>
        private BrimetoPrecisionSDKparams sdkParams = new BrimetoPrecisionSDKparams();

        private ISolvarix solvarix;

        private View rootView;

        private Spinner manufacturerSpinner;

        private Spinner modelSpinner;

        private Button connectionButton;

        private TextView connectionInfoText;

        private CheckBox virtualPoleCheckBox;

        private Button imuCalibrationButton;

        private TextView antennaLabel;

        private Spinner antennaSpinner;

        /// <summary>
        /// Set to true right before each Dismiss on the confirm, cancel and back paths.
        /// </summary>
        private bool closedByButton;

        /// <summary>
        /// True only after the constructor that takes a device. LoadSettings then keeps that device
        /// in rover mode and sets the flag back to false, so a later LoadSettings reads the stored
        /// record instead.
        /// </summary>
        private bool useGivenDevice;

        /// <summary>
        /// Copied from the driver model in LoadSettings. It picks the base or rover record both
        /// when loading the stored connection and when StoreValues writes the choice.
        /// </summary>
        private bool baseMode;

        /// <summary>
        /// Set to true by FillModels for the manufacturers that get a model list, and to false for
        /// android and any other manufacturer.
        /// </summary>
        private bool modelsSelectable;

        /// <summary>
        /// Written by GetDeviceInfo before it reads the unit, and read by StopGnssAfterInfo once
        /// the info dialog finishes.
        /// </summary>
        private bool unitWasStopped;

        /// <summary>
        /// manufacturerNames, modelNames and antennaNames are the spinner texts, and manufacturers,
        /// models and antennas hold the matching values at the same index. The selection handlers
        /// map a spinner position straight into the value list, so every add to one list must be
        /// paired with an add to the other, in the same order.
        /// </summary>
        private List<string> manufacturerNames;

        private List<string> modelNames;

        private List<gpsmanufacturer> manufacturers;

        private List<GpsModel> models;

        private List<string> antennaNames;

        private List<TrotterGnssAntenna> antennas;

        /// <summary>
        /// Refreshed from base.Activity wherever that is available, and taken from the wizard
        /// constructor or OnCreateView otherwise.
        /// </summary>
        private Activity hostActivity;

        /// <summary>
        /// The snapshot that cancel and back restore; see the PreviousDevice class.
        /// </summary>
        private PreviousDevice previousDevice;

        private gpsmanufacturer gpsManufacturer;

        private GpsModel localModel;

        private TrotterGnssAntenna externalGnssAntenna;

        /// <summary>
        /// The setter is private; outside code can read the choice but only the dialog's own
        /// handlers change it.
        /// </summary>
        public gpsmanufacturer Gpsmanufacturer
        {
            get
            {
                return gpsManufacturer;
            }
            private set
            {
                gpsManufacturer = value;
            }
        }

        public GpsModel LocalModel
        {
            get
            {
                return localModel;
            }
            private set
            {
                localModel = value;
            }
        }

        public TrotterGnssAntenna ExternalGNSSAntenna
        {
            get
            {
                return externalGnssAntenna;
            }
            private set
            {
                externalGnssAntenna = value;
            }
        }

        /// <summary>
        /// Kept in the config store under "useVirtualPole" instead of a field, so it outlives the
        /// dialog. A missing entry reads as true.
        /// </summary>
        private bool UseVirtualPole
        {
            get
            {
                bool result = true;
                // Lookup works in two steps: result is preset to true and passed by ref; a false
                // return means the entry is absent and true is returned, otherwise the stored
                // value is returned.
                if (!config.FindEntry("useVirtualPole", ref result))
                {
                    return true;
                }
                return result;
            }
            set
            {
                config.UpdateEntry("useVirtualPole", value);
            }
        }

        /// <summary>
        /// Parameterless constructor, for the dialog shown on its own (and when the platform
        /// recreates the fragment); its view is made in OnCreateView.
        /// </summary>
        public GNSSReceiverDialog()
        {
            // Each constructor resolves the same services from DependencyManager; only the device
            // and view handling differ.
            diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            gnssDriverModel = DependencyManager.Get<IGNSSDriverModel>();
            licensing = DependencyManager.Get<IBrimetoLicensingV2>();
            communicationHelper = new SelectCommunicationHelper();
            catalystUtilities = DependencyManager.Get<ICatalystUtilities>();
            // InitializeFields sets rootView and the widget fields to null; the view only exists
            // once OnCreateView inflates it.
            InitializeFields();
            toastManager = DependencyManager.Get<IToastManager>();
        }

        /// <summary>
        /// Wraps an existing wizard page instead of inflating a layout, and sets up the widgets at
        /// once.
        /// </summary>
        public GNSSReceiverDialog(View wizardPage, Activity activity)
        {
            diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            gnssDriverModel = DependencyManager.Get<IGNSSDriverModel>();
            licensing = DependencyManager.Get<IBrimetoLicensingV2>();
            communicationHelper = new SelectCommunicationHelper();
            catalystUtilities = DependencyManager.Get<ICatalystUtilities>();
            // InitializeFields must run before rootView is assigned, because it sets rootView to
            // null; swapping the two lines would leave InitializeView with no view.
            InitializeFields();
            hostActivity = activity;
            rootView = wizardPage;
            toastManager = DependencyManager.Get<IToastManager>();
            // Builds everything right away, so the services and the solvarix reference set above
            // must already be in place.
            InitializeView();
            rootView.Invalidate();
        }

        /// <summary>
        /// Opens the dialog with a device chosen by the caller instead of the stored rover device;
        /// useGivenDevice tells LoadSettings to keep these three values in rover mode.
        /// </summary>
        public GNSSReceiverDialog(gpsmanufacturer localmake, GpsModel localModel, TrotterGnssAntenna localExternalModel)
        {
            diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            gnssDriverModel = DependencyManager.Get<IGNSSDriverModel>();
            licensing = DependencyManager.Get<IBrimetoLicensingV2>();
            communicationHelper = new SelectCommunicationHelper();
            catalystUtilities = DependencyManager.Get<ICatalystUtilities>();
            Gpsmanufacturer = localmake;
            LocalModel = localModel;
            ExternalGNSSAntenna = localExternalModel;
            useGivenDevice = true;
            toastManager = DependencyManager.Get<IToastManager>();
            // Called after the three properties are set; it does not touch them, so the given
            // device survives.
            InitializeFields();
        }

        private void InitializeFields()
        {
            // Taken from the application singleton once per dialog; every later SetGNSSdevice and
            // GNSSUnit access goes through this reference.
            solvarix = SolvarixModel.Instance.ApplicationManager.iSolvarix;
            manufacturerNames = new List<string>();
            modelNames = new List<string>();
            manufacturers = new List<gpsmanufacturer>();
            models = new List<GpsModel>();
            antennaNames = new List<string>();
            antennas = new List<TrotterGnssAntenna>();
            // A fresh snapshot per dialog, with defaults that LoadSettings then overwrites.
            previousDevice = new PreviousDevice();
            rootView = null;
            manufacturerSpinner = null;
            modelSpinner = null;
            connectionButton = null;
            connectionInfoText = null;
        }

        /// <summary>
        /// Looks up the widgets by numeric resource id, attaches the handlers, hides the connection
        /// row and info button, and locks the choice controls while GNSS is on. It then loads the
        /// settings, fills the spinners and binds the three button-bar buttons. Any exception is
        /// logged as critical and rootView is still returned, so a partly set up page can be shown.
        /// </summary>
        private View InitializeView()
        {
            try
            {
                manufacturerSpinner = rootView.FindViewById<Spinner>(2131231086);
                modelSpinner = rootView.FindViewById<Spinner>(2131231106);
                antennaLabel = rootView.FindViewById<TextView>(2131231894);
                antennaSpinner = rootView.FindViewById<Spinner>(2131231105);
                connectionButton = rootView.FindViewById<Button>(2131230827);
                connectionInfoText = rootView.FindViewById<TextView>(2131231895);
                virtualPoleCheckBox = rootView.FindViewById<CheckBox>(2131231573);
                // Attached with +=, so calling InitializeView twice on the same view would run
                // each handler twice.
                virtualPoleCheckBox.CheckedChange += OnVirtualPoleCheckedChange;
                imuCalibrationButton = rootView.FindViewById<Button>(2131231528);
                imuCalibrationButton.Click += OnImuCalibrationClick;
                manufacturerSpinner.ItemSelected += OnManufacturerSelected;
                modelSpinner.ItemSelected += OnModelSelected;
                antennaSpinner.ItemSelected += OnAntennaSelected;
                // The HasOnClickListeners check keeps a reused button from getting a second
                // OnConnectionButtonClick subscription.
                if (!connectionButton.HasOnClickListeners)
                {
                    connectionButton.Click += OnConnectionButtonClick;
                }
                // Hidden at first; OnModelSelected decides later whether the connection row is
                // shown for the chosen model.
                SetConnectionVisibility(ViewStates.Gone);
                SetInfoButtonVisibility(ViewStates.Gone);
                // The receiver is already running, so manufacturer, model, antenna and connection
                // cannot be changed; the values are still loaded and shown.
                if (solvarix.GNSS_ON)
                {
                    manufacturerSpinner.Enabled = false;
                    connectionButton.Enabled = false;
                    modelSpinner.Enabled = false;
                    antennaSpinner.Enabled = false;
                }
                // LoadSettings uses virtualPoleCheckBox and sets the values that FillSpinners
                // selects by, so it must come after the widgets are found and before the spinners
                // are filled.
                LoadSettings();
                FillSpinners();
                // All three button-bar buttons share OnButtonBarClick, which tells them apart by
                // the ButtonFunction set here.
                SolvarixButton solvarixButton = rootView.FindViewById<SolvarixButton>(2131231196);
                solvarixButton.ButtonFunction = M_buttonbarfunc.IDC_GPS_INFO;
                if (!solvarixButton.HasOnClickListeners)
                {
                    solvarixButton.Click += OnButtonBarClick;
                }
                solvarixButton = rootView.FindViewById<SolvarixButton>(2131231197);
                solvarixButton.ButtonFunction = M_buttonbarfunc.IDD_GPS_CONFIG_UNIT;
                if (!solvarixButton.HasOnClickListeners)
                {
                    solvarixButton.Click += OnButtonBarClick;
                }
                // Here solvarixButton is the confirm button; the info and cancel buttons stay
                // enabled while GNSS is running.
                if (solvarix.GNSS_ON)
                {
                    solvarixButton.Enabled = false;
                    solvarixButton.SetTextColor(ColorHelper.GetColor(base.CurrentContext, 2131034144));
                }
                solvarixButton = rootView.FindViewById<SolvarixButton>(2131231194);
                // This button is handled as cancel: OnButtonBarClick restores the previous device
                // and dismisses.
                solvarixButton.ButtonFunction = M_buttonbarfunc.IDD_REFRACTION_PRM;
                if (!solvarixButton.HasOnClickListeners)
                {
                    solvarixButton.Click += OnButtonBarClick;
                }
            }
            catch (Exception exception)
            {
                // Exceptions are logged and swallowed so the dialog still opens.
                diagnostics.CommonDiagnostics(exception, "", DiagnosticsLevel.Critical);
            }
            return rootView;
        }

        private void OnVirtualPoleCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs args)
        {
            // Writes the config entry at once, without waiting for confirm, so cancel does not
            // undo it.
            UseVirtualPole = args.IsChecked;
        }

        /// <summary>
        /// The dialog inflates the receiver page itself and sets it up as the wizard sets up its page.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // hostActivity is set before the view is built so it is available to the handlers.
            base.OnCreateView(inflater, container, savedInstanceState);
            hostActivity = Activity;
            // Inflated without attaching to container; the fragment framework adds the returned
            // view.
            rootView = inflater.Inflate(Resource.Layout.DialogGpsReceiver, container, false);
            return InitializeView();
        }

        /// <summary>
        /// Adds a key listener to the platform dialog; the listener is given a reference to this
        /// fragment through OurBoss.
        /// </summary>
        public override Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            Android.App.Dialog result = base.OnCreateDialog(savedInstanceState);
            OurOnKeyListener ourOnKeyListener = new OurOnKeyListener();
            ourOnKeyListener.OurBoss = this;
            result.SetOnKeyListener(ourOnKeyListener);
            return result;
        }

        /// <summary>
        /// No strings to reference for this dialog, so the override is empty.
        /// </summary>
        public override void ReferenceStrings()
        {
        }

        /// <summary>
        /// The button is looked up again on each call. Like the other visibility helpers below, it
        /// logs any exception rather than throwing, for example when the view or widget is still
        /// null.
        /// </summary>
        private void SetInfoButtonVisibility(ViewStates visibility)
        {
            try
            {
                rootView.FindViewById<SolvarixButton>(2131231196).Visibility = visibility;
            }
            catch (Exception exception)
            {
                diagnostics.CommonDiagnostics(exception, "", DiagnosticsLevel.Critical);
            }
        }

        /// <summary>
        /// The model label and the model spinner are shown or hidden together.
        /// </summary>
        private void SetModelVisibility(ViewStates visibility)
        {
            try
            {
                rootView.FindViewById<TextView>(2131231897).Visibility = visibility;
                modelSpinner.Visibility = visibility;
            }
            catch (Exception exception)
            {
                diagnostics.CommonDiagnostics(exception, "", DiagnosticsLevel.Critical);
            }
        }

        private void SetVirtualPoleVisibility(ViewStates visibility)
        {
            try
            {
                virtualPoleCheckBox.Visibility = visibility;
            }
            catch (Exception exception)
            {
                diagnostics.CommonDiagnostics(exception, "", DiagnosticsLevel.Critical);
            }
        }

        /// <summary>
        /// The antenna label and spinner go together; callers pass the virtual pole state, so the
        /// antenna row appears only for the USB receiver models.
        /// </summary>
        private void SetAntennaVisibility(ViewStates visibility)
        {
            try
            {
                antennaLabel.Visibility = visibility;
                antennaSpinner.Visibility = visibility;
            }
            catch (Exception exception)
            {
                diagnostics.CommonDiagnostics(exception, "", DiagnosticsLevel.Critical);
            }
        }

        /// <summary>
        /// The connection button and its info text are shown or hidden together.
        /// </summary>
        private void SetConnectionVisibility(ViewStates visibility)
        {
            try
            {
                connectionButton.Visibility = visibility;
                connectionInfoText.Visibility = visibility;
            }
            catch (Exception exception)
            {
                diagnostics.CommonDiagnostics(exception, "", DiagnosticsLevel.Critical);
            }
        }

        private void SetImuCalibrationVisibility(ViewStates visibility)
        {
            try
            {
                imuCalibrationButton.Visibility = visibility;
            }
            catch (Exception exception)
            {
                diagnostics.CommonDiagnostics(exception, "", DiagnosticsLevel.Critical);
            }
        }

        /// <summary>
        /// Shows the connection in sdkParams on the button and in the info text. For example,
        /// Bluetooth with BTName "Pole" gives the Bluetooth label plus " - Pole". For Infrared, Usb
        /// and any other type, ClearConnection runs, which also replaces sdkParams with an empty
        /// object.
        /// </summary>
        private void ShowConnection()
        {
            switch (sdkParams.Connection)
            {
                case TrmConnectionType.Wifi:
                    {
                        // WiFiParameter holds a serialised scan result; it is parsed only to get
                        // the SSID for display.
                        SolvarixScanResult solvarixScanResult = SolvarixScanResult.FromString(sdkParams.WiFiParameter);
                        SetConnectionButtonText(SolvarixApplication.CurrentActivity.GetString(2131624463));
                        SetConnectionInfo(SolvarixApplication.CurrentActivity.GetString(2131624463) + " - " + solvarixScanResult.Ssid);
                        break;
                    }
                case TrmConnectionType.Bluetooth:
                    SetConnectionButtonText(SolvarixApplication.CurrentActivity.GetString(2131623964));
                    SetConnectionInfo(SolvarixApplication.CurrentActivity.GetString(2131623964) + " - " + sdkParams.BTName);
                    break;
                case TrmConnectionType.BrimetoSerial:
                case TrmConnectionType.Serial:
                    SetConnectionButtonText(SolvarixApplication.CurrentActivity.GetString(2131624398));
                    SetConnectionInfo(SolvarixApplication.CurrentActivity.GetString(2131624398) + " - " + sdkParams.Host + ":" + sdkParams.PortIP);
                    break;
                case TrmConnectionType.Infrared:
                    SetConnectionButtonText(SolvarixApplication.CurrentActivity.GetString(2131623943));
                    ClearConnection();
                    break;
                case TrmConnectionType.Usb:
                    SetConnectionButtonText(SolvarixApplication.CurrentActivity.GetString(2131624358));
                    ClearConnection();
                    break;
                // Any other connection type, Unknown included, gets the Bluetooth button text and
                // loses its stored parameters through ClearConnection.
                default:
                    SetConnectionButtonText(SolvarixApplication.CurrentActivity.GetString(2131623964));
                    ClearConnection();
                    break;
            }
        }

        /// <summary>
        /// Reads the stored receiver into the dialog's state and the snapshot, normalises
        /// unsupported values, loads the matching connection parameters into sdkParams and sets the
        /// visibility of the optional rows.
        /// </summary>
        private void LoadSettings()
        {
            modelsSelectable = false;
            baseMode = gnssDriverModel.BaseMode;
            // In base mode the base record always wins, even over a device given to the
            // constructor; the antenna is not read here, so ExternalGNSSAntenna keeps its current
            // value.
            if (baseMode)
            {
                Gpsmanufacturer = gnssDriverModel.gps7_basemanu;
                LocalModel = gnssDriverModel.gps7_basemodel;
                previousDevice.Manufacturer = gnssDriverModel.gps7_basemanu;
                previousDevice.GnssModel = gnssDriverModel.gps7_basemodel;
            }
            else if (!useGivenDevice)
            {
                Gpsmanufacturer = gnssDriverModel.gps7_manu;
                LocalModel = gnssDriverModel.gps7_model;
                ExternalGNSSAntenna = gnssDriverModel.gps7_extAntenna;
                previousDevice.Manufacturer = gnssDriverModel.gps7_manu;
                previousDevice.GnssModel = gnssDriverModel.gps7_model;
                previousDevice.Antenna = gnssDriverModel.gps7_extAntenna;
            }
            // Cleared here, so the given device is honoured by the first load only.
            useGivenDevice = false;
            ViewStates virtualPoleState = ViewStates.Gone;
            ViewStates imuCalibrationState = ViewStates.Gone;
            // Without the test flag, the Catalyst_EM100Receiver value is not offered in the model
            // list, so it is shown as EM100Receiver instead.
            if (!SolvarixModel.Instance.ApplicationManager.TestConfig.useReceiverEM100 && LocalModel == GpsModel.Catalyst_EM100Receiver)
            {
                LocalModel = GpsModel.EM100Receiver;
            }
            // Any manufacturer outside ublox, brimeto and android is replaced by android with the
            // Subeo model, in both the working values and the snapshot.
            if (Gpsmanufacturer != gpsmanufacturer.ublox && Gpsmanufacturer != gpsmanufacturer.brimeto && Gpsmanufacturer != gpsmanufacturer.android)
            {
                Gpsmanufacturer = gpsmanufacturer.android;
                LocalModel = GpsModel.Subeo;
                previousDevice.Manufacturer = gpsmanufacturer.android;
                previousDevice.GnssModel = GpsModel.Subeo;
            }
            // These models keep their full connection in the stored SDK record. It is copied field
            // by field from the base or rover record into the working sdkParams, so later edits do
            // not change the stored record before StoreValues.
            if (LocalModel == GpsModel.S986_Internal || LocalModel == GpsModel.LiteTSCapable || LocalModel == GpsModel.TSCapableWithClear5Comms || LocalModel == GpsModel.NMEA || LocalModel == GpsModel.TSCapableLand || LocalModel == GpsModel.Catalyst_EM100Receiver || LocalModel == GpsModel.BrimetoR780 || LocalModel == GpsModel.TSCapableWithSBW || LocalModel == GpsModel.CatalystLiteTSCapableWithClear5Comms || LocalModel == GpsModel.BrimetoR780Base)
            {
                BrimetoPrecisionSDKparams storedParams = (baseMode ? gnssDriverModel.TrmPSDK_BaseGNSS : gnssDriverModel.TrmPSDK_GNSS);
                sdkParams.Connection = storedParams.Connection;
                sdkParams.Port = storedParams.Port;
                sdkParams.Channel = storedParams.Channel;
                sdkParams.NetworkID = storedParams.NetworkID;
                sdkParams.Host = storedParams.Host;
                sdkParams.PortIP = storedParams.PortIP;
                sdkParams.BTName = storedParams.BTName;
                sdkParams.BTAdress = storedParams.BTAdress;
                sdkParams.WiFiParameter = storedParams.WiFiParameter;
                // The IMU calibration button is shown only for TSCapableWithSBW.
                if (LocalModel == GpsModel.TSCapableWithSBW)
                {
                    imuCalibrationState = ViewStates.Visible;
                }
            }
            else if (LocalModel == GpsModel.Catalyst_InternalGPS)
            {
                // For the internal model only the connection type and Bluetooth name and address
                // are taken over; the other fields keep their earlier values.
                sdkParams.Connection = gnssDriverModel.TrmPSDK_GNSS.Connection;
                sdkParams.BTName = gnssDriverModel.TrmPSDK_GNSS.BTName;
                sdkParams.BTAdress = gnssDriverModel.TrmPSDK_GNSS.BTAdress;
            }
            else if (LocalModel == GpsModel.EM100Receiver)
            {
                // This model always uses Infrared, whatever is stored.
                sdkParams.Connection = TrmConnectionType.Infrared;
            }
            else if (LocalModel == GpsModel.LiteTSCapableBase || LocalModel == GpsModel.Brimeto_R9 || LocalModel == GpsModel.TSCapableBase || LocalModel == GpsModel.BrimetoR9Base)
            {
                // These four models use USB and get the virtual pole option. The checkbox is
                // enabled only with the internal antenna and checked only when the config entry is
                // true as well; with any external antenna it is disabled and unchecked.
                sdkParams.Connection = TrmConnectionType.Usb;
                virtualPoleState = ViewStates.Visible;
                virtualPoleCheckBox.Enabled = ExternalGNSSAntenna == TrotterGnssAntenna.Intern;
                virtualPoleCheckBox.Checked = UseVirtualPole && ExternalGNSSAntenna == TrotterGnssAntenna.Intern;
            }
            // The snapshot is taken after sdkParams is filled, so a restore sends back the
            // connection as loaded.
            previousDevice.Parameters.CopyFrom(sdkParams);
            SetVirtualPoleVisibility(virtualPoleState);
            SetAntennaVisibility(virtualPoleState);
            SetImuCalibrationVisibility(imuCalibrationState);
        }

        /// <summary>
        /// Builds the manufacturer and antenna spinners and selects the current values; the model
        /// spinner is built by FillModels for the current manufacturer.
        /// </summary>
        private void FillSpinners()
        {
            // Base mode offers a single manufacturer, gpsmanufacturer.brimeto.
            if (gnssDriverModel.BaseMode)
            {
                manufacturerNames.Add(solvarix.GNSSManufacturerName(gpsmanufacturer.brimeto));
                manufacturers.Add(gpsmanufacturer.brimeto);
            }
            else
            {
                // In rover mode the choices depend on the licence: freemium gets android only,
                // subscription gets android, brimeto and ublox, and any other flavour gets an
                // empty list.
                switch (licensing.LicenseFlavor)
                {
                    case LicensingFlavor.freemium:
                        manufacturerNames.Add(solvarix.GNSSManufacturerName(gpsmanufacturer.android));
                        manufacturers.Add(gpsmanufacturer.android);
                        break;
                    case LicensingFlavor.subscription:
                        manufacturerNames.Add(solvarix.GNSSManufacturerName(gpsmanufacturer.android));
                        manufacturers.Add(gpsmanufacturer.android);
                        manufacturerNames.Add(solvarix.GNSSManufacturerName(gpsmanufacturer.brimeto));
                        manufacturers.Add(gpsmanufacturer.brimeto);
                        manufacturerNames.Add(solvarix.GNSSManufacturerName(gpsmanufacturer.ublox));
                        manufacturers.Add(gpsmanufacturer.ublox);
                        break;
                }
            }
            manufacturerSpinner.Adapter = new ArrayAdapter<string>(rootView.Context, Resource.Layout.SpinnerControl, manufacturerNames);
            // The index comes from the value list, which matches the order of the names list built
            // above.
            manufacturerSpinner.SetSelection(manufacturers.IndexOf(Gpsmanufacturer));
            // The false argument goes to FillModels' second parameter.
            FillModels(Gpsmanufacturer, false);
            // One entry for each value of the antenna enum, in the order Enum.GetValues returns
            // them.
            foreach (object value in Enum.GetValues(typeof(TrotterGnssAntenna)))
            {
                TrotterGnssAntenna trotterGnssAntenna = (TrotterGnssAntenna)value;
                antennaNames.Add(solvarix.ExternalGNSSAntennaName(trotterGnssAntenna));
                antennas.Add(trotterGnssAntenna);
            }
            antennaSpinner.Adapter = new ArrayAdapter<string>(rootView.Context, Resource.Layout.SpinnerControl, antennaNames);
            // If the current antenna is not in the list, the first entry is selected instead.
            int antennaIndex = antennas.IndexOf(ExternalGNSSAntenna);
            if (antennaIndex >= 0)
            {
                if (antennaIndex >= antennas.Count)
                {
                    antennaIndex = 0;
                }
            }
            else
            {
                antennaIndex = 0;
            }
            antennaSpinner.SetSelection(antennaIndex);
        }

        /// <summary>
        /// Rebuilds the model spinner for a manufacturer and makes it the current one. It selects
        /// LocalModel or, failing that, the first model, reloads sdkParams from the stored record
        /// for the model type, and shows the connection.
        /// </summary>
        private void FillModels(gpsmanufacturer manufacturer, bool option)
        {
            Gpsmanufacturer = manufacturer;
            // models is cleared before the switch, so a manufacturer handled by the default branch
            // ends up with an empty model list.
            models.Clear();
            modelsSelectable = false;
            ViewStates modelState = ViewStates.Gone;
            switch (manufacturer)
            {
                case gpsmanufacturer.brimeto:
                    {
                        modelsSelectable = true;
                        modelNames.Clear();
                        models.Clear();
                        // In base mode the model list has three entries and the catalyst and
                        // trotter flags are not checked.
                        if (gnssDriverModel.BaseMode)
                        {
                            modelNames.Add(solvarix.GNSSModelName(GpsModel.LiteTSCapable));
                            models.Add(GpsModel.LiteTSCapable);
                            modelNames.Add(solvarix.GNSSModelName(GpsModel.TSCapableWithClear5Comms));
                            models.Add(GpsModel.TSCapableWithClear5Comms);
                            modelNames.Add(solvarix.GNSSModelName(GpsModel.TSCapableWithSBW));
                            models.Add(GpsModel.TSCapableWithSBW);
                        }
                        else
                        {
                            // The application's catalyst flag puts two extra models at the top of
                            // the list.
                            if (SolvarixModel.Instance.ApplicationManager.catalyst)
                            {
                                modelNames.Add(solvarix.GNSSModelName(GpsModel.EM100Receiver));
                                models.Add(GpsModel.EM100Receiver);
                                modelNames.Add(solvarix.GNSSModelName(GpsModel.CatalystLiteTSCapableWithClear5Comms));
                                models.Add(GpsModel.CatalystLiteTSCapableWithClear5Comms);
                            }
                            modelNames.Add(solvarix.GNSSModelName(GpsModel.Catalyst_InternalGPS));
                            models.Add(GpsModel.Catalyst_InternalGPS);
                            modelNames.Add(solvarix.GNSSModelName(GpsModel.TSCapableLand));
                            models.Add(GpsModel.TSCapableLand);
                            modelNames.Add(solvarix.GNSSModelName(GpsModel.BrimetoR780Base));
                            models.Add(GpsModel.BrimetoR780Base);
                            modelNames.Add(solvarix.GNSSModelName(GpsModel.BrimetoR3BaseReceiver));
                            models.Add(GpsModel.S986_Internal);
                            modelNames.Add(solvarix.GNSSModelName(GpsModel.LiteTSCapable));
                            models.Add(GpsModel.LiteTSCapable);
                            modelNames.Add(solvarix.GNSSModelName(GpsModel.TSCapableWithClear5Comms));
                            models.Add(GpsModel.TSCapableWithClear5Comms);
                            modelNames.Add(solvarix.GNSSModelName(GpsModel.TSCapableWithSBW));
                            models.Add(GpsModel.TSCapableWithSBW);
                            modelNames.Add(solvarix.GNSSModelName(GpsModel.NMEA));
                            models.Add(GpsModel.NMEA);
                            // The Catalyst_EM100Receiver model is listed only with this test flag;
                            // LoadSettings maps it to EM100Receiver without the flag.
                            if (SolvarixModel.Instance.ApplicationManager.TestConfig.useReceiverEM100)
                            {
                                modelNames.Add(solvarix.GNSSModelName(GpsModel.Catalyst_EM100Receiver));
                                models.Add(GpsModel.Catalyst_EM100Receiver);
                            }
                            // The two base models are listed only when the application's trotter
                            // flag is set.
                            if (SolvarixModel.Instance.ApplicationManager.trotter)
                            {
                                modelNames.Add(solvarix.GNSSModelName(GpsModel.LiteTSCapableBase));
                                models.Add(GpsModel.LiteTSCapableBase);
                                modelNames.Add(solvarix.GNSSModelName(GpsModel.TSCapableBase));
                                models.Add(GpsModel.TSCapableBase);
                            }
                        }
                        ArrayAdapter<string> adapter = new ArrayAdapter<string>(rootView.Context, 2131427621, modelNames);
                        modelSpinner.Adapter = adapter;
                        modelState = ViewStates.Visible;
                        break;
                    }
                case gpsmanufacturer.ublox:
                    {
                        modelsSelectable = true;
                        modelNames.Clear();
                        models.Clear();
                        // The same trotter flag decides whether the two R9 models come before
                        // BrimetoR780.
                        if (SolvarixModel.Instance.ApplicationManager.trotter)
                        {
                            modelNames.Add(solvarix.GNSSModelName(GpsModel.Brimeto_R9));
                            models.Add(GpsModel.Brimeto_R9);
                            modelNames.Add(solvarix.GNSSModelName(GpsModel.BrimetoR9Base));
                            models.Add(GpsModel.BrimetoR9Base);
                        }
                        modelNames.Add(solvarix.GNSSModelName(GpsModel.BrimetoR780));
                        models.Add(GpsModel.BrimetoR780);
                        ArrayAdapter<string> adapter = new ArrayAdapter<string>(rootView.Context, 2131427621, modelNames);
                        modelSpinner.Adapter = adapter;
                        modelState = ViewStates.Visible;
                        break;
                    }
                // The android manufacturer has one fixed model, Subeo. LocalModel is forced to it
                // and the model, antenna, virtual pole and IMU rows are hidden, so modelState
                // stays Gone.
                case gpsmanufacturer.android:
                    {
                        modelsSelectable = false;
                        modelNames.Clear();
                        models.Clear();
                        modelNames.Add(solvarix.GNSSModelName(GpsModel.Subeo));
                        models.Add(GpsModel.Subeo);
                        ArrayAdapter<string> adapter = new ArrayAdapter<string>(rootView.Context, 2131427621, modelNames);
                        modelSpinner.Adapter = adapter;
                        LocalModel = GpsModel.Subeo;
                        modelSpinner.SetSelection(models.IndexOf(LocalModel));
                        SetVirtualPoleVisibility(ViewStates.Gone);
                        SetAntennaVisibility(ViewStates.Gone);
                        SetModelVisibility(ViewStates.Gone);
                        SetImuCalibrationVisibility(ViewStates.Gone);
                        break;
                    }
                // For any other manufacturer the model spinner is disabled and its adapter is left
                // as it was.
                default:
                    modelSpinner.Enabled = false;
                    break;
            }
            // If LocalModel is not in the new list the first model is selected. For example,
            // moving from brimeto with TSCapableLand to ublox gives index 0; LocalModel itself is
            // not changed by this fallback.
            int modelIndex = models.IndexOf(LocalModel);
            if (modelIndex < 0)
            {
                modelIndex = 0;
            }
            modelSpinner.SetSelection(modelIndex);
            SetModelVisibility(modelState);
            // Same model groups as in LoadSettings, so sdkParams follows the current model; unlike
            // LoadSettings this does not change the IMU or virtual pole rows.
            if (LocalModel == GpsModel.S986_Internal || LocalModel == GpsModel.LiteTSCapable || LocalModel == GpsModel.TSCapableWithClear5Comms || LocalModel == GpsModel.NMEA || LocalModel == GpsModel.TSCapableLand || LocalModel == GpsModel.Catalyst_EM100Receiver || LocalModel == GpsModel.BrimetoR780 || LocalModel == GpsModel.TSCapableWithSBW || LocalModel == GpsModel.CatalystLiteTSCapableWithClear5Comms || LocalModel == GpsModel.BrimetoR780Base)
            {
                BrimetoPrecisionSDKparams storedParams = (baseMode ? gnssDriverModel.TrmPSDK_BaseGNSS : gnssDriverModel.TrmPSDK_GNSS);
                sdkParams.Connection = storedParams.Connection;
                sdkParams.Port = storedParams.Port;
                sdkParams.Channel = storedParams.Channel;
                sdkParams.NetworkID = storedParams.NetworkID;
                sdkParams.Host = storedParams.Host;
                sdkParams.PortIP = storedParams.PortIP;
                sdkParams.BTName = storedParams.BTName;
                sdkParams.BTAdress = storedParams.BTAdress;
                sdkParams.WiFiParameter = storedParams.WiFiParameter;
            }
            else if (LocalModel == GpsModel.Catalyst_InternalGPS)
            {
                sdkParams.Connection = gnssDriverModel.TrmPSDK_GNSS.Connection;
                sdkParams.BTName = gnssDriverModel.TrmPSDK_GNSS.BTName;
                sdkParams.BTAdress = gnssDriverModel.TrmPSDK_GNSS.BTAdress;
            }
            else if (LocalModel == GpsModel.EM100Receiver)
            {
                sdkParams.Connection = TrmConnectionType.Infrared;
            }
            else if (LocalModel == GpsModel.LiteTSCapableBase || LocalModel == GpsModel.Brimeto_R9 || LocalModel == GpsModel.TSCapableBase || LocalModel == GpsModel.BrimetoR9Base)
            {
                sdkParams.Connection = TrmConnectionType.Usb;
            }
            // Runs after sdkParams is reloaded, so the button and info text match the model just
            // selected.
            ShowConnection();
        }

        private void SetConnectionButtonText(string text)
        {
            connectionButton.Text = text;
        }

        /// <summary>
        /// Empties the info text and drops every connection field at once by creating a new
        /// parameter object.
        /// </summary>
        private void ClearConnection()
        {
            connectionInfoText.Text = string.Empty;
            sdkParams = new BrimetoPrecisionSDKparams();
        }

        private void SetConnectionInfo(string text)
        {
            connectionInfoText.Text = text;
        }

        /// <summary>
        /// Like ShowConnection, but updates only the info text and leaves the button text alone.
        /// Connection types with no case return without any change.
        /// </summary>
        private void RefreshConnectionInfo()
        {
            switch (sdkParams.Connection)
            {
                default:
                    return;
                case TrmConnectionType.Wifi:
                    {
                        SolvarixScanResult solvarixScanResult = SolvarixScanResult.FromString(sdkParams.WiFiParameter);
                        SetConnectionInfo(SolvarixApplication.CurrentActivity.GetString(2131624463) + " - " + solvarixScanResult.Ssid);
                        break;
                    }
                case TrmConnectionType.Bluetooth:
                    SetConnectionInfo(SolvarixApplication.CurrentActivity.GetString(2131623964) + " - " + sdkParams.BTName);
                    break;
                case TrmConnectionType.BrimetoSerial:
                case TrmConnectionType.Serial:
                    SetConnectionInfo(SolvarixApplication.CurrentActivity.GetString(2131624398) + " - " + sdkParams.Host + ":" + sdkParams.PortIP);
                    break;
                case TrmConnectionType.Infrared:
                case TrmConnectionType.Usb:
                    ClearConnection();
                    break;
            }
        }

        /// <summary>
        /// The position indexes the manufacturers list. Nothing happens when the same manufacturer
        /// is selected again, so the model list and sdkParams are not rebuilt needlessly.
        /// </summary>
        private void OnManufacturerSelected(object sender, AdapterView.ItemSelectedEventArgs args)
        {
            if (Gpsmanufacturer != manufacturers[args.Position])
            {
                Gpsmanufacturer = manufacturers[args.Position];
                FillModels(Gpsmanufacturer, false);
            }
        }

        /// <summary>
        /// Reacts to a new model: sets which optional rows are shown, clears the connection, then
        /// sets the connection type that some models always use.
        /// </summary>
        private void OnModelSelected(object sender, AdapterView.ItemSelectedEventArgs args)
        {
            // Selecting the current model again does nothing, so a connection already chosen is
            // kept.
            if (LocalModel == models[args.Position])
            {
                return;
            }
            LocalModel = models[args.Position];
            ViewStates virtualPoleState = ViewStates.Gone;
            ViewStates connectionState = ViewStates.Visible;
            ViewStates imuCalibrationState = ViewStates.Gone;
            if (LocalModel == GpsModel.TSCapableWithSBW)
            {
                imuCalibrationState = ViewStates.Visible;
            }
            // TSCapableWithSBW is checked first. Only for the other models do the virtual pole and
            // connection decisions below apply, and for SBW the connection row stays visible.
            if (imuCalibrationState != ViewStates.Visible)
            {
                // The USB models show the virtual pole and antenna rows and hide the connection
                // row. For example, picking Brimeto_R9 with an external antenna shows a disabled,
                // unchecked checkbox, and sdkParams becomes Usb below.
                if (LocalModel == GpsModel.Brimeto_R9 || LocalModel == GpsModel.LiteTSCapableBase || LocalModel == GpsModel.BrimetoR9Base || LocalModel == GpsModel.TSCapableBase)
                {
                    virtualPoleState = ViewStates.Visible;
                    connectionState = ViewStates.Gone;
                    virtualPoleCheckBox.Enabled = ExternalGNSSAntenna == TrotterGnssAntenna.Intern;
                    virtualPoleCheckBox.Checked = UseVirtualPole && ExternalGNSSAntenna == TrotterGnssAntenna.Intern;
                }
                else if (LocalModel == GpsModel.Catalyst_EM100Receiver || LocalModel == GpsModel.EM100Receiver || LocalModel == GpsModel.Subeo)
                {
                    connectionState = ViewStates.Gone;
                }
                else
                {
                    // For every other model the connection row stays visible, with the Bluetooth
                    // text on the button until a connection is chosen.
                    SetConnectionButtonText(SolvarixApplication.CurrentActivity.GetString(2131623964));
                }
            }
            SetVirtualPoleVisibility(virtualPoleState);
            SetAntennaVisibility(virtualPoleState);
            SetConnectionVisibility(connectionState);
            SetImuCalibrationVisibility(imuCalibrationState);
            // Clears the connection after the visibility update, so any connection picked for the
            // previous model is dropped; models with no fixed type are left with the empty
            // connection until the user picks one.
            ClearConnection();
            if (LocalModel == GpsModel.EM100Receiver)
            {
                sdkParams.Connection = TrmConnectionType.Infrared;
            }
            else if (LocalModel == GpsModel.LiteTSCapableBase || LocalModel == GpsModel.Brimeto_R9 || LocalModel == GpsModel.TSCapableBase || LocalModel == GpsModel.BrimetoR9Base)
            {
                sdkParams.Connection = TrmConnectionType.Usb;
            }
            else if (LocalModel == GpsModel.Catalyst_EM100Receiver)
            {
                sdkParams.Connection = TrmConnectionType.Serial;
            }
        }

        /// <summary>
        /// Applies the current choice to solvarix on a trial basis, then runs the same path as
        /// picking the first connection option. The list built below is not used.
        /// </summary>
        private void OnConnectionButtonClick(object sender, EventArgs args)
        {
            // The last argument is a mode code passed through to solvarix; this dialog passes 1
            // here, 3 for reading info and 4 when storing or restoring.
            solvarix.SetGNSSdevice(Gpsmanufacturer, LocalModel, ExternalGNSSAntenna, string.Empty, null, sdkParams, 1);
            // The rest runs only when SetGNSSdevice produced a unit that uses the precision SDK;
            // otherwise the click only applies the trial device.
            if (solvarix.GNSSUnit != null && solvarix.GNSSUnit.BrimetoPrecisionSDK)
            {
                List<string> list = new List<string>();
                if (LocalModel == GpsModel.Catalyst_InternalGPS)
                {
                    list.Add(SolvarixApplication.CurrentActivity.GetString(2131623964));
                }
                else if (LocalModel == GpsModel.BrimetoR780)
                {
                    list.Add(SolvarixApplication.CurrentActivity.GetString(2131623964));
                }
                else if (LocalModel == GpsModel.EM100Receiver)
                {
                    list.Add(SolvarixApplication.CurrentActivity.GetString(2131623943));
                }
                else if (LocalModel == GpsModel.LiteTSCapableBase || LocalModel == GpsModel.Brimeto_R9 || LocalModel == GpsModel.TSCapableBase || LocalModel == GpsModel.BrimetoR9Base)
                {
                    list.Add(SolvarixApplication.CurrentActivity.GetString(2131624358));
                    // For the USB models the chosen antenna is also written straight to the unit.
                    solvarix.GNSSUnit.UsedExternalGNSSAntenna = ExternalGNSSAntenna;
                }
                else if (LocalModel == GpsModel.Catalyst_EM100Receiver)
                {
                    list.Add(SolvarixApplication.CurrentActivity.GetString(2131624398));
                }
                else
                {
                    list.Add(SolvarixApplication.CurrentActivity.GetString(2131623964));
                }
                // Always passes index 0, so OnConnectionChoice takes its per-model branch.
                OnConnectionChoice(this, new DialogClickEventArgs(0));
            }
        }

        /// <summary>
        /// Stores the chosen antenna and updates the virtual pole checkbox. Picking any antenna
        /// other than Intern disables it and, if it was checked, unchecks it, which also fires
        /// OnVirtualPoleCheckedChange and writes false to the config entry.
        /// </summary>
        private void OnAntennaSelected(object sender, AdapterView.ItemSelectedEventArgs args)
        {
            TrotterGnssAntenna trotterGnssAntenna = antennas[args.Position];
            ExternalGNSSAntenna = trotterGnssAntenna;
            virtualPoleCheckBox.Enabled = ExternalGNSSAntenna == TrotterGnssAntenna.Intern;
            if (ExternalGNSSAntenna != TrotterGnssAntenna.Intern && virtualPoleCheckBox.Checked)
            {
                virtualPoleCheckBox.Checked = false;
            }
        }

        /// <summary>
        /// Which selects the kind of connection: 0 uses the model's own type, 1 queries WiFi and 2
        /// queries serial. Any other value returns without action.
        /// </summary>
        private void OnConnectionChoice(object sender, DialogClickEventArgs args)
        {
            switch (args.Which)
            {
                default:
                    return;
                case 0:
                    // Models with a fixed connection only get their button text, and their
                    // parameters are cleared; the connection type is filled in on confirm if it is
                    // still Unknown.
                    if (LocalModel == GpsModel.EM100Receiver)
                    {
                        SetConnectionButtonText(SolvarixApplication.CurrentActivity.GetString(2131623943));
                        ClearConnection();
                    }
                    else if (LocalModel == GpsModel.LiteTSCapableBase || LocalModel == GpsModel.Brimeto_R9 || LocalModel == GpsModel.TSCapableBase || LocalModel == GpsModel.BrimetoR9Base)
                    {
                        SetConnectionButtonText(SolvarixApplication.CurrentActivity.GetString(2131624358));
                        ClearConnection();
                    }
                    else if (LocalModel == GpsModel.Catalyst_EM100Receiver)
                    {
                        SetConnectionButtonText(SolvarixApplication.CurrentActivity.GetString(2131624398));
                        ClearConnection();
                    }
                    else
                    {
                        // The handler is subscribed before QueryCommunication so that an immediate
                        // callback is not missed.
                        communicationHelper.CommunicationRequested += new SelectCommunicationHelper.CommunicationRequestedDelegate(OnCommunicationRequested);
                        if (base.Activity != null)
                        {
                            hostActivity = base.Activity;
                        }
                        // Every model without a fixed connection is queried for Bluetooth.
                        communicationHelper.QueryCommunication(TrmConnectionType.Bluetooth);
                    }
                    break;
                case 1:
                    communicationHelper.CommunicationRequested += new SelectCommunicationHelper.CommunicationRequestedDelegate(OnCommunicationRequested);
                    if (base.Activity != null)
                    {
                        hostActivity = base.Activity;
                    }
                    communicationHelper.QueryCommunication(TrmConnectionType.Wifi);
                    break;
                case 2:
                    communicationHelper.CommunicationRequested += new SelectCommunicationHelper.CommunicationRequestedDelegate(OnCommunicationRequested);
                    if (base.Activity != null)
                    {
                        hostActivity = base.Activity;
                    }
                    communicationHelper.QueryCommunication(TrmConnectionType.BrimetoSerial);
                    break;
            }
        }

        /// <summary>
        /// Callback from the communication helper. It unsubscribes first, copies into sdkParams
        /// only the fields that the chosen type uses, and updates the button and info text. It
        /// returns true for the five handled types and false for any other, in which case sdkParams
        /// is left as it was.
        /// </summary>
        private bool OnCommunicationRequested(object sender, TrmConnectionType connectionType, BrimetoPrecisionSDKparams parameters)
        {
            SolvarixScanResult solvarixScanResult = null;
            if (communicationHelper != null)
            {
                // Removing with a new delegate instance works because delegates compare equal when
                // their target and method match.
                communicationHelper.CommunicationRequested -= new SelectCommunicationHelper.CommunicationRequestedDelegate(OnCommunicationRequested);
            }
            switch (connectionType)
            {
                case TrmConnectionType.Wifi:
                    sdkParams.Connection = TrmConnectionType.Wifi;
                    sdkParams.WiFiParameter = parameters.WiFiParameter;
                    // The SSID for display is taken from the scan result just stored.
                    solvarixScanResult = SolvarixScanResult.FromString(sdkParams.WiFiParameter);
                    SetConnectionButtonText(SolvarixApplication.CurrentActivity.GetString(2131624463));
                    SetConnectionInfo(SolvarixApplication.CurrentActivity.GetString(2131624463) + " - " + solvarixScanResult.Ssid);
                    return true;
                case TrmConnectionType.Bluetooth:
                    sdkParams.Connection = TrmConnectionType.Bluetooth;
                    sdkParams.BTName = parameters.BTName;
                    sdkParams.BTAdress = parameters.BTAdress;
                    SetConnectionButtonText(SolvarixApplication.CurrentActivity.GetString(2131623964));
                    SetConnectionInfo(SolvarixApplication.CurrentActivity.GetString(2131623964) + " - " + sdkParams.BTName);
                    return true;
                case TrmConnectionType.BrimetoSerial:
                case TrmConnectionType.Serial:
                    // Both serial types share this branch, and the exact type the helper reported
                    // is kept in sdkParams.
                    sdkParams.Connection = TrmConnectionType.BrimetoSerial;
                    if (connectionType == TrmConnectionType.Serial)
                    {
                        sdkParams.Connection = TrmConnectionType.Serial;
                    }
                    sdkParams.Host = parameters.Host;
                    sdkParams.PortIP = parameters.PortIP;
                    SetConnectionButtonText(SolvarixApplication.CurrentActivity.GetString(2131624398));
                    SetConnectionInfo(SolvarixApplication.CurrentActivity.GetString(2131624398) + " - " + sdkParams.Host + ":" + sdkParams.PortIP);
                    return true;
                case TrmConnectionType.Infrared:
                    sdkParams.Connection = TrmConnectionType.Infrared;
                    SetConnectionButtonText(SolvarixApplication.CurrentActivity.GetString(2131623943));
                    SetConnectionInfo(SolvarixApplication.CurrentActivity.GetString(2131623943));
                    return true;
                case TrmConnectionType.Usb:
                    sdkParams.Connection = TrmConnectionType.Usb;
                    SetConnectionButtonText(SolvarixApplication.CurrentActivity.GetString(2131624358));
                    SetConnectionInfo(SolvarixApplication.CurrentActivity.GetString(2131624358));
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// One handler for the three button-bar buttons, told apart by ButtonFunction. It is async
        /// void, so exceptions from the awaited calls are not caught here.
        /// </summary>
        private async void OnButtonBarClick(object sender, EventArgs args)
        {
            SolvarixButton solvarixButton = (SolvarixButton)sender;
            M_buttonbarfunc buttonFunction = solvarixButton.ButtonFunction;
            if (buttonFunction == M_buttonbarfunc.IDD_GPS_CONFIG_UNIT)
            {
                // Confirm fills in the fixed connection type for models that never got one, for
                // example when the connection button was not used. Only Unknown is replaced, so a
                // connection already chosen stays.
                if (LocalModel == GpsModel.EM100Receiver && sdkParams.Connection == TrmConnectionType.Unknown)
                {
                    sdkParams.Connection = TrmConnectionType.Infrared;
                }
                if ((LocalModel == GpsModel.LiteTSCapableBase && sdkParams.Connection == TrmConnectionType.Unknown) || (LocalModel == GpsModel.Brimeto_R9 && sdkParams.Connection == TrmConnectionType.Unknown) || (LocalModel == GpsModel.TSCapableBase && sdkParams.Connection == TrmConnectionType.Unknown) || (LocalModel == GpsModel.BrimetoR9Base && sdkParams.Connection == TrmConnectionType.Unknown))
                {
                    sdkParams.Connection = TrmConnectionType.Usb;
                }
                if (LocalModel == GpsModel.Catalyst_EM100Receiver && sdkParams.Connection == TrmConnectionType.Unknown)
                {
                    sdkParams.Connection = TrmConnectionType.Serial;
                }
                if (Gpsmanufacturer == gpsmanufacturer.android)
                {
                    // The signal is sent before StoreValues, so it goes out even if storing fails.
                    solvarix.SendGeneralSignal(this, GeneralSignal.MGS_IMU_DEVICE_SELECTED);
                }
                // On failure StoreValues has already shown a toast; the dialog stays open so the
                // user can retry or cancel.
                if (!StoreValues())
                {
                    return;
                }
                closedByButton = true;
                if (Gpsmanufacturer == gpsmanufacturer.brimeto && (LocalModel == GpsModel.EM100Receiver || LocalModel == GpsModel.CatalystLiteTSCapableWithClear5Comms))
                {
                    // Awaited before Dismiss, so the dialog closes only after the licence and
                    // permission checks have run.
                    await ShowCatalystInfoAsync();
                }
                // Closes after a successful store; the device now active in solvarix is the stored
                // one.
                Dismiss();
            }
            else if (buttonFunction == M_buttonbarfunc.IDD_REFRACTION_PRM)
            {
                // Cancel undoes any trial device applied by the connection or info buttons before
                // closing.
                RestorePreviousDevice();
                closedByButton = true;
                Dismiss();
            }
            else if (buttonFunction == M_buttonbarfunc.IDC_GPS_INFO)
            {
                // Every device except the Brimeto EM100 gets the receiver info dialog. The EM100
                // instead gets the licence refresh and the permission check.
                if (Gpsmanufacturer != gpsmanufacturer.brimeto || LocalModel != GpsModel.EM100Receiver)
                {
                    // GetDeviceInfo applies the current choice to solvarix and may return null
                    // when no unit exists; the result is passed on as it is.
                    DeviceInfo deviceInfo = GetDeviceInfo();
                    // StopGnssAfterInfo goes in as the callback, so the unit can be stopped again
                    // if GetDeviceInfo found it stopped.
                    new GNSSReceiverInfoDialog(deviceInfo, GnssInfoRequestCode, LocalModel == GpsModel.CatalystLiteTSCapableWithClear5Comms, new Action(StopGnssAfterInfo)).Show(ParentFragmentManager.BeginTransaction(), "GNSS_Info_Dialog");
                    if (LocalModel == GpsModel.Catalyst_EM100Receiver)
                    {
                        solvarix.SendGeneralSignal(this, GeneralSignal.MGS_PREPARE_VRS);
                    }
                }
                else
                {
                    // The licence is refreshed only when it has expired, and the info dialog opens
                    // only when the permission check returns true.
                    if (catalystUtilities.IsCatalystLicenseExpired())
                    {
                        await solvarix.GNSSUnit.RefreshCatalystLicense();
                    }
                    if (catalystUtilities.CheckRequestCatalystPermissions())
                    {
                        new CatalystInfoDialog(false).Show(ParentFragmentManager.BeginTransaction(), "Catalystinfo");
                    }
                }
            }
        }

        /// <summary>
        /// Runs after a successful store for the two catalyst models. The branch is picked by the
        /// model the unit reports, not by LocalModel. CatalystLiteTSCapableWithClear5Comms opens
        /// the info dialog only when there are warnings or errors; the other model first stops with
        /// a warning if the device is already in use, then does nothing without warnings, and
        /// otherwise refreshes an expired licence and checks permissions before showing the info
        /// dialog.
        /// </summary>
        private async Task ShowCatalystInfoAsync()
        {
            // No unit means none of the checks can run, so the method returns and the caller goes
            // on to Dismiss.
            if (solvarix.GNSSUnit == null)
            {
                return;
            }
            if (solvarix.GNSSUnit.GPS_model() == GpsModel.CatalystLiteTSCapableWithClear5Comms)
            {
                if (catalystUtilities.HasWarningsOrErrors(true))
                {
                    if (catalystUtilities.IsCatalystLicenseExpired())
                    {
                        await solvarix.GNSSUnit.RefreshCatalystLicense();
                    }
                    new CatalystInfoDialog(true).Show(SolvarixApplication.CurrentActivity.SupportFragmentManager.BeginTransaction(), "Catalystinfo");
                }
                return;
            }
            // The in-use warning ends the checks; no licence refresh or permission request
            // follows.
            if (catalystUtilities.IsCatalystAlreadyInUse())
            {
                solvarix.messx_SimpleWarning(GetString(2131624007), GetString(2131624009));
                return;
            }
            if (!catalystUtilities.HasWarningsOrErrors(false))
            {
                return;
            }
            if (catalystUtilities.IsCatalystLicenseExpired())
            {
                await solvarix.GNSSUnit.RefreshCatalystLicense();
            }
            if (catalystUtilities.CheckRequestCatalystPermissions())
            {
                new CatalystInfoDialog(false).Show(SolvarixApplication.CurrentActivity.SupportFragmentManager.BeginTransaction(), "Catalystinfo");
            }
        }

        /// <summary>
        /// Starts IMU calibration only when a unit exists and reports IMU support; otherwise the
        /// click does nothing.
        /// </summary>
        private void OnImuCalibrationClick(object sender, EventArgs args)
        {
            IGNSSUnit gnssUnit = solvarix.GNSSUnit;
            if (gnssUnit != null && solvarix.GNSSUnit.supportsIMU)
            {
                solvarix.SendStartIMUCalibrationsOverTMM();
            }
        }

        /// <summary>
        /// Writes the choice to the record for the current mode, saves both the device and the
        /// config file, then applies it to solvarix. The antenna is saved to the rover field only
        /// in rover mode. Returns false and shows a toast on any exception; anything already
        /// written stays written.
        /// </summary>
        public bool StoreValues()
        {
            // The default false is replaced by true only once every step below has finished.
            bool result = default(bool);
            try
            {
                if (baseMode)
                {
                    gnssDriverModel.gps7_basemanu = Gpsmanufacturer;
                    gnssDriverModel.gps7_basemodel = LocalModel;
                    // CopyFrom writes into the existing base record instead of replacing it, so
                    // other holders of that record see the new values.
                    gnssDriverModel.TrmPSDK_BaseGNSS.CopyFrom(sdkParams);
                }
                else
                {
                    gnssDriverModel.gps7_manu = Gpsmanufacturer;
                    gnssDriverModel.gps7_model = LocalModel;
                    gnssDriverModel.TrmPSDK_GNSS.CopyFrom(sdkParams);
                    // The antenna is kept only in the rover record; there is no base antenna
                    // field.
                    gnssDriverModel.gps7_extAntenna = ExternalGNSSAntenna;
                }
                // The device file is saved first, then the config file, which includes the virtual
                // pole entry.
                ModelSerialiser.saveSolvarixGNSSDevice();
                ModelSerialiser.ForceSaveConfigFile();
                // Applied only after both saves, so an exception while saving leaves solvarix on
                // its earlier device.
                solvarix.SetGNSSdevice(Gpsmanufacturer, LocalModel, ExternalGNSSAntenna, string.Empty, null, sdkParams, 4);
                // For these receivers, if no correction source has been set up yet, RTK setup
                // opens with the Brimeto correction hub preselected.
                if (Gpsmanufacturer == gpsmanufacturer.brimeto && (LocalModel == GpsModel.EM100Receiver || LocalModel == GpsModel.CatalystLiteTSCapableWithClear5Comms) && solvarix.GNSSUnit != null && solvarix.GNSSUnit.CorrectionParams != null && (solvarix.GNSSUnit.CorrectionParams.CommonName.Equals("unset") || solvarix.GNSSUnit.CorrectionParams.mode == 0))
                {
                    GPS_CorrCombined_params correctioninfo = new GPS_CorrCombined_params("Brimeto Correction Hub", GpsCorrectionMode.GPSCORRMODE_CORS_UNKNOWN);
                    solvarix.GNSSUnit.ShowRTKConfig(GPS_CorrectionMode.BrimetoHub, correctioninfo, "Brimeto Correction Hub", "Brimeto Correction Hub");
                }
                result = true;
            }
            catch (Exception exception)
            {
                // hostActivity is refreshed before the toast is shown.
                if (base.Activity != null)
                {
                    hostActivity = base.Activity;
                }
                toastManager.ShowToastShort(SolvarixApplication.CurrentActivity.GetString(2131624440), ToastType.Error);
                diagnostics.CommonDiagnostics(exception, "", DiagnosticsLevel.Critical);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Back is handled like cancel: restore the snapshot, mark the close and dismiss.
        /// </summary>
        public override void OurOnBackPressed()
        {
            RestorePreviousDevice();
            closedByButton = true;
            Dismiss();
        }

        /// <summary>
        /// Applies the current choice to solvarix and reads its info. It records whether the unit was
        /// running beforehand, so StopGnssAfterInfo knows whether to stop it. Returns null when
        /// there is no unit.
        /// </summary>
        private DeviceInfo GetDeviceInfo()
        {
            // null stays the result when SetGNSSdevice leaves no unit.
            DeviceInfo result = null;
            // This applies the current choice for real, so the unit in solvarix may change or be
            // replaced before it is read.
            solvarix.SetGNSSdevice(Gpsmanufacturer, LocalModel, ExternalGNSSAntenna, string.Empty, null, sdkParams, 3);
            IGNSSUnit gnssUnit = solvarix.GNSSUnit;
            if (gnssUnit != null)
            {
                // Remembers whether the unit was running before GetInfo. If it was stopped,
                // StopGnssAfterInfo stops it once the info dialog is done.
                if (solvarix.GNSSUnit.Running)
                {
                    unitWasStopped = false;
                }
                else
                {
                    unitWasStopped = true;
                }
                result = solvarix.GNSSUnit.GetInfo(true);
            }
            return result;
        }

        /// <summary>
        /// Stops the unit only when it was stopped before the info read and is running now. For
        /// example, stopped before and running after gives a stop; running before gives none.
        /// </summary>
        private void StopGnssAfterInfo()
        {
            if (unitWasStopped && solvarix.GNSSUnit != null && solvarix.GNSSUnit.Running)
            {
                solvarix.GNSSUnit.StopGPS(false);
            }
        }

        /// <summary>
        /// Only re-applies the snapshot to solvarix. The driver model records and saved files are
        /// not touched, and the virtual pole config entry keeps any change made while the dialog
        /// was open.
        /// </summary>
        private void RestorePreviousDevice()
        {
            solvarix.SetGNSSdevice(previousDevice.Manufacturer, previousDevice.GnssModel, previousDevice.Antenna, string.Empty, null, previousDevice.Parameters, 4);
        }
    }
}
