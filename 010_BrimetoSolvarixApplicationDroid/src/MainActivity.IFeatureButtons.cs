/*
 * Drives the feature-coding buttons of the main activity: the main feature button's click and long
 * click, the numbered feature buttons, and two stakeout callbacks. Clicks check the application's
 * main button mode (Measuring or Iapp) and the pending edit or split state on the shared _intaface
 * object. A click then either opens an add or alter dialog, or switches coding on in the escode
 * worker. A numbered button's Tag picks a code index, records a point with it and signals
 * ReCodeCaptured. The shared feat0clicked flag, cleared by a one-second timer, makes the main
 * button ignore repeat taps inside that window.
 */
#pragma warning disable RECS0165 // Asynchronous methods should return a Task instead of void

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.Core.Content;

using Newtonsoft.Json;

using Brimeto.Connect.Client.Common;
using Brimeto.Identity;
using Brimeto.Identity.OAuth;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.Droid.Implementations;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync;
using Brimeto.Solvarix.Core.Driver;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Diagnostics;
using Brimeto.Solvarix.Tools;

using Xamarin.Essentials;

using static Android.Bluetooth.BluetoothClass;

using Activity = Android.App.Activity;
using ClipData = Android.Content.ClipData;
using Color = Android.Graphics.Color;
using ExifInterface = AndroidX.ExifInterface.Media.ExifInterface;
using ExifTag = AndroidX.ExifInterface.Media.ExifInterface;
using FileProvider = AndroidX.Core.Content.FileProvider;
using Uri = Android.Net.Uri;

