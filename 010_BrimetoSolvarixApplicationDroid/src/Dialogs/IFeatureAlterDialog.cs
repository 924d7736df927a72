/*
 * Shows a dialog for changing the code of a feature, listing code groups from the store's code
 * bank, with a synthetic favorites group always inserted first, and the codes of the chosen group.
 * The selected group survives between instances through the static
 * IFeatureGroupListAdapter.lastgroup index and the escodeGlobals.lastgroup name. InitList builds
 * parallel name and icon lists for that group, and OnCreateView inflates the layout, fills the
 * group list and wires the clicks. Picking a code, long-pressing a group or pressing an action
 * button dismisses the dialog and sends one matching event through the ISolvarix instance. A short
 * timer refreshes the code list on the UI thread after a group change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Java.Util;

using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Application.Droid.Adapter;
using Brimeto.Solvarix.Application.Droid.Implementations;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
    public partial class iFeatureAlterDialog : InSphereDialogFragment
    {
        private View _View;
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics _diagnostics;
        private readonly ISolvarix _iSolvarix;
        private IFeatureListAdapter _CodeListAdapter;
        private IFeatureGroupListAdapter _GroupListAdapter;

        /// <summary>
        /// Each access builds a new list: a copy of the bank with the favorites group at index 0,
        /// so every bank index used by this dialog is shifted by one.
        /// </summary>
        public List<EscodeDefinitionList> BankIncludingFavorite
		{
            get
			{
				List<EscodeDefinitionList> lst = new List<EscodeDefinitionList>(_iSolvarix.Store.CodeBank.Bank);
				EscodeDefinitionList fav = new EscodeDefinitionList(FavoriteFeatureGroupModel);
				lst.Insert(0, fav);
				return lst;
			}
		}

        /// <summary>
        /// Gathers every feature marked IsFavorite from all groups in the store, in group order,
        /// under the localized favorites name; it is rebuilt on every read.
        /// </summary>
        public FeatureGroupModel FavoriteFeatureGroupModel
		{
            get
			{
				FeatureGroupModel fgm = new FeatureGroupModel();
				fgm.Name = SolvarixApplication.CurrentActivity.GetString(Resource.String.str_favorites);
				fgm.FeatureModelList = _iSolvarix.Store.FeatureGroupModelList.SelectMany(p => p.FeatureModelList).Where(sp => sp.IsFavorite).ToList();
				return fgm;
			}
		}

        /// <summary>
        /// Index into _sCodeNames of the code tapped last; -1 until a code is tapped.
        /// </summary>
        private int _CodeSelectedIndex = -1;
        /// <summary>
        /// Internal code names, kept in the same order as _sVisibleCodeNames and _Items so that one
        /// list position means the same code in all three.
        /// </summary>
        private List<String> _sCodeNames = new List<String>();
        private List<String> _sGroupNames = new List<String>();
        private List<String> _sVisibleCodeNames = new List<String>();
        private List<IFeatureItem> _Items = new List<IFeatureItem>();
        private ListView _CodeListView;
        private ListView _GroupListView; 
        /// <summary>
        /// Holds the same entries as _sGroupNames, including the "* " prefix on the favorites
        /// entry; click handlers read this one, while the adapter is built from _sGroupNames.
        /// </summary>
        private List<String> _GroupNames = new List<string>();
        /// <summary>
        /// Fires once, 160 ms after a group click, to redraw the code list; it stays disabled
        /// between clicks.
        /// </summary>
        private System.Timers.Timer _pageTimer = new System.Timers.Timer();

        /// <summary>
        /// Keeps the static group index and name from the previous dialog, so the last viewed group
        /// opens again.
        /// </summary>
        public iFeatureAlterDialog()
		{
			_diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
			_pageTimer.Enabled = false;
			_pageTimer.Interval = 160;
			_iSolvarix = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix;
			_View = null;
			_CodeListView = null;
			_GroupListView = null;
			InitList();
        }
        
        /// <summary>
        /// Resets the static group index to 0 and the name to empty, so the dialog opens on the
        /// favorites group.
        /// </summary>
        public iFeatureAlterDialog(int CallerID) 
		{
			_diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
			_iSolvarix = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix;
			_View = null;
            _CodeListView = null;
            _GroupListView = null;
            IFeatureGroupListAdapter.lastgroup = 0;
            escodeGlobals.lastgroup = "";
            _pageTimer.Enabled = false;
            _pageTimer.Interval = 160;
            InitList();
        }
        
        // observe current group
        private void InitList()
		{
			// Index 0 is the favorites group, so a stored index of 0 shows the favorite codes; an
			// index outside the bank leaves the lists as they were.
			int grouppos = IFeatureGroupListAdapter.lastgroup;
			if (grouppos >= 0 && grouppos < BankIncludingFavorite.Count)
			{
				EscodeDefinitionList group = BankIncludingFavorite[grouppos];
				_sVisibleCodeNames.Clear();
                _sCodeNames.Clear();
                _Items.Clear();
				foreach (EscodeDefinition code in group.List)
				{
                    _sCodeNames.Add(code.Name);
                    _sVisibleCodeNames.Add(code.VisibleName);
					// object for showing icon
					int drawID = Resource.Drawable.drawablecode_point;
					EscodeType drawType = code.DefaultGraphic;
					switch (drawType)
					{
						case EscodeType.Point:
							drawID = Resource.Drawable.drawablecode_point;
							break;
						case EscodeType.Rail:
							drawID = Resource.Drawable.drawablecode_rail;
							break;
						case EscodeType.Lnstr:
							drawID = Resource.Drawable.drawablecode_line;
							break;
						case EscodeType.Area:
							drawID = Resource.Drawable.drawablecode_area;
							break;
						case EscodeType.Corridor:
							drawID = Resource.Drawable.drawablecode_crdr;
							break;
						case EscodeType.Text:
							drawID = Resource.Drawable.drawablecode_text;
							break;
						case EscodeType.Arc:
							drawID = Resource.Drawable.drawablecode_arc;
							break;
						case EscodeType.Circle:
							drawID = Resource.Drawable.drawablecode_arc;
							break;
						case EscodeType.Clipped:
							drawID = Resource.Drawable.drawablecode_rail;
							break;
						case EscodeType.Ellipse:
							drawID = Resource.Drawable.drawablecode_arc;
							break;
						case EscodeType.COGO:
							drawID = Resource.Drawable.drawablecode_line;
							break;
						case EscodeType.Linework:
							drawID = Resource.Drawable.drawablecode_line;
							break;
						case EscodeType.Block:
							drawID = Resource.Drawable.drawablecode_ring;
							break;
						case EscodeType.Ring:
							drawID = Resource.Drawable.drawablecode_ring;
							break;
						default:
							break;
					}
					_Items.Add(new IFeatureItem(code.VisibleName, drawID));
				}
				// When called from a constructor _GroupListView is still null, so the adapter is
				// only stored; OnCreateView later makes a new adapter over the same _Items list.
				_CodeListAdapter = new IFeatureListAdapter(Activity, _Items);
				if (_CodeListAdapter != null && _GroupListView != null)
					_GroupListView.Adapter = _CodeListAdapter;
			}
		}

        /// <summary>
        /// Empties the three parallel code lists and attaches a fresh adapter over the empty _Items
        /// to the list view that shows codes.
        /// </summary>
        private void InitListGroupAndCode()
        {
			_sVisibleCodeNames.Clear();
			_sCodeNames.Clear();
			_Items.Clear();
			_CodeListAdapter = new IFeatureListAdapter(Activity, _Items);
			if (_CodeListAdapter != null && _GroupListView != null)
			{
				_GroupListView.Adapter = _CodeListAdapter;
			}
        }

        private void _SetDialogTitle()
        {
            var title = GetString(Resource.String.str_code_bank);
            // For example, with lastgroup set to a group named "Roads", the title becomes the
            // code-bank string followed by " (Roads)"; with an empty name only the code-bank
            // string shows.
            if (escodeGlobals.lastgroup != null && escodeGlobals.lastgroup != "")
            {
                title += " (" + escodeGlobals.lastgroup + ")";
            }
            Dialog.SetTitle(title);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            iFeatureAlterDialog customFragment = this;

            // The base view is replaced right away by the layout chosen for the current
            // orientation.
            _View = base.OnCreateView(inflater, container, savedInstanceState);

            if (IsInLandscapeMode())
            {
                _View = inflater.Inflate(Resource.Layout.feature_alter_landscape, container, false);
            }
			else
			{
				_View = inflater.Inflate(Resource.Layout.feature_alter_portrait, container, false);
			}
            // The view found under codeList gets the group adapter in InitGroupList and the group
            // click handlers below, while the view found under groupList gets the code adapter and
            // the code click handler.
            _CodeListView = _View.FindViewById<ListView>(Resource.Id.codeList);

            _GroupListView = _View.FindViewById<ListView>(Resource.Id.groupList);

            Brimeto.Solvarix.Application.GUI.Droid.Buttons.SolvarixButton btn_3D = _View.FindViewById<Brimeto.Solvarix.Application.GUI.Droid.Buttons.SolvarixButton>(Resource.Id.btnSelect3DCode);
            // The 2D button is expected in both layouts and is not null-checked, unlike the 3D
            // button.
            _View.FindViewById<Brimeto.Solvarix.Application.GUI.Droid.Buttons.SolvarixButton>(Resource.Id.btnSelect2DCode).Click += delegate (object sender, EventArgs e)
            {
                ReplaceSelectedCodeWith2DC(sender, e);
            };

            if (btn_3D != null)
            {
                btn_3D.Click += delegate (object sender, EventArgs e)
                {
                    ReplaceSelectedCodeWith3DC(sender, e);
                };
            }

            _View.FindViewById<Button>(Resource.Id.button_close_codelist).Click += delegate (object sender, EventArgs e)
            {
                ReplaceSelectedCode(sender, e);
            };

            customFragment._CodeListView.LongClickable = true;

            _View.FindViewById<Brimeto.Solvarix.Application.GUI.Droid.Buttons.SolvarixButton>(Resource.Id.btnRemoveFeatureCode).Click += delegate (object sender, EventArgs e)
            {
                RemoveFeatureCode(sender, e);
            };

            _CodeListAdapter = new IFeatureListAdapter(Activity, _Items);
            // The title is set before InitGroupList, which may set an empty group name to the
            // favorites name and set the title again.
            _SetDialogTitle();
            InitGroupList();
            _GroupListView.Adapter = _CodeListAdapter;

            _CodeListView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnListGroupItemClick);
            _GroupListView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnListCodeItemClick);
            _CodeListView.ItemLongClick += new EventHandler<AdapterView.ItemLongClickEventArgs>(OnListCodeItemLongClick);
            return _View;
        }

        public override void ReferenceStrings()
        {

        }

        private void InitGroupList()
        {
            int i;
            int selectedCodeBank = -1;
            string code = "";
            _GroupNames.Clear();
            _sGroupNames.Clear();
            if (escodeGlobals.lastgroup != null )
            {
                if (escodeGlobals.lastgroup != "")
                {
                    code = escodeGlobals.lastgroup;
                }
            }
            // The favorites entry is shown and stored with a "* " prefix, but the match against
            // the remembered name uses the plain bank name; if two banks share a name, the later
            // one is selected.
            for (i = 0; i < BankIncludingFavorite.Count; i++)
            {
                EscodeDefinitionList currentBank = BankIncludingFavorite[i];
                if (i == 0)
                {
                    _GroupNames.Add("* " + currentBank.Name);
                    _sGroupNames.Add("* " + currentBank.Name);
                }
                else
                {
                    _GroupNames.Add(currentBank.Name);
                    _sGroupNames.Add(currentBank.Name);
                }
                // With no remembered name the first bank, favorites, becomes the current group and
                // its name is stored globally.
                if (code == "" && i == 0)
                {
                    code = currentBank.Name;
                    escodeGlobals.lastgroup = code;
                    _SetDialogTitle();
                }
                if (currentBank.Name == code)
                {
                    selectedCodeBank = i;
                }
            }
            _GroupListAdapter = new IFeatureGroupListAdapter(Activity, _sGroupNames);
            if (_GroupListAdapter != null && _CodeListView != null)
            {               
                _CodeListView.Adapter = _GroupListAdapter;
                if (selectedCodeBank >= 0) {
                    if (_CodeListView.Count > 0)
                    {
                        // An index past the end of the list falls back to the first row.
                        int select = (selectedCodeBank < _CodeListView.Count) ? selectedCodeBank : 0;
                        _CodeListView.SetSelection(select);
                    }
                }
            }
        }

        void OnListGroupItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Position is the index of the selected item
            if (e == null) return;
            // The position indexes _GroupNames, so the favorites entry "* Favorites" is stored as
            // "Favorites"; any group whose own name begins with "* " loses those two characters
            // too.
            var lastgroup = _GroupNames[e.Position];
            escodeGlobals.lastgroup = lastgroup;
            if (escodeGlobals.lastgroup.StartsWith("* "))
			{
                escodeGlobals.lastgroup = escodeGlobals.lastgroup.Substring(2);
            }
            IFeatureGroupListAdapter.lastgroup = e.Position;
            InitListGroupAndCode();
            _CodeListAdapter.NotifyDataSetChanged();
            // Removing the handler before adding it keeps exactly one subscription no matter how
            // many group clicks occur.
            _pageTimer.Elapsed -= new System.Timers.ElapsedEventHandler(OnPageTimedEvent);
            _pageTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnPageTimedEvent);
            _pageTimer.Enabled = true;
            _SetDialogTitle();
        }

        // After a group change the code list is redrawn once on the UI thread, then the timer
        // stops until the next group click.
        void OnPageTimedEvent(object sender, System.Timers.ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so the adapter is
            // notified through RunOnUiThread; the null checks cover a dialog already detached from
            // its activity.
            _pageTimer.Enabled = false;
            Activity?.RunOnUiThread(() => _CodeListAdapter?.NotifyDataSetChanged());
        }

        void OnListCodeItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            // e.Position is the index of the selected item
            if (e == null) return;
            // Long-pressing a group row dismisses the dialog and asks for a page for that group,
            // using the name with the favorites prefix stripped.
            var groupname = _GroupNames[e.Position];
            escodeGlobals.lastgroup = groupname;
            if (escodeGlobals.lastgroup.StartsWith("* "))
			{
				escodeGlobals.lastgroup = escodeGlobals.lastgroup.Substring(2);
			}
            Dismiss();
            if (escodeGlobals.lastgroup != null)
            {
                _iSolvarix.Send_ESAddPage_Event(escodeGlobals.lastgroup);
            }
        }

        void OnListCodeItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            string code;
            // e.Position is the index of the selected item
            if (e == null) return;
            // A position past the code names returns without dismissing, so the dialog stays open.
            if (e.Position < _sCodeNames.Count)
            {
                _CodeSelectedIndex = e.Position;
            }
            else
            {
                return;
            }
            code = "";
            if (_CodeSelectedIndex >= 0 && _CodeSelectedIndex < _sCodeNames.Count)
            {
                code = _sCodeNames[_CodeSelectedIndex];
                // A missing code name becomes empty, and then the dialog closes without sending a
                // replace event.
                if (code == null)
                {
                    code = "";
                }
            }
            Dismiss();
            if (code != "")
            {
                _iSolvarix.Send_ESReplaceCode_Event(code);
                return;
            }
        }

        void ReplaceSelectedCode(object sender, EventArgs e)
        {
            Dismiss();
        }

        /// <summary>
        /// The 2D button sends the disable-code event and the 3D button sends the remove-all-code
        /// event; each first closes the dialog.
        /// </summary>
        void ReplaceSelectedCodeWith2DC(object sender, EventArgs e)
        {
            Dismiss();
            _iSolvarix.Send_ESDisableCode_Event();
        }

        void RemoveFeatureCode(object sender, EventArgs e)
        {
            Dismiss();
            _iSolvarix.Send_ESRemoveCode_Event();
        }

        void ReplaceSelectedCodeWith3DC(object sender, EventArgs e)
        {
            Dismiss();
            _iSolvarix.Send_ESRemoveAllCode_Event();
        }

        private bool IsInLandscapeMode()
        {
            // Rotation is relative to the device's natural orientation, so the display size is
            // read as well to work out whether that natural orientation is portrait or landscape.
            var rotation = Activity.WindowManager.DefaultDisplay.Rotation;
            var dm = new Android.Util.DisplayMetrics();
            Activity.WindowManager.DefaultDisplay.GetMetrics(dm);
            {
                // Example: a phone reporting Rotation90 with 1920 by 1080 pixels is wider than
                // tall, so its natural orientation is portrait and the result is true; a square
                // display at Rotation0 matches neither test and is treated as landscape.
                if (
                       ((rotation == SurfaceOrientation.Rotation0
                         || rotation == SurfaceOrientation.Rotation180)
                        && (dm.HeightPixels > dm.WidthPixels))
                       ||
                       ((rotation == SurfaceOrientation.Rotation90
                         || rotation == SurfaceOrientation.Rotation270)
                        && (dm.WidthPixels > dm.HeightPixels)))
                {
                    #region
                    // if the device's natural orientation is portrait:
                    switch (rotation)
                    {
                        case SurfaceOrientation.Rotation0:
                            return false;
                        case SurfaceOrientation.Rotation90:
                            return true;
                        case SurfaceOrientation.Rotation180:
                            return false;
                        case SurfaceOrientation.Rotation270:
                            return true;
                        default:
                            return false;
                    }
                    #endregion
                }
                else
                {
                    #region
                    // if the device's natural orientation is landscape or if the device
                    // is square:
                    switch (rotation)
                    {
                        case SurfaceOrientation.Rotation0:
                            return true;
                        case SurfaceOrientation.Rotation90:
                            return false;
                        case SurfaceOrientation.Rotation180:
                            return true;
                        case SurfaceOrientation.Rotation270:
                            return false;
                        default:
                            return true;
                    }
                    #endregion

                }
            }
        }
    }
}
