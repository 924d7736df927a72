/*
 * Shows two lists: the code bank's groups, with a favorites group put in front at index 0, and the
 * features of the selected group, each with an icon for its default graphic. The selected group is
 * held in two shared statics, IFeatureGroupListAdapter.lastgroup as an index and
 * escodeGlobals.lastgroup as a name, so BuildBasicList and RefreshGroupList can restore it.
 * Clicking a group clears the feature lists at once and starts a 160 ms timer whose handler
 * rebuilds them on the main thread. Clicking a feature, or long-clicking a group, dismisses the
 * dialog and sends an add-code or add-page event with the chosen name.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using System.Collections.Generic;
using Android.Content;
using Android.App;
using Xamarin.Essentials;
using System.Timers;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Application.Droid.Adapter;
using System.Linq;
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Application.Droid.Dialogs {
	public partial class iFeatureAddDialog : InSphereDialogFragment {

		ISolvarix Solvarix;
		/// <summary>
		/// Position of the last clicked feature, or -1 when none.
		/// </summary>
		int lastselect = -1;
		/// <summary>
		/// BuildBasicList fills these three lists in the same order, so index i refers to the same
		/// feature in each. A feature-list position picks the feature's Name from shortnamelist,
		/// and that Name is sent as the code.
		/// </summary>
		List<string> shortnamelist = new List<string> ();
		List<string> visiblenamelist = new List<string> ();
		List<IFeatureItem> featurebasiclist = new List<IFeatureItem> ();
		/// <summary>
		/// grouplist and grouplistname get the same entries. grouplist turns click positions into
		/// group names, and grouplistname feeds the group adapter.
		/// </summary>
		List<string> grouplist = new List<string> ();
		List<string> grouplistname = new List<string> ();
		/// <summary>
		/// Delay between a group click and the rebuild of the feature list. Elapsed is attached on
		/// each click and detached by its own handler.
		/// </summary>
		private System.Timers.Timer searchTimer = new System.Timers.Timer ();
		View contentView;
		/// <summary>
		/// lv shows groups (listView1) and lv2 shows features (listView2). Both stay null until
		/// OnCreateView, so BuildBasicList called from a constructor only fills the lists.
		/// </summary>
		ListView lv;
		ListView lv2;
		private IFeatureListAdapter featureAdapter;
		private IFeatureGroupListAdapter groupAdapter;
		private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;

		public iFeatureAddDialog () : base ()
		{
			diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics> ();
			lv = null;
			lv2 = null;
			contentView = null;
			Solvarix = Model.Instance.ApplicationManager.iSolvarix;
			searchTimer.Enabled = false;
			searchTimer.Interval = 160;
			// The feature list is built for the group index still held in the shared static, so
			// this constructor reopens on the group chosen before.
			BuildBasicList ();
		}
		public iFeatureAddDialog (int CallerID) : base ()
		{
			diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics> ();
			lv = null;
			lv2 = null;
			contentView = null;
			Solvarix = Model.Instance.ApplicationManager.iSolvarix;
			// Resetting both shared selections starts the dialog on the favorites group at index
			// 0. RefreshGroupList then stores that group's name, because the stored name is empty.
			IFeatureGroupListAdapter.lastgroup = 0;
			escodeGlobals.lastgroup = "";
			searchTimer.Enabled = false;
			searchTimer.Interval = 160;
			BuildBasicList ();
		}

		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread, so the list and adapter work
		/// is posted to the main thread. Disabling the timer and detaching this handler stop it
		/// firing again until the next group click.
		/// </summary>
		private void SearchStringChange (object sender, ElapsedEventArgs e)
		{
			searchTimer.Enabled = false;
			searchTimer.Elapsed -= SearchStringChange;
			MainThread.BeginInvokeOnMainThread (RefreshMakeList);
			if (featureAdapter != null) {
				MainThread.BeginInvokeOnMainThread (NotifyFeatureListChanged);
			}
		}

		private void RefreshMakeList ()
		{
			BuildBasicList ();
		}

		private void NotifyFeatureListChanged ()
		{
			featureAdapter.NotifyDataSetChanged ();
		}

		/// <summary>
		/// Builds a new list on every read: the code bank's groups with the favorites group
		/// inserted in front. Each group index in this dialog is therefore one higher than in
		/// CodeBank.Bank. Example: a bank of 3 groups gives a count of 4, and bank group 0 sits at
		/// index 1.
		/// </summary>
		public List<EscodeDefinitionList> BankIncludingFavorite {
			get {
				var baIncludingFavorite = new List<EscodeDefinitionList>(Solvarix.Store.CodeBank.Bank);

				baIncludingFavorite.Insert(0, new EscodeDefinitionList(FavoriteFeatureGroupModel));

				return baIncludingFavorite;
			}
		}

		public FeatureGroupModel FavoriteFeatureGroupModel {
			get {
				FeatureGroupModel favorite = new FeatureGroupModel {
					Name = SolvarixApplication.CurrentActivity.GetString(Resource.String.chartreuse_ic_favorite_black_24dp)
				};
				// Gathers the features marked IsFavorite from all stored groups into one flat
				// list. It is recomputed on each read, so favorites changed elsewhere appear on
				// the next rebuild.
				favorite.FeatureModelList = Solvarix.Store.FeatureGroupModelList.SelectMany(x => x.FeatureModelList).Where(x => x.IsFavorite).ToList();

				return favorite;
			}
		}

		private void BuildBasicList ()
		{
			int icon = 0;
			// An index outside 0..Count-1 returns at once, leaving the previous list contents and
			// adapter as they were.
			int group = IFeatureGroupListAdapter.lastgroup;
			if (group < 0)
				return;
			if (group >= BankIncludingFavorite.Count)
				return;
			var fg = BankIncludingFavorite[group];
			visiblenamelist.Clear ();
			shortnamelist.Clear ();
			featurebasiclist.Clear ();
			foreach (var l in fg.List) {
				// Picks a drawable for the feature's default graphic. cellipse shares the ellipse
				// icon, grid_line shares the line icon, and any type not listed falls back to the
				// point icon.
				switch (l.DefaultGraphic) {
				case EscodeType.Area:
					icon = Resource.Drawable.solvarix_feature_area;
					break;
				case EscodeType.bearing:
					icon = Resource.Drawable.solvarix_measurement_direction;
					break;
				case EscodeType.rect:
					icon = Resource.Drawable.solvarix_feature_rect;
					break;
				case EscodeType.cline:
					icon = Resource.Drawable.solvarix_feature_cline;
					break;
				case EscodeType.csline:
					icon = Resource.Drawable.solvarix_feature_csline;
					break;
				case EscodeType.Curve:
					icon = Resource.Drawable.solvarix_feature_curve;
					break;
				case EscodeType.Ellipse:
					icon = Resource.Drawable.solvarix_feature_ellipse;
					break;
				case EscodeType.cellipse:
					icon = Resource.Drawable.solvarix_feature_ellipse;
					break;
				case EscodeType.grid_line:
					icon = Resource.Drawable.solvarix_feature_line;
					break;
				case EscodeType.Line:
					icon = Resource.Drawable.solvarix_feature_line;
					break;
				case EscodeType.note:
					icon = Resource.Drawable.solvarix_feature_note;
					break;
				case EscodeType.photo:
					icon = Resource.Drawable.solvarix_feature_photo;
					break;
				case EscodeType.volume:
					icon = Resource.Drawable.solvarix_feature_volume;
					break;
				case EscodeType.voice:
					icon = Resource.Drawable.solvarix_feature_voice;
					break;
				default:
					icon = Resource.Drawable.solvarix_feature_point;
					break;
				}
				visiblenamelist.Add (l.VisibleName);
				shortnamelist.Add (l.Name);
				featurebasiclist.Add (new IFeatureItem (l.VisibleName, icon));
			}
			// The new adapter over the refilled featurebasiclist is attached only once lv2 exists.
			// Before OnCreateView it is only stored, and it is replaced there.
			featureAdapter = new IFeatureListAdapter (Activity, featurebasiclist);
			if (featureAdapter is not null && lv2 is not null) lv2.Adapter = featureAdapter;
		}


		// A screen whose smallest side is at least 600 dp counts as a tablet and gets the wide
		// layout.
		private bool IsTablet ()
		{
			return Resources.Configuration.SmallestScreenWidthDp >= 600;
		}

		// The old group's features are cleared at once; the timer started by the click rebuilds
		// the list for the new group.
		private void OnGroupChanged ()
		{
			visiblenamelist.Clear ();
			shortnamelist.Clear ();
			featurebasiclist.Clear ();
			lastselect = -1;
		}

		private void CancelSearchButtonClick (object sender, EventArgs e)
		{
			Dismiss ();
		}

		private void RefreshGroupList ()
		{
			string search = "";
			int found = -1;
			// The stored group name is the search key. When it is null or empty, the first entry
			// (favorites) is taken, stored as the selection, and shown in the title.
			if (escodeGlobals.lastgroup != null) {
				if (escodeGlobals.lastgroup != "") search = escodeGlobals.lastgroup;
			}
			grouplist.Clear ();
			grouplistname.Clear ();
			if (Solvarix.Store.CodeBank != null) {
				for(int i=0; i < BankIncludingFavorite.Count; i++) {
					var bankItem = BankIncludingFavorite[i];
					// Only the favorites group gets the "* " prefix. The click handlers strip it
					// before storing the name, so the stored name matches bankItem.Name here.
					if (i == 0) {
						grouplist.Add ("* " + bankItem.Name);
						grouplistname.Add ("* " + bankItem.Name);
					} else {
						grouplist.Add (bankItem.Name);
						grouplistname.Add (bankItem.Name);
					}
					if (search == "") {
						if (i == 0){
							search = bankItem.Name;
							escodeGlobals.lastgroup = search;
							RefreshTitleText ();
						}
					}
					if (bankItem.Name == search)
						found = i;
				}
			}
			groupAdapter = new IFeatureGroupListAdapter (Activity, grouplistname);
			if (groupAdapter is not null && lv is not null) lv.Adapter = groupAdapter;
			// Scrolls the group list to the matched group. found stays -1 when the stored name
			// matches no group, and then no selection is set.
			if (lv != null && found >= 0 && lv.Count > 0) {
				var x = found < lv.Count ? found : 0;
				lv.SetSelection (x);
			}
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			var v = base.OnCreateView (inflater, container, savedInstanceState);
			if (!IsTablet ()) {
				contentView = inflater.Inflate (Resource.Layout.iFeatureAddDialogPhone,
					container, false);
			}
			else {
				contentView = inflater.Inflate (Resource.Layout.iFeatureAddDialog,
					container, false);
			}

			lv = contentView.FindViewById<ListView> (Resource.Id.listView1);
			// The feature adapter wraps the list that the constructor already filled.
			featureAdapter = new IFeatureListAdapter (Activity, featurebasiclist);
			lv.LongClickable = true;
			lv.ItemClick += Lv_ItemClick;
			lv.ItemLongClick += Lv_ItemLongClick;
			var btnsearchcancel = contentView.FindViewById<Button> (Resource.Id.search_cancel);
			btnsearchcancel.Click += CancelSearchButtonClick;
			lv2 = contentView.FindViewById<ListView> (Resource.Id.listView2);
			lv2.ItemClick += Lv2_ItemClick;
			// The title is set before RefreshGroupList, which sets it again if it has to pick the
			// first group.
			RefreshTitleText ();
			lv2.Adapter = featureAdapter;
			RefreshGroupList ();
			return contentView;
		}
		#region ReferenceStrings
		public override void ReferenceStrings () { }
		#endregion

		private void RefreshTitleText ()
		{
			// Example: with a stored group named Trees, the title is the featurelist_title string
			// followed by " (Trees)". With no stored group, it is the plain string.
			Dialog.SetTitle (GetString (Resource.String.featurelist_title)
				+ (escodeGlobals.lastgroup != null && escodeGlobals.lastgroup != "" ? " (" + escodeGlobals.lastgroup + ")" : ""));
		}

		private void Lv_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			if (e == null)
				return;
			// e.Position indexes grouplist, which was filled in the same order as the group
			// adapter's list.
			var selectedGroup = grouplist[e.Position];
			escodeGlobals.lastgroup = selectedGroup;
			if (escodeGlobals.lastgroup.StartsWith ("* "))
				escodeGlobals.lastgroup = escodeGlobals.lastgroup.Substring (2);
			// The index is stored next to the name because BuildBasicList looks the group up by
			// index.
			IFeatureGroupListAdapter.lastgroup = e.Position;
			OnGroupChanged ();
			// Notifying right after the clear empties the shown feature list until the timer
			// rebuilds it.
			featureAdapter.NotifyDataSetChanged ();
			RefreshTitleText ();
			searchTimer.Elapsed += SearchStringChange;
			searchTimer.Enabled = true;
		}

		private void Lv_ItemLongClick (object sender, AdapterView.ItemLongClickEventArgs e)
		{
			if (e == null)
				return;
			// A long click adds a whole page for the group instead of one feature. The dialog is
			// dismissed before the event is sent.
			var selectedGroup = grouplist[e.Position];
			escodeGlobals.lastgroup = selectedGroup;
			if (escodeGlobals.lastgroup.StartsWith ("* "))
				escodeGlobals.lastgroup = escodeGlobals.lastgroup.Substring (2);
			Dismiss ();
			if (escodeGlobals.lastgroup != null)
				Solvarix.Send_ESAddPage_Event (escodeGlobals.lastgroup);
		}

		private void Lv2_ItemClick (object sender, AdapterView.ItemClickEventArgs e)
		{
			string SelectedCode = default;
			if (e == null)
				return;
			// Positions beyond the short-name list are ignored, as happens when OnGroupChanged has
			// just cleared it.
			if (e.Position >= shortnamelist.Count)
				return;

			lastselect = e.Position;
			SelectedCode = "";
			if (lastselect < shortnamelist.Count && lastselect > -1) {
				SelectedCode = shortnamelist[lastselect] ?? "";
			}
			// The dialog closes before the event is sent. A null or empty name sends nothing.
			Dismiss ();
			if (SelectedCode != "")
				Solvarix.Send_ESAddCode_Event (SelectedCode);
		}
	}
}