namespace Brimeto.Solvarix.Application.Droid
{
	public partial class MainActivity : SolvarixActivity, IObserver<GNSSPositionData>, IObserver<GNSSSatelliteData>, MapViewFragment.MainActivityCallback, DisplayFragment.MainActivityCallback,
	 TolerancesFragment.MainActivityCallback, ApplicationFragment.MainActivityCallback, GNSSFragment.MainActivityCallback
	{
		#region IverifyCallack that implement IverifySceenMethods

		/// <summary>
		/// Returns without showing anything when no stakeout is active. Otherwise the stakeout
		/// target's node type decides the second Info_Verify argument: false for a feature node, a
		/// segmented feature node or a point, and true for every other type.
		/// </summary>
		public void PresentVerifyDone(StakeoutAcceptEventArgs e)
		{
			if (_intaface.Stakeout == null)
			{
				return;
			}

			bool diadopostcapture = true;
			var df_zzz = _intaface.Store.NodeTypeAtIndex(_intaface.Stakeout.StakeOutTarget);

			if (df_zzz == Brimeto.Solvarix.Storage.Core.Types.PointType.FeatureNode || df_zzz == Brimeto.Solvarix.Storage.Core.Types.PointType.SegmentedFeatureNode)
			{
				diadopostcapture = false;
			}
			else
			{
				if (df_zzz == Brimeto.Solvarix.Storage.Core.Types.PointType.point)
				{
					diadopostcapture = false;
				}
			}

			AndroidX.Fragment.App.FragmentTransaction transaction = SupportFragmentManager.BeginTransaction();
			new Info_Verify(e, diadopostcapture).Show(transaction, "Info_Verify_dialog");
		}

		/// <summary>
		/// Reacts only to a rejected accept: when v_ok is false it shows an error message, and when
		/// it is true nothing happens.
		/// </summary>
		public void PresentSurfNavAccept(StakeoutAcceptEventArgs e)
		{
			if (e.v_ok == false)
			{
				_intaface.Messx_Simple(GetString(Resource.String.Simple52savetofile), GetString(Resource.String.Main1319shorterrortitle));
			}
		}
		#endregion

		#region (methods)
		/// <summary>
		/// Clears temporary map content through the map fragment, and does nothing when no map
		/// container exists.
		/// </summary>
		public void ClearTemps()
		{
			var mapfragment = this.MapContainer;
			if (mapfragment == null)
			{
				return;
			}
			else
			{
				mapfragment.REATempClear();
			}
		}
		#region iFeature methods
		/// <summary>
		/// A negative result from ESCODE_Add counts as failure and brings up the "too many" alert
		/// with a single None option. The buttons are refreshed with AddEC whether or not the add
		/// worked. The return value is true only when the code was added, which tells the caller
		/// not to start the adding wizard.
		/// </summary>
		private bool AddOneCode(string cn)
		{
			bool killdialogstarter = false;
			var ec = _intaface.EscodeWorker.ESCODE_Add(cn);
			if (ec < 0)
			{
				List<string> errorstring = new List<string>(1);
				errorstring.Add(GetString(Resource.String.Main1257None));

				new ChoiceAlert(this, GetString(Resource.String.Main1273Already), GetString(Resource.String.Main1309TooMany), errorstring, _mainActivityHelper.ChoiceAlert_Handler, ChoiceAlertID.UNSPECIFIED, null);
			}
			else
			{
				killdialogstarter = true;
			}

			UpdateiFeatureButtons(StandardRecorderDialogButtons.AddEC);  // also sets it active
			InactiveFeatureVisibility(true, StandardRecorderDialogButtons.AddEC);

			return killdialogstarter;   // don't start adding wizard
		}

		/// <summary>
		/// Returns true when any feature group holds at least one feature model, or failing that,
		/// when the code bank's second bank has entries. Otherwise it shows an alert and returns
		/// false, so every failed read pops a dialog; callers read it once per click for that
		/// reason.
		/// </summary>
		private bool HasBankWithWarning
		{
			// this belongs in a handler
			get
			{
				if (_intaface.Store.FeatureGroupModelList != null)
				{
					if (_intaface.Store.FeatureGroupModelList.Any())
					{
						if (_intaface.Store.FeatureGroupModelList.SelectMany(g => g.FeatureModelList).Any())
						{
							return true;
						}
					}
				}

				// bank preload model
				if (_intaface.Store.CodeBank != null)
				{
					if (_intaface.Store.CodeBank.Bank != null)
					{
						// Index 1 is the second bank, and only its list counts here; with a single
						// bank, or an empty second bank, this check fails.
						if (_intaface.Store.CodeBank.Bank.Count > 1)   // magic 1      second bank
						{
							if (_intaface.Store.CodeBank.Bank[1].List.Count > 0)
							{
								return true;
							}
						}
					}
				}

				List<string> errorstring = new List<string>(1);
				errorstring.Add(GetString(Resource.String.Main1257None));

				new ChoiceAlert(this, GetString(Resource.String.Main1259Delvery), GetString(Resource.String.Main1307no), errorstring, null, ChoiceAlertID.UNSPECIFIED, null);
				return false;
			}
		}

		/// <summary>
		/// Writes CodingActive and calls ESCODE_ChangeState only when the value actually changes,
		/// so calling it with the current state does nothing.
		/// </summary>
		private void SignalStateChange(bool newactivestate)
		{
			if (_intaface.EscodeWorker.CodingActive != newactivestate)
			{
				_intaface.EscodeWorker.CodingActive = newactivestate;
				// activate running codes on point
				_intaface.EscodeWorker.ESCODE_ChangeState();
			}
		}

		private void WrongModeWarning()
		{
			_toastManager.ShowToastShort(GetString(Resource.String.Main1308cantcode), ToastType.Error);
		}

		private void iFeatMain_Click(object sender, System.EventArgs e)  // codes are managed from here!!
		{
			// Debounce: the flag stays set until timer_Elapsed clears it about one second later,
			// so taps in between return at once. The flag is set before the mode and pending
			// checks, which means rejected clicks also start the timer.
			if (Model.Instance.ApplicationManager.feat0clicked)
				return;
			Model.Instance.ApplicationManager.feat0clicked = true;
			System.Timers.Timer aTimer = new System.Timers.Timer(1000);
			aTimer.Elapsed += new System.Timers.ElapsedEventHandler(timer_Elapsed);
			aTimer.Enabled = true;
			// any move travel?
			if (_intaface.EditFunctionWorker.MoveNodeActive || _intaface.EditFunctionWorker.SplitLineActive)
			{
				_intaface.NotThisMethod();
				return;
			}

			// see if interrupted!

			if (_intaface.EscodeWorker.ReplaceSectionPending || _intaface.EscodeWorker.SplitPending)
			{
				// Holds one entry; when a split and a replace are both pending, the split text and
				// the split title and message win.
				List<string> errorstring = new List<string>();

				if (_intaface.EscodeWorker.SplitPending) errorstring.Add(Resources.GetString(Resource.String.Main1305split));
				else if (_intaface.EscodeWorker.ReplaceSectionPending) errorstring.Add(Resources.GetString(Resource.String.Main1306replacefeat));

				string message = Resources.GetString(Resource.String.Main1321Pending);
				string titlestr = Resources.GetString(Resource.String.Main1320StopwayH);

				if (_intaface.EscodeWorker.SplitPending)
				{
					message = Resources.GetString(Resource.String.Main1310splitmessage);
					titlestr = Resources.GetString(Resource.String.Main1311SplitInterruptsh);
				}
				// The alert carries ChoiceAlertID.ICodingStop so its handler can tell this case
				// apart, and the click stops here.
				_intaface.ChoiceAlert(this, titlestr, message, errorstring, ChoiceAlertID.ICodingStop, null);
				return;
			}
			// it can collide just every way
			if ((Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.Measuring) || (Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.Iapp))
			{
				// 1 only escode
				if (_intaface.EscodeWorker.Escodes.Count < 1)
				{
					// we have banks;
					if (HasBankWithWarning == false)
					{  // says no banks on startup - or is it no codes in banks
						return;
					}

					// add e.code directly
					var transaction = SupportFragmentManager.BeginTransaction();
					var dialogFragment = new Brimeto.Solvarix.Application.Droid.Dialogs.iFeatureAddDialog(StandardRecorderDialogButtons.AddEC);

					dialogFragment.Show(transaction, "iFeatureAddDialog");
				}
				else
				{
					// With codes present but coding off, the alter dialog opens. With coding
					// already on, the click re-enables coding, signals the capture and refreshes
					// the buttons and the map's temporary content.
					if (_intaface.EscodeWorker.CodingActive == false)
					{
						// we have banks;
						if (HasBankWithWarning == false)
						{
							return;
						}
						// we have objects
						var transaction = SupportFragmentManager.BeginTransaction();

						var dialogFragment = new iFeatureAlterDialog(StandardRecorderDialogButtons.AlterEC);
						dialogFragment.Show(transaction, "iFeatureAlterDialog");
					}
					else
					{
						_intaface.EscodeWorker.CodingActive = true;
						_intaface.EscodeWorker.CodingDisabled = false;

						InactiveFeatureVisibility(true, StandardRecorderDialogButtons.PageDown);

						SignalStateChange(true);
						// point one tandem stuff
						_intaface.SendGeneralSignal(this, GeneralSignal.ReCodeCaptured);
						UpdateiFeatureButtons(StandardRecorderDialogButtons.AlterEC);
						// map is holding features it needs an update, that update should be intractive if state is off, update immedately for point coding
						var cont = this.MapContainer;
						if (cont != null)
						{
							cont.RefreshTemp();
						}
					}
				}
			}
			else
			{
				WrongModeWarning();
			}
		}
		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread. The try/catch swallows any
		/// failure of the cast or the detach so that the flag below is always reset.
		/// </summary>
		private void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			try
			{
				System.Timers.Timer t = (System.Timers.Timer)sender;
				t.Enabled = false;
				// Removing a freshly built delegate works because delegate equality compares the
				// target and the method, not the instance.
				t.Elapsed -= new System.Timers.ElapsedEventHandler(timer_Elapsed);
			}
			catch
			{
			}
			Model.Instance.ApplicationManager.feat0clicked = false;
		}

