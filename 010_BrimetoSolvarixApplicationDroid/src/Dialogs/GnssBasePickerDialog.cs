/*
 * Shows a GNSS menu with five actions on buttons 0 to 4 and hides buttons 5 to 8. The constructor
 * pulls the application, diagnostics, GNSS model and toast services from DependencyManager.
 * OnCreateView tags each button with a ButtonFunction, and Button_Click switches on that tag to
 * open a dialog, call the application or open a distance keypad. The keypad calls back into
 * OnGetAntennaDistance, which stores the new antenna height, sends it to the receiver and raises
 * AntennaHeightChanged.
 */
using System;
using System.Collections.Generic;
using static Android.Views.View;
using AndroidX.Fragment.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class GnssBasePickerDialog : SolvarixPickerDialog
    {
        private readonly ISolvarix m_solvarix;
        private View m_view;

        private Brimeto.Solvarix.IDiagnostics.IDiagnostics m_diagnostics;
        private IGNSSDriverModel m_gnss;
        private IToastManager m_toastManager;

        public GnssBasePickerDialog()
        {
            m_solvarix = DependencyManager.Get<ISolvarix>();
            m_diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            m_gnss = DependencyManager.Get<IGNSSDriverModel>();
            m_toastManager = DependencyManager.Get<IToastManager>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = base.OnCreateView(inflater, container, savedInstanceState);
            m_view = v;
            Dialog.SetTitle(GetString(Resource.String.GnssPanelMenuTitle) + " - " + GetString(Resource.String.generalMenu));
            // If the base class produced no view, no button is set up and CurrentContext stays
            // unset.
            if (m_view == null) return null;
            // CurrentContext is read later, after the menu is gone, by the error toast in
            // OnGetAntennaDistance.
            CurrentContext = m_view.Context;

            if (SolvarixButton0 != null)
            {
                // Button_Click chooses its action from ButtonFunction alone, so each button's tag,
                // text and icon must stay in step.
                SolvarixButton0.ButtonFunction = M_buttonbarfunc.M_buttonbarfunc_GNSSPosDialog;
                SolvarixButton0.Text = GetString(Resource.String.GnssMenuPosition);
                SolvarixButton0.SetCompoundDrawablesWithIntrinsicBounds(null, AndroidX.Core.Content.ContextCompat.GetDrawable(CurrentContext, Resource.Mipmap.ic_gnss_position), null, null);
            }

            if (SolvarixButton1 != null)
            {
                SolvarixButton1.ButtonFunction = M_buttonbarfunc.M_buttonbarfunc_GnssSkyplot;
                SolvarixButton1.Text = GetString(Resource.String.GnssMenuSkyplot);
                SolvarixButton1.SetCompoundDrawablesWithIntrinsicBounds(null, AndroidX.Core.Content.ContextCompat.GetDrawable(CurrentContext, Resource.Mipmap.ic_gnss_skyplot), null, null);
            }

            if (SolvarixButton2 != null)
            {
                SolvarixButton2.ButtonFunction = M_buttonbarfunc.M_buttonbarfunc_GnssOffsetMessure;
                SolvarixButton2.Text = GetString(Resource.String.GnssMenuAntOffset);
                SolvarixButton2.SetCompoundDrawablesWithIntrinsicBounds(null, AndroidX.Core.Content.ContextCompat.GetDrawable(CurrentContext, Resource.Mipmap.ic_gnss_antenna), null, null);
            }

            if (SolvarixButton3 != null)
            {
                SolvarixButton3.ButtonFunction = M_buttonbarfunc.M_buttonbarfunc_TurnOffGnss;
                SolvarixButton3.Text = GetString(Resource.String.GnssMenuDisconnect);
                SolvarixButton3.SetCompoundDrawablesWithIntrinsicBounds(null, AndroidX.Core.Content.ContextCompat.GetDrawable(CurrentContext, Resource.Mipmap.ic_gnss_disconnect), null, null);
            }

            if (SolvarixButton4 != null)
            {
                SolvarixButton4.ButtonFunction = M_buttonbarfunc.M_buttonbarfunc_GnssSettings;
                SolvarixButton4.Text = GetString(Resource.String.GnssMenuProperties);
                SolvarixButton4.SetCompoundDrawablesWithIntrinsicBounds(null, AndroidX.Core.Content.ContextCompat.GetDrawable(CurrentContext, Resource.Mipmap.ic_gnss_config), null, null);
            }

            // Invisible rather than Gone, so the unused buttons keep their space and the five used
            // buttons keep their positions.
            if (SolvarixButton5 != null)
                SolvarixButton5.Visibility = ViewStates.Invisible;

            if (SolvarixButton6 != null)
                SolvarixButton6.Visibility = ViewStates.Invisible;
            
            if (SolvarixButton7 != null)
                SolvarixButton7.Visibility = ViewStates.Invisible;

            if (SolvarixButton8 != null)
                SolvarixButton8.Visibility = ViewStates.Invisible;

            // Called only once every used button has its function, text and icon.
            ButtonEvents(m_view);

            return m_view;
        }

        /// <summary>
        /// Left empty because OnCreateView fetches its own strings.
        /// </summary>
        public override void ReferenceStrings()
        {
        }

        protected override void Button_Click(object sender, EventArgs e)
        {
            SolvarixButton pb = sender as SolvarixButton;
            // Any sender other than a SolvarixButton is ignored, so pb is never null past this
            // point.
            if (!(sender is SolvarixButton)) return;

            // A tag with no case here falls through to the not-implemented toast and still
            // dismisses the menu.
            switch (pb.ButtonFunction)
            {
                case M_buttonbarfunc.M_buttonbarfunc_GNSSPosDialog:
                    // The child dialogs are shown through ParentFragmentManager, not this dialog's
                    // child manager, so they outlive this menu's Dismiss at the end.
                    var tr = ParentFragmentManager.BeginTransaction();
                    GNSSPositionDialogFragment pd = new GNSSPositionDialogFragment();
                    pd.Show(tr, "GNSS_Position_Dialog");
                    break;
                case M_buttonbarfunc.M_buttonbarfunc_GnssSkyplot:
                    m_solvarix.SendShowSkyplot(true);
                    break;
                case M_buttonbarfunc.M_buttonbarfunc_TurnOffGnss:
                    m_solvarix.TurnOffGNSS(null);
                    break;
                case M_buttonbarfunc.M_buttonbarfunc_GnssSettings:
                    var tra = ParentFragmentManager.BeginTransaction();
                    GnssBaseSettingsDialog settings = new GnssBaseSettingsDialog();
                    settings.Show(tra, "GNSS_Settings_Dialog");
                    break;

                case M_buttonbarfunc.M_buttonbarfunc_GnssOffsetMessure:
                    // Allowed outside VeKosNrw mode, or inside it only in admin mode.
                    if (m_solvarix.IsInVeKosNrw() == false || (m_solvarix.IsInVeKosNrwAdminMode() == true))
                    {
                        string title = GetString(Resource.String.GnssPanelMenuTitle) + " - " + GetString(Resource.String.GnssMenuAntOffset);
                        // The keypad opens with the current rover pole height and the model's
                        // distance unit, and its result arrives later through
                        // OnGetAntennaDistance.
                        m_solvarix.KeypadDistance(title, m_gnss.RoverPoleHeight.ToString(), Brimeto.Solvarix.Core.Model.Model.Instance.UnitManager.distanceunit, true, true, true, OnGetAntennaDistance);
                    }
                    else
                    {
                        m_solvarix.SendShowNotSupportedMessage();
                        // This return skips Dismiss, so the menu stays open after the
                        // not-supported message.
                        return;
                    }

                    break;

                default:
                    NotImplementedToast();
                    break;
            }
            // Reached after every case except the refused antenna offset.
            Dismiss();
        }

        /// <summary>
        /// Only an OK result changes anything, and resobj must hold a boxed double.
        /// </summary>
        private void OnGetAntennaDistance(DialogResult res, Object resobj)
        {
            if (res != DialogResult.OK)
                return;

            try
            {
                // Any other type in resobj throws InvalidCastException and ends in the catch
                // below.
                m_solvarix.UpdateAntennaHeight((double)resobj);
                var gnss = m_solvarix.GNSSUnit;
                // With no GNSS unit the height is saved but not sent to a receiver, and the event
                // is still raised.
                if (gnss != null)
                    gnss.SetAntenntaHeightToReceiver();
                // Raised only if the update and the receiver call both succeed without throwing.
                OnAntennaHeightChanged();
            }
            catch (Exception ex)
            {
                // The menu is dismissed by now, so the string comes from the context it was shown in.
                m_toastManager.ShowToastShort(CurrentContext.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.TextNotAvailable), ToastType.Error);
                m_diagnostics.CommonDiagnostics(ex, "", Brimeto.Solvarix.IDiagnostics.Types.DiagnosticsLevel.DiagnosticsLevel_Error);
            }
        }

        /// <summary>
        /// Backing delegate, changed only through the lock-free accessors below.
        /// </summary>
        private event EventHandler m_antennaheightchanged;
        public event EventHandler AntennaHeightChanged
        {
            add
            {
                // Compare-and-swap loop: it builds a combined delegate from the value just read,
                // and the swap only takes if the field still holds that value. For example, with
                // the field at A, adding B swaps in A+B and returns A, which equals handler, so
                // the loop ends. If another thread changed the field first, the newer value comes
                // back and the loop tries again.
                EventHandler handler, curr = m_antennaheightchanged;
                do
                {
                    handler = curr;
                    curr = System.Threading.Interlocked.CompareExchange(ref m_antennaheightchanged, (EventHandler)Delegate.Combine(handler, value), curr);
                }
                while (handler != curr);
            }
            remove
            {
                // Same retry loop as add, but with Delegate.Remove. Removing the last handler
                // leaves the field null.
                EventHandler handler, curr = m_antennaheightchanged;
                do
                {
                    handler = curr;
                    curr = System.Threading.Interlocked.CompareExchange(ref m_antennaheightchanged, (EventHandler)Delegate.Remove(handler, value), curr);
                }
                while (handler != curr);
            }
        }

        protected virtual void OnAntennaHeightChanged()
        {
            // The local copy keeps a concurrent remove from emptying the field between the null
            // check and the call.
            EventHandler handler = m_antennaheightchanged;
            if (handler == null) return;
            handler(this, EventArgs.Empty);
        }
    }
}
