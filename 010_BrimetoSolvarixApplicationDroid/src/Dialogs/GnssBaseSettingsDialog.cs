/*
 * Shows a two-entry list of GNSS settings, RTK and receiver, and passes a tap to
 * GNSSPropertiesHelper before the dialog dismisses itself. The layout is inflated here, and the
 * view from the base class is not returned.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using Brimeto.Solvarix.Application.Droid.Adapter;
using Brimeto.Solvarix.Application.Droid.Helper;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public class GnssBaseSettingsDialog : InSphereDialogFragment
    {
        private GNSSSettingsListAdapter m_adapter;
        private View m_view;
        private GNSSPropertiesHelper gnssPropertiesHelper;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View v = base.OnCreateView(inflater, container, savedInstanceState);
            m_view = inflater.Inflate(Resource.Layout.uilayout_gnsssettingsdialog, container, false);
            if (m_view != null)
            {
                CurrentContext = m_view.Context;
            }
            // The helper gets the parent fragment manager and the context found just above, so it
            // must be built after CurrentContext is set.
            gnssPropertiesHelper = new GNSSPropertiesHelper(ParentFragmentManager, CurrentContext);
            Dialog.SetTitle(GetString(Resource.String.GnssMenuProperties) + " - " + GetString(Resource.String.generalMenu));

            // The order of this array sets the list positions that LbSelectionItem_Click matches:
            // 0 is RTK, 1 is receiver.
            string[] items = new string[] { GetString(Brimeto.Solvarix.Application.Droid.Resource.String.GNSSSettingsRTK), GetString(Brimeto.Solvarix.Application.Droid.Resource.String.GNSSSettingsReceiver) };

            if (m_view != null)
            {
                m_adapter = new GNSSSettingsListAdapter(m_view.Context, Resource.Layout.uilist_modalitemselection, items);
                Android.Widget.ListView list = m_view.FindViewById<ListView>(Resource.Id.GnssSettingsList);

                list.Adapter = m_adapter;
                list.ItemClick += LbSelectionItem_Click;
            }

            return m_view;
        }

        public override void ReferenceStrings()
        {
        }

        private void LbSelectionItem_Click(object sender, AdapterView.ItemClickEventArgs e)
        {
            string sItem = m_adapter.GetItem(e.Position);

            // A null item returns early and leaves the dialog open.
            if (sItem == null) return;

            int pos = e.Position;

            // Chosen by position, not by text, so reordering the array at the top of OnCreateView
            // changes which helper method runs.
            switch (pos)
            {
                case 0:
                    gnssPropertiesHelper.GnssRtkBaseClicked();
                    break;
                case 1:
                    gnssPropertiesHelper.GNSSReceiverClicked();
                    break;
                // Only reached if the adapter gives a position beyond the two entries.
                default:
                    NotImplementedToast();
                    break;
            }
            Dismiss();
        }
    }
}
