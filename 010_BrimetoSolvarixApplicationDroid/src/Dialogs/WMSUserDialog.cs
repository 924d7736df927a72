/*
 * Shows a dialog that lists the user's map providers from a TileServiceManager and lets the user
 * add, edit, delete and pick one. OnCreateView inflates the layout and calls Initialize, which
 * routes every button to OnButtonClick by its ButtonFunction and then fills the list. The
 * highlighted entry lives in _selectedMapProvider: item clicks, deletes and reloads change it. On
 * OK that entry is written to the manager's SelectedMapProvider, and then the optional callback
 * runs. Add and Edit open WMSUserEditDialog, whose callback reloads the list when it gets a
 * provider.
 */
using System;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Brimeto.Solvarix.Application.Droid.Adapter;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.MapView.Droid.Core.Map;
using System.Linq;
using Java.Util;
using Brimeto.Solvarix.DependencyInjection;
using Xamarin.Essentials;

using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Application = Android.App.Application;
using Brimeto.Solvarix.Application.Droid.Views;

namespace Brimeto.Solvarix.Application.Droid.Dialogs
{
	/// <summary>
	/// Manages WMS user dialogs
	/// </summary>
	public class WMSUserDialog : InSphereDialogFragment
	{
		#region Attributes
        /// <summary>
        /// Used here only to show warning messages when Edit or Delete is pressed with nothing
        /// selected.
        /// </summary>
        private readonly Core.Model.Interfaces.ISolvarix _solvarix;
		private RecyclerView _recyclerView;
		private SolvarixButton _addUserWMSButton, _editUserWMSButton, _deleteUserWMSButton;
		private View _root;
        private TileServiceManager _tileServiceManager;
		/// <summary>
		/// This is the entry highlighted in the list; the tile service manager receives it only
		/// when OK succeeds.
		/// </summary>
		private MapProvider _selectedMapProvider;	// the active WMS

		/// <summary>
		/// This is null when the parameterless constructor is used; otherwise it is called with
		/// true after OK closes the dialog.
		/// </summary>
		private readonly Action<bool> _updateDialogsVisibility;
        private readonly ITranslationManager _translationManager;
		private readonly IDiagnostics.IDiagnostics _diagnostics;
		private readonly IToastManager _toastManager;
		#endregion

		#region Construction
		/// <summary>
		/// Constructor
		/// </summary>
		public WMSUserDialog()
		{
			_tileServiceManager = new TileServiceManager();
			_updateDialogsVisibility = null;
			_solvarix = Core.Model.Model.Instance.ApplicationManager.iSolvarix;
			_toastManager = DependencyManager.Get<IToastManager>();
			_diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();

            _translationManager = DependencyManager.Get<ITranslationManager>();
        }

		/// <summary>
		/// Constructor
		/// </summary>
		public WMSUserDialog(Action<bool> action)
		{
			_tileServiceManager = new TileServiceManager();
			_updateDialogsVisibility = action;
			_solvarix = Core.Model.Model.Instance.ApplicationManager.iSolvarix;
			_toastManager = DependencyManager.Get<IToastManager>();
			_diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();

            _translationManager = DependencyManager.Get<ITranslationManager>();
        }
		#endregion

		#region Methods
		/// <summary>
		/// The on-create view handler
		/// </summary>
		/// <param name="inflater"></param>
		/// <param name="container"></param>
		/// <param name="savedInstanceState"></param>
		/// <returns>The view</returns>
		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The base view is replaced at once by the inflated layout, which is what the rest of
			// the dialog searches.
			_root = base.OnCreateView(inflater, container, savedInstanceState);
			_root = inflater.Inflate(Resource.Layout.wms_user_dialog, container, false);
			Dialog.SetTitle(GetStr(Resource.String.lblwms_usermaps));
			// Initialize looks up controls inside _root, so it must run after the inflate above.
			Initialize();
			// For example, a 1080 x 1920 pixel screen gives a 972 x 1152 window, since the casts
			// truncate.
			Int32 width = (Int32)(Resources.DisplayMetrics.WidthPixels * 0.9);
			Int32 height = (Int32)(Resources.DisplayMetrics.HeightPixels * 0.6);
			Dialog.Window.SetLayout(width, height);
			return _root;
		}

