/*
 * Shows a list of GNSS observation blocks one at a time and lets the user pick, for each, which
 * components to use, stored as idtype 3, 2, 1 or 0. The spinner position maps to idtype as 0→3,
 * 1→2, 2→1, 3→0, and setState maps back the other way. Previous, Next and OK write the spinner
 * choice into the current item before moving or closing. setState redraws the coordinates and
 * residuals, colouring residuals against the calibration limits. OK and Cancel hand the whole list
 * back through the callback with a DimValue, then dismiss.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class GNSSObservationDialog : InSphereDialogFragment
    {
		private readonly IDiagnostics.IDiagnostics diagnostics;
		private readonly ICoordinateSystemManager coordinateSystemManager;
		private View view;
		private readonly ISolvarix solvarix;
		private Action<DialogResult, object> callback;
		private Spinner spinner;
		private SolvarixButton previousButton;
		private SolvarixButton nextButton;
		/// <summary>
		/// Set only on OK when an item is shown; otherwise it keeps whatever value it already held.
		/// </summary>
		private DimValue dimension;
		/// <summary>
		/// Index of the shown observation; -1 means none, and setState then draws nothing.
		/// </summary>
		private int currentIndex = -1;
		/// <summary>
		/// A list owned by the dialog that holds the caller's items, and the same list is passed
		/// back in the return object, so idtype edits are visible to the caller.
		/// </summary>
		private readonly List<GNSS_obblock> observations = new List<GNSS_obblock>();
		/// <summary>
		/// Built this way the dialog has no items and no callback, so OK and Cancel only dismiss
		/// it.
		/// </summary>
		public GNSSObservationDialog()
        {
			diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
			coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
			callback = null;
			solvarix = Model.Instance.ApplicationManager.iSolvarix;
        }
		public GNSSObservationDialog(List<GNSS_obblock> items, Action<DialogResult, object> returnCallback)
		{
			diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
			coordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();
			solvarix = Model.Instance.ApplicationManager.iSolvarix;
			callback = returnCallback;
			observations.AddRange(items);
		}
		/// <summary>
		/// Buttons and spinner must be wired before changestuff runs, because it reads and hides
		/// them.
		/// </summary>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
			view = base.OnCreateView(inflater, container, savedInstanceState);
			Dialog.SetTitle(GetString(2131625299));
			view = inflater.Inflate(2131427429, container, false);
			// With cancelling off, the dialog only closes through the OK or Cancel buttons handled
			// in btn_clicked.
			Cancelable = false;
			{
				SolvarixButton butOk = (SolvarixButton)view.FindViewById(2131231127);
				butOk.ButtonFunction = M_buttonbarfunc.OK;
				butOk.Click += btn_clicked;
			}
			{
				SolvarixButton butCancel = (SolvarixButton)view.FindViewById(2131231119);
				butCancel.ButtonFunction = M_buttonbarfunc.Cancel;
				butCancel.Click += btn_clicked;
			}
			{
				previousButton = (SolvarixButton)view.FindViewById(2131231128);
				previousButton.ButtonFunction = M_buttonbarfunc.Previous;
				previousButton.Click += btn_clicked;
			}
			{
				nextButton = (SolvarixButton)view.FindViewById(2131231124);
				nextButton.ButtonFunction = M_buttonbarfunc.Next;
				nextButton.Click += btn_clicked;
			}
			spinner = view.FindViewById<Spinner>(2131231118);
			spinner.ItemSelected += new EventHandler<AdapterView.ItemSelectedEventArgs>(Spinner_ItemSelected);
			// The order of these four entries defines the position-to-idtype mapping used in
			// btn_clicked and setState.
			List<string> li = new List<string>() { GetString(2131624063), GetString(2131624062), GetString(2131624061), GetString(2131624759) };
			spinner.Visibility = ViewStates.Visible;
			ArrayAdapter<string> adaptbb = new ArrayAdapter<string>(view.Context, 2131427621, li);
			spinner.Adapter = adaptbb;
			// Passing true makes setState set the spinner from the first item's stored idtype
			// instead of reading the spinner.
			changestuff(true);
			return view;
		}

        /// <summary>
        /// Redraws from the spinner position (af false), so residual visibility follows the new
        /// choice before it is saved to the item.
        /// </summary>
        private void Spinner_ItemSelected(object sender, AdapterView.ItemSelectedEventArgs e)
        {
			setState();
        }
        public override void ReferenceStrings()
        {
            
        }
		/// <summary>
		/// Every button shares this handler and branches on ButtonFunction rather than on the
		/// sender's identity.
		/// </summary>
		void btn_clicked(object sender, EventArgs e)
		{
			int k;
			switch (((SolvarixButton)sender).ButtonFunction)
			{
				case M_buttonbarfunc.Previous:
					// At index 0 nothing is saved or moved; the button is also disabled there by
					// setState.
					if (currentIndex > 0)
					{
						// The choice is written to the item being left, then setState(true) loads
						// the new item's own idtype into the spinner.
						k = spinner.SelectedItemPosition;
						switch(k)
						{
							case 0:
								observations[currentIndex].theob.idtype = 3;
								break;
							case 1:
								observations[currentIndex].theob.idtype = 2;
								break;
							case 2:
								observations[currentIndex].theob.idtype = 1;
								break;
							case 3:
								observations[currentIndex].theob.idtype = 0;
								break;
						}
						currentIndex--;
						setState(true);
					}
					break;
				case M_buttonbarfunc.Next:
					// For example with 3 items at index 2, 3 < 3 fails, so the last item's choice
					// is not saved here but on OK.
					if (currentIndex + 1 < observations.Count)
					{
						k = spinner.SelectedItemPosition;
						switch (k)
						{
							case 0:
								observations[currentIndex].theob.idtype = 3;
								break;
							case 1:
								observations[currentIndex].theob.idtype = 2;
								break;
							case 2:
								observations[currentIndex].theob.idtype = 1;
								break;
							case 3:
								observations[currentIndex].theob.idtype = 0;
								break;
						}
						currentIndex++;
						setState(true);
					}
					break;
				case M_buttonbarfunc.OK:
					if (callback != null)
					{
						// With no items currentIndex is -1, so no idtype is written and dimension
						// is not set from the spinner.
						if (currentIndex >= 0 && currentIndex < observations.Count)
						{
							k = spinner.SelectedItemPosition;
							switch (k)
							{
								// Unlike Previous and Next this switch has a default, so any
								// position other than 0 to 2 gives DV_DISABLED and idtype 0.
								case 0:
									dimension = DimValue.DV_3D;
									observations[currentIndex].theob.idtype = 3;
									break;
								case 1:
									dimension = DimValue.DV_2D;
									observations[currentIndex].theob.idtype = 2;
									break;
								case 2:
									dimension = DimValue.DV_1D;
									observations[currentIndex].theob.idtype = 1;
									break;
								default:
									dimension = DimValue.DV_DISABLED;
									observations[currentIndex].theob.idtype = 0;
									break;
							}
						}
						diagnostics.CommonDiagnostics("GNSSObservationDialog OK: " + dimension.ToString(), DiagnosticsLevel.Informational);
						callback.Invoke(DialogResult.OK, new GNSSObservationReturnObject(dimension, observations));
					}
					// Clearing the callback means a later click cannot invoke it again.
					callback = null;
					Dismiss();
					break;
				case M_buttonbarfunc.Cancel:
					if (callback != null)
					{
						diagnostics.CommonDiagnostics("GNSSObservationDialog Cancel", DiagnosticsLevel.Informational);
						// Cancel reports DV_DISABLED, but the items still carry any idtype changes
						// saved by Previous or Next.
						callback.Invoke(DialogResult.Cancel, new GNSSObservationReturnObject(DimValue.DV_DISABLED, observations));
					}
					callback = null;
					Dismiss();
					break;
			}
		}
		/// <summary>
		/// Resets to the first item and sets which controls show: none for an empty list, only the
		/// spinner for one item, and all for two or more.
		/// </summary>
		private void changestuff(bool af = false)
		{
			int count = observations.Count;
			if (count == 0)
			{
				currentIndex = -1;
				spinner.SetSelection(0);
				spinner.Visibility = ViewStates.Gone;
				previousButton.Visibility = ViewStates.Gone;
				nextButton.Visibility = ViewStates.Gone;
				setState(af);
				return;
			}
			currentIndex = 0;
			if (count == 1)
			{
				// A single item with a negative xindex gets no choice, and setState also hides its
				// residuals.
				if (observations[0].xindex >= 0)
					spinner.Visibility = ViewStates.Visible;
				else
					spinner.Visibility = ViewStates.Gone;
				previousButton.Visibility = ViewStates.Gone;
				nextButton.Visibility = ViewStates.Gone;
				setState(af);
				return;
			}
			spinner.Visibility = ViewStates.Visible;
			previousButton.Visibility = ViewStates.Visible;
			nextButton.Visibility = ViewStates.Visible;
			setState(af);
		}
		/// <summary>
		/// af true means take the choice from the item's stored idtype and push it into the
		/// spinner; af false means take it from the current spinner position.
		/// </summary>
		private void setState(bool af = false)
		{
			GNSS_obblock g;

			DistUnitType h, v;
			string firstCoordinate = null, secondCoordinate = null, heightCoordinate = null, den;
			TextView hunit, vunit, denunit;
			if (currentIndex < 0 || currentIndex >= observations.Count)
				return;
			g = observations[currentIndex];
			h = coordinateSystemManager.crsHorizontalUnit;
			v = coordinateSystemManager.crsVerticallUnit;
			// The coordinates come from adjustcoord and are suffixed with the horizontal unit for
			// the first two and the vertical unit for the height.
			SolvarixString.DisplayCoordinates(g.theob.adjustcoord, h, v, 3, ref firstCoordinate, ref secondCoordinate, ref heightCoordinate);
			view.FindViewById<TextView>(2131231121).Text = firstCoordinate + " " + solvarix.GetSurveyUnitSuffix(h);
			view.FindViewById<TextView>(2131231126).Text = secondCoordinate + " " + solvarix.GetSurveyUnitSuffix(h);
			view.FindViewById<TextView>(2131231123).Text = heightCoordinate + " " + solvarix.GetSurveyUnitSuffix(v);
			if(af)
			{
				switch (g.theob.idtype)
				{
					case 1:
						spinner.SetSelection(2);
						break;
					case 2:
						spinner.SetSelection(1);
						break;
					case 3:
						spinner.SetSelection(0);
						break;
					default:
						spinner.SetSelection(3);
						break;
				}
			}
			DistUnitType distanceUnitForResiduals = coordinateSystemManager.crsHorizontalUnit;
			DistUnitType heightUnitForResiduals = coordinateSystemManager.crsVerticallUnit;
			// Only the horizontal unit falls back to the UnitManager distance unit; the height
			// unit is used as is, even when NotSet.
			if (distanceUnitForResiduals == DistUnitType.NotSet)
				distanceUnitForResiduals = Model.Instance.UnitManager.distanceunit;
			string distanceUnit = " " + SolvarixString.getunitsShort(distanceUnitForResiduals);
			string heightUnitString = " " + SolvarixString.getunitsShort(heightUnitForResiduals);
			hunit = view.FindViewById<TextView>(2131231199);
			vunit = view.FindViewById<TextView>(2131231201);
			denunit = view.FindViewById<TextView>(2131231203);
			hunit.Visibility = ViewStates.Visible;
			vunit.Visibility = ViewStates.Visible;
			denunit.Visibility = ViewStates.Visible;
			// Residuals are only shown for items with a non-negative xindex; all three fields are
			// hidden otherwise.
			if (g.xindex >= 0)
			{
				bool showLatLon;
				bool showHeight;
				if (af)
				{
					// Both branches agree on the mapping: lat/lon shows for idtype 2 or 3
					// (positions 1 or 0), height for idtype 1 or 3 (positions 2 or 0).
					showLatLon = g.theob.idtype == 2 || g.theob.idtype == 3;
					showHeight = g.theob.idtype == 1 || g.theob.idtype == 3;
				}
				else
				{
					showLatLon = spinner.SelectedItemPosition == 0 || spinner.SelectedItemPosition == 1;
					showHeight = spinner.SelectedItemPosition == 2 || spinner.SelectedItemPosition == 0;
				}
				if (showLatLon)
				{
					SolvarixStringExtension.DisplayDistance(g.theob.residual.x, out den, distanceUnitForResiduals);
					hunit.Text = den + distanceUnit;
					SolvarixStringExtension.DisplayDistance(g.theob.residual.y, out den, distanceUnitForResiduals);
					vunit.Text = den + distanceUnit;
					// Colour is judged from the stored idtype, not the spinner, so a choice not
					// yet saved can show residuals coloured by the previous setting.
					if ((isvalid(g.theob, residType.latlon)))
					{
						hunit.SetTextColor(Android.Graphics.Color.Black);
						vunit.SetTextColor(Android.Graphics.Color.Black);
					}
					else
					{
						hunit.SetTextColor(Android.Graphics.Color.Red);
						vunit.SetTextColor(Android.Graphics.Color.Red);
					}
				}
				else
				{
					hunit.Visibility = ViewStates.Invisible;
					vunit.Visibility = ViewStates.Invisible;
				}
				if (showHeight)
				{
					SolvarixStringExtension.DisplayDistance(g.theob.residual.z, out den, heightUnitForResiduals);
					denunit.Text = den + heightUnitString;
					denunit.SetTextColor((isvalid(g.theob, residType.height)) ? Android.Graphics.Color.Black : Android.Graphics.Color.Red);
				}
				else
					denunit.Visibility = ViewStates.Invisible;
			}
			else
			{
				hunit.Visibility = ViewStates.Invisible;
				vunit.Visibility = ViewStates.Invisible;
				denunit.Visibility = ViewStates.Invisible;
			}
			// With one item the buttons are hidden by changestuff, so their enabled state is left
			// alone.
			if (observations.Count > 1)
			{
				previousButton.Enabled = currentIndex > 0;
				nextButton.Enabled = currentIndex + 1 < observations.Count;
			}
		}
		/// <summary>
		/// A limit whose magnitude is below 1e-10 counts as no limit and always passes; otherwise
		/// the sign is ignored, e.g. dx -0.01 with lim 0.015 passes, dx 0.02 fails.
		/// </summary>
		private bool isvalid(double dx, double lim)
		{
			double limit = 1e-10;
			if (Math.Abs(lim) < limit)
				return true;
			if (Math.Abs(dx) <= Math.Abs(lim))
				return true;
			return false;
		}
		private enum residType { both, latlon, height };
		/// <summary>
		/// Checks only the components that the observation's idtype uses; idtype 0, or any other
		/// value, always passes.
		/// </summary>
		private bool isvalid(calibobsrec obs, residType derr)
		{
			// For both with idtype 3 this repeats checks the two blocks below also make, giving
			// the same result.
			if (derr == residType.both && obs.idtype == 3)
			{
				if (!isvalid(obs.residual.x, Model.Instance.CalibrationModel.GNSS_calibration_Hlimit)
					|| !isvalid(obs.residual.y, Model.Instance.CalibrationModel.GNSS_calibration_Hlimit)
					|| !isvalid(obs.residual.z, Model.Instance.CalibrationModel.GNSS_calibration_Vlimit))
					return false;
			}
			if ((derr == residType.both) || (derr == residType.height))
			{
				if ((obs.idtype == 1) || (obs.idtype == 3))
				{
					if (!isvalid(obs.residual.z, Model.Instance.CalibrationModel.GNSS_calibration_Vlimit))
						return false;
				}
			}
			// Both x and y use the horizontal limit; z uses the vertical limit.
			if ((derr == residType.both) || (derr == residType.latlon))
			{
				if ((obs.idtype == 2) || (obs.idtype == 3))
				{
					if (!isvalid(obs.residual.x, Model.Instance.CalibrationModel.GNSS_calibration_Hlimit)
						|| !isvalid(obs.residual.y, Model.Instance.CalibrationModel.GNSS_calibration_Hlimit))
						return false;
				}
			}
			return true;
		}
	}
}
