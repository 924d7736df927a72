/*
 * Bridges GNSS, graphics-selection and stakeout events from the shared interface object to the
 * activity's UI: map, buttons, result texts and dialogs. Stakeout events are re-posted to the main
 * thread, and the handlers that run there pick a presenter or dialog from the event data and the
 * current stakeout stage. Two disposable fields, _unsubscriber and _unsubscriberSatCount, hold the
 * activity's subscriptions to the GNSS position and satellite streams. GNSSrunningEventHandler
 * creates them when GNSS starts and disposes them when it stops. The feature-code reset asks the
 * user first when incomplete codes exist, and otherwise acts at once.
 */
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.GUI.Droid;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Application.Droid
{
    public partial class MainActivity : SolvarixActivity, IObserver<GNSSPositionData>,
               IObserver<GNSSSatelliteData>, MapViewFragment.MainActivityCallback, DisplayFragment.MainActivityCallback, TolerancesFragment.MainActivityCallback, ApplicationFragment.MainActivityCallback, GNSSFragment.MainActivityCallback
    {
        /// <summary>
        /// Returns true when the feature codes were reset right away, and false when a choice
        /// dialog is open and the reset happens later. Callback is invoked only from the dialog's
        /// choices 1 and 2, never on the immediate path. A caller that passes a callback must
        /// therefore check the return value to know whether to continue itself.
        /// </summary>
        private bool EscodeRemoveAllIFeatures(Action callback = null)
        {
            int choicesCount;
            List<string> choices;
            String description;

            if (_intaface.EscodeWorker.ESCODE_HasIncompleteCodes)
            {
                //make sure the incomplete feature warning is shown -- that the curent feature is discarded
                choicesCount = _intaface.EscodeWorker.ESCODE_CountIncompleteCodes;
                // The order of these two entries matches the results 1 (keep) and 2 (remove)
                // handled in the dialog callback below.
                choices = new List<string>(2);
                choices.Add(GetString(Resource.String.Escode_Inprogress_Choice_Save)); //save the others
                choices.Add(GetString(Resource.String.Escode_Inprogress_Choice_Remove_temp)); //remove ALL
                // Picks singular or plural wording. For 3 incomplete codes the text is the
                // Inprogress3 string, then " 3 ", then the Inprogress4 string; for 1 it is the
                // single Inprogress2 message.
                if (choicesCount >= 2)
                {
                    description = GetString(Resource.String.Escode_Inprogress3_title) + " " + choicesCount.ToString() + " " + GetString(Resource.String.Escode_Inprogress4_title);
                }
                else
                {
                    description = GetString(Resource.String.Escode_Inprogress2_title);
                }
                _navigationManager.ShowChoiceAlert(GetString(Resource.String.Escode_Inprogress_title), description, choices, x =>
               {
                   // Choice 1 keeps the stored codes and only resets the index and refreshes the
                   // buttons and displays. Choice 2 clears the codes. Any other result, such as a
                   // dismissed dialog, leaves everything untouched and never invokes callback.
                   if (x == 1)
                   {
                       _intaface.EscodeWorker.EscodeIndex = -1;
                       InactiveFeatureVisibility(true);
                       _intaface.SendGeneralSignal(this, Core.Model.GeneralSignal.oRefreshDisplaysRequestOptions);
                       UpdateiFeatureButtons(FragID.mapview);
                       iFeatRecordPoint(Core.Model.escoderecordtype.HORIZONTALONLY);
                       callback?.Invoke();
                   }
                   else if (x == 2)
                   {
                       _intaface.EscodeWorker.Escodes.Clear();

                       callback?.Invoke();
                   }
               },null);

                return false; //we have to wait for callback
            }

            // No incomplete codes: clear the index and the list, then refresh the same buttons,
            // visibility, recording mode and displays as the dialog's first choice. Callback is
            // not called here.
            _intaface.EscodeWorker.EscodeIndex = -1;
            _intaface.EscodeWorker.Escodes.Clear();
            UpdateiFeatureButtons(FragID.mapview);
            InactiveFeatureVisibility(true);
            iFeatRecordPoint(Core.Model.escoderecordtype.HORIZONTALONLY);
            _intaface.SendGeneralSignal(this, Core.Model.GeneralSignal.oRefreshDisplaysRequestOptions);
            return true;
        }

        /// <summary>
        /// Dispatches a graphic-selection event on FunctionID. A null event, a negative GFXindex
        /// and any function not listed are ignored.
        /// </summary>
        private void _intaface_GFXselectedEvent(object sender, GFXselEventArgs e)
        {
            int GIS_GFXinde = -1;
            if (e != null)
            {
                if (e.FunctionID == Core.Model.GFXselfunc.ADDGIS)
                {
                    if (e.GFXindex >= 0)
                    {
                        ChooseGISforAdd(e.GFXindex);
                    }
                }

                else if (e.FunctionID == Core.Model.GFXselfunc.EDITGIS)
                {
                    if (e.GFXindex >= 0)
                    {
                        // Editing proceeds only when the index is a key in GraphicGISList.
                        // Otherwise GIS_GFXinde stays -1, so the dictionary lookup below is
                        // skipped and cannot fail on a missing key.
                        if(    (_intaface.EscodeWorker.GraphicGISList != null)
                            && (_intaface.EscodeWorker.GraphicGISList.ContainsKey(e.GFXindex)) )
                        {
                            GIS_GFXinde = e.GFXindex;
                        }
                        if(GIS_GFXinde >= 0)
                        {
                            string x = _intaface.EscodeWorker.GraphicGISList[e.GFXindex].GISname;
                            AddOrEditGISExistingGraphicAutomatic(x, e.GFXindex);
                        }
                    }
                }
                else if (e.FunctionID == Core.Model.GFXselfunc.DELETE)
                {
                    if (e.GFXindex >= 0)
                    {
                        List<int> gfxList = new List<int>(1);
                        gfxList.Add(e.GFXindex);
                        // DeleteCompletely decides whether the stored entry is removed as well.
                        // The map's graphics for the index are removed in both cases, as long as
                        // the map fragment exists.
                        if (e.DeleteCompletely)
                            _intaface.Store.REA_DeleteGraphics_Entry(gfxList);
                        MapViewFragment map = MapContainer;
                        if (map != null)
                        {
                            map.DeleteSolvarixGraphicsOverIndics(gfxList, true);
                        }
                    }
                }
                else if (e.FunctionID == Core.Model.GFXselfunc.EDIT)
                {
                    if (e.GFXindex >= 0)
                    {
                        EditExistingGIS(e.GFXindex);
                    }
                }
                else if (e.FunctionID == Core.Model.GFXselfunc.VIEW)
                {
                    if (e.GFXindex >= 0)
                    {
                        ViewExistingGIS(e.GFXindex);
                    }
                }
            }
        }

        /// <summary>
        /// GNSS switched off: the satellite button gets a count of -1 with the false flag, and the
        /// position cursor is removed from the map.
        /// </summary>
        private void GNSSButtonOffEventHandler(object sender, EventArgs fe)
		{
            ChangeSatButton(-1, false, Core.Model.TypesAndEnums.ovalsattype.oGPS);
            RemoveGNSSCursor();

        }

        /// <summary>
        /// Keeps the observer subscriptions in step with the GNSS running state. The null checks
        /// mean that repeated start events never subscribe twice, and a stop event with no
        /// subscription does nothing.
        /// </summary>
        private void GNSSrunningEventHandler(object sender, Core.Model.TypesAndEnums.MultiPurposeEventArgs fe)
		{
            UpdateCurrentGnssButtons();

            if (!fe.a_bool)
			{
                //They just stopped the GNSS, so we can unsubscribe now.
                if(_unsubscriber != null)
				{
                    Unsubscribe();
                }
                
            }
            else
            {
                //They started the GNSS.  Lets start watching for gnss data
				if(_unsubscriber == null)
				{
                    // The GNSS unit is cast to each observable interface in turn. The activity
                    // observes positions and satellite data through two separate subscriptions.
                    Subscribe((IObservable<GNSSPositionData>)_intaface.GNSSUnit);
                }

                if(_unsubscriberSatCount == null)
				{
                    Subscribe((IObservable<GNSSSatelliteData>)_intaface.GNSSUnit);
                }
            }
        }

        /// <summary>
        /// Passes the event's int and two bools straight through to the button update that flags a
        /// real-time correction mode that is not correct.
        /// </summary>
        private void GNSSNotCorrectNTRIPModeEventHandler(object sender, Core.Model.TypesAndEnums.MultiPurposeEventArgs fe)
        {
            UpdateGNSSButtonNotCorrectRealTimeCorrection(fe.an_int, fe.a_bool, fe.b_bool);

        }

        private void GNSSNumberOfSatellitesEventHandler(object sender, Core.Model.TypesAndEnums.MultiPurposeEventArgs fe)
        {
            _intaface.SatCount = fe.an_int;
            // Below 4 satellites the cursor is removed unless a mock location source is connected.
            // For example, 3 satellites with no mock source removes the cursor, while the button
            // still shows 3.
            if (!_intaface.AndroidMockLocationConnected && (fe.an_int < 4))
            {
                RemoveGNSSCursor();
            }
            ChangeSatButton(fe.an_int, true, Core.Model.TypesAndEnums.ovalsattype.oGPS);

        }

        /// <summary>
        /// Only the point-editor refresh signal is handled, by redrawing the map as needed; every
        /// other signal is ignored.
        /// </summary>
        private void GNSSSignalEventHandler(object sender, GeneralSignalEventArgs e)
        {
            if (e.Signal == Core.Model.GeneralSignal.oRefreshPointEditorChoiceList)
            {
                _intaface.RedrawMap(RedrawMapMode.asneeded);
            }
        }

        private void ActionBarEventHandler(object sender, DataEventArgs e)
        {
            // e.data must hold a bool, or the cast throws. Only false acts: it collapses the
            // action views, clears the feature flag and hides the inactive feature buttons. True
            // changes nothing here.
            bool val = (bool)e.data;

            if (!val)
            {
                _mainActivityHelper.CollapseAllActionViews();
                _iFeatureVisible = val;
                VisibilityInactiveFeatureButtons(this, new Core.Model.TypesAndEnums.MultiPurposeEventArgs(false, 0.0));
            }
        }

        private void PointNumberUpdateEventHandler(object sender, PointEventArgs e)
        {
            // The point number fields are updated on the main thread. This handler returns before
            // that update runs.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                UpdatePointNumberFields(e.number);
            });
        }

        private void GNSSAntHtChangedEvent(object sender, Core.Model.GNSSAntennaChangeEventArgs e)
        {
            UpdateAntHgtDisplay(HtDisplayMode.GNSS);
        }


        private void ShowStakeoutProgressbar(object sender, Core.Model.TypesAndEnums.MultiPurposeEventArgs e)
        {
            // The event's integer is read as a TopButtonMode value.
            Core.Model.TypesAndEnums.TopButtonMode mode = (Core.Model.TypesAndEnums.TopButtonMode)e.an_int;
            StakeoutProgressBarVisibility(mode);
        }


        private void UpdateStakeoutProgressbar(object sender, UpdateStakeProgressUIEventArgs e)
        {
            // The progress bar is shown only for a vertical stakeout. With no stakeout, or a
            // horizontal one, it is hidden.
            if (_intaface.Stakeout != null && _intaface.Stakeout.UseVertical)
            {
                UpdateStakeoutProgressBar(e);
            }
            else
            {
                StakeoutProgressBarVisibility(Core.Model.TypesAndEnums.TopButtonMode.oHidden);
            }
        }

        /// <summary>
        /// Fills the stakeout result view in one of two layouts. When a_bool is true, e.o must be a
        /// twostr: with a_string "N", Main "1.2" and Detail "0.3" the texts become "N  1.2" and "
        /// (0.3)" at 15 dip. When it is false, the label is the distance string plus ":" and
        /// a_string is the value, at 20 dip.
        /// </summary>
        private void UpdateStakeoutDistanceUI(object sender, Core.Model.TypesAndEnums.MultiPurposeEventArgs e)
        {
            if (_inverseResultView != null)
            {
                // The result view is made visible only while the map fragment is active, but
                // the texts are updated regardless.
                if (_inverseResultView.Visibility == ViewStates.Invisible)
                {
                    if (_fragmentId == FragID.mapview)
                        SetStakeoutResultFieldVisibility(true);
                }
                var tableview = _inverseResultView.FindViewById<TableLayout>(Resource.Id.TableRLayout);
                var left = _inverseResultView.FindViewById<TextView>(Resource.Id.StakeoutLeftTextView);
                var right = _inverseResultView.FindViewById<TextView>(Resource.Id.StakeoutRightTextView);


                // A failure here, such as e.o not being a twostr, is passed to diagnostics and
                // does not reach the event source.
                try
                {
                    if (e.a_bool == true)
                    {
                        if (tableview != null)
                        {
                            // Reserves the action bar height on the left of the table in the
                            // two-part layout; the plain distance layout uses even padding.
                            tableview.SetPadding(ActionBarHeight(), 4, 4, 4);
                        }
                        var fre = (twostr)e.o;
                        if (e.a_string != "")
                        {
                            left.Text = e.a_string + "  " + fre.Main;
                        }
                        else
                        {
                            left.Text = fre.Main;
                        }
                        right.Text = " (" + fre.Detail + ")";
                        left.SetTextSize(ComplexUnitType.Dip, 15);
                        right.SetTextSize(ComplexUnitType.Dip, 15);
                    }
                    else
                    {
                        if (tableview != null)
                        {
                            tableview.SetPadding(4, 4, 4, 4);
                        }
                        left.Text = GetString(Resource.String.toggle_button_distance) + ":";
                        right.Text = e.a_string;

                        left.SetTextSize(ComplexUnitType.Dip, 20);
                        right.SetTextSize(ComplexUnitType.Dip, 20);

                    }

                    left.SetTypeface(null, TypefaceStyle.Bold);
                    right.SetTypeface(null, TypefaceStyle.Bold);
                    left.Invalidate();
                    right.Invalidate();
                }
                catch (Exception x)
                {
                    _diagnostics.CommonDiagnostics(x);
                }
            }

        }




        /// <summary>
        /// Converts the current stakeout point C1 to WGS84 degrees, keeping the calibration. An
        /// invalid C1 yields an unfilled Coordinate. Stakeout must be non-null, because C1 is read
        /// before any check.
        /// </summary>
        private Brimeto.Solvarix.MapView.Core.Coordinate GetCurrentStakeoutPointWGS84()
        {
            var vv = new Brimeto.Solvarix.MapView.Core.Coordinate();
            var val1 = _intaface.Stakeout.C1;
            if (val1.IsValid())
            {
                var val2 = _intaface.CoordinateSystem.DeriveWGS84FromCoordKeepCalibration(_intaface.Stakeout.C1, true);

                vv.Latitude = Brimeto.Solvarix.Mathematics.SolvarixUnits.RadiansToDegrees(val2.lat);
                vv.Longitude = Brimeto.Solvarix.Mathematics.SolvarixUnits.RadiansToDegrees(val2.lon);

            }
            return vv;
        }


        void SetCurrentStakeOutCenter(object sender, Brimeto.Solvarix.Core.Model.TypesAndEnums.MultiPurposeEventArgs e)
        {
            // Recenters only in stakeout main-button mode, on the last calculated center position,
            // and only when the map fragment exists.
            if (Model.Instance.ApplicationManager.mainButtonMode == Core.Model.TypesAndEnums.MainButtonMode.oStakeout)
            {
                MapViewFragment map = MapContainer;
                if (map != null)
                {
                    map.SetNewCenterStakeout(_lastCalculateCenterPosition, true);
                }
            }
        }

        /// <summary>
        /// Passes the event on to the interface's StartServiceStakeOut on the main thread.
        /// </summary>
        private void StakeObjectStakeOutEvent(object sender, StakeoutEventArgs fe)
        {
            MainThread.BeginInvokeOnMainThread(() => StakeObject_StakeOutEvent(sender, fe));
        }



        /// <summary>
        /// Runs on the main thread, posted by StakeObjectStakeOutEvent.
        /// </summary>
        void StakeObject_StakeOutEvent(object sender, StakeoutEventArgs fe)
        {
            _intaface.StartServiceStakeOut(fe);
        }


        /// <summary>
        /// This are results that are finished.
        ///    The could be a partial setup, but are results are finished.
        /// </summary>
        private void StakeOutAccept_Event(object sender, StakeoutAcceptEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() => StakeObject_StakeOutAcceptEvent(sender, e));
        }


        /// <summary>
        /// Chooses a presenter from the current stakeout stage. Forward and reverse variants share
        /// a presenter, and a stage not listed shows a simple message. With no stakeout nothing is
        /// shown.
        /// </summary>
        void StakeObject_StakeOutAcceptEvent(object sender, StakeoutAcceptEventArgs e)
        {
            if (_intaface.Stakeout != null)
            {
                StakeOutStage x = _intaface.Stakeout.Stakestage;
                switch (x)
                {
                    case StakeOutStage.STAKEOUT:
                    case StakeOutStage.STAKEOUTREVERSE:
                    case StakeOutStage.STAKELINE:
                    case StakeOutStage.STAKELINEREVERSE:
                        PresentStakeDone(e);
                        break;
                    case StakeOutStage.VERIFY:
                    case StakeOutStage.VERIFYREVERSE:
                        PresentVerifyDone(e);
                        break;
                    case StakeOutStage.OFFSET:
                        PresentSurfNavAccept(e);
                        break;
                    default:
                        _intaface.Messx_Simple(GetString(Resource.String.stakeout_stage_title), GetString(Resource.String.stakeout_stage_unknown));
                        break;
                }
            }
        }

                

        private void StakeoutLineAccept_Event(object sender, StakeoutLineAcceptEventArgs e)
        {
            MainThread.BeginInvokeOnMainThread(() => StakeObject_StakeoutLineAcceptEvent(e));
        }


        /// <summary>
        /// Builds the line stakeout info dialog from the event's offsets, limits and flags, then
        /// shows it under a fixed tag. The accept and cancel actions are handed to the dialog
        /// unchanged.
        /// </summary>
        void StakeObject_StakeoutLineAcceptEvent(StakeoutLineAcceptEventArgs e)
        {
                    var manager = SupportFragmentManager.BeginTransaction();
                    var test = new Info_StakeoutLine(e.GnssNode, e.HorizontalOffset, e.HorizontalOffsetLimit,e.HasChain,e.ChainOffset,e.ChainOffsetLimit, e.HasVerticalOffset, e.VerticalOffset, e.VerticalOffsetLimit, e.Averaged, e.AcceptAction, e.CancelAction);
                    test.Show(manager, "Info_StakeoutLine_dialog");
        }

        /// <summary>
        /// Does nothing while a position subscription already exists, even if another provider is
        /// passed. Call Unsubscribe first to switch providers.
        /// </summary>
        public void Subscribe(IObservable<GNSSPositionData> provider)
        {
            if (_unsubscriber == null)
                _unsubscriber = provider.Subscribe(this);
        }

        /// <summary>
        /// Same guard as the position overload, applied to the satellite-data subscription field.
        /// </summary>
        public void Subscribe(IObservable<GNSSSatelliteData> provider)
        {
            if (_unsubscriberSatCount == null)
                _unsubscriberSatCount = provider.Subscribe(this);
        }

        /// <summary>
        /// Disposes both subscriptions and sets the fields to null. Without the reset to null, the
        /// Subscribe guards would block any later subscription.
        /// </summary>
        public void Unsubscribe()
        {
			if (_unsubscriber != null)
			{
				_unsubscriber.Dispose();
				_unsubscriber = null;
            }

            if(_unsubscriberSatCount != null)
			{
                _unsubscriberSatCount.Dispose();
                _unsubscriberSatCount = null;
            }
        }
    }
}