		/// <summary>
		/// Initialize the dialog panel
		/// </summary>
		private void Initialize()
        {
            // If any lookup or wiring throws, the error is logged at Debug level and the later
            // steps in this block are skipped.
            try
            {
				_recyclerView = _root.FindViewById<RecyclerView>(Resource.Id.recyclerViewWMSUser);

				_addUserWMSButton = _root.FindViewById<SolvarixButton>(Resource.Id.buttonAddUserWMS);
				_addUserWMSButton.ButtonFunction = M_buttonbarfunc.MapSelectionOptions_AddWMS;
				_addUserWMSButton.Click += OnButtonClick;

				_editUserWMSButton = _root.FindViewById<SolvarixButton>(Resource.Id.buttonEditUserWMS);
				_editUserWMSButton.ButtonFunction = M_buttonbarfunc.MapSelectionOptions_EditWMS;
				_editUserWMSButton.Click += OnButtonClick;

				_deleteUserWMSButton = _root.FindViewById<SolvarixButton>(Resource.Id.buttonReturnDeleteUserWMS);
                _deleteUserWMSButton.ButtonFunction = M_buttonbarfunc.DeleteWMSUserbtn;
                _deleteUserWMSButton.Click += OnButtonClick;

				// The list is loaded before OK and Cancel are wired, so a failure in loading
				// leaves those two buttons without handlers.
				LoadUserWMSFromDatabase();

				SolvarixButton okButton = _root.FindViewById<SolvarixButton>(Resource.Id.buttonOkUserWMS);
				okButton.ButtonFunction = M_buttonbarfunc.MapSelectionOptions_OK;
				okButton.Click += OnButtonClick;

				SolvarixButton cancelButton = _root.FindViewById<SolvarixButton>(Resource.Id.buttonCancelUserWMS);
				cancelButton.ButtonFunction = M_buttonbarfunc.MapSelectionOptions_Cancel;
				cancelButton.Click += OnButtonClick;
			}
            catch (Exception e)
            {
				_diagnostics.CommonDiagnostics(e, string.Empty, DiagnosticsLevel.Debug);
            }
        }
        
        /// <summary>
        /// Retrieving String Using this method.
        /// </summary>
        /// <param name="stringID"></param>
        /// <returns></returns>
        private string GetStr(int stringID)
        {
            // Resource ids are turned into text through the translation manager rather than
            // through Android resources.
            return _translationManager.GetTranslationFromId(stringID);
        }

        /// <summary>
        /// Reference the strings with our research tool
        /// </summary>
        public override void ReferenceStrings()
		{
		}

		/// <summary>
		/// Sets the enabled state of the buttons and the recyclerview
		/// </summary>
		/// <param name="isHintsEnabled">true if enabled</param>
		private void SetButtonsAndRecyclerViewEnabled(bool isHintsEnabled)
		{
			// Despite the parameter name, this toggles the list and the Add, Edit and Delete
			// buttons; OK and Cancel are left alone.
			_recyclerView.Enabled = isHintsEnabled;
			_addUserWMSButton.Enabled = isHintsEnabled;
			_editUserWMSButton.Enabled = isHintsEnabled;
			_deleteUserWMSButton.Enabled = isHintsEnabled;
		}

		/// <summary>
		/// Disables the controls, loads the user WMS and enables the controls
		/// </summary>
		private void LoadUserWMSFromDatabase()
		{
			// LoadUserWMS runs synchronously, so the controls are disabled only for the length of
			// that call.
			SetButtonsAndRecyclerViewEnabled(false);
			LoadUserWMS();
			SetButtonsAndRecyclerViewEnabled(true);
		}

		/// <summary>
		/// handles button clicks
		/// </summary>
		/// <param name="sender">the clicked button</param>
		/// <param name="e">unimportant</param>
		private void OnButtonClick(object sender, EventArgs e)
		{
			// The cast holds because this handler is only attached to SolvarixButton instances in
			// Initialize.
			var button = (SolvarixButton)sender;

			switch (button.ButtonFunction)
			{
				case M_buttonbarfunc.MapSelectionOptions_OK:
					// When writing the selection fails, the dialog stays open; SelectedMapProvider
					// has already shown a toast.
					if (!SelectedMapProvider())
						return;

					Dismiss();

					if (_updateDialogsVisibility != null)
						_updateDialogsVisibility(true);
					return;
				case M_buttonbarfunc.MapSelectionOptions_AddWMS:
                    // A null provider opens the edit dialog for a new entry; Edit passes the
                    // current selection instead.
                    new WMSUserEditDialog(null, UpdateSelectedWMS).Show(ParentFragmentManager.BeginTransaction(), "AddUserWMS");
					return;
				case M_buttonbarfunc.MapSelectionOptions_EditWMS:
					if (_selectedMapProvider != null)
                        new WMSUserEditDialog(_selectedMapProvider, UpdateSelectedWMS).Show(ParentFragmentManager.BeginTransaction(), "EditUserWMS");
					else
						_solvarix.messx_SimpleWarning(GetStr(Resource.String.msgdlgWarning_Caption),GetStr(Resource.String.msgwms_select));
					return;
				case M_buttonbarfunc.DeleteWMSUserbtn:
					if (_selectedMapProvider != null)
					{
						// The selection is cleared before reloading; LoadUserWMS then picks the
						// active provider or the first entry. If the removed entry was the last
						// one, the list is emptied and the selection stays null.
						_tileServiceManager.RemoveUserMapProvider(_selectedMapProvider);
						_selectedMapProvider = null;
						LoadUserWMS();
					}
					else
						_solvarix.messx_SimpleWarning(GetStr(Resource.String.msgdlgWarning_Caption), GetStr(Resource.String.msgwms_select));
					return;
				// Cancel and any other function close the dialog without touching the manager's
				// selection.
				default:
					Dismiss();
					return;
			}
		}

