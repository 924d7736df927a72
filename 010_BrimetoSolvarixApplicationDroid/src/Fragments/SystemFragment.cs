/*
 * Builds the system settings page from a layout. It loads the check boxes and spinners from the
 * application manager, its test configuration, the logging configuration and the service URL
 * provider, and writes them back when the save button is pressed. OnCreateView wires the controls,
 * fills the threshold and environment lists, copies stored values into private fields and then
 * into the controls, while click and selection handlers keep those fields current. Saving copies
 * controls and fields into the models and persists them through ModelSerialiser. When the Brimeto
 * environment changed, the caches are cleared and the page is left only after the repository
 * cleanup reports success. Each path that leaves the page first sends a SystemPageResult through
 * MessagingCenter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.Droid.Adapter;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Application.ViewModels.SystemPage.Results;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Tools;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
	/// <summary>
	/// This is used for the System dialog in options menu.
	/// </summary>
	public partial class SystemFragment : SolvarixPropertyFragment
	{
		/// <summary>
		/// Services are fetched from DependencyManager in the constructor, so they exist before
		/// OnCreateView runs and before any handler can fire.
		/// </summary>
		private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diagnostics;

		private readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider _folderProvider;
		private readonly IRepositoryManager _repositoryManager;
		private readonly INotificationManager _notificationManager;
		/// <summary>
		/// Its LicensingType is shown through cj and ch in FillWithLastData and is set from them in
		/// FillTestSettings.
		/// </summary>
		private readonly IBrimetoLicensingV2 cia;
		private readonly IServiceUrlProvider _serviceUrlProvider;
		private View _view;

		/// <summary>
		/// Control fields stay null until OnCreateView finds them in the inflated layout, which is
		/// why several reads below check for null first.
		/// </summary>
		private CheckBox _checkBoxKeepOnDisplay;
		private CheckBox _checkBoxDisableManualMapRotation;
		private CheckBox _checkBoxCommonLogging;
		private CheckBox _checkBoxGnssLogging;
		private CheckBox _checkBoxTsLogging;
		private CheckBox _checkBoxLaunchpadLogging;
		private CheckBox _checkBoxRtkLogging;
		private CheckBox _checkBoxMapLogging;
		private CheckBox _checkBoxMemoryLogging;
		private CheckBox _checkBoxDiagnostics;
		/// <summary>
		/// Passed to ModelSerialiser.Save when saving; when it is null, OnCreateView skips loading
		/// the keep-on-display box, the e-mail field and the logging boxes.
		/// </summary>
		private ISolvarix _intaface;
		private CheckBox _checkBoxKeepMapStable;
		private Spinner _spinnerZoomingThreshold;
		private Spinner _spinnerRotationThreshold;
		private Spinner _spinnerScrollThreshold;
		private CheckBox _checkBoxUseAutoScrollThreshold;
		private CheckBox _checkBoxAllowExitWithoutSave;
		private CheckBox _checkBoxAllowAutoRotation;
		private CheckBox _checkBoxEnableViewGis;
		private CheckBox _checkBoxEnableThumbnails;
		/// <summary>
		/// Checked when LicensingType is OnDevice and read back in FillTestSettings.
		/// </summary>
		private CheckBox ch;
		private Spinner _spinnerEnvironment;
		/// <summary>
		/// Checked when LicensingType is LicenseServer and read back first in FillTestSettings.
		/// </summary>
		private CheckBox cj;
		private Spinner _spinnerBrimetoEnvironment;
		private EditText _editTextLoggingEmail;
		/// <summary>
		/// Item sources for the zooming and rotation spinners; FillTestSettings parses the entry at
		/// the selected position back into an int.
		/// </summary>
		private readonly List<string> _zoomingThresholds;
		private readonly List<string> _rotationThresholds;

		/// <summary>
		/// Labels of the scroll spinner; only their index matters, since it is matched against the
		/// positions in _scrollThresholdPositions.
		/// </summary>
		private readonly List<string> _scrollingThresholds;

		// Entfernung ab der Map Bewegung wahrgenommen wird
		private readonly Dictionary<double, int> _scrollThresholdPositions;

		/// <summary>
		/// Working copies loaded in UpdateTestSettingsState, changed by the click handlers, and
		/// written back by SaveSettings or FillTestSettings.
		/// </summary>
		private bool _disableManualMapRotation;
		private string _zoomingThresholdValue;

		/// <summary>
		/// Spinner positions, set when the adapters are bound, kept current by the ItemSelected
		/// handlers and read in FillTestSettings.
		/// </summary>
		private int _zoomingThresholdPosition;
		private string _rotationThresholdValue;

		// Entfernung ab der Map Bewegung wahrgenommen wird
		private double _mapScrollThreshold;
		private int _rotationThresholdPosition;

		private bool _useGnssInternalModem;
		private bool _allowViewGis;
		private bool _allowThumbnails;
		private bool _allowExitWithoutSave;
		/// <summary>
		/// Both are set only in FillTestSettings, which runs only while test settings are on;
		/// BackButton_Click applies _selectedBrimetoEndpointType only when
		/// _brimetoEnvironmentChanged is true.
		/// </summary>
		private BrimetoEndpointType _selectedBrimetoEndpointType;
		private bool _brimetoEnvironmentChanged;

		public SystemFragment()
		{
			_diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
			_repositoryManager = DependencyManager.Get<IRepositoryManager>();
			_folderProvider = DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>();
			_zoomingThresholds = new List<string>();
			_rotationThresholds = new List<string>();
			_checkBoxKeepOnDisplay = null;
			_checkBoxDisableManualMapRotation = null;
			_checkBoxCommonLogging = null;
			_checkBoxGnssLogging = null;
			_checkBoxTsLogging = null;
			_checkBoxLaunchpadLogging = null;
			// Maps a stored mapScrollThreshold to a scroll spinner position, e.g. 5 gives 10 and
			// 60 gives 15; SaveSettings looks it up the other way round. The sixteen positions
			// line up with the sixteen labels in FillScrollingThresholds.
			_scrollThresholdPositions = new Dictionary<double, int>
			{
				{1.1, 0}, {1.2, 1}, {1.3, 2}, {1.4, 3},
				{1.5, 4}, {1.6, 5}, {1.7, 6}, {1.8, 7},
				{1.9, 8}, {2.0, 9}, {5, 10}, {10, 11},
				{12, 12}, {15, 13}, {30, 14}, {60, 15}
			};
			_intaface = DependencyManager.Get<ISolvarix>();
			_notificationManager = DependencyManager.Get<INotificationManager>();
			_checkBoxRtkLogging = null;
			_scrollingThresholds = new List<string>();
			_checkBoxMapLogging = null;
			_rotationThresholds = new List<string>();
			_view = null;
			_serviceUrlProvider = DependencyManager.Get<IServiceUrlProvider>();
			cia = DependencyManager.Get<IBrimetoLicensingV2>();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The view returned by the base class is replaced by the inflated layout. If inflation
			// throws, the exception is logged and whatever _view holds at that point is returned.
			_view = base.OnCreateView(inflater, container, savedInstanceState);
			try
			{
				_view = inflater.Inflate(Resource.Layout.settings_system, container, false);

				//load of elements done using resource ids
				_checkBoxKeepMapStable = _view.FindViewById<CheckBox>(Resource.Id.checkBoxKeepMapStable);
				_spinnerZoomingThreshold = _view.FindViewById<Spinner>(Resource.Id.spinnerKeepMapStable);
				_spinnerRotationThreshold = _view.FindViewById<Spinner>(Resource.Id.spinnerAutoRotateThreshold);
				_spinnerScrollThreshold = _view.FindViewById<Spinner>(Resource.Id.spinnerAutoScrollThreshold);
				_checkBoxUseAutoScrollThreshold = _view.FindViewById<CheckBox>(Resource.Id.checkBoxUseAutoScrollThreshold);
				_checkBoxAllowExitWithoutSave = _view.FindViewById<CheckBox>(Resource.Id.checkBoxAllowExitWithoutSave);
				_checkBoxAllowAutoRotation = _view.FindViewById<CheckBox>(Resource.Id.checkBoxAllowAutoRotation);
				_checkBoxEnableViewGis = _view.FindViewById<CheckBox>(Resource.Id.checkBoxEnableViewGIS);
				_checkBoxEnableThumbnails = _view.FindViewById<CheckBox>(Resource.Id.checkBoxEnableThumbnails);
				_checkBoxDisableManualMapRotation = _view.FindViewById<CheckBox>(Resource.Id.checkBoxDisableManualMapRotation);
				_checkBoxDiagnostics = _view.FindViewById<CheckBox>(Resource.Id.checkBoxDiagnostics);
				ch = _view.FindViewById<CheckBox>(Resource.Id.checkBoxLicenseTypeCommercial);
				cj = _view.FindViewById<CheckBox>(Resource.Id.checkBoxLicenseTypeEnterpriseCloud);
				_checkBoxKeepOnDisplay = _view.FindViewById<CheckBox>(Resource.Id.keepOnDisplay);
				_spinnerEnvironment = _view.FindViewById<Spinner>(Resource.Id.spinnerEnv);
				_spinnerBrimetoEnvironment = _view.FindViewById<Spinner>(Resource.Id.spinnerBrimetoEnv);
				_checkBoxCommonLogging = _view.FindViewById<CheckBox>(Resource.Id.checkBoxCommonLogging);
				_checkBoxGnssLogging = _view.FindViewById<CheckBox>(Resource.Id.checkBoxGNSSLogging);
				_checkBoxTsLogging = _view.FindViewById<CheckBox>(Resource.Id.checkBoxTSLogging);
				_checkBoxLaunchpadLogging = _view.FindViewById<CheckBox>(Resource.Id.checkBoxLaunchpadLogging);
				_checkBoxRtkLogging = _view.FindViewById<CheckBox>(Resource.Id.checkBoxRTKLogging);
				_checkBoxMapLogging = _view.FindViewById<CheckBox>(Resource.Id.checkBoxMapLogging);
				_checkBoxMemoryLogging = _view.FindViewById<CheckBox>(Resource.Id.checkBoxMemoryLogging);
				_editTextLoggingEmail = _view.FindViewById<EditText>(Resource.Id.editTextLoggingEmail);
				// Only these two spinners and five boxes track changes as they happen; every other
				// control is read directly when saving.
				_spinnerZoomingThreshold.ItemSelected += ZoomingThresholdSpinner_ItemSelected;
				_spinnerRotationThreshold.ItemSelected += RotationThresholdSpinner_ItemSelected;
				_checkBoxAllowAutoRotation.Click += CheckBoxAllowAutorotation_Click;
				_checkBoxKeepMapStable.Click += checkBoxDisableManualMapRotation_Click;
				_checkBoxUseAutoScrollThreshold.Click += CheckBoxAllowautoscrollthreshold_Click;
				_checkBoxEnableViewGis.Click += CheckBoxEnableViewGIS_Click;
				_checkBoxEnableThumbnails.Click += CheckBoxEnableThumbnails_Click;
				_diagnostics.CommonDiagnostics("Fragment", "System started");

				// All four buttons share BackButton_Click, which tells them apart by the
				// ButtonFunction set here; Mb_Ret falls through to leaving without saving.
				var buttonBack = _view.FindViewById<SolvarixButton>(Resource.Id.BackFromSystemFragment);
				SolvarixButton buttonSaveSettings = _view.FindViewById<SolvarixButton>(Resource.Id.SaveSettingsButton);
				SolvarixButton currentButtonBackFromSettings = _view.FindViewById<SolvarixButton>(Resource.Id.BackFromSettingsButton);
				SolvarixButton buttondiag = _view.FindViewById<SolvarixButton>(Resource.Id.diagnosticsButtonSystem);

				buttonBack.ButtonFunction = M_buttonbarfunc.Mb_Ret;
				buttonBack.Click += BackButton_Click;
				buttonSaveSettings.ButtonFunction = M_buttonbarfunc.Mb_SaveSettingsFragment;
				buttonSaveSettings.Click += BackButton_Click;
				
				currentButtonBackFromSettings.ButtonFunction = M_buttonbarfunc.Mb_SettingExtBack;
				currentButtonBackFromSettings.Click += BackButton_Click;
				buttondiag.ButtonFunction = M_buttonbarfunc.Mb_SettingDiagnostics;
				buttondiag.Click += BackButton_Click;

				// The lists must be filled before the FillWithLastData* calls bind them to
				// adapters; the two environment spinners are bound and selected here from the
				// provider's current values.
				FillZoomingThresholds();
				FillRotationThresholds();
				FillScrollingThresholds();
				FillEnvironments();
				FillBrimetoEnvironments();

				if (_intaface != null)
				{
					if (!(_checkBoxKeepOnDisplay is null)) //if there is one of these is not null there is more likely the others are added as well
					{
						_checkBoxKeepOnDisplay.Checked = Model.Instance.ApplicationManager.keepDisplayOn;
					}

					var email = string.Empty;

					// SaveSettings writes whatever the text box holds back under the same key, so
					// a default address shown here gets stored on save.
					if (!config.FindEntry("DiagnosticToAdress", ref email))
					{
						email = _diagnostics.LoggingConfig.DefaultToAddress;
					}
					_editTextLoggingEmail.Text = email;

					var loggingConfig = _diagnostics.LoggingConfig;
					if (loggingConfig != null)
					{
						if (!(_checkBoxDiagnostics is null)) //if there is one of these is not null there is more likely the others are added as well
						{
							_checkBoxDiagnostics.Checked = loggingConfig.Diagnostics;
						}

						if (!(_checkBoxCommonLogging is null))
						{
							_checkBoxCommonLogging.Checked = loggingConfig.CommonLogging;
						}

						if (!(_checkBoxGnssLogging is null))
						{
							_checkBoxGnssLogging.Checked = loggingConfig.GNSSLogging;
						}

						if (!(_checkBoxTsLogging is null))
						{
							_checkBoxTsLogging.Checked = loggingConfig.TSLogging;
						}

						if (!(_checkBoxLaunchpadLogging is null))
						{
							_checkBoxLaunchpadLogging.Checked = loggingConfig.LaunchpadLogging;
						}

						if (!(_checkBoxRtkLogging is null))
						{
							_checkBoxRtkLogging.Checked = loggingConfig.RTKLogging;
						}

						if (!(_checkBoxMapLogging is null))
						{
							_checkBoxMapLogging.Checked = loggingConfig.MapLogging;
						}

						if (!(_checkBoxMemoryLogging is null))
						{
							_checkBoxMemoryLogging.Checked = loggingConfig.MemoryLogging;
						}
					}
				}

				// Must run before the FillWithLastData calls, because they copy the fields it sets
				// into the controls.
				UpdateTestSettingsState();

				//restore last Settings Data
				FillWithLastData();

				FillWithLastDataZoomingThresholds();

				FillWithLastDataRotationThresholds();

				FillWithLastDataScrollingThresholds();

				// With test settings on, the page opens with the test-only controls shown and the
				// logging rows in place of the settings table.
				if (Model.Instance.ApplicationManager.testSettings)
				{
					ShowTestSettings();
					UpdateLogTypeStates(true);
				}

			}
			catch (Exception ex)
			{
				_diagnostics.CommonDiagnostics(ex);
			}
			return _view;
		}

		public override void ReferenceStrings()
		{

		}

		public override void BackToScreen()
		{
		}

		/// <summary>
		/// Serves the four buttons of the page by their function: back leaves without saving,
		/// save writes the screen into the settings and leaves, diagnostics shows the logging rows
		/// and the settings back button returns from them to the settings table.
		/// </summary>
		private void BackButton_Click(object sender, EventArgs e)
		{
			try
			{
				// The diagnostics and settings-back buttons only swap which rows are shown and
				// keep the page open.
				switch (((SolvarixButton)sender).ButtonFunction)
				{
					case M_buttonbarfunc.Mb_SettingDiagnostics:
						UpdateLogTypeStates(true);
						return;
					case M_buttonbarfunc.Mb_SettingExtBack:
						UpdateLogTypeStates(false);
						return;
					case M_buttonbarfunc.Mb_SaveSettingsFragment:
						SaveSettings();
						// A changed Brimeto environment empties the caches and signs in anew;
						// CleanupCache_Finished leaves the page once the cleanup is done.
						if (_brimetoEnvironmentChanged)
						{
							// Order: provider switched, local cache folder deleted, identity step
							// started without awaiting, then the finished handler attached before
							// CleanUpCache so a completion raised during that call is not missed.
							_serviceUrlProvider.BrimetoServicesDeploymentEnvironmentType = _selectedBrimetoEndpointType;
							ClearLocalClearTcfCache();
							_ = LoginBrimetoIdentity();
							_repositoryManager.CleanUpCacheFinished += CleanupCache_Finished;
							_repositoryManager.CleanUpCache();
							return;
						}
						// Mb_Ret and a save without an environment change both reach the lines
						// below.
						break;
				}
				// The page that opened this one learns it is left; nothing needs cleaning up.
				Xamarin.Forms.MessagingCenter.Send(this, "SystemPageResult", new SystemPageResult());
				Activity?.OnBackPressed();
			}
			catch (Exception ex)
			{
				_diagnostics.CommonDiagnostics(ex);
			}
		}

		/// <summary>
		/// Writes the screen into the application manager, the logging configuration and, when
		/// test settings are on, the test configuration, then saves them.
		/// </summary>
		private void SaveSettings()
		{
			var applicationManager = Model.Instance.ApplicationManager;
			if (!(_checkBoxKeepOnDisplay is null))
			{
				applicationManager.keepDisplayOn = _checkBoxKeepOnDisplay.Checked;
			}
			// useScrollThreshold comes from _checkBoxAllowAutoRotation, the same box
			// FillWithLastData sets from it and whose click enables the scroll spinner.
			applicationManager.useScrollThreshold = _checkBoxAllowAutoRotation.Checked;
			// Reverse lookup from spinner position to threshold: position 10 gives 5. An unmatched
			// position yields the default pair with Key 0, so the stored threshold stays
			// unchanged.
			var scrollThreshold = _scrollThresholdPositions.FirstOrDefault(p => p.Value == _spinnerScrollThreshold.SelectedItemPosition);
			if (scrollThreshold.Key > 0)
			{
				applicationManager.mapScrollThreshold = scrollThreshold.Key;
			}
			// Written whether or not test settings are on; FillTestSettings writes it again when
			// they are.
			applicationManager.TestConfig.AllowThumbnails = _allowThumbnails;
			config.UpdateEntry("DiagnosticToAdress", _editTextLoggingEmail.Text);

			var loggingConfig = _diagnostics.LoggingConfig;
			if (loggingConfig != null)
			{
				// A missing check box keeps the current value through the ?? fallback.
				loggingConfig.Diagnostics = _checkBoxDiagnostics?.Checked ?? loggingConfig.Diagnostics;
				loggingConfig.CommonLogging = _checkBoxCommonLogging?.Checked ?? loggingConfig.CommonLogging;
				loggingConfig.GNSSLogging = _checkBoxGnssLogging?.Checked ?? loggingConfig.GNSSLogging;
				loggingConfig.TSLogging = _checkBoxTsLogging?.Checked ?? loggingConfig.TSLogging;
				loggingConfig.LaunchpadLogging = _checkBoxLaunchpadLogging?.Checked ?? loggingConfig.LaunchpadLogging;
				loggingConfig.RTKLogging = _checkBoxRtkLogging?.Checked ?? loggingConfig.RTKLogging;
				loggingConfig.MapLogging = _checkBoxMapLogging?.Checked ?? loggingConfig.MapLogging;
				loggingConfig.MemoryLogging = _checkBoxMemoryLogging?.Checked ?? loggingConfig.MemoryLogging;
				ModelSerialiser.saveLoggingConfig();
			}

			// FillTestSettings runs before the model is saved, so the values it puts on the
			// application manager, such as allowExitWithoutSave, are already set then.
			if (applicationManager.testSettings)
			{
				FillTestSettings();
			}
			ModelSerialiser.Save(_intaface);
			ModelSerialiser.ForceSaveConfigFile();
		}

		/// <summary>
		/// Shows the controls only test settings use: the licensing type boxes and the two
		/// environment spinners.
		/// </summary>
		private void ShowTestSettings()
		{
			ch.Visibility = ViewStates.Visible;
			cj.Visibility = ViewStates.Visible;
			_spinnerEnvironment.Visibility = ViewStates.Visible;
			_spinnerBrimetoEnvironment.Visibility = ViewStates.Visible;
		}

		/// <summary>
		/// With no TestConfig, the threshold strings stay null, so SpinnerPositionOf matches
		/// nothing and selects the last entry; _disableManualMapRotation and _useGnssInternalModem
		/// keep their previous values, and the GIS and thumbnail flags fall back to false.
		/// </summary>
		private void UpdateTestSettingsState()
		{
			var cachedConfig = Model.Instance.ApplicationManager.TestConfig;

			if (cachedConfig != null)
			{
				_disableManualMapRotation = cachedConfig.DisableManualMapRotation;

				// Thresholds are kept as strings so they can be matched against the spinner list
				// entries in SpinnerPositionOf.
				_zoomingThresholdValue = cachedConfig.ThresholdZoomingValue.ToString();

				_rotationThresholdValue = cachedConfig.ThresholdRotationValue.ToString();

				_useGnssInternalModem = cachedConfig.useGNSSInternalModem;

			}
			_mapScrollThreshold = Model.Instance.ApplicationManager.mapScrollThreshold;
			_allowExitWithoutSave = Model.Instance.ApplicationManager.allowExitWithoutSave;
			_allowViewGis = cachedConfig?.AllowViewGIS ?? false;
			_allowThumbnails = cachedConfig?.AllowThumbnails ?? false;
		}

		/// <summary>
		/// The scroll spinner's enabled state follows useScrollThreshold here, as
		/// CheckBoxAllowAutorotation_Click does later. For any LicensingType other than
		/// LicenseServer and OnDevice, both license boxes start unchecked.
		/// </summary>
		private void FillWithLastData()
		{
			_checkBoxKeepMapStable.Checked = _disableManualMapRotation;

			var enabled = Model.Instance.ApplicationManager.useScrollThreshold;

			if (enabled)
			{
				_checkBoxAllowAutoRotation.Checked = true;
				_spinnerScrollThreshold.Enabled = true;
			}
			else
			{
				_checkBoxAllowAutoRotation.Checked = false;
				_spinnerScrollThreshold.Enabled = false;
			}

			_checkBoxUseAutoScrollThreshold.Checked = _useGnssInternalModem;
			_checkBoxEnableThumbnails.Checked = _allowThumbnails;
			_checkBoxEnableViewGis.Checked = _allowViewGis;
			_checkBoxAllowExitWithoutSave.Checked = _allowExitWithoutSave;
			cj.Checked = cia.LicensingType == LicensingType.LicenseServer;
			ch.Checked = cia.LicensingType == LicensingType.OnDevice;
		}

		/// <summary>
		/// Linear search that compares all but the last item, so a value not found yields the last
		/// index: "100" in the zooming list gives 2, while "90" gives 7. A null or empty list gives
		/// 0.
		/// </summary>
		private int SpinnerPositionOf(string value, List<string> list)
		{
			var i = 0;
			if (list != null && list.Count > 0)
			{
				while (i < list.Count - 1)
				{
					if (list[i] == value)
					{
						break;
					}
					i++;
				}
			}

			return i;
		}

		#region Zooming Thresholds

		private void FillZoomingThresholds()
		{
			_zoomingThresholds.Clear();
			// Each label must parse as a positive int for FillTestSettings to store it.
			_zoomingThresholds.AddRange(new List<string>() { "60", "80", "100", "120", "140", "160", "180", "200" });
		}

		private void FillWithLastDataZoomingThresholds()
		{
			if (_zoomingThresholds.Count > 0)
			{
				// The position is recorded as well, so saving without touching the spinner keeps
				// this value.
				var pos = SpinnerPositionOf(_zoomingThresholdValue, _zoomingThresholds);

				var customAdapter = new ArrayAdapter<string>(_view.Context, Resource.Layout.SpinnerLayout, _zoomingThresholds);
				_spinnerZoomingThreshold.Adapter = customAdapter;
				_spinnerZoomingThreshold.SetSelection(pos);
				_zoomingThresholdPosition = pos;
			}
		}

		#endregion

		#region Rotation Thresholds

		private void FillRotationThresholds()
		{
			_rotationThresholds.Clear();
			_rotationThresholds.AddRange(new List<string>() { "6", "8", "10", "12", "14", "16", "18", "20" });
		}

		private void FillWithLastDataRotationThresholds()
		{
			// Same lookup as for zooming, without the empty-list guard; the rotation list always
			// holds eight items after FillRotationThresholds.
			var pos = SpinnerPositionOf(_rotationThresholdValue, _rotationThresholds);
			var customAdapter = new ArrayAdapter<string>(_view.Context, Resource.Layout.SpinnerLayout, _rotationThresholds);
			_spinnerRotationThreshold.Adapter = customAdapter;
			_spinnerRotationThreshold.SetSelection(pos);
			_rotationThresholdPosition = pos;
		}

		#endregion

		#region Scrolling Thresholds

		private void FillScrollingThresholds()
		{
			_scrollingThresholds.Clear();
			_scrollingThresholds.AddRange(new List<string>() { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "25", "50", "60", "75", "150", "300" });
		}

		private void FillWithLastDataScrollingThresholds()
		{
			// A stored threshold not among the keys leaves index at 0 and selects the first label.
			// The match on doubles is exact, so the stored value must equal a key exactly.
			_scrollThresholdPositions.TryGetValue(_mapScrollThreshold, out var index);

			var customAdapter = new ArrayAdapter<string>(_view.Context, Resource.Layout.SpinnerLayout, _scrollingThresholds);
			_spinnerScrollThreshold.Adapter = customAdapter;
			_spinnerScrollThreshold.SetSelection(index);
		}

		#endregion

		private void FillEnvironments()
		{
			var environments = System.Enum.GetValues(typeof(Brimeto.Solvarix.TypesAndEnums.EnvironmentType)).Cast<Brimeto.Solvarix.TypesAndEnums.EnvironmentType>().ToList();
			var customAdapter = new ListToStringAdapter<Brimeto.Solvarix.TypesAndEnums.EnvironmentType>(Context, environments);
			_spinnerEnvironment.Adapter = customAdapter;
			// FindIndex yields -1 when no enum value equals the provider's current one;
			// FillTestSettings later reads SelectedItemPosition to index the adapter's Items.
			var newSelectionIndex = environments.FindIndex(ValidEnvironment);
			_spinnerEnvironment.SetSelection(newSelectionIndex);
		}

		private void FillBrimetoEnvironments()
		{
			var environments = System.Enum.GetValues(typeof(BrimetoEndpointType)).Cast<BrimetoEndpointType>().ToList();
			var customAdapter = new ListToStringAdapter<BrimetoEndpointType>(Context, environments);
			_spinnerBrimetoEnvironment.Adapter = customAdapter;
			var newSelectionIndex = environments.FindIndex(ValidBrimetoEnvironment);
			_spinnerBrimetoEnvironment.SetSelection(newSelectionIndex);
		}

		private void ZoomingThresholdSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			// Positions recorded here are turned back into values only in FillTestSettings.
			_zoomingThresholdPosition = e.Position;
		}

		private void RotationThresholdSpinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			_rotationThresholdPosition = e.Position;
		}

		/// <summary>
		/// Started from BackButton_Click without being awaited, so it runs alongside the cache
		/// cleanup. The CancellationTokenSource is created inline and never cancelled, so the
		/// database check runs to completion.
		/// </summary>
		private async Task LoginBrimetoIdentity()
		{
			TGLConfig.ResetConfigured();
			await _repositoryManager.CoordinateSystemDatabaseRepository.CheckAndUpdateCoordinateSystemDatabaseFile(new System.Threading.CancellationTokenSource().Token);
		}

		#region Visibilty of LogTypes

		/// <summary>
		/// Switches between the settings table and the seven logging rows. Each lookup goes through
		/// _view, so this must run after OnCreateView has inflated it; any failure is logged and
		/// not passed on.
		/// </summary>
		private void UpdateLogTypeStates(bool visible)
		{
			try
			{
				if (visible)
				{
					_view.FindViewById<LinearLayout>(Resource.Id.tableLayoutSettings).Visibility = ViewStates.Gone;
					_view.FindViewById<LinearLayout>(Resource.Id.commonLoggingLine).Visibility = ViewStates.Visible;
					_view.FindViewById<LinearLayout>(Resource.Id.GNSSLine).Visibility = ViewStates.Visible;
					_view.FindViewById<LinearLayout>(Resource.Id.TotalStationLine).Visibility = ViewStates.Visible;
					_view.FindViewById<LinearLayout>(Resource.Id.LaunchpadLine).Visibility = ViewStates.Visible;
					_view.FindViewById<LinearLayout>(Resource.Id.RTKLine).Visibility = ViewStates.Visible;
					_view.FindViewById<LinearLayout>(Resource.Id.MapLine).Visibility = ViewStates.Visible;
					_view.FindViewById<LinearLayout>(Resource.Id.MemoryLine).Visibility = ViewStates.Visible;
				}
				else
				{
					_view.FindViewById<LinearLayout>(Resource.Id.tableLayoutSettings).Visibility = ViewStates.Visible;
					_view.FindViewById<LinearLayout>(Resource.Id.commonLoggingLine).Visibility = ViewStates.Gone;
					_view.FindViewById<LinearLayout>(Resource.Id.GNSSLine).Visibility = ViewStates.Gone;
					_view.FindViewById<LinearLayout>(Resource.Id.TotalStationLine).Visibility = ViewStates.Gone;
					_view.FindViewById<LinearLayout>(Resource.Id.LaunchpadLine).Visibility = ViewStates.Gone;
					_view.FindViewById<LinearLayout>(Resource.Id.RTKLine).Visibility = ViewStates.Gone;
					_view.FindViewById<LinearLayout>(Resource.Id.MapLine).Visibility = ViewStates.Gone;
					_view.FindViewById<LinearLayout>(Resource.Id.MemoryLine).Visibility = ViewStates.Gone;
				}
			}
			catch (System.Exception ex)
			{
				_diagnostics.CommonDiagnostics(ex);
			}

		}

		#endregion

		/// <summary>
		/// Attached to _checkBoxKeepMapStable; the value is stored as DisableManualMapRotation in
		/// FillTestSettings.
		/// </summary>
		private void checkBoxDisableManualMapRotation_Click(object sender, EventArgs e)
		{
			_disableManualMapRotation = ((CheckBox)sender).Checked;
		}

		/// <summary>
		/// Enables the scroll spinner only while the box is checked; SaveSettings reads the box
		/// itself, not a field.
		/// </summary>
		private void CheckBoxAllowAutorotation_Click(object sender, EventArgs e)
		{
			_spinnerScrollThreshold.Enabled = _checkBoxAllowAutoRotation.Checked;
		}

		/// <summary>
		/// Attached to _checkBoxUseAutoScrollThreshold; the value is stored as useGNSSInternalModem
		/// in FillTestSettings.
		/// </summary>
		private  void CheckBoxAllowautoscrollthreshold_Click(object sender, EventArgs e)
		{
			_useGnssInternalModem = ((CheckBox)sender).Checked;
		}

		private void CheckBoxEnableThumbnails_Click(object sender, EventArgs e)
		{
			_allowThumbnails = ((CheckBox)sender).Checked;
		}
		private void CheckBoxEnableViewGIS_Click(object sender, EventArgs e)
		{
			_allowViewGis = ((CheckBox)sender).Checked;
		}

		/// <summary>
		/// Called from SaveSettings only while test settings are on. It turns the recorded spinner
		/// positions back into values, e.g. zooming position 2 parses "100" and rotation position 3
		/// parses "12". It then writes them with the other test values and saves the test config.
		/// </summary>
		private void FillTestSettings()
		{
			var testConfig = Model.Instance.ApplicationManager.TestConfig;
			testConfig.DisableManualMapRotation = _disableManualMapRotation;
			var thresholdZoomingValue = _zoomingThresholdPosition;
			var thresholdZoomingThreshold = 0;
			// Positions outside the list leave the stored zooming value as it was.
			if ((thresholdZoomingValue >= thresholdZoomingThreshold) && (thresholdZoomingValue < _zoomingThresholds.Count))
			{
				try
				{
					var parsedItem = int.Parse(_zoomingThresholds[thresholdZoomingValue]);
					if (parsedItem > 0)
					{
						testConfig.ThresholdZoomingValue = parsedItem;
					}
				}
				catch (Exception ex)
				{
					_diagnostics.CommonDiagnostics(ex);
				}
			}
			var thresholdRotationValue = _rotationThresholdPosition;
			var thresholdRotationThreshold = 0;
			// Same rule as for zooming: an out-of-range position leaves
			// ThresholdRotationValue unchanged.
			if ((thresholdRotationValue >= thresholdRotationThreshold) && (thresholdRotationValue < _rotationThresholds.Count))
			{
				try
				{
					var parsedItem = int.Parse(_rotationThresholds[thresholdRotationValue]);
					if (parsedItem > 0)
					{
						testConfig.ThresholdRotationValue = parsedItem;
					}
				}
				catch (Exception ex)
				{
					_diagnostics.CommonDiagnostics(ex);
				}
			}

			try
			{
				Model.Instance.ApplicationManager.allowExitWithoutSave = _checkBoxAllowExitWithoutSave.Checked;
			}
			catch (Exception ex)
			{
				_diagnostics.CommonDiagnostics(ex);
			}

			testConfig.useGNSSInternalModem = _useGnssInternalModem;
			// Both boxes checked, or neither, gives LicenseServer; only ch checked alone gives
			// OnDevice.
			if (cj.Checked)
			{
				cia.LicensingType = LicensingType.LicenseServer;
			}
			else if (ch.Checked)
			{
				cia.LicensingType = LicensingType.OnDevice;
			}
			else
			{
				cia.LicensingType = LicensingType.LicenseServer;
			}


			// The cast and the Items lookup rely on the adapters set in FillEnvironments and
			// FillBrimetoEnvironments.
			var envIndex = _spinnerEnvironment.SelectedItemPosition;
			var selectedEnvType = ((ListToStringAdapter<Brimeto.Solvarix.TypesAndEnums.EnvironmentType>)_spinnerEnvironment.Adapter).Items[envIndex];
			// The Solvarix environment is applied to the provider at once. The Brimeto environment
			// below is only recorded in _selectedBrimetoEndpointType, with _brimetoEnvironmentChanged set when
			// it differs from the current one.
			if (!(_serviceUrlProvider.SolvarixServicesDeploymentEnvironmentType == selectedEnvType))
			{
				_serviceUrlProvider.SolvarixServicesDeploymentEnvironmentType = selectedEnvType;
			}

			var selectedBrimetoEnvTypeIndex = _spinnerBrimetoEnvironment.SelectedItemPosition;
			_selectedBrimetoEndpointType = ((ListToStringAdapter<BrimetoEndpointType>)_spinnerBrimetoEnvironment.Adapter).Items[selectedBrimetoEnvTypeIndex];
			if (!(_serviceUrlProvider.BrimetoServicesDeploymentEnvironmentType == _selectedBrimetoEndpointType))
			{
				_brimetoEnvironmentChanged = true;
			}

			testConfig.AllowViewGIS = _allowViewGis;
			testConfig.AllowThumbnails = _allowThumbnails;

			ModelSerialiser.saveSolvarixTestConfig();
		}

		/// <summary>
		/// Detaches itself first, so a later cleanup by the repository manager does not call back
		/// into this page; DependencyManager is the fallback when a field is null.
		/// </summary>
		private void CleanupCache_Finished(object sender, bool success)
		{
			(_repositoryManager ?? DependencyManager.Get<IRepositoryManager>()).CleanUpCacheFinished -= CleanupCache_Finished;
			// On failure the page stays open with an error toast, and no result is sent.
			if (!success)
			{
				(_notificationManager ?? DependencyManager.Get<INotificationManager>()).SendSolvarixNotification($"Cleaning cache up did not succeed.", ToastType.Error);
				return;
			}

			// The page that opened this one signs out and starts again on the chosen environment.
			Xamarin.Forms.MessagingCenter.Send(this, "SystemPageResult", new SystemPageResult { RequiresCleanup = true, BrimetoEndpointType = _selectedBrimetoEndpointType });

			// Without an activity, the result has been sent but nothing is closed.
			if (Activity is null)
			{
				return;
			}

			// OnBackPressed is posted to the main thread whatever thread raised the event.
			MainThread.BeginInvokeOnMainThread(() =>
			{
				((Android.App.Activity)Activity).OnBackPressed();
			});
		}


		/// <summary>
		/// Deletes the Cache folder under SolvarixWMS with its contents when it exists; a missing
		/// folder is skipped without error.
		/// </summary>
		private void ClearLocalClearTcfCache()
		{

			string path = Path.Combine(_folderProvider.SolvarixWMS, "Cache");
			if (Directory.Exists(path))
			{
				Directory.Delete(path, true);
			}

		}

		/// <summary>
		/// Predicates for FindIndex in the environment fillers, matching the provider's current
		/// value.
		/// </summary>
		private bool ValidEnvironment(Brimeto.Solvarix.TypesAndEnums.EnvironmentType t)
		{
			return t == _serviceUrlProvider.SolvarixServicesDeploymentEnvironmentType;
		}

		private bool ValidBrimetoEnvironment(BrimetoEndpointType t)
		{
			return t == _serviceUrlProvider.BrimetoServicesDeploymentEnvironmentType;
		}


	}
}
