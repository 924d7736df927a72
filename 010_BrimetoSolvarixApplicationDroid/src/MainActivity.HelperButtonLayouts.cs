/*
 * Helper methods for the main activity's button bars and action-bar views.
 * GetButtonEventsFromMButtonbarFunc decides whether a bar function fires on the upper or lower
 * button release. LoadButtonLayouts and SaveButtonLayouts move the home and collect button arrays
 * between the activity's fields and the shared config, using one numbered entry per slot.
 * ReactMainHome dispatches home-bar presses to mode switches, dialogs or signals. The remaining
 * methods reset the snap and free-node modes and switch the PNR and iFeature action views while
 * keeping the expand listener's suppression flag unchanged.
 */
using System;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Provider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Application.Droid
{
	/// <summary>
	/// Main activity der Applikation, in welcher sich der Main HomeScreen, einige Auswahlmenüs und warnings befinden. 
	/// Beinhaltet auch Logic bezüglich Activity und App start. 
	/// </summary>
	public partial class MainActivity : SolvarixActivity, IObserver<GNSSPositionData>, IObserver<GNSSSatelliteData>, MapViewFragment.MainActivityCallback,
		DisplayFragment.MainActivityCallback, TolerancesFragment.MainActivityCallback, ApplicationFragment.MainActivityCallback, GNSSFragment.MainActivityCallback
	{
		/// <summary>
        /// Helper class für main activity. 
        /// </summary>
		public partial class MainActivityHelper
		{
			/// <summary>
			/// Liefert das Button Event für die übergebene Button Funktion.
			/// </summary>
			/// <param name="mbf"></param>
			/// <returns></returns>
			public ButtonEvent GetButtonEventsFromMButtonbarFunc(M_buttonbarfunc mbf)
            {
                // The eleven functions listed first always map to UpperButtonReleased. back
                // depends on the current mode. Every function not named here falls through to
                // LowerButtonReleased.
                switch (mbf)
                {
                    case M_buttonbarfunc.COGO:
                    case M_buttonbarfunc.GOTO_REPLAY:
                    case M_buttonbarfunc.COMPUTE_LINE:
                    case M_buttonbarfunc.COMPUTE_POINT:
                    case M_buttonbarfunc.COMPUTE_AREA:
                    case M_buttonbarfunc.AZIMUT_DIST:
                    case M_buttonbarfunc.TGFLAG:
                    case M_buttonbarfunc.TGLABEL:
                    case M_buttonbarfunc.TGDOPROCESS:
                    case M_buttonbarfunc.TGPNRLINK:
                    case M_buttonbarfunc.DP_IN_KANTENLIST:
                        return ButtonEvent.UpperButtonReleased;

                    // The result is read again on every call, so the same back button can report a
                    // different event after the mode changes.
                    case M_buttonbarfunc.back:
                        // the button toggles in vekos and olvwin
                        if (_intaface.IsInVeKosNrw())
                            return ButtonEvent.LowerButtonReleased;
                        else
                            return ButtonEvent.UpperButtonReleased;
                }
                // This is the default for all unlisted functions, including the ones ReactMainHome
                // handles.
                return ButtonEvent.LowerButtonReleased;
            }

            /// <summary>
            /// Lade die Main Button Layouts. //buttonColor-Fix
            /// </summary>
            public void LoadButtonLayouts()
            {
                // Home and collect layouts use separate key prefixes, so neither one can overwrite
                // the other's entries.
                LoadBtnLayout(ref _activity._mainHomeSet, "H_but");
                LoadBtnLayout(ref _activity._mainCollectSet, "C_but");
            }

            /// <summary>
            /// Speichere die Main Button Layouts. //buttonColor-Fix
            /// </summary>
            public void SaveButtonLayouts()
            {
                SaveBtnLayout(_activity._mainHomeSet, "H_but");
                SaveBtnLayout(_activity._mainCollectSet, "C_but");
            }
            /// <summary>
            /// The entry for slot 0 acts as a marker: if key+"0" is absent, the array keeps its
            /// current contents and no slot is touched. The buts array must hold at least
            /// maxMainButtons elements.
            /// </summary>
            private void LoadBtnLayout(ref M_buttonbarfunc[] buts, string key) //buttonColor-Fix
            {
                int i = 0, j;
                if (Tools.config.FindEntry(key + "0", ref i) == false)
                {
                    return;
                }
                // Slot j is read from key+j. For example, key "H_but" and j = 3 give "H_but3".
                for (j = 0; j < Model.Instance.ApplicationManager.maxMainButtons; j++)
                {
                    // i is reset before each lookup so that a missing entry cannot inherit the
                    // previous slot's value.
                    i = 0;
                    if (Tools.config.FindEntry(key + j, ref i) == false)
                    {
                        i = 0;
                    }
                    // A missing slot becomes function 0 after the cast. The stored integer is cast
                    // without any range check.
                    buts[j] = (M_buttonbarfunc)i;
                }
            }
            /// <summary>
            /// Writes maxMainButtons entries named key+0, key+1 and so on, which are the same keys
            /// LoadBtnLayout reads back.
            /// </summary>
            public void SaveBtnLayout(M_buttonbarfunc[] buts, string key) //buttonColor-Fix
            {
                int i;
                // Saving is inhibited while the entries are updated. The previous inhibit state is
                // remembered so it can be put back afterwards.
                bool insave = Tools.config.inhibitsave;
                Tools.config.inhibitsave = true;
                for (int j = 0; j < Model.Instance.ApplicationManager.maxMainButtons; j++)
                {
                    i = (int)buts[j];
                    Tools.config.UpdateEntry(key + j, i);
                }
                // The flag is cleared only if it was clear on entry. A caller that had already
                // inhibited saving keeps its inhibition.
                if (insave == false)
                {
                    Tools.config.inhibitsave = false;
                }
            }

			/// <summary>
			/// Erstelle Main Menü Lists.
			/// </summary>
			public void populateMainLists()
            {
                // The button list is built first, ahead of the per-bar lists.
                populateButtonList(); //buttonColor-Fix
                populateHomeList();
                populateHome123List();
                populateCollectList();
                // Control, TS stakeout and graphic-select bars have no list of their own: SetMainButtons
                // shows the home list for control and stakeoutTS, and workflows send theirs as modal.
                populateStakeGNSSList();
                // The construction-start list is built last, after the stakeout list.
                populateConstrStartList();
            }
            public void ReactMainHome(object sender, M_buttonbarfunc funct)
            {
                // Every call is logged before dispatch, including functions that the default case
                // ignores.
                _diagnostics.CommonEvent($"ReactMainHome: {funct.ToString()}");
                switch (funct)
                {
                    // Functions without a case here do nothing.
                    default:
                        return;
                    // back resumes coding and returns the bar to the survey collection mode. It
                    // then signals RestoreMain, whereas GOTO_REPLAY signals RefreshMain.
                    case M_buttonbarfunc.back:
                        _intaface.EscodeWorker.CodingSuspend = false;
                        _activity.SetMainButtons(Model.Instance.ApplicationManager.SurveyCollectionMode);
                        _intaface.SendGeneralSignal(this, GeneralSignal.RestoreMain);
                        return;
                    // GOTO_REPLAY and GOTO_GLOBUS both suspend coding first. They differ only in
                    // the button mode they set and the refresh signal they send.
                    case M_buttonbarfunc.GOTO_REPLAY:
                        _intaface.EscodeWorker.CodingSuspend = true;
                        _activity.SetMainButtons(Model.Instance.ApplicationManager.SurveyCollectionMode);
                        _intaface.SendGeneralSignal(this, GeneralSignal.RefreshMain);
                        break;
                    case M_buttonbarfunc.GOTO_GLOBUS:
                        _intaface.EscodeWorker.CodingSuspend = true;
                        _activity.SetMainButtons(MainButtonMode.GeneralGraphic);
                        _intaface.SendGeneralSignal(this, GeneralSignal.RefreshGraphic);
                        break;

                    case M_buttonbarfunc.MANUALINPUT: //reactMainHome
                        _activity.NotImplementedToast();
                        break;

                    case M_buttonbarfunc.S_STAKEOUT: //reactMainHome
                        _activity.StartStakeout(-1, false);
                        break;

                    // The home bar's other buttons: collect shows the collect bar (the methods), the
                    // GNSS controller the GNSS picker, listen the receiver connection.
                    case M_buttonbarfunc.S_COLLECT: //reactMainHome
                    case M_buttonbarfunc.S_COLLECT123: //reactMainHome
                        _activity.SetMainButtons(MainButtonMode.collect);
                        break;
                    case M_buttonbarfunc.S_CONTROL: //reactMainHome
                        // A new picker dialog is created and shown on every press, inside a fresh
                        // fragment transaction.
                        new Dialogs.GNSSPickerDialog().Show(_manager.BeginTransaction(), "GNSS_PickerDialog");
                        break;
                    case M_buttonbarfunc.mbf_Listen: //reactMainHome
                        new Dialogs.GNSSReceiverDialog().Show(_manager.BeginTransaction(), "GNSSReceiverDialog");
                        break;

                    // Button management
                    case M_buttonbarfunc.CONFIGUREMENU: //reactMainHome
                        _activity.NotImplementedToast();
                        break;
                    // The ID setter is handed off to the interface object.
                    case M_buttonbarfunc.IDSETTER: //reactMainHome
                        _intaface.respond_menu_Id();
                        break;
                    case M_buttonbarfunc.ADAPTMAIN: //reactMainHome
                    // All layout-adaptation and custom-button functions share a single
                    // not-implemented toast.
                    case M_buttonbarfunc.ADAPTMFUNC: //reactMainHome
                    case M_buttonbarfunc.ADAPTMFOOT: //reactMainHome
                    case M_buttonbarfunc.ADAPTMHOME: //reactMainHome
                    case M_buttonbarfunc.ADAPTMLLEFT: //reactMainHome
                    case M_buttonbarfunc.ADAPTMLRIGHT: //reactMainHome
                    // Custom buttons
                    case M_buttonbarfunc.ADAPTMHFUSET: //reactMainHome
                    case M_buttonbarfunc.ADAPTMFOOTSTYLESET: //reactMainHome
                    case M_buttonbarfunc.ADAPTMKONSET: //reactMainHome
                    case M_buttonbarfunc.ADAPTMSNSSET: //reactMainHome
                    case M_buttonbarfunc.ADAPTMSTSSET: //reactMainHome
                    case M_buttonbarfunc.ADAPTMGFXSET: //reactMainHome
                    case M_buttonbarfunc.ADAPTMINPUTSET: //reactMainHome
                    case M_buttonbarfunc.ADAPTMWVSET: //reactMainHome
                    case M_buttonbarfunc.ADAPTMASOSET: //reactMainHome
                    case M_buttonbarfunc.ADAPTMASISET: //reactMainHome
                        _activity.NotImplementedToast();
                        break;
                    // Content saving
                    case M_buttonbarfunc.STORELANDREGISTER: //reactMainHome
                    // The storing functions are accepted here but have no effect.
                    case M_buttonbarfunc.STORESTAKELINES: //reactMainHome
                    case M_buttonbarfunc.STORECENTERLINE: //reactMainHome
                    case M_buttonbarfunc.STOREROADPOINTS: //reactMainHome
                        return;
                }
            }

			/// <summary>
			/// Set the mode for iFeature Extend by choice
			/// </summary>
			public void SetForiFeatureExtend()
			{
				// Snapping and free-node placement are both switched off before the iFeature map
				// data is set.
				_intaface.SnapMapPoints = false;
				_intaface.SetFreeNodes = false;

				if (MapContainerHelper != null)
				{
					// The map-data call is skipped when no map container helper exists. The latch
					// events below are sent in either case.
					MapContainerHelper.SetMapDataForIFeature(0);
				}
				
				// Sending false for both latch buttons makes the free and snap buttons show as
				// released, matching the cleared flags.
				_intaface.Send_LatchButton_Event(M_buttonbarfunc.M_FREE, false);
				_intaface.Send_LatchButton_Event(M_buttonbarfunc.M_SNAP, false);

			}

			/// <summary>
			/// Clear the mode selected for iFeature choice and bring it to normal
			/// </summary>
			public void DisableSnapAndFreeNodeMode(bool stopGNSSContinuous = true)
			{
				// The map container helper is optional here. Without it, only the continuous
				// measurement is handled.
				if (MapContainerHelper != null)
				{
					MapContainerHelper.DisableSnapAndFreeNodeMode();
				}

				// Passing false leaves a running GNSS continuous measurement untouched.
				if (stopGNSSContinuous)
				{
					DisableContinuousMeasurement();
				}
			}

			private void DisableContinuousMeasurement()
			{
				// StopGNSSContinuous is called only when a continuous measurement is reported as
				// active.
				if (!_intaface.CheckContinuousMeasurementActive())
				{
					return;
				}

				_intaface.StopGNSSContinuous();
			}

            /// <summary>
            /// Collapse all action view
            /// </summary>
            public void CollapseAllActionViews()
            {
                // brachen wir den ExpandListener zur Laufzeit?
                bool delayActionExpanding = _activity._actionBarExpandListener._issuppressed;

                // The suppression flag is cleared while the views collapse and set again
                // afterwards, so it ends as it began. If it was clear on entry, it stays clear.
                if (delayActionExpanding)
                {
                    _activity._actionBarExpandListener._issuppressed = false;
                }

                // Each menu item is null-checked here, so this method may run before the menu
                // exists.
                if (_activity._menuItemPNR != null && _activity._menuItemPNR.IsActionViewExpanded)
                {
                    _activity._menuItemPNR.CollapseActionView();
                }

                // The iFeature view collapses independently of the PNR view. Either view, both or
                // neither may be expanded.
                if (_activity._menuItemiFeature != null && _activity._menuItemiFeature.IsActionViewExpanded)
                {
                    _activity._menuItemiFeature.CollapseActionView();
                }

                if (delayActionExpanding)
                {
                    _activity._actionBarExpandListener._issuppressed = true;
                }
            }/// <summary>
            /// Only show the iFeature in the view.
            /// </summary>
            public void ShowOnlyIFeature()
            {
                // The same save, clear and restore pattern as in CollapseAllActionViews is used
                // for the suppression flag.
                bool delayActionExpanding = _activity._actionBarExpandListener._issuppressed;

                if (delayActionExpanding)
                {
                    _activity._actionBarExpandListener._issuppressed = false;
                }

                // Unlike CollapseAllActionViews, this method has no null checks, so both menu
                // items must already exist. If iFeature is already expanded, nothing changes, even
                // when PNR is also expanded.
                if (!_activity._menuItemiFeature.IsActionViewExpanded)
                {
                    // PNR is collapsed before iFeature is expanded, so at most one of the two is
                    // left open by this step.
                    if (_activity._menuItemPNR.IsActionViewExpanded)
                    {
                        _activity._menuItemPNR.CollapseActionView();
                    }
                    _activity._menuItemiFeature.ExpandActionView();
                }

                if (delayActionExpanding)
                {
                    _activity._actionBarExpandListener._issuppressed = true;
                }

            }/// <summary>
             /// Show only PNR Code
             /// </summary>
            public void ShowOnlyPnrCode()
            {
                // This mirrors ShowOnlyIFeature with the roles of the two menu items swapped.
                bool delayActionExpanding = _activity._actionBarExpandListener._issuppressed;

                if (delayActionExpanding)
                {
                    _activity._actionBarExpandListener._issuppressed = false;
                }

                // Both menu items must be non-null here. An already expanded PNR view leaves
                // everything as it is.
                if (!_activity._menuItemPNR.IsActionViewExpanded)
                {
                    if (_activity._menuItemiFeature.IsActionViewExpanded)
                    {
                        _activity._menuItemiFeature.CollapseActionView();
                    }

                    // PNR expands only after any expanded iFeature view has been collapsed.
                    _activity._menuItemPNR.ExpandActionView();
                }

                if (delayActionExpanding)
                {
                    // The suppression flag is set again only if it was set on entry.
                    _activity._actionBarExpandListener._issuppressed = true;
                }
            }
        }
    }
}
