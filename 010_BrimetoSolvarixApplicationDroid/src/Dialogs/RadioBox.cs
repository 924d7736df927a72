/*
 * Shows an Android alert dialog that lists string choices and reports the tapped one as a
 * GeneralSignalPlus. Each constructor builds and shows the dialog itself, with this object as both
 * the click and the cancel listener. OnClick closes the dialog and checks the position. For the
 * listed signals it sends a RadioBoxResult with the position and text to the application manager;
 * two signals also carry the stored graphic index. Cancelling reports nothing.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Brimeto.Solvarix.Application.GUI.Droid.Controls;
using Brimeto.Solvarix.Core.Model;

namespace Brimeto.Solvarix.Application.Droid.Dialogs {
		//------------------------------------------------------------------------------
		public class RadioBox:Activity, IDialogInterfaceOnClickListener, IDialogInterfaceOnCancelListener {

			//------------------------------------------------------------------------------
			private System.Collections.Generic.List<string> _strings;
			/// <summary>
			/// Sent back with the choice; it also selects which RadioBoxResult shape OnClick
			/// builds, and signals outside the switch send nothing.
			/// </summary>
			private GeneralSignalPlus _signal;
			/// <summary>
			/// Stays -1 unless the constructor that takes gfxindex is used.
			/// </summary>
			private int _gfxindex = -1;

		//------------------------------------------------------------------------------
		public RadioBox(Context parentcontext, string Title, System.Collections.Generic.List<string> selections, GeneralSignalPlus signal) {
				_signal = signal;

				AlertDialog alert = null;

				AlertDialog.Builder builder = new AlertDialog.Builder(parentcontext);
				// Items keep the list's order, so the position passed to OnClick indexes straight
				// into _strings.
				builder.SetItems(selections.ToArray(), this);
				builder.SetTitle(Title);
				builder.SetOnCancelListener(this);

				alert = builder.Create();

				if (alert!=null) {
					alert.Show();
					// Called only after Show, on the dialog that was shown.
					ConnectControlHelper.AlertDialogTitleDividerHelper(alert);
				}


				// A reference to the caller's list rather than a copy; OnClick reads the chosen
				// text from it by position.
				_strings = selections;

			}

		public RadioBox(Context parentcontext, string Title, System.Collections.Generic.List<string> selections, GeneralSignalPlus signal, int gfxindex)
		{
			_signal = signal;
			// Only the colour setting and the GIS table choice read this value when a choice is reported.
			_gfxindex = gfxindex;
			AlertDialog alert = null;

			AlertDialog.Builder builder = new AlertDialog.Builder(parentcontext);
			builder.SetItems(selections.ToArray(), this);
			builder.SetTitle(Title);
			builder.SetOnCancelListener(this);

			alert = builder.Create();

			if (alert != null)
			{
				alert.Show();
				ConnectControlHelper.AlertDialogTitleDividerHelper(alert);
			}


			_strings = selections;

		}

		public RadioBox(Context parentcontext, string Title, System.Collections.Generic.List<string> selections,int initialselection, GeneralSignalPlus signal)
		{
				_signal = signal;

			AlertDialog alert = null;

					AlertDialog.Builder builder = new AlertDialog.Builder(parentcontext);
					// initialselection is shown checked; because OnClick dismisses at once, a
					// single tap both picks and closes.
					builder.SetSingleChoiceItems(selections.ToArray(), initialselection, this);
					builder.SetTitle(Title);
					builder.SetOnCancelListener(this);

					alert = builder.Create();

					if (alert!=null) {
						alert.Show();
						ConnectControlHelper.AlertDialogTitleDividerHelper(alert);
					}


					_strings = selections;

			}

		//------------------------------------------------------------------------------
		public void OnCancel(IDialogInterface dialog)
		{

		}

		//------------------------------------------------------------------------------
		public void OnClick(IDialogInterface dialog, int which)
		{
				// Dismissing first closes the dialog even when the position is rejected or the
				// signal is not handled.
				dialog.Dismiss();

				// Rejects negative values, which Android uses for dialog buttons, and any position
				// past the list.
				if (which >= 0 && which < _strings.Count)
				{
						GeneralSignalPlus runningsignalplus = this._signal;

						switch (runningsignalplus)
						{
								case GeneralSignalPlus.DEFAULT_SAVE_SETTINGS:
								case GeneralSignalPlus.DEFAULT_ARROW_ENABLE_AND_DRAW_SETTINGS:
								case GeneralSignalPlus.DEFAULT_ARROW_SELECT_SETTINGS:
								case GeneralSignalPlus.DEFAULT_ARROW_LENGTH_AND_DRAW_SETTINGS:
								case GeneralSignalPlus.DEFAULT_ARROW_STABILEN_SETTINGS:
								case GeneralSignalPlus.DEFAULT_ALIGN_ANGLE_SETTINGS:
								case GeneralSignalPlus.PRIMARY_KEY_LOCK_SETTING:
								case GeneralSignalPlus.SECONDARY_NAME_LOCK_SETTING:
								// The feature edit dialog's choices (IFeatureEditDialog) come back the same way.
								case GeneralSignalPlus.RadioBoxGroupSelection:
								case GeneralSignalPlus.RadioBoxGisSelection:
								case GeneralSignalPlus.RadioBoxLayerSelection:
								case GeneralSignalPlus.RadioBoxGeometrySelection:
								case GeneralSignalPlus.RadioBoxGraphicSelection:
								case GeneralSignalPlus.RadioBoxStyleSelection:
								case GeneralSignalPlus.RadioBoxAreaStyleSelection:
										// Example: with selections A, B, C, tapping B sends
										// RadioBoxResult(1, "B"), whose gfxindex stays -1.
										Model.Instance.ApplicationManager.iSolvarix.SendGeneralSignalPlus(this, this._signal, new RadioBoxResult(which, _strings[which]));
										break;

								case GeneralSignalPlus.DEFAULT_ARROW_COLOR_SETTINGS:
								// The GIS table chosen for a graphic (ChooseGISforAdd) goes back with its graphic.
								case GeneralSignalPlus.GIS_controller:
										// The colour setting and the GIS table choice also carry the
										// index given to the constructor, and it is -1 if the
										// four-argument constructor was used.
										Model.Instance.ApplicationManager.iSolvarix.SendGeneralSignalPlus(this, this._signal, new RadioBoxResult(which, _strings[which], _gfxindex));
										break;
								// Any other signal is dropped without a message.
								default:

										//unexpected
										break;
								
						}
				}
		}
	}
		//------------------------------------------------------------------------------
		//------------------------------------------------------------------------------
		public class RadioBoxResult
		{
				/// <summary>
				/// Defaults hold only for fields a constructor leaves unset, which is gfxindex in
				/// the two-argument form.
				/// </summary>
				public int selindex = -1;
				public string selstring = string.Empty;
				public int gfxindex = -1;
				//------------------------------------------------------------------------------
				public RadioBoxResult(int index, string str) {
						selindex = index;
						selstring = str;
				}

				public RadioBoxResult(int index, string str, int memgfxindex) {
						selindex = index;
						gfxindex = memgfxindex;
						selstring = str;
				}
		}
	}