		/// <summary>
		/// The returned provider is not selected directly; a non-null value only triggers a reload,
		/// which then picks the active provider or the first entry.
		/// </summary>
		private void UpdateSelectedWMS(MapProvider map_provider)
		{
            ReloadUserWMS(map_provider);
		}

        /// <summary>
        /// Loads the user WMS into the list
        /// </summary>
        private void LoadUserWMS()
        {
            // This guards against a call made before Initialize has found the list view.
            if (_recyclerView == null)
                return;

            // Providers whose Type is 0 are left out of this list. If none remain, the adapter is
            // removed so the list shows nothing, and the selection stays as it was.
            var maps = _tileServiceManager.UserMapProviders.Where(x=>x.Type != 0).ToList();

			if (!maps.Any())
			{
				_recyclerView.SetAdapter(null);
                return;
			}

			// FindIndex gives -1 when nothing matches. For example, with entries A, B, C and
			// active name "B", the index is 1; with active name "Z", it falls back to 0.
			int selectedIndex = maps.FindIndex(IsSelectedMapProvider);
            if (selectedIndex < 0 || selectedIndex >= maps.Count)
				selectedIndex = 0;

            // Every reload overwrites the highlight, so an entry clicked before Add or Edit is
            // replaced by the active or first provider.
            _selectedMapProvider = maps[selectedIndex];
            var layoutManager = new LinearLayoutManager(Context);
            var adapter = new SelectionRecyclerViewAdapter<MapProvider>(maps, selectedIndex);
			var dividerItemDecoration = new DividerItemDecoration(_recyclerView.Context, layoutManager.Orientation);

			_recyclerView.SetLayoutManager(layoutManager);
			_recyclerView.SetAdapter(adapter);
			// A fresh adapter is built on each load, so the click handler is attached to the new
			// instance every time.
			adapter.ItemClick += OnItemClick;
			_recyclerView.AddItemDecoration(dividerItemDecoration);
			// This scrolls so that the preselected row is visible when the list opens.
			layoutManager.ScrollToPosition(selectedIndex);
        }

        private void OnItemClick(object sender, int position)
        {
            // Only clicks from the selection adapter are handled; position indexes its Values
            // list.
            if (!(sender is SelectionRecyclerViewAdapter<MapProvider> adapter))
                return;
            _selectedMapProvider = adapter.Values[position];

            // The redraw is posted to the main thread so the list refreshes its rows after the
            // selection changes.
            MainThread.BeginInvokeOnMainThread(() => adapter.NotifyDataSetChanged());
        }

        private void ReloadUserWMS(MapProvider map_provider)
        {
            if (map_provider == null)
                return;

            LoadUserWMS();
        }

		private bool SelectedMapProvider()
		{
            try
            {
                // With an empty list the selection is null, so the manager is left unchanged and
                // the method still returns true, which lets OK close the dialog.
                if (_selectedMapProvider != null)
                    _tileServiceManager.SelectedMapProvider = _selectedMapProvider;
            }
            catch (Exception e)
            {
                // It returns false after the toast and log, which keeps the dialog open.
                _toastManager.ShowToastShort(GetStr(Resource.String.msgErrorWFS), ToastType.Info);
				_diagnostics.CommonDiagnostics(e, string.Empty, DiagnosticsLevel.Debug);
				return false;
            }
            return true;
        }

		/// <summary>
		/// Determines whether the map provider is the selected map provider
		/// </summary>
		/// <param name="wms">map provider to check</param>
		/// <returns>true if its a selected map</returns>
		bool IsSelectedMapProvider(MapProvider wms)
		{
			// Matching is by Name with ordinal comparison; if several entries share a name,
			// FindIndex takes the first.
			return string.Equals(wms.Name, _tileServiceManager.SelectedMapProvider.Name);
		}
		#endregion
	}
}