        /// <summary>
        /// Unlike the click, a long click adds another code while the count is below
        /// ESCODE_maximumallowed. For example, with a maximum of 5 and 5 codes present, it shows
        /// the "too many" alert instead.
        /// </summary>
        private void iFeatMain_LongClick(object sender, View.LongClickEventArgs e)  // codes are managed from here!!
        {
			// any move travel?
			if (_intaface.EscodeWorker.ReplaceSectionPending || _intaface.EscodeWorker.SplitPending || _intaface.EditFunctionWorker.MoveNodeActive)
			{
				return;
			}

			if ((Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.Measuring) || (Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.Iapp))
			{
				if (_intaface.EscodeWorker.Escodes.Count < _intaface.EscodeWorker.ESCODE_maximumallowed)
				{
					// we have banks;
					if (HasBankWithWarning == false)
					{  
						return;
					}

					// add e.code directly
					var transaction = SupportFragmentManager.BeginTransaction();
					var dialogFragment = new Brimeto.Solvarix.Application.Droid.Dialogs.iFeatureAddDialog(33);

					dialogFragment.Show(transaction, "iFeatureAddDialog");
				}
				else
				{
					List<string> errorstring = new List<string>(1);
					errorstring.Add(GetString(Resource.String.Main1257None));

					new ChoiceAlert(this, GetString(Resource.String.Main1273Already), GetString(Resource.String.Main1309TooMany), errorstring, _mainActivityHelper.ChoiceAlert_Handler, ChoiceAlertID.UNSPECIFIED, null);
					return;
				}
			}
			else
			{
				WrongModeWarning();
			}
		}

