/*
 * Shows the GNSS receiver's stored correction service configurations in a spinner and lets the
 * user apply, create, edit, test or remove them. InitializeView binds six buttons to one click
 * handler that dispatches on each button's function. GetServices rebuilds the list from the
 * receiver and restores the selection from the driver model's last configuration. Create and edit
 * open an RTKServiceDialog whose answer comes back through OnServiceDialogResult, and remove goes
 * through a yes/no ChoiceAlert answered in OnDeleteAnswer; both then refresh the list. The dialog
 * runs either as its own fragment or inside a wizard page, so the hosting activity is looked up
 * with a fallback to the owner fragment.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Widget;
using Android.Views;
using AndroidX.Fragment.App;

using System.Linq;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Application.Droid;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;


namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
	public partial class GNSSCorrectionsDialog : InSphereDialogFragment
	{
		private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;
		private readonly IGNSSDriverModel gnssDriverModel;
		private readonly ISolvarix solvarix;
		/// <summary>
		/// Either inflated in OnCreateView or the wizard page passed in; every widget is looked up
		/// through it.
		/// </summary>
		private View dialogView = null;
		private Spinner servicesSpinner;
		/// <summary>
		/// Names shown in the spinner, replaced on each GetServices call; the button handlers index
		/// it by spinner position.
		/// </summary>
		private List<string> services;
		private GpsCorrectionMode correctionMode = 0;
		private SolvarixButton applyButton;
		private SolvarixButton closeButton;
		private SolvarixButton testButton;
		private SolvarixButton editButton;
		private SolvarixButton createButton;
		private SolvarixButton removeButton;
		/// <summary>
		/// Source of the hosting activity when this fragment's own Activity is null or unreadable,
		/// as when the dialog lives inside a wizard page.
		/// </summary>
		private readonly Fragment ownerFragment;
		/// <summary>
		/// Configuration number chosen by StoreValues, with negative numbers raised to 0; it stays
		/// -1 until StoreValues runs.
		/// </summary>
		public int result = -1;
		/// <summary>
		/// Name of the configuration last applied or picked for editing; emptied when StoreValues
		/// finds the number out of range.
		/// </summary>
		public string resname = "";
		/// <summary>
		/// These values double as the request code handed to RTKServiceDialog, so
		/// OnServiceDialogResult can tell an edit (918) from a create.
		/// </summary>
		private enum ConfigEditMode
		{
			Create = 917,
			Edit = 918,
		}

		/// <summary>
		/// Used when the dialog is shown as its own fragment: the view is built later in
		/// OnCreateView, and the fragment is its own owner.
		/// </summary>
		public GNSSCorrectionsDialog()
		{
			diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
			gnssDriverModel = DependencyManager.Get<IGNSSDriverModel>();
			ownerFragment = this;
			services = new List<string>();
			solvarix = Model.Instance.ApplicationManager.iSolvarix;

		}
		/// <summary>
		/// Binds the dialog to an already inflated wizard page, so widgets are wired and the list
		/// filled at once without OnCreateView, and the wizard supplies the activity.
		/// </summary>
		public GNSSCorrectionsDialog(View wizardPage, Fragment wizard)
		{
			diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
			gnssDriverModel = DependencyManager.Get<IGNSSDriverModel>();
			ownerFragment = wizard;
			services = new List<string>();
			solvarix = Model.Instance.ApplicationManager.iSolvarix;
			dialogView = wizardPage;
			InitializeView();
			ReferenceStrings();
			dialogView.Invalidate();
		}
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			dialogView = inflater.Inflate(Resource.Layout.lytGNSSCorrectionsDialog, container, false);
			Dialog.SetTitle(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.corrdialogtitle));
			// InitializeView hands back the same view after wiring, even if wiring threw part way.
			return InitializeView();
		}
		public override void ReferenceStrings()
		{
		}

		private View InitializeView()
		{
			try
			{
				servicesSpinner = dialogView.FindViewById<Spinner>(Resource.Id.spinner1);
				// Reset before the read so a missing receiver leaves mode 0 rather than a value
				// from an earlier initialization.
				correctionMode = 0;
				IGNSSUnit gNSSUnit = solvarix.GNSSUnit;
				if (gNSSUnit != null)
				{
					correctionMode = solvarix.GNSSUnit.CorrectionParams.mode;
				}
				applyButton = dialogView.FindViewById<SolvarixButton>(Resource.Id.task_b);
				applyButton.ButtonFunction = M_buttonbarfunc.bf_GNSS_send_service_config;
				// The guard keeps a second InitializeView on the same view from subscribing
				// OnButtonClick again, which would run each action twice per tap.
				if (!((View)applyButton).HasOnClickListeners)
				{
					((View)applyButton).Click += new System.EventHandler(OnButtonClick);
				}
				closeButton = dialogView.FindViewById<SolvarixButton>(Resource.Id.task_save);
				closeButton.ButtonFunction = M_buttonbarfunc.bf_close_dialog;
				if (!((View)closeButton).HasOnClickListeners)
				{
					((View)closeButton).Click += new System.EventHandler(OnButtonClick);
				}
				// Roles come from ButtonFunction, not from the id: the button at task_co_delete is
				// the create button.
				createButton = dialogView.FindViewById<SolvarixButton>(Resource.Id.task_co_delete);
				createButton.ButtonFunction = M_buttonbarfunc.bf_GNSS_create_service_confg;
				if (!((View)createButton).HasOnClickListeners)
				{
					((View)createButton).Click += new System.EventHandler(OnButtonClick);
				}
				editButton = dialogView.FindViewById<SolvarixButton>(Resource.Id.task_co_edit);
				editButton.ButtonFunction = M_buttonbarfunc.bf_GNSS_edit_correction;
				if (!((View)editButton).HasOnClickListeners)
				{
					((View)editButton).Click += new System.EventHandler(OnButtonClick);
				}
				testButton = dialogView.FindViewById<SolvarixButton>(Resource.Id.btnconfigeditmenue);
				testButton.ButtonFunction = M_buttonbarfunc.bf_GNSS_test_correction;
				if (!((View)testButton).HasOnClickListeners)
				{
					((View)testButton).Click += new System.EventHandler(OnButtonClick);
				}
				removeButton = dialogView.FindViewById<SolvarixButton>(Resource.Id.btnconfigcancelmenue);
				removeButton.ButtonFunction = M_buttonbarfunc.bf_GNSS_remove_service_confg;
				if (!((View)removeButton).HasOnClickListeners)
				{
					((View)removeButton).Click += new System.EventHandler(OnButtonClick);
				}
				// Mode 0 selects the last configuration recorded in the driver model, and false
				// lets that choice be recorded again.
				GetServices(false, 0, string.Empty);
			}
			catch (Exception ex)
			{
				// Failures are only logged; the view is still returned, possibly with some buttons
				// unwired.
				diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.DebugException);
			}
			return dialogView;
		}
		private void OnButtonClick(object sender, System.EventArgs args)
		{
			// Every button shares this handler; the action is picked by the ButtonFunction set in
			// InitializeView.
			switch (((SolvarixButton)sender).ButtonFunction)
			{
				case M_buttonbarfunc.bf_GNSS_edit_correction:
					if (solvarix.GNSSUnit != null)
					{
						// GSM and GPRS each count once whether internal or external. Example: a
						// unit with only SBAS counts 1 and the tap does nothing; GSM plus RADIO
						// counts 2 and the editor opens.
						int sourceCount = 0;
						if (solvarix.GNSSUnit.supportsGSM || solvarix.GNSSUnit.supportsGSMExternal)
						{
							sourceCount++;
						}
						if (solvarix.GNSSUnit.supportsGPRS || solvarix.GNSSUnit.supportsGPRSExternal)
						{
							sourceCount++;
						}
						if (solvarix.GNSSUnit.supportsRADIO)
						{
							sourceCount++;
						}
						if (solvarix.GNSSUnit.supportsSBAS)
						{
							sourceCount++;
						}
						if (solvarix.GNSSUnit.supportsRTX)
						{
							sourceCount++;
						}
						if (sourceCount > 1)
						{
							// The selected name is mapped back to its list index, which
							// EditConfiguration turns into a configuration number.
							resname = (string)((AdapterView)servicesSpinner).SelectedItem;
							int index = solvarix.GNSSUnit.CorrXlist.GetIndex(resname);
							EditConfiguration(true, index, ConfigEditMode.Edit);
						}
					}
					break;
				case M_buttonbarfunc.bf_GNSS_test_correction:
					{
						int position = ((AdapterView)servicesSpinner).SelectedItemPosition;
						// Position -1, an empty spinner, skips the action with no message.
						if (position >= 0)
						{
							// With eight or more services the alert below is shown instead; the
							// break inside this block skips that alert.
							if (services.Count < 8)
							{
								string serviceName = services[position];
								string rtkPrompt = ((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.additionalconfigparam) + " " + serviceName;
								if (solvarix.GNSSUnit != null)
								{
									solvarix.GNSSUnit.ShowRTKConfig(GPS_CorrectionMode.none, serviceName, rtkPrompt);
								}
								// Mode 1 reselects by name, and the prompt text is passed as the
								// name, so unless a configuration carries that name the lookup
								// fails and the first entry is chosen.
								GetServices(false, 1, rtkPrompt);
								break;
							}
							solvarix.Messx_Simple(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.alert_new_corrconfig), ((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.alert_info));
						}
						break;
					}
				case M_buttonbarfunc.bf_GNSS_remove_service_confg:
					{
						// At least two services must exist, so the last remaining one can't be
						// removed.
						if (services.Count < 2)
						{
							solvarix.Messx_Simple(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.alert_nocorrections_toremove), ((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.alert_info));
							break;
						}
						string serviceName = services[((AdapterView)servicesSpinner).SelectedItemPosition];
						string[] items = new string[2]
						{
							((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.yes),
							((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.no),
						};
						Android.App.Activity activity;
						// Any failure or null reading Activity falls back to the owner fragment's
						// activity.
						try
						{
							activity = Activity;
						}
						catch
						{
							activity = null;
						}
						if (activity == null)
						{
							activity = ownerFragment.Activity;
						}
						try
						{
							// The service name travels as the alert's data so OnDeleteAnswer can
							// find the entry after the alert closes.
							new ChoiceAlert(activity, ((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.delete), ((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.remove_confg) + " " + serviceName + "?", System.Linq.Enumerable.ToList((System.Collections.Generic.IEnumerable<string>)items), OnDeleteAnswer, ChoiceAlertID.DeleteConfiguration, serviceName);
						}
						catch (System.Exception exception)
						{
							diagnostics.CommonDiagnostics(exception, "GNSS corrections: Delete failed.", DiagnosticsLevel.DebugException);
						}
						break;
					}
				case M_buttonbarfunc.bf_GNSS_create_service_confg:
					if (solvarix.GNSSUnit != null)
					{
						int sourceCount = 0;
						if (solvarix.GNSSUnit.supportsGSM || solvarix.GNSSUnit.supportsGSMExternal)
						{
							sourceCount++;
						}
						if (solvarix.GNSSUnit.supportsGPRS || solvarix.GNSSUnit.supportsGPRSExternal)
						{
							sourceCount++;
						}
						if (solvarix.GNSSUnit.supportsRADIO)
						{
							sourceCount++;
						}
						if (solvarix.GNSSUnit.supportsSBAS)
						{
							sourceCount++;
						}
						if (solvarix.GNSSUnit.supportsRTX)
						{
							sourceCount++;
						}
						// Same source count as for edit; -1 and Create tell the service dialog it
						// starts a new configuration.
						if (sourceCount > 1)
						{
							EditConfiguration(false, -1, ConfigEditMode.Create);
						}
					}
					break;
				case M_buttonbarfunc.bf_GNSS_send_service_config:
					// When storing throws, the dialog stays open so the user can try again.
					if (StoreValues())
					{
						Dismiss();
					}
					break;
				case M_buttonbarfunc.bf_close_dialog:
				    Dismiss();
				    break;
			}
		}
		/// <summary>
		/// Maps the spinner position to a configuration number, sends it to the receiver and saves
		/// the config file; returns false only if an exception occurs.
		/// </summary>
		public bool StoreValues()
		{
			bool result;
			try
			{
				int selectedItemPosition = ((AdapterView)servicesSpinner).SelectedItemPosition;
				IGNSSUnit gNSSUnit = solvarix.GNSSUnit;
				if (gNSSUnit == null)
				{
					this.result = -1;
				}
				else
				{
					this.result = solvarix.GNSSUnit.CorrXlist.GetConfigNumber(selectedItemPosition);
				}
				if (this.result < 0)
				{
					// A missing receiver or unknown position gives a negative number, which is
					// raised to 0.
					this.result = 0;
				}
				// The configuration number, not the position, is compared with the service count:
				// with three services, number 2 is sent, while number 5 empties resname and sends
				// nothing, and true is still returned.
				if (this.result < 0 || this.result >= services.Count)
				{
					resname = "";
				}
				else if (solvarix.GNSSUnit != null)
				{
					// The receiver is given the configuration number looked up above, not the
					// spinner position.
					int configNumber = this.result;
					resname = (string)((AdapterView)servicesSpinner).SelectedItem;
					solvarix.GNSSUnit.ChangedRealTimeConfig(configNumber, resname, 0);
					// Written to the config file straight after the receiver is told of the
					// change.
					ModelSerialiser.ForceSaveConfigFile();
				}
				result = true;
			}
			catch (Exception ex)
			{
				solvarix.SendNotification(((Context)SolvarixApplication.CurrentActivity).GetString(Resource.String.service_config_change_failed), ToastType.Error);
				diagnostics.CommonDiagnostics(ex, "", DiagnosticsLevel.DebugException);
				result = false;
			}
			return result;
		}
		/// <summary>
		/// "Yes" (code 1) takes the named configuration off the stored list: the list is built
		/// from the "_name" entries, so that entry is deleted.
		/// </summary>
		private void OnDeleteAnswer(int button, ChoiceAlertID alertId, object data)
		{
			// Any other button, another alert id or a missing receiver leaves the list untouched.
			if (button != 1 || alertId != ChoiceAlertID.DeleteConfiguration || solvarix.GNSSUnit == null)
				return;
			int index = solvarix.GNSSUnit.CorrXlist.GetIndex(data as string);
			// The name may no longer be in the list; then nothing is deleted.
			if (index < 0)
				return;
			int configNumber = solvarix.GNSSUnit.CorrXlist.GetConfigNumber(index);
			Brimeto.Solvarix.Tools.config.DeleteEntry(solvarix.GNSSUnit.RTconfigprefix + configNumber + "_name", true);
			// Mode 0 reselects the last configuration; if that was the deleted one, GetIndex fails
			// and the first entry is picked.
			GetServices(false, 0, string.Empty);
		}

		/// <summary>
		/// Opens the service dialog on the configuration at list index (edit) or on a new one
		/// (create); its answer is stored by OnServiceDialogResult.
		/// </summary>
		private void EditConfiguration(bool editMode, int index, ConfigEditMode mode)
		{
			// Edit maps the list index to its configuration number; create passes -1.
			int configNumber = editMode ? solvarix.GNSSUnit.CorrXlist.GetConfigNumber(index) : -1;
			var activity = Activity ?? ownerFragment.Activity;
			// The mode is passed as an int and comes back as requestCode in OnServiceDialogResult.
			new RTKServiceDialog(editMode, configNumber, (int)mode, OnServiceDialogResult).Show(((AndroidX.Fragment.App.FragmentActivity)activity).SupportFragmentManager.BeginTransaction(), "RTKServiceDialog");
		}

		/// <summary>
		/// Stores the configuration the service dialog hands back (-1 is Android's Result.Ok):
		/// an edit under its own number, a new one under the first free number of the eight.
		/// </summary>
		private void OnServiceDialogResult(int requestCode, int resultCode, Intent data)
		{
			if (resultCode != -1 || data == null || solvarix.GNSSUnit == null)
				return;
			var parcel = data.GetParcelableExtra("ServiceData") as GpsCorrCombinedParamsParcel;
			string name = data.GetStringExtra("ServiceNewName");
			if (parcel == null || string.IsNullOrEmpty(name))
				return;
			XList list = solvarix.GNSSUnit.CorrXlist;
			int configNumber = -1;
			if (requestCode == (int)ConfigEditMode.Edit)
			{
				// Edit uses the spinner's current position rather than the index given to
				// EditConfiguration, so a selection changed meanwhile would store under another
				// number.
				configNumber = list.GetConfigNumber(((AdapterView)servicesSpinner).SelectedItemPosition);
			}
			else
			{
				// Takes the lowest number 0 to 7 with no list entry: with 0, 1 and 3 in use it
				// picks 2; with all eight taken nothing is saved.
				for (int number = 0; number < 8 && configNumber < 0; number++)
				{
					if (list.GetIndex(number) < 0) configNumber = number;
				}
			}
			if (configNumber < 0)
				return;
			solvarix.GNSSUnit.SaveRealTimeConfig(configNumber, parcel.Parameter, name);
			// Refresh and select the saved configuration by its name.
			GetServices(false, 1, name);
		}

		/// <summary>
		/// mode picks how the selection is found: 1, 3 and 4 by name, others by the driver model's
		/// last configuration. setdefaultconfig true leaves gps_lastconfig unchanged. Without a
		/// receiver nothing is refreshed.
		/// </summary>
		public void GetServices(bool setdefaultconfig, int mode, string name)
		{
			int selection = -1;
			IGNSSUnit gNSSUnit = solvarix.GNSSUnit;
			if (gNSSUnit != null)
			{
				// Rebuilt first so the index and number lookups below use the receiver's current
				// configurations.
				solvarix.GNSSUnit.CreateCorrectionXList();
				services = solvarix.GNSSUnit.CorrectionServices();
				switch (mode)
				{
					case 1:
					case 3:
					case 4:
						selection = solvarix.GNSSUnit.CorrXlist.GetIndex(name);
						break;
					case 2:
						{
							int index = solvarix.GNSSUnit.CorrXlist.GetIndex(gnssDriverModel.gps_lastconfig);
							string configName = solvarix.GNSSUnit.CorrXlist.GetConfigName(index);
							// In mode 2 selection ends at -1 either way, so the fallback below
							// picks the first entry.
							if (name == configName)
							{
								selection = -1;
							}
							break;
						}
					default:
						selection = solvarix.GNSSUnit.CorrXlist.GetIndex(gnssDriverModel.gps_lastconfig);
						break;
				}
				// An unresolved selection falls back to the first entry, or to -1 when the list is
				// empty.
				if (selection < 0)
				{
					if (solvarix.GNSSUnit.CorrXlist.Count > 0)
					{
						selection = 0;
					}
					else
					{
						selection = -1;
					}
				}
				if (!setdefaultconfig)
				{
					if (selection < 0)
					{
						gnssDriverModel.gps_lastconfig = -1;
					}
					else
					{
						// Records the configuration number, not the list position.
						gnssDriverModel.gps_lastconfig = solvarix.GNSSUnit.CorrXlist.GetConfigNumber(selection);
					}
				}
				// The spinner gets a new adapter on every refresh; the remove, test and edit
				// buttons are then disabled when nothing is selected.
				ArrayAdapter<string> adapter = new ArrayAdapter<string>(dialogView.Context, Resource.Layout.support_simple_spinner_dropdown_item, services);
				servicesSpinner.Adapter = adapter;
				((AdapterView)servicesSpinner).SetSelection(selection);
				((View)removeButton).Enabled = ((AdapterView)servicesSpinner).SelectedItemPosition >= 0;
				((View)testButton).Enabled = ((AdapterView)servicesSpinner).SelectedItemPosition >= 0;
				((View)editButton).Enabled = ((AdapterView)servicesSpinner).SelectedItemPosition >= 0;
			}
		}
	}
}
