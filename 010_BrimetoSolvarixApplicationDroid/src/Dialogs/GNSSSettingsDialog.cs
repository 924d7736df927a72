/*
 * Presents five GNSS settings entries in a list and dispatches a tap to the matching
 * GNSSPropertiesHelper action, after which the dialog dismisses itself. OnCreateView inflates the
 * layout, builds the helper with the parent fragment manager and context, and wires the list's
 * adapter and click handler. The click handler relies on the order of the entries array.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.Droid.Adapter;
using Brimeto.Solvarix.Application.Droid.Helper;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
	public class GNSSSettingsDialog : InSphereDialogFragment
	{
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The base view is not returned; this method returns its own inflated layout instead.
			View result = base.OnCreateView(inflater, container, savedInstanceState);
			this.mDialog = inflater.Inflate(2131427509, container, false);
			View view = this.mDialog;
			if (view != null)
			{
				base.CurrentContext = this.mDialog.Context;
			}
			this.mGNSSPropertiesHelper = new GNSSPropertiesHelper(base.ParentFragmentManager, base.CurrentContext);
			base.Dialog.SetTitle(base.GetString(2131624295));
			// The order here must match the position cases in mListView_ItemClick: 0 quality, 1
			// collect mode, 2 RTK, 3 CRS, 4 receiver.
			string[] entries = new string[]
			{
				base.GetString(2131624293),
				base.GetString(2131624292),
				base.GetString(2131624294),
				base.GetString(2131625516),
				base.GetString(2131624291)
			};
			if (this.mDialog != null)
			{
				this.mGNSSSettingsAdapter = new GNSSSettingsListAdapter(this.mDialog.Context, Resource.Layout.ListItemNextCard, entries);
				ListView listView = this.mDialog.FindViewById<ListView>(Resource.Id.SolvarixListView);
				listView.Adapter = this.mGNSSSettingsAdapter;
				listView.ItemClick += this.mListView_ItemClick;
			}
			return this.mDialog;
		}

		public override void ReferenceStrings()
		{
		}

		private void mListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// Only a position for which GetItem returns non-null triggers anything. The matching
			// action runs, or the not-implemented toast for any other position, and the dialog is
			// then dismissed.
			string item = this.mGNSSSettingsAdapter.GetItem(e.Position);
			if (item != null)
			{
				switch (e.Position)
				{
				case 0:
					this.mGNSSPropertiesHelper.GNSSQualityClicked();
					break;
				case 1:
					this.mGNSSPropertiesHelper.GNSSCollectModeClicked();
					break;
				case 2:
					this.mGNSSPropertiesHelper.GNSSRTKClicked();
					break;
				case 3:
					this.mGNSSPropertiesHelper.GNSSCRSClicked();
					break;
				case 4:
					this.mGNSSPropertiesHelper.GNSSReceiverClicked();
					break;
				default:
					base.NotImplementedToast();
					break;
				}
				this.Dismiss();
			}
		}

		private GNSSSettingsListAdapter mGNSSSettingsAdapter;

		private View mDialog = null;

		private GNSSPropertiesHelper mGNSSPropertiesHelper;
	}
}