		/// <summary>
		/// The button number maps to a code index. AlterEC and DescEC are skipped here because a
		/// dialog handles them first. Every other number selects that code, turns coding on,
		/// refreshes the map, then records a point and signals the capture.
		/// </summary>
		private void ProcessFeatListClick(int which)
		{
			// Writes a clocked diagnostics line only when the REAdiag1 constant is set.
			if (Brimeto.Solvarix.Core.Model.Constants.REAdiag1)
			{
				_diagnostics.tpdiagwriteClocked("ProcessFeatListClick:" + which.ToString());
			}
			if (Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.Measuring || Model.Instance.ApplicationManager.mainButtonMode == MainButtonMode.Iapp)
			{
				var cindex = GetcodeindexFromButtonNumber(which);
				if ((which == StandardRecorderDialogButtons.AlterEC) || (which == StandardRecorderDialogButtons.DescEC))
				{
					// show dialog prior to it
				}
				else
				{
					_intaface.EscodeWorker.EscodeIndex = cindex;
					InactiveFeatureVisibility(true, StandardRecorderDialogButtons.AlterEC);

					UpdateiFeatureButtons(which);

					_intaface.EscodeWorker.CodingActive = true;
					InactiveFeatureVisibility(true, StandardRecorderDialogButtons.PageDown);

					// point one tandem stuff
					var cont = this.MapContainer;
					if (cont != null)
					{
						cont.RefreshTemp();
					}

					// Runs after EscodeIndex and CodingActive are set, so the point is recorded
					// under the newly chosen code.
					iFeatRecordPoint(escoderecordtype.FEATUREBUTTONICON, cindex);
					_intaface.SendGeneralSignal(this, GeneralSignal.ReCodeCaptured);
				}
			}
			else
			{
				WrongModeWarning();
			}
		}

		/// <summary>
		/// Ignores senders that are not Buttons. The Tag must hold an int; tags 1 to 17 are passed
		/// on unchanged as the button number, and any other value is ignored.
		/// </summary>
		private void FeatureButton_Click(object sender, System.EventArgs e)
		{
			// seems one regnizes feature
			var myb = sender as Android.Widget.Button;
			if (myb != null)
			{
				var tagnr = (int)((Android.Views.View)myb).Tag;
				switch (tagnr)
				{
					case 1:
						ProcessFeatListClick(1);
						break;
					case 2:
						ProcessFeatListClick(2);
						break;
					case 3:
						ProcessFeatListClick(3);
						break;
					case 4:
						ProcessFeatListClick(4);
						break;
					case 5:
						ProcessFeatListClick(5);
						break;
					case 6:
						ProcessFeatListClick(6);
						break;
					case 7:
						ProcessFeatListClick(7);
						break;
					case 8:
						ProcessFeatListClick(8);
						break;
					case 9:
						ProcessFeatListClick(9);
						break;
					case 10:
						ProcessFeatListClick(10);
						break;
					case 11:
						ProcessFeatListClick(11);
						break;
					case 12:
						ProcessFeatListClick(12);
						break;
					case 13:
						ProcessFeatListClick(13);
						break;
					case 14:
						ProcessFeatListClick(14);
						break;
					case 15:
						ProcessFeatListClick(15);
						break;
					case 16:
						ProcessFeatListClick(16);
						break;
					case 17:
						ProcessFeatListClick(17);
						break;
					default:
						break;
				}
			}
		}

		#endregion

		#endregion
	}
}
