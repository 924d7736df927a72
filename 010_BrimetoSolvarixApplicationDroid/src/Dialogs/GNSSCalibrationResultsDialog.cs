/*
 * Shows up to five calibration results and lets the user export the calibration under a chosen
 * name, accept it for use, or cancel. The parameterised constructor copies the result list,
 * calibration index, transformation flag and report path. OnCreateView inflates the layout, tags
 * the three buttons for one shared click handler, hides buttons by flag and then calls SetData to
 * fill the rows. Export opens a text keypad whose answer reaches SaveCalCallback, which writes a
 * .cal file and passes a ".csv" path to the caller. Every path that answers the caller nulls
 * returnCallback afterwards, so the caller receives at most one result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Diagnostics;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
	/// <summary>
	/// Dialog for calibration results
	/// </summary>
	public partial class GNSSCalibrationResultsDialog : InSphereDialogFragment
	{

		private readonly IDiagnostics.IDiagnostics iDiagnostics;
		private readonly IFolderProvider.IFolderProvider iFolderProvider;

		private readonly IToastManager iToastManager;
		private View inflatedView;
		private readonly ISolvarix solvarix;
		private Action<DialogResult, object> returnCallback;

		/// <summary>
		/// Stays empty until an export succeeds, so continuing without exporting passes an empty
		/// string to the caller.
		/// </summary>
		private string filepath = string.Empty;
		private readonly bool isTransformation;
		/// <summary>
		/// An empty value hides the export button in OnCreateView.
		/// </summary>
		private readonly string reportpath = string.Empty;

		/// <summary>
		/// A negative value disables the continue button in SetData; otherwise it is the index
		/// handed to SerializeCalibration.
		/// </summary>
		private readonly int activeCalibration = -1;

		/// <summary>
		/// The dialog keeps its own list, so adding or removing entries in the caller's list later
		/// does not change what is shown.
		/// </summary>
		private readonly List<mainlistitem> list = new List<mainlistitem>();

		/// <summary>
		/// GNSS Calibration Results Dialog (default constructor)
		/// </summary>
		public GNSSCalibrationResultsDialog() : base()
		{
			// With this constructor there is no callback, list or report, and activeCalibration
			// stays -1, so export is hidden and continue is disabled.
			iDiagnostics = DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
			iToastManager = DependencyInjection.DependencyManager.Get<IToastManager>();
			iFolderProvider = DependencyInjection.DependencyManager.Get<IFolderProvider.IFolderProvider>();

			returnCallback = null;
			solvarix = Core.Model.Model.Instance.ApplicationManager.iSolvarix;
		}

		/// <summary>
		/// GNSS Calibration Results Dialog (constructor with parameters)
		/// </summary>
		/// <param name="list">results list</param>
		/// <param name="calibindex">index of the active calibration (persistent)</param>
		/// <param name="isTransformation">true if computation was a rigid body transformation</param>
		/// <param name="report">filename of the calibration report (+ enables export)</param>
		/// <param name="returnCallback">callback function with export file</param>
		public GNSSCalibrationResultsDialog(List<mainlistitem> list, int calibindex, bool isTransformation,
			string report, Action<DialogResult, object> returnCallback) : base()
		{
			iDiagnostics = DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
			iToastManager = DependencyInjection.DependencyManager.Get<IToastManager>();
			iFolderProvider = DependencyInjection.DependencyManager.Get<IFolderProvider.IFolderProvider>();

			solvarix = Core.Model.Model.Instance.ApplicationManager.iSolvarix;
			this.reportpath = report;
			this.activeCalibration = calibindex;

			this.returnCallback = returnCallback;

			this.list.AddRange(list);

			this.isTransformation = isTransformation;
		}

		/// <inheritdoc/>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			this.inflatedView = base.OnCreateView(inflater, container, savedInstanceState);

			if (isTransformation)
			{
				// The title tells apart a computed transformation from a control test, using the
				// same flag that hides the continue button below.
				Dialog.SetTitle(GetString(Resource.String.GNSSCalibrationComputedDlg));
			}
			else
			{
				Dialog.SetTitle(GetString(Resource.String.GNSSCalibrationControlTestDlg));
			}

			this.inflatedView = inflater.Inflate(Resource.Layout.dialog_gnsscalibrationresult, container, false);

			try
			{
				var buttonCancel = (SolvarixButton)inflatedView.FindViewById(Resource.Id.buttoncancel);
				var buttonContinue = (SolvarixButton)inflatedView.FindViewById(Resource.Id.buttoncontinue);
				var buttonExportResult = (SolvarixButton)inflatedView.FindViewById(Resource.Id.buttonexport);

				// Each button gets a ButtonFunction tag, and Button_Click switches on that tag to
				// decide what to do.
				buttonExportResult.ButtonFunction = M_buttonbarfunc.CalibrationResultExport3pt;
				buttonExportResult.Click += Button_Click;

				buttonContinue.ButtonFunction = M_buttonbarfunc.CalibrationResultUseForTransformation3pt;
				buttonCancel.ButtonFunction = M_buttonbarfunc.cancel;

				buttonCancel.Click += Button_Click;
				buttonContinue.Click += Button_Click;

				if (isTransformation)
				{
					buttonContinue.Visibility = ViewStates.Invisible;
				}

				if (reportpath.Equals(string.Empty))
				{
					buttonExportResult.Visibility = ViewStates.Invisible;
				}

			}
			catch (Exception ex)
			{
				iDiagnostics.CommonDiagnostics(ex);
			}

			// Runs after the layout is inflated because SetData looks up its views in
			// inflatedView.
			SetData(list);

			return inflatedView;

		}

		/// <inheritdoc/>
		public override void ReferenceStrings()
		{
		}

		/// <summary>
		/// Set all data to the dialog.
		/// </summary>
		/// <param name="list">data list</param>
		public void SetData(List<mainlistitem> list)
		{
			string valueText = "";
			string unit = "";
			mainlistitem item = null;


			try
			{
				if (activeCalibration < 0)
				{
					inflatedView.FindViewById<SolvarixButton>(Brimeto.Solvarix.Application.Droid.Resource.Id.buttoncontinue).Enabled = false;
				}
				else
				{
					inflatedView.FindViewById<SolvarixButton>(Brimeto.Solvarix.Application.Droid.Resource.Id.buttoncontinue).Enabled = true;
				}

			}
			catch (Exception ex)
			{
				iDiagnostics.CommonDiagnostics(ex);
			}


			// Set data to the controls
			if (list != null)
			{
				if (list.Count > 0)
				{
					item = list[0];
					// DisplayDistance writes the value in the current distance unit, and the
					// unit's short name is appended after a space. The first two rows show no
					// standard deviation.
					item.value.DisplayDistance(out valueText, Core.Model.Model.Instance.UnitManager.distanceunit);
					unit = " " + Brimeto.Solvarix.Tools.SolvarixString.getunitsShort(Core.Model.Model.Instance.UnitManager.distanceunit);

					inflatedView.FindViewById<TextView>(Resource.Id.List1Value).Text = item.name.Trim();
					inflatedView.FindViewById<TextView>(Resource.Id.List1Unit).Text = valueText + unit;
					inflatedView.FindViewById<TextView>(Resource.Id.List1Std).Text = "";
				}

				if (list.Count > 1)
				{
					item = list[1];

					inflatedView.FindViewById<TextView>(Resource.Id.List2Value).Text = item.name;
					unit = " " + Brimeto.Solvarix.Tools.SolvarixString.getunitsShort(Core.Model.Model.Instance.UnitManager.distanceunit);
					item.value.DisplayDistance(out valueText, Core.Model.Model.Instance.UnitManager.distanceunit);
					inflatedView.FindViewById<TextView>(Resource.Id.List2Unit).Text = valueText + unit;
					inflatedView.FindViewById<TextView>(Resource.Id.List2Std).Text = "";
				}

				if (list.Count > 2)
				{
					item = list[2];

					inflatedView.FindViewById<TextView>(Resource.Id.List3Value).Text = item.name;
					unit = " " + Brimeto.Solvarix.Tools.SolvarixString.getunitsShort(Core.Model.Model.Instance.UnitManager.distanceunit);
					item.value.DisplayDistance(out valueText, Core.Model.Model.Instance.UnitManager.distanceunit);
					inflatedView.FindViewById<TextView>(Resource.Id.List3Unit).Text = valueText + unit;
					// Only the third distance row also shows its standard deviation, and it has no
					// unit suffix.
					item.stddev.DisplayDistance(out valueText, Core.Model.Model.Instance.UnitManager.distanceunit);

					inflatedView.FindViewById<TextView>(Resource.Id.List3Std).Text = valueText;
				}

				if (list.Count > 3)
				{
					item = list[3];

					inflatedView.FindViewById<TextView>(Resource.Id.List4Value).Text = item.name;
					// Invariant formatting always uses '.' as the decimal separator, so 1.5
					// becomes "1.50000000".
					inflatedView.FindViewById<TextView>(Resource.Id.List4Std).Text = item.stddev.ToString("F8", NumberFormatInfo.InvariantInfo);
					inflatedView.FindViewById<TextView>(Resource.Id.List4Unit).Text = item.value.ToString("F8", NumberFormatInfo.InvariantInfo);
				}

				if (list.Count > 4)
				{
					item = list[4];

					// valueText is reset because it is passed by ref, so the earlier row's text
					// would otherwise go into DisplayAngleHigh.
					valueText = "";
					Brimeto.Solvarix.Tools.SolvarixString.DisplayAngleHigh(item.value, ref valueText, Core.Model.Model.Instance.UnitManager.angleunit);
					unit = " " + Brimeto.Solvarix.Tools.SolvarixString.getunitsShort(Core.Model.Model.Instance.UnitManager.angleunit);
					inflatedView.FindViewById<TextView>(Resource.Id.List5Value).Text = item.name;
					inflatedView.FindViewById<TextView>(Resource.Id.List5Unit).Text = valueText + unit;
					valueText = "";
					Brimeto.Solvarix.Tools.SolvarixString.DisplayAngleHigh(item.stddev, ref valueText, Core.Model.Model.Instance.UnitManager.angleunit);
					inflatedView.FindViewById<TextView>(Resource.Id.List5Std).Text = valueText;
				}
			}

		}

		// Export asks for the calibration name (SaveCalCallback stores it); continue and cancel
		// answer the caller and close the dialog.
		private void Button_Click(object sender, EventArgs e)
		{
			switch (((SolvarixButton)sender).ButtonFunction)
			{
				case M_buttonbarfunc.CalibrationResultExport3pt:
					// Returning here skips Dismiss, so the dialog stays open while the keypad is
					// shown, and the name arrives in SaveCalCallback.
					solvarix.KeypadTextHint(this.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.KeypadHeaderSaveCalibration), "", "", this.SaveCalCallback);
					return;
				case M_buttonbarfunc.CalibrationResultUseForTransformation3pt:
					// After a successful export returnCallback is already null, so continue then
					// only closes the dialog.
					returnCallback?.Invoke(Brimeto.Solvarix.Core.Model.TypesAndEnums.DialogResult.Yes, filepath);
					break;
				default:
					// Every tag other than the two above, including cancel, answers Cancel with no
					// data.
					returnCallback?.Invoke(Brimeto.Solvarix.Core.Model.TypesAndEnums.DialogResult.Cancel, null);
					break;
			}
			// Cleared so that no later click or keypad answer reaches the caller a second time.
			returnCallback = null;
			Dismiss();
		}

		// Callback for the save calibration name dialog
		private void SaveCalCallback(DialogResult dlgres, object obj)
		{
			// Cancelling the keypad leaves the results dialog open without saving anything.
			if (dlgres == DialogResult.Cancel)
			{
				return;
			}

			// A result that is not a string counts as no name and is ignored.
			string content = obj as string;
			string name = content;

			if (name == null)
			{
				return;
			}

			// The calibrations folder is created on the first save if it does not exist yet.
			if (!Directory.Exists(iFolderProvider.Calibrations))
			{
				Directory.CreateDirectory(iFolderProvider.Calibrations);
			}

			// For the name "site1" this gives "<Calibrations>/site1.cal", and filepath becomes
			// that path plus ".csv".
			string path = Path.Combine(iFolderProvider.Calibrations, name) + ".cal";
			// An existing file is never overwritten: the else branch shows a toast and reopens the
			// keypad with the name filled in, repeating until an unused name is given or the
			// keypad is cancelled.
			if (!File.Exists(path))
			{
				solvarix.Store.SerializeCalibration(path, activeCalibration);
				filepath = path + ".csv";

				// The caller gets OK with the ".csv" path, but the dialog is not dismissed here,
				// so the user can still press continue or cancel.
				Action<DialogResult, object> localreturnCallback = returnCallback;
				if (localreturnCallback != null)
				{
					localreturnCallback(Brimeto.Solvarix.Core.Model.TypesAndEnums.DialogResult.OK, filepath);
				}

				returnCallback = null;
			}
			else
			{
				iToastManager.ShowToastShort(this.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.GNSSCalibrationToastCalibrationNameExists));
				solvarix.KeypadTextHint(this.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.KeypadHeaderSaveCalibration), name, "", this.SaveCalCallback);
			}

		}
	}
}
