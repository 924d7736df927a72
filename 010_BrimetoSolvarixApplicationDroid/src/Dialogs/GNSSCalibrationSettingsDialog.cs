using System;
using System.Globalization;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Diagnostics;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
	/// <summary>
	/// Dialog with parameters for the calibration transformation
	/// </summary>
	public class GNSSCalibrationSettingsDialog : InSphereDialogFragment
	{

		private readonly IDiagnostics.IDiagnostics iDiagnostics;
		private View inflatedView;
		private readonly ISolvarix solvarix;
		private Action<DialogResult, object> returnCallback;


		// declare controls for all available models (the textboxes are text or hint)
		EditText editText;

		CheckBox checkBox;

		/// <summary>
		/// true if confident value (scale fixed), false if not identified etc.
		/// </summary>
		bool useIdentifiedModel = true;

		/// <summary>
		/// true if transfer mode
		/// </summary>
		bool isTransferMode = true;

		/// <summary>
		/// true if calculate level values
		/// </summary>
		bool calclevel;

		/// <summary>
		/// default scale value if nothing is specified
		/// </summary>
		double scaleval = 1;

		// initialize the component
        /// <summary>
        /// GNSS Calibration Settings Dialog (default constructor)
        /// </summary>
		public GNSSCalibrationSettingsDialog() : base()
		{
			iDiagnostics = DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
			solvarix = Core.Model.Model.Instance.ApplicationManager.iSolvarix;
			this.isTransferMode = true;
			this.returnCallback = null;
		}

		// initialize the component with parameters
        /// <summary>
        /// GNSS Calibration Settings Dialog (constructor with settings)
        /// </summary>
        /// <param name="scale">current scale</param>
        /// <param name="isfixed">current fixed flag</param>
        /// <param name="calclevel">current calclevel flag</param>
        /// <param name="returnCallback">return parameters</param>
		public GNSSCalibrationSettingsDialog(double scale, bool isfixed, bool calclevel, Action<DialogResult, object> returnCallback) : base()
		{
			iDiagnostics = DependencyInjection.DependencyManager.Get<IDiagnostics.IDiagnostics>();
			solvarix = Core.Model.Model.Instance.ApplicationManager.iSolvarix;
			this.scaleval = scale;
			this.useIdentifiedModel = isfixed;
			this.isTransferMode = true;
			this.calclevel = calclevel;
			this.returnCallback = returnCallback;
		}

		/// <inheritdoc/>
		public override void ReferenceStrings()
		{
		}

		// update the component with parameters
		private void SetPlane(
			bool confidentModel,
			bool hasConfidentModel,
			double scale,
			bool calclevel,
			bool isTransferMode)
		{

			useIdentifiedModel = hasConfidentModel;


			// fixed flag
			if (checkBox != null)
			{
				checkBox.Checked = useIdentifiedModel;
			}

			// scale
			scaleval = scale;
			if (editText != null)
			{
				editText.Hint = this.scaleval.ToString("F6", CultureInfo.InvariantCulture);
			}

			// calclevel
			this.calclevel = calclevel;

			// Only a true value is copied, so this call can switch transfer mode on but never off.
			if (isTransferMode)
			{
				this.isTransferMode = isTransferMode;
			}
		}

		// helper function for validation of the formular
        private void CheckScale()
        {
            if (checkBox == null ||
                editText == null)
            {
                return;
            }

            // The scale can be edited only while the fixed box is checked.
            editText.Enabled = checkBox.Checked;
        }

		/// <summary>
		/// Check state change event - update the layout of the dialog 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="_Args"></param>
		private void CheckBox_CheckedChange(object sender, CompoundButton.CheckedChangeEventArgs _Args)
		{
			if (editText == null)
			{
				return;
			}

			// Without a hint there is no stored value to swap with, so the toggle leaves the field
			// as it is.
			if (string.IsNullOrEmpty(editText.Hint))
			{
				return;
			}

			if (!_Args.IsChecked)
			{
				// On uncheck a typed value moves into the hint, so it stays visible greyed out and
				// can be restored when the box is checked again.
				var text = editText.Text;
				if (!string.IsNullOrEmpty(text))
				{
					editText.Text = string.Empty;
					editText.Hint = text;
				}
			}
			else
			{
				var scale = scaleval.ToString("F6", CultureInfo.InvariantCulture);
				// On check, a hint equal to the formatted default means nothing was parked there,
				// so the field stays empty and shows the default; otherwise the parked value goes
				// back into the text.
				if (editText.Hint.Equals(scale))
				{
					// Reset Text to empty => Hint is displayed
					editText.Text = string.Empty;
				}
				else
				{
					editText.Text = editText.Hint;
				}

				editText.Hint = scale;
			}

			CheckScale();
		}

		// handler for the OK button
		private void Button_Click(object sender, System.EventArgs e)
		{
			var tag = ((SolvarixButton)sender).ButtonFunction;

			if (tag == M_buttonbarfunc.okay)
			{
				if (returnCallback != null)
				{
					var scale = 1.0;
					if (editText != null)
					{
						// An empty field means the shown hint is the value in use, so the hint is
						// parsed instead.
						if (editText.Text.Equals(string.Empty))
						{
							try
							{
								scale = double.Parse(editText.Hint, CultureInfo.InvariantCulture);
							}
							catch (Exception)
							{
								// Unparsable input quietly falls back to scale 1.0 rather than
								// keeping the dialog open.
								scale = 1.0;
							}
						}
						else
						{
							try
							{
								scale = double.Parse(editText.Text, CultureInfo.InvariantCulture);
							}
							catch (Exception)
							{
								scale = 1.0;
							}
						}
						this.scaleval = scale;

						// The callback fires only when the field exists; the reference is cleared
						// after OK in any case, so it runs at most once.
						returnCallback(DialogResult.OK, new GNSSCalibrationSettings(scale, checkBox.Checked, true));
					}
				}

				returnCallback = null;
			}
			else if (tag == M_buttonbarfunc.cancel)
			{
				if (returnCallback != null)
				{
					// Cancel sends fixed defaults, not the values held by the dialog.
					returnCallback(DialogResult.Cancel, new GNSSCalibrationSettings(1.0, true, true));
				}

				returnCallback = null;

			}
			else
			{
				// Any other button leaves the dialog open.
				return;
			}

			Dismiss();
		}
	}
}
