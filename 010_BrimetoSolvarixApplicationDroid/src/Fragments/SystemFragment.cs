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
		private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics chy;

		private readonly Brimeto.Solvarix.IFolderProvider.IFolderProvider chz;
		private readonly IRepositoryManager ao;
		private readonly INotificationManager bc;
		private readonly IBrimetoLicensingV2 cia;
		private readonly IServiceUrlProvider bn;
		private View cib;

		private CheckBox bo;
		private CheckBox bp;
		private CheckBox bq;
		private CheckBox br;
		private CheckBox bs;
		private CheckBox bt;
		private CheckBox bu;
		private CheckBox bv;
		private CheckBox bw;
		private CheckBox bx;
		private ISolvarix cic;
		private CheckBox by;
		private Spinner bz;
		private Spinner ca;
		private Spinner cb;
		private CheckBox cc;
		private CheckBox cd;
		private CheckBox ce;
		private CheckBox cf;
		private CheckBox cg;
		private CheckBox ch;
		private Spinner ci;
		private CheckBox cj;
		private Spinner ck;
		private EditText cl;
		private readonly List<string> cm;
		private readonly List<string> cn;

		private readonly List<string> co;

		// Entfernung ab der Map Bewegung wahrgenommen wird
		private readonly Dictionary<double, int> cp;

		private bool cq;
		private string cr;

		private int cs;
		private string ct;

		// Entfernung ab der Map Bewegung wahrgenommen wird
		private double cu;
		private int cv;

		private bool cw;
		private bool cx;
		private bool cy;
		private bool cz;
		private BrimetoEndpointType da;
		private bool db;

		public SystemFragment()
		{
			chy = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
			ao = DependencyManager.Get<IRepositoryManager>();
			chz = DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>();
			cm = new List<string>();
			cn = new List<string>();
			bo = null;
			bp = null;
			bq = null;
			br = null;
			bs = null;
			bt = null;
			// Maps a scroll threshold value to its position in the scroll spinner. Keys are
			// compared as doubles, so a stored value must match a key exactly to be found.
			cp = new Dictionary<double, int>
			{
				{1.1, 0}, {1.2, 1}, {1.3, 2}, {1.4, 3},
				{1.5, 4}, {1.6, 5}, {1.7, 6}, {1.8, 7},
				{1.9, 8}, {2.0, 9}, {5, 10}, {10, 11},
				{12, 12}, {15, 13}, {30, 14}, {60, 15}
			};
			cic = DependencyManager.Get<ISolvarix>();
			bc = DependencyManager.Get<INotificationManager>();
			bu = null;
			co = new List<string>();
			bv = null;
			cn = new List<string>();
			cib = null;
			bn = DependencyManager.Get<IServiceUrlProvider>();
			cia = DependencyManager.Get<IBrimetoLicensingV2>();
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The view returned by the base class is replaced by the inflated layout. If inflation
			// throws, the exception is logged and whatever cib holds at that point is returned.
			cib = base.OnCreateView(inflater, container, savedInstanceState);
			try
			{
				cib = inflater.Inflate(Resource.Layout.settings_system, container, false);

				//load of elements done using resource ids
				by = cib.FindViewById<CheckBox>(Resource.Id.checkBoxKeepMapStable);
				bz = cib.FindViewById<Spinner>(Resource.Id.spinnerKeepMapStable);
				ca = cib.FindViewById<Spinner>(Resource.Id.spinnerAutoRotateThreshold);
				cb = cib.FindViewById<Spinner>(Resource.Id.spinnerAutoScrollThreshold);
				cc = cib.FindViewById<CheckBox>(Resource.Id.checkBoxUseAutoScrollThreshold);
				cd = cib.FindViewById<CheckBox>(Resource.Id.checkBoxAllowExitWithoutSave);
				ce = cib.FindViewById<CheckBox>(Resource.Id.checkBoxAllowAutoRotation);
				cf = cib.FindViewById<CheckBox>(Resource.Id.checkBoxEnableViewGIS);
				cg = cib.FindViewById<CheckBox>(Resource.Id.checkBoxEnableThumbnails);
				bp = cib.FindViewById<CheckBox>(Resource.Id.checkBoxDisableManualMapRotation);
				bx = cib.FindViewById<CheckBox>(Resource.Id.checkBoxDiagnostics);
				ch = cib.FindViewById<CheckBox>(Resource.Id.checkBoxLicenseTypeCommercial);
				cj = cib.FindViewById<CheckBox>(Resource.Id.checkBoxLicenseTypeEnterpriseCloud);
				bo = cib.FindViewById<CheckBox>(Resource.Id.keepOnDisplay);
				ci = cib.FindViewById<Spinner>(Resource.Id.spinnerEnv);
				ck = cib.FindViewById<Spinner>(Resource.Id.spinnerBrimetoEnv);
				bq = cib.FindViewById<CheckBox>(Resource.Id.checkBoxCommonLogging);
				br = cib.FindViewById<CheckBox>(Resource.Id.checkBoxGNSSLogging);
				bs = cib.FindViewById<CheckBox>(Resource.Id.checkBoxTSLogging);
				bt = cib.FindViewById<CheckBox>(Resource.Id.checkBoxLaunchpadLogging);
				bu = cib.FindViewById<CheckBox>(Resource.Id.checkBoxRTKLogging);
				bv = cib.FindViewById<CheckBox>(Resource.Id.checkBoxMapLogging);
				bw = cib.FindViewById<CheckBox>(Resource.Id.checkBoxMemoryLogging);
				cl = cib.FindViewById<EditText>(Resource.Id.editTextLoggingEmail);
				bz.ItemSelected += bz_ItemSelected;
				ca.ItemSelected += ca_ItemSelected;
				ce.Click += CheckBoxAllowAutorotation_Click;
				by.Click += checkBoxDisableManualMapRotation_Click;
				cc.Click += CheckBoxAllowautoscrollthreshold_Click;
				cf.Click += CheckBoxEnableViewGIS_Click;
				cg.Click += CheckBoxEnableThumbnails_Click;
				chy.CommonDiagnostics("Fragment", "System started");

				var buttonBack = cib.FindViewById<SolvarixButton>(Resource.Id.BackFromSystemFragment);
				SolvarixButton buttonSaveSettings = cib.FindViewById<SolvarixButton>(Resource.Id.SaveSettingsButton);
				SolvarixButton currentButtonBackFromSettings = cib.FindViewById<SolvarixButton>(Resource.Id.BackFromSettingsButton);
				SolvarixButton buttondiag = cib.FindViewById<SolvarixButton>(Resource.Id.diagnosticsButtonSystem);

				buttonBack.ButtonFunction = M_buttonbarfunc.Mb_Ret;
				buttonBack.Click += BackButton_Click;
				buttonSaveSettings.ButtonFunction = M_buttonbarfunc.Mb_SaveSettingsFragment;
				buttonSaveSettings.Click += BackButton_Click;
				
				currentButtonBackFromSettings.ButtonFunction = M_buttonbarfunc.Mb_SettingExtBack;
				currentButtonBackFromSettings.Click += BackButton_Click;
				buttondiag.ButtonFunction = M_buttonbarfunc.Mb_SettingDiagnostics;
				buttondiag.Click += BackButton_Click;

				// The lists must be filled before the FillWithLastData calls below, which build
				// the spinner adapters from them.
				FillZoomingThresholds();
				FillRotationThresholds();
				FillScrollingThresholds();
				FillEnvironments();
				FillBrimetoEnvironments();

				if (cic != null)
				{
					if (!(bo is null)) //if there is one of these is not null there is more likely the others are added as well
					{
						bo.Checked = Model.Instance.ApplicationManager.keepDisplayOn;
					}

					var email = string.Empty;

					// If no address is configured, the logging default is used.
					if (!config.FindEntry("DiagnosticToAdress", ref email))
					{
						email = chy.LoggingConfig.DefaultToAddress;
					}
					cl.Text = email;

					var loggingConfig = chy.LoggingConfig;
					if (loggingConfig != null)
					{
						if (!(bx is null)) //if there is one of these is not null there is more likely the others are added as well
						{
							bx.Checked = loggingConfig.Diagnostics;
						}

						if (!(bq is null))
						{
							bq.Checked = loggingConfig.CommonLogging;
						}

						if (!(br is null))
						{
							br.Checked = loggingConfig.GNSSLogging;
						}

						if (!(bs is null))
						{
							bs.Checked = loggingConfig.TSLogging;
						}

						if (!(bt is null))
						{
							bt.Checked = loggingConfig.LaunchpadLogging;
						}

						if (!(bu is null))
						{
							bu.Checked = loggingConfig.RTKLogging;
						}

						if (!(bv is null))
						{
							bv.Checked = loggingConfig.MapLogging;
						}

						if (!(bw is null))
						{
							bw.Checked = loggingConfig.MemoryLogging;
						}
					}
				}

				// This must run before FillWithLastData, because it loads the cached fields that
				// FillWithLastData pushes into the controls.
				UpdateTestSettingsState();

				//restore last Settings Data
				FillWithLastData();

				FillWithLastDataZoomingThresholds();

				FillWithLastDataRotationThresholds();

				FillWithLastDataScrollingThresholds();

				if (Model.Instance.ApplicationManager.testSettings)
				{
					ShowTestSettings();
					UpdateLogTypeStates(true);
				}

			}
			catch (Exception ex)
			{
				chy.CommonDiagnostics(ex);
			}
			return cib;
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
						if (db)
						{
							bn.BrimetoServicesDeploymentEnvironmentType = da;
							ClearLocalClearTcfCache();
							_ = LoginBrimetoIdentity();
							ao.CleanUpCacheFinished += CleanupCache_Finished;
							ao.CleanUpCache();
							return;
						}
						break;
				}
				// The page that opened this one learns it is left; nothing needs cleaning up.
				Xamarin.Forms.MessagingCenter.Send(this, "SystemPageResult", new SystemPageResult());
				Activity?.OnBackPressed();
			}
			catch (Exception ex)
			{
				chy.CommonDiagnostics(ex);
			}
		}

		/// <summary>
		/// Writes the screen into the application manager, the logging configuration and, when
		/// test settings are on, the test configuration, then saves them.
		/// </summary>
		private void SaveSettings()
		{
			var applicationManager = Model.Instance.ApplicationManager;
			if (!(bo is null))
			{
				applicationManager.keepDisplayOn = bo.Checked;
			}
			applicationManager.useScrollThreshold = ce.Checked;
			var scrollThreshold = cp.FirstOrDefault(p => p.Value == cb.SelectedItemPosition);
			if (scrollThreshold.Key > 0)
			{
				applicationManager.mapScrollThreshold = scrollThreshold.Key;
			}
			applicationManager.TestConfig.AllowThumbnails = cy;
			config.UpdateEntry("DiagnosticToAdress", cl.Text);

			var loggingConfig = chy.LoggingConfig;
			if (loggingConfig != null)
			{
				loggingConfig.Diagnostics = bx?.Checked ?? loggingConfig.Diagnostics;
				loggingConfig.CommonLogging = bq?.Checked ?? loggingConfig.CommonLogging;
				loggingConfig.GNSSLogging = br?.Checked ?? loggingConfig.GNSSLogging;
				loggingConfig.TSLogging = bs?.Checked ?? loggingConfig.TSLogging;
				loggingConfig.LaunchpadLogging = bt?.Checked ?? loggingConfig.LaunchpadLogging;
				loggingConfig.RTKLogging = bu?.Checked ?? loggingConfig.RTKLogging;
				loggingConfig.MapLogging = bv?.Checked ?? loggingConfig.MapLogging;
				loggingConfig.MemoryLogging = bw?.Checked ?? loggingConfig.MemoryLogging;
				ModelSerialiser.saveLoggingConfig();
			}

			if (applicationManager.testSettings)
			{
				FillTestSettings();
			}
			ModelSerialiser.Save(cic);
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
			ci.Visibility = ViewStates.Visible;
			ck.Visibility = ViewStates.Visible;
		}

		private void UpdateTestSettingsState()
		{
			var cachedConfig = Model.Instance.ApplicationManager.TestConfig;

			if (cachedConfig != null)
			{
				cq = cachedConfig.DisableManualMapRotation;

				// Thresholds are kept as strings so they can be matched against the spinner list
				// entries in FillSpinner.
				cr = cachedConfig.ThresholdZoomingValue.ToString();

				ct = cachedConfig.ThresholdRotationValue.ToString();

				cw = cachedConfig.useGNSSInternalModem;

			}
			// Unlike the fields above, these are read even when cachedConfig is null.
			cu = Model.Instance.ApplicationManager.mapScrollThreshold;
			cz = Model.Instance.ApplicationManager.allowExitWithoutSave;
			cx = cachedConfig?.AllowViewGIS ?? false;
			cy = cachedConfig?.AllowThumbnails ?? false;
		}

		private void FillWithLastData()
		{
			var by_on = by;
			by_on.Checked = cq;

			var enabled = Model.Instance.ApplicationManager.useScrollThreshold;

			// The auto-rotation box mirrors useScrollThreshold, and the scroll spinner is enabled
			// only while that box is checked.
			if (enabled)
			{
				ce.Checked = true;
				cb.Enabled = true;
			}
			else
			{
				ce.Checked = false;
				cb.Enabled = false;
			}

			cc.Checked = cw;
			cg.Checked = cy;
			cf.Checked = cx;
			cd.Checked = cz;
			cj.Checked = cia.LicensingType == LicensingType.LicenseServer;
			ch.Checked = cia.LicensingType == LicensingType.OnDevice;
		}

		/// <summary>
		/// Returns the position of value in list, or 0 for a null or empty list. A value that is
		/// absent, or null, yields the last position, because the loop stops at Count - 1 without
		/// testing that entry. For the zoom list, "60" gives 0, "140" gives 4 and "999" gives 7.
		/// </summary>
		private int FillSpinner(string value, List<string> list)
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
			cm.Clear();
			cm.AddRange(new List<string>() { "60", "80", "100", "120", "140", "160", "180", "200" });
		}

		private void FillWithLastDataZoomingThresholds()
		{
			if (cm.Count > 0)
			{
				var pos = FillSpinner(cr, cm);

				var customAdapter = new ArrayAdapter<string>(cib.Context, Resource.Layout.SpinnerLayout, cm);
				bz.Adapter = customAdapter;
				bz.SetSelection(pos);
				cs = pos;
			}
		}

		#endregion

		#region Rotation Thresholds

		private void FillRotationThresholds()
		{
			cn.Clear();
			cn.AddRange(new List<string>() { "6", "8", "10", "12", "14", "16", "18", "20" });
		}

		private void FillWithLastDataRotationThresholds()
		{
			var pos = FillSpinner(ct, cn);
			var customAdapter = new ArrayAdapter<string>(cib.Context, Resource.Layout.SpinnerLayout, cn);
			ca.Adapter = customAdapter;
			ca.SetSelection(pos);
			cv = pos;
		}

		#endregion

		#region Scrolling Thresholds

		private void FillScrollingThresholds()
		{
			co.Clear();
			co.AddRange(new List<string>() { "1", "2", "3", "4", "5", "6", "7", "8", "9", "10", "25", "50", "60", "75", "150", "300" });
		}

		private void FillWithLastDataScrollingThresholds()
		{
			// A missing key leaves index at 0, so a stored threshold that is not one of these
			// exact double keys selects the first entry. The match is on exact double equality,
			// e.g. 5.0 finds position 10.
			cp.TryGetValue(cu, out var index);

			var customAdapter = new ArrayAdapter<string>(cib.Context, Resource.Layout.SpinnerLayout, co);
			cb.Adapter = customAdapter;
			cb.SetSelection(index);
		}

		#endregion

		private void FillEnvironments()
		{
			var environments = System.Enum.GetValues(typeof(Brimeto.Solvarix.TypesAndEnums.EnvironmentType)).Cast<Brimeto.Solvarix.TypesAndEnums.EnvironmentType>().ToList();
			var customAdapter = new ListToStringAdapter<Brimeto.Solvarix.TypesAndEnums.EnvironmentType>(Context, environments);
			ci.Adapter = customAdapter;
			// FindIndex returns -1 when the current provider value is not in the enum list.
			var newSelectionIndex = environments.FindIndex(ValidEnvironment);
			ci.SetSelection(newSelectionIndex);
		}

		private void FillBrimetoEnvironments()
		{
			var environments = System.Enum.GetValues(typeof(BrimetoEndpointType)).Cast<BrimetoEndpointType>().ToList();
			var customAdapter = new ListToStringAdapter<BrimetoEndpointType>(Context, environments);
			ck.Adapter = customAdapter;
			var newSelectionIndex = environments.FindIndex(ValidBrimetoEnvironment);
			ck.SetSelection(newSelectionIndex);
		}

		/// <summary>
		/// Keeps the zoom spinner position; FillTestSettings turns it back into a value.
		/// </summary>
		private void bz_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			cs = e.Position;
		}

		/// <summary>
		/// Keeps the rotation spinner position; FillTestSettings turns it back into a value.
		/// </summary>
		private void ca_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
		{
			cv = e.Position;
		}

		private async Task LoginBrimetoIdentity()
		{
			// The configured state is reset before the coordinate system database is synced. The
			// token comes from a new source that nothing here cancels.
			TGLConfig.ResetConfigured();
			await ao.CoordinateSystemDatabaseRepository.CheckAndUpdateCoordinateSystemDatabaseFile(new System.Threading.CancellationTokenSource().Token);
		}

		#region Visibilty of LogTypes

		/// <summary>
		/// When true, the main settings table is hidden and the per-area logging rows are shown.
		/// When false, the table is shown and the logging rows are hidden.
		/// </summary>
		private void UpdateLogTypeStates(bool visible)
		{
			try
			{
				if (visible)
				{
					cib.FindViewById<LinearLayout>(Resource.Id.tableLayoutSettings).Visibility = ViewStates.Gone;
					cib.FindViewById<LinearLayout>(Resource.Id.commonLoggingLine).Visibility = ViewStates.Visible;
					cib.FindViewById<LinearLayout>(Resource.Id.GNSSLine).Visibility = ViewStates.Visible;
					cib.FindViewById<LinearLayout>(Resource.Id.TotalStationLine).Visibility = ViewStates.Visible;
					cib.FindViewById<LinearLayout>(Resource.Id.LaunchpadLine).Visibility = ViewStates.Visible;
					cib.FindViewById<LinearLayout>(Resource.Id.RTKLine).Visibility = ViewStates.Visible;
					cib.FindViewById<LinearLayout>(Resource.Id.MapLine).Visibility = ViewStates.Visible;
					cib.FindViewById<LinearLayout>(Resource.Id.MemoryLine).Visibility = ViewStates.Visible;
				}
				else
				{
					cib.FindViewById<LinearLayout>(Resource.Id.tableLayoutSettings).Visibility = ViewStates.Visible;
					cib.FindViewById<LinearLayout>(Resource.Id.commonLoggingLine).Visibility = ViewStates.Gone;
					cib.FindViewById<LinearLayout>(Resource.Id.GNSSLine).Visibility = ViewStates.Gone;
					cib.FindViewById<LinearLayout>(Resource.Id.TotalStationLine).Visibility = ViewStates.Gone;
					cib.FindViewById<LinearLayout>(Resource.Id.LaunchpadLine).Visibility = ViewStates.Gone;
					cib.FindViewById<LinearLayout>(Resource.Id.RTKLine).Visibility = ViewStates.Gone;
					cib.FindViewById<LinearLayout>(Resource.Id.MapLine).Visibility = ViewStates.Gone;
					cib.FindViewById<LinearLayout>(Resource.Id.MemoryLine).Visibility = ViewStates.Gone;
				}
			}
			catch (System.Exception ex)
			{
				chy.CommonDiagnostics(ex);
			}

		}

		#endregion

		private void checkBoxDisableManualMapRotation_Click(object sender, EventArgs e)
		{
			cq = ((CheckBox)sender).Checked;
		}

		private void CheckBoxAllowAutorotation_Click(object sender, EventArgs e)
		{
			// The scroll spinner is usable only while auto-rotation is checked.
			cb.Enabled = ce.Checked;
		}

		private  void CheckBoxAllowautoscrollthreshold_Click(object sender, EventArgs e)
		{
			cw = ((CheckBox)sender).Checked;
		}

		private void CheckBoxEnableThumbnails_Click(object sender, EventArgs e)
		{
			cy = ((CheckBox)sender).Checked;
		}
		private void CheckBoxEnableViewGIS_Click(object sender, EventArgs e)
		{
			cx = ((CheckBox)sender).Checked;
		}

		/// <summary>
		/// Copies the screen state into the test configuration and the related managers, then saves
		/// it.
		/// </summary>
		private void FillTestSettings()
		{
			var testConfig = Model.Instance.ApplicationManager.TestConfig;
			testConfig.DisableManualMapRotation = cq;
			var thresholdZoomingValue = cs;
			var thresholdZoomingThreshold = 0;
			// Positions outside the list leave the stored zooming value as it was.
			if ((thresholdZoomingValue >= thresholdZoomingThreshold) && (thresholdZoomingValue < cm.Count))
			{
				try
				{
					var parsedItem = int.Parse(cm[thresholdZoomingValue]);
					if (parsedItem > 0)
					{
						testConfig.ThresholdZoomingValue = parsedItem;
					}
				}
				catch (Exception ex)
				{
					chy.CommonDiagnostics(ex);
				}
			}
			var thresholdRotationValue = cv;
			var thresholdRotationThreshold = 0;
			// Same rule as for zooming: an out-of-range position leaves
			// ThresholdRotationValue unchanged.
			if ((thresholdRotationValue >= thresholdRotationThreshold) && (thresholdRotationValue < cn.Count))
			{
				try
				{
					var parsedItem = int.Parse(cn[thresholdRotationValue]);
					if (parsedItem > 0)
					{
						testConfig.ThresholdRotationValue = parsedItem;
					}
				}
				catch (Exception ex)
				{
					chy.CommonDiagnostics(ex);
				}
			}

			try
			{
				Model.Instance.ApplicationManager.allowExitWithoutSave = cd.Checked;
			}
			catch (Exception ex)
			{
				chy.CommonDiagnostics(ex);
			}

			testConfig.useGNSSInternalModem = cw;
			// Cloud takes precedence when both boxes are checked, and it is also the result when
			// neither is checked, so commercial is chosen only when it alone is ticked.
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


			var envIndex = ci.SelectedItemPosition;
			var selectedEnvType = ((ListToStringAdapter<Brimeto.Solvarix.TypesAndEnums.EnvironmentType>)ci.Adapter).Items[envIndex];
			// The Solvarix environment is applied to the provider at once. The Brimeto environment
			// below is only recorded in da, with db set when it differs from the current one.
			if (!(bn.SolvarixServicesDeploymentEnvironmentType == selectedEnvType))
			{
				bn.SolvarixServicesDeploymentEnvironmentType = selectedEnvType;
			}

			var selectedBrimetoEnvTypeIndex = ck.SelectedItemPosition;
			da = ((ListToStringAdapter<BrimetoEndpointType>)ck.Adapter).Items[selectedBrimetoEnvTypeIndex];
			if (!(bn.BrimetoServicesDeploymentEnvironmentType == da))
			{
				db = true;
			}

			testConfig.AllowViewGIS = cx;
			testConfig.AllowThumbnails = cy;

			// Persists the test configuration with the values written above. The licensing type,
			// the environment and allowExitWithoutSave are set on their own objects, not on
			// testConfig.
			ModelSerialiser.saveSolvarixTestConfig();
		}

		private void CleanupCache_Finished(object sender, bool success)
		{
			(ao ?? DependencyManager.Get<IRepositoryManager>()).CleanUpCacheFinished -= CleanupCache_Finished;
			if (!success)
			{
				(bc ?? DependencyManager.Get<INotificationManager>()).SendSolvarixNotification($"Cleaning cache up did not succeed.", ToastType.Error);
				return;
			}

			// The page that opened this one signs out and starts again on the chosen environment.
			Xamarin.Forms.MessagingCenter.Send(this, "SystemPageResult", new SystemPageResult { RequiresCleanup = true, BrimetoEndpointType = da });

			// The fragment may already be detached when the cleanup finishes, in which case there
			// is no activity to navigate back from.
			if (Activity is null)
			{
				return;
			}

			// OnBackPressed is a UI call, so it is posted to the main thread.
			MainThread.BeginInvokeOnMainThread(() =>
			{
				((Android.App.Activity)Activity).OnBackPressed();
			});
		}


		private void ClearLocalClearTcfCache()
		{

			string path = Path.Combine(chz.SolvarixWMS, "Cache");
			if (Directory.Exists(path))
			{
				// This deletes the Cache folder recursively, including all its subfolders. Nothing
				// is done if the folder does not exist.
				Directory.Delete(path, true);
			}

		}

		private bool ValidEnvironment(Brimeto.Solvarix.TypesAndEnums.EnvironmentType t)
		{
			return t == bn.SolvarixServicesDeploymentEnvironmentType;
		}

		private bool ValidBrimetoEnvironment(BrimetoEndpointType t)
		{
			return t == bn.BrimetoServicesDeploymentEnvironmentType;
		}


	}
}
