/*
 * Shows a non-cancelable dialog with four measurement-mode buttons and reports the choice through
 * an optional callback. Each button carries a Tag from 1 to 4, and Measurement_Try maps it to
 * DialogResult.Accepted with a value from 0 to 3. The back handler and any unknown tag report
 * DialogResult.Cancel with -1. The dialog dismisses itself after every report, including when no
 * callback was supplied.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.Core.Content;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
	public class GNSSMeasurementMode : InSphereDialogFragment
	{
		private readonly global::Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;

		private View rootView;

		private string title;

		/// <summary>
		/// Stays null with the parameterless constructor, so every report is skipped but Dismiss
		/// still runs.
		/// </summary>
		private Action<DialogResult, object> callback;

		/// <summary>
		/// Leaves title and callback null, so the dialog shows a null title and reports nothing.
		/// </summary>
		public GNSSMeasurementMode()
		{
			diagnostics = DependencyManager.Get<global::Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
			rootView = null;
		}

		public GNSSMeasurementMode(string name, Action<DialogResult, object> returnCallback)
		{
			diagnostics = DependencyManager.Get<global::Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
			rootView = null;
			title = name;
			callback = returnCallback;
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			Dialog dialog = base.OnCreateDialog(savedInstanceState);
			OurOnKeyListener ourOnKeyListener = new OurOnKeyListener();
			// The listener keeps a reference back to this dialog so it can reach it when a key
			// event arrives.
			ourOnKeyListener.OurBoss = this;
			dialog.SetOnKeyListener(ourOnKeyListener);
			return dialog;
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			rootView = base.OnCreateView(inflater, container, savedInstanceState);
			rootView = inflater.Inflate(2131427428, container, false);
			Dialog.SetTitle(title);
			// With cancel turned off, the dialog closes only through a button or the back handling
			// below.
			Cancelable = false;
			SolvarixButton solvarixButton3 = (SolvarixButton)rootView.FindViewById(2131230919);
			solvarixButton3.SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, 2131165443), null, null);
			solvarixButton3.Text = GetString(2131624683);
			// The tags set here are read back in Measurement_Try, so the tag, not the button's
			// position, decides the reported mode.
			solvarixButton3.Tag = 1;
			solvarixButton3.Click += Measurement_Try;
			SolvarixButton solvarixButton4 = (SolvarixButton)rootView.FindViewById(2131230920);
			solvarixButton4.SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, 2131165441), null, null);
			solvarixButton4.Text = GetString(2131624684);
			solvarixButton4.Tag = 2;
			solvarixButton4.Click += Measurement_Try;
			SolvarixButton solvarixButton = (SolvarixButton)rootView.FindViewById(2131230921);
			solvarixButton.SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, 2131165444), null, null);
			solvarixButton.Text = GetString(2131624687);
			solvarixButton.Tag = 3;
			solvarixButton.Click += Measurement_Try;
			SolvarixButton solvarixButton2 = (SolvarixButton)rootView.FindViewById(2131230922);
			solvarixButton2.SetCompoundDrawablesWithIntrinsicBounds(null, ContextCompat.GetDrawable(CurrentContext, 2131165442), null, null);
			solvarixButton2.Text = GetString(2131624688);
			solvarixButton2.Tag = 4;
			solvarixButton2.Click += Measurement_Try;
			return rootView;
		}

		public override void ReferenceStrings()
		{
		}

		public override void OurOnBackPressed()
		{
			if (callback != null)
			{
				// The value -1 marks that no mode was chosen; callers that check for a value of 0
				// or more ignore it.
				callback(DialogResult.Cancel, -1);
			}
			Dismiss();
		}

		private void Measurement_Try(object sender, EventArgs e)
		{
			// Tag holds a boxed int, so a Tag that is not an int would throw here. For example,
			// the button tagged 3 reports Accepted with the value 2.
			switch ((int)((View)sender).Tag)
			{
			case 1:
				if (callback != null)
				{
					callback(DialogResult.Accepted, 0);
				}
				Dismiss();
				break;
			case 2:
				if (callback != null)
				{
					callback(DialogResult.Accepted, 1);
				}
				Dismiss();
				break;
			case 3:
				if (callback != null)
				{
					callback(DialogResult.Accepted, 2);
				}
				Dismiss();
				break;
			case 4:
				if (callback != null)
				{
					callback(DialogResult.Accepted, 3);
				}
				Dismiss();
				break;
			// Any tag outside 1 to 4 reports the same cancel result as the back handler.
			default:
				if (callback != null)
				{
					callback(DialogResult.Cancel, -1);
				}
				Dismiss();
				break;
			}
		}
	}
}
