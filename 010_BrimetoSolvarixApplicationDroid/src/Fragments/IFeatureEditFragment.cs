/*
 * Android fragment that lists the escode definitions gathered from the store's feature groups and
 * lets the user mark favorites, copy, edit, delete or add them. RefreshList rebuilds the list from
 * m_solvarix.Store, sorts it by group or by name according to a static flag, and hands it to the
 * list adapter. A row tap opens a ChoiceDialog whose callback dispatches on the chosen index, and
 * the add, copy and edit actions open an IFeatureEditDialog that reports back through
 * RefreshAndUpdateFromDialog. Changes set Modified, and the close button saves through the store
 * only when it is set. OnCreateView must run before RefreshList or ReferenceStrings, because it
 * creates the view, list view and adapter they use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using AndroidX.Fragment.App;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Adapter;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Application.ViewModels;
using Xamarin.Essentials;
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    public class IFeatureEditFragment : SolvarixPropertyFragment
    {
        private readonly IDiagnostics.IDiagnostics m_Diag;
        private readonly INotificationManager m_notificationManager;
        private EditEscodeDefinitionListAdapter m_EscodeListAdapter;
        private ListView m_EscodeListView;
        private readonly ISolvarix m_solvarix;
        /// <summary>
        /// Static, so the chosen sort order is shared by every instance and survives from one
        /// opening of the fragment to the next; true sorts by group, false by name.
        /// </summary>
        private static bool m_ShowCollapseFilter = true;
        private View m_Root = null;

        /// <summary>
        /// Set by a confirmed dialog, a delete or a favorite toggle; cleared only when a save
        /// returns Successful.
        /// </summary>
        public bool Modified { get; private set; } = false;


        /// <summary>
        /// True while the escode worker is coding or its coding GUI is active; it hides the edit
        /// and delete entries in the row menu and is checked again when the choice arrives.
        /// </summary>
        private bool m_EscapeModeActive
        {
            get
            {
                return m_solvarix.EscodeWorker.CodingActive || m_solvarix.EscodeWorker.CodingGUIActive;
            }
        }


        /// <summary>
        /// Resolves the diagnostics, notification and main services once from DependencyManager;
        /// every handler below relies on them being set.
        /// </summary>
        public IFeatureEditFragment()
        {
            m_Diag = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            m_notificationManager = DependencyManager.Get<INotificationManager>();
            m_solvarix = DependencyManager.Get<ISolvarix>(); ;
        }

        /// <summary>
        /// Chains to the parameterless constructor so the services are resolved; Modified starts
        /// false either way.
        /// </summary>
        public IFeatureEditFragment(int callerId) : this()
        {
            Modified = false;
        }

        /// <summary>
        /// Passed as RefreshHandler to each IFeatureEditDialog; a false result means the dialog was
        /// dismissed without changes, so neither the flag nor the list is touched.
        /// </summary>
        private void RefreshAndUpdateFromDialog(bool ok)
        {
            if (!ok)
                return;
            Modified = true;
            RefreshList();
        }

       

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            m_Root = base.OnCreateView(inflater, container, savedInstanceState);


            // Inflated with attachToRoot false; the framework adds the returned view to the
            // container itself.
            m_Root = inflater.Inflate(Brimeto.Solvarix.Application.Droid.Resource.Layout.iFeatureEdit, container, false);

            m_Diag.CommonDiagnostics("Fragment", "IFeature edit started");

            // From here on m_Root is the view returned by StatusAndActionBarPadding, so it is
            // where all later lookups run and what the fragment returns.
            m_Root = StatusAndActionBarPadding(m_Root);

            m_EscodeListView = m_Root.FindViewById<ListView>(Brimeto.Solvarix.Application.Droid.Resource.Id.EscodeListview);
            m_EscodeListView.ItemClick += EscodeListView_ItemClick;
            // The list shows every template of the store's feature groups.
            m_EscodeListAdapter = new EditEscodeDefinitionListAdapter { Activity = Activity, EscodeDefinitionList = new List<EscodeDefinition>() };
            m_EscodeListView.Adapter = m_EscodeListAdapter;
            // Must follow the adapter assignment, since RefreshList writes to the adapter and list
            // view; with an empty store the adapter keeps its empty list.
            RefreshList();

            // Cast to View only to attach the click handler; Clickable is set explicitly so the
            // text view reacts to taps.
            View TextView_FilterAll = (View)m_Root.FindViewById<TextView>(Brimeto.Solvarix.Application.Droid.Resource.Id.TextView_FilterAll);
            TextView_FilterAll.Clickable = true;
            TextView_FilterAll.Click += TextView_FilterAll_Click;

            View TextView_FilterFavorite = (View)m_Root.FindViewById<TextView>(Brimeto.Solvarix.Application.Droid.Resource.Id.TextView_FilterFavorite);
            TextView_FilterFavorite.Clickable = true;
            TextView_FilterFavorite.Click += TextView_FilterFavorite_Click;

            m_Root.FindViewById<Button>(Brimeto.Solvarix.Application.Droid.Resource.Id.Button_Cancel).Click += CancelButton_Click;

            m_Root.FindViewById<Button>(Brimeto.Solvarix.Application.Droid.Resource.Id.EcodeAdd).Click += AddEcodeButtonClick;

            return m_Root;
        }
        


        /// <summary>
        /// Fills the filter texts and buttons with localized strings. It depends on m_Root from
        /// OnCreateView; before that, the lookup on a null root throws and the exception is only
        /// logged.
        /// </summary>
        public override void ReferenceStrings()
        {
            try
            {
                m_Root.FindViewById<TextView>(Brimeto.Solvarix.Application.Droid.Resource.Id.TextView_FilterAll).Text = Resources.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.General_all);
                m_Root.FindViewById<TextView>(Brimeto.Solvarix.Application.Droid.Resource.Id.TextView_FilterFavorite).Text = Resources.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.Filter_Favorite);
                ((TextView)m_Root.FindViewById<Brimeto.Solvarix.Application.GUI.Droid.Buttons.SolvarixButton>(Brimeto.Solvarix.Application.Droid.Resource.Id.EcodeAdd)).Text = Resources.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.General_add);
                ((TextView)m_Root.FindViewById<Brimeto.Solvarix.Application.GUI.Droid.Buttons.SolvarixButton>(Brimeto.Solvarix.Application.Droid.Resource.Id.Button_Cancel)).Text = Resources.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.General_close);
            }
            catch (Exception e)
            {
                m_Diag.CommonDiagnostics(e);
            }
        }


        /// <summary>
        /// Nothing is reloaded on return to this screen; the list is refreshed only by this
        /// fragment's own actions.
        /// </summary>
        public override void BackToScreen()
        {
            //empty
        }


        /// <summary>
        /// Rebuilds the whole list rather than patching it, so favorite, delete and dialog changes
        /// all show after one call.
        /// </summary>
        public void RefreshList()
        {
            // With no feature groups the method returns early and the adapter keeps whatever list
            // it already had.
            if (m_solvarix.Store.FeatureGroupModelList.Any())
            {
                List<EscodeDefinition> AllEscodeDefinitions;

                // The store's list is copied into a new List before building the bank, so later
                // changes to the store's list itself do not alter that sequence.
                AllEscodeDefinitions = new EscodeDefinitionBank(new List<Storage.Core.Model.Feature.FeatureGroupModel>(m_solvarix.Store.FeatureGroupModelList)).AllEscodeDefinitions;

                // Example: after tapping the All filter the flag is false, so entries are ordered
                // with CompareByName; the Favorite filter sets it true and they are ordered with
                // CompareByGroup.
                if (m_ShowCollapseFilter)
                    AllEscodeDefinitions.Sort((l, r) => l.CompareByGroup(r));
                else
                    AllEscodeDefinitions.Sort((l, r) => l.CompareByName(r));

                // The adapter gets the new list reference, which is why every handler reads the
                // adapter's list and checks bounds against its current count.
                m_EscodeListAdapter.EscodeDefinitionList = AllEscodeDefinitions;
                m_EscodeListView.Invalidate();

                m_Root?.Invalidate();
                // The adapter notification is marshalled to the main thread, since
                // NotifyDataSetChanged touches the ListView.
                MainThread.BeginInvokeOnMainThread(UpdateEscodeList);
            }
        }


        //choice dialog method
        private void ChoiceAlertHandler(int RetVal, ChoiceAlertID AlertID, object Data, object ListPosition)
        {
            // ListPosition carries the row position passed as data when the dialog was shown; it
            // is checked again because the adapter's list may have been replaced while the dialog
            // was open.
            int position = (int)ListPosition;
            if (position < 0 || position >= m_EscodeListAdapter.EscodeDefinitionList.Count)
                return;
            // RetVal is the index into the menu built in EscodeListView_ItemClick. With coding
            // active the menu is favorite, copy, close, so close arrives as 2 and the
            // m_EscapeModeActive guard keeps it from opening the editor; index 3 does not exist in
            // that menu.
            switch (RetVal)
            {
                case 0:
                    Escode_Set_Favorite(position);
                    break;
                case 1:
                    EscodeEdit_Copy(position);
                    break;
                case 2:
                    if (!m_EscapeModeActive)
                        EscodeEdit_Edit(position);
                    break;
                case 3:
                    if (!m_EscapeModeActive)
                        EscodeEdit_Delete(position);
                    break;
                default:
                    break;
            }
        }

        private void EscodeListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // Rows past the end of the current list are ignored, so the lookup below cannot go out
            // of range.
            if (e == null || e.Position >= m_EscodeListAdapter.EscodeDefinitionList.Count)
                return;

            m_Root?.Invalidate();

            List<string> items = new List<string>();
            items.Add(Resources.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.Add_To_Favorite));
            items.Add(Resources.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.General_copy));
            // Edit and delete are offered only when no coding is active; favorite, copy and close
            // are always listed, and close stays last.
            if (!m_EscapeModeActive)
            {
                items.Add(Resources.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.General_edit));
                items.Add(Resources.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.Button_Delete));
            }
            items.Add(Resources.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.General_close));

            EscodeDefinition escodeTemplate = m_EscodeListAdapter.EscodeDefinitionList[e.Position];

            try
            {
                FragmentTransaction ft = ParentFragmentManager.BeginTransaction();
                // The row name is the dialog title and e.Position is the data value that
                // ChoiceAlertHandler casts back to an int.
                new Brimeto.Solvarix.Application.Droid.Dialogs.ChoiceDialog(escodeTemplate.Name, "", items, ChoiceAlertHandler, ChoiceAlertID.IFeatureEdit, e.Position).Show(ft, "ChoiceDialog");
            }
            catch (Exception exx)
            {
                m_Diag.CommonDiagnostics(exx);
            }
        }


        private void TextView_FilterFavorite_Click(object sender, EventArgs e)
        {
            // Returns early when this order is already active, so repeated taps do not rebuild the
            // list.
            if (m_ShowCollapseFilter == true)
                return;

            m_ShowCollapseFilter = true;
            RefreshList();
        }


        private void TextView_FilterAll_Click(object sender, EventArgs e)
        {
            // Same early return as the favorite filter; switching to false changes the sort to
            // by-name.
            if (m_ShowCollapseFilter == false)
                return;

            m_ShowCollapseFilter = false;
            RefreshList();
        }


        private void CancelButton_Click(object sender, EventArgs e)
        {
            // Without changes the screen closes at once and nothing is written to the store.
            if (!Modified)
            {
                Activity.OnBackPressed();
                return;
            }
            m_Diag.CommonEvent("Fragment IFeatureEdit: close and update Template");
            // The screen closes only on Successful; an Updated result shows a toast and keeps the
            // screen open, and any other result stays silently.
            if (SaveChanges() == ProcessFeatureSaveResult.Successful)
                Activity.OnBackPressed();
        }

        public ProcessFeatureSaveResult SaveChanges()
        {
            // Passes null to the store's save; the result decides whether the flag is cleared and
            // whether a toast is shown.
            ProcessFeatureSaveResult result = m_solvarix.Store.SaveFeatureGroupModelList(null);
            switch (result)
            {
                // Only this case clears Modified; after an Updated or UpdatedNeedRestart result
                // the flag stays true, so the next close tries to save again.
                case ProcessFeatureSaveResult.Successful:
                    Modified = false;
                    break;
                case ProcessFeatureSaveResult.Updated:
                case ProcessFeatureSaveResult.UpdatedNeedRestart:
                    m_notificationManager.SendSolvarixNotification(Resources.GetString(Resource.String.Templates_updated), ToastType.Default);
                    break;
            }
            return result;
        }

        private void ShowSaveChangesDialog()
        {
            if (!Modified)
            {
                Activity.OnBackPressed();
                return;
            }
            List<string> items = new List<string>(3);

            items.Add(Resources.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.Save_and_update_this_Template));
            items.Add(Resources.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.Save_and_create_new_Template));
            items.Add(Resources.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.Discard_and_close_this_Template));

            FragmentTransaction ft = ParentFragmentManager.BeginTransaction();
            new ChoiceDialog(Resources.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.Templates_have_changed), string.Empty, items, ChoiceAlert, ChoiceAlertID.IFeatureEdit, null).Show(ft, "ChoiceDialog");
        }

        private void ChoiceAlert(int RetVal, ChoiceAlertID AlertID, object Data)
        {
            try
            {
                FragmentTransaction ft;
                switch (RetVal)
                {
                    case 0:
                        m_Diag.CommonEvent("Fragment IFeatureEdit: close and update Template");
                        switch (m_solvarix.Store.SaveFeatureGroupModelList())
                        {
                            case ProcessFeatureSaveResult.Successful:
                                Modified = false;
                                Activity.OnBackPressed();
                                break;
                            case ProcessFeatureSaveResult.Updated:
                            case ProcessFeatureSaveResult.UpdatedNeedRestart:
                                ShowSaveChangesDialog();
                                m_notificationManager.SendSolvarixNotification(Resources.GetString(Resource.String.Templates_updated), ToastType.Default);
                                break;
                        }

                        break;
                    case 1:
                        m_Diag.CommonEvent("Fragment IFeatureEdit: close and create new Template");
                        ft = ParentFragmentManager.BeginTransaction();
                        new Brimeto.Solvarix.Application.Droid.Dialogs.keypad_text(Resources.GetString(Brimeto.Solvarix.Application.Droid.Resource.String.Escode_Name), "", InputDialog).Show(ft, "keypad_text_dialog");
                        break;
                    default:
                        Modified = false;
                        m_Diag.CommonEvent("Fragment IFeatureEdit: close and discard changes of Template");
                        m_solvarix.Store.RestoreFeatureGroupModelList();
                        Activity.OnBackPressed();
                        break;
                }
            }
            catch (Exception exx)
            {
                m_Diag.CommonDiagnostics(exx);
            }
        }

        private void InputDialog(DialogResult RetVal, object UserInput)
        {
            try
            {
                if (RetVal != DialogResult.OK)
                    return;
                var s = UserInput as string;
                if (string.IsNullOrEmpty(s))
                    return;
                ProcessFeatureSaveResult result = m_solvarix.Store.SaveFeatureGroupModelList(s);

                switch (result)
                {

                    case ProcessFeatureSaveResult.Successful:
                        Modified = false;
                        Activity.OnBackPressed();
                        break;
                    case ProcessFeatureSaveResult.Saved:
                        ShowSaveChangesDialog();
                        m_notificationManager.SendSolvarixNotification(Resources.GetString(Resource.String.Template_save_notification), ToastType.Default);
                        break;
                    case ProcessFeatureSaveResult.Updated:
                    case ProcessFeatureSaveResult.UpdatedNeedRestart:
                        ShowSaveChangesDialog();
                        m_notificationManager.SendSolvarixNotification(Resources.GetString(Resource.String.Templates_updated), ToastType.Default);
                        break;
                }
            }
            catch (Exception exx)
            {
                m_Diag.CommonDiagnostics(exx);
            }
        }

        private void AddEcodeButtonClick(object sender, System.EventArgs e)
        {
            try
            {
                FragmentTransaction ft = ParentFragmentManager.BeginTransaction();
                // Add mode starts from an empty EscodeDefinition with no original, and the dialog
                // calls RefreshAndUpdateFromDialog when it finishes.
                IFeatureEditDialog ACDialog = new IFeatureEditDialog() { Mode = iFeatureACEmode.Add, OriginalEscodeDefinition = null, EscodeDefinition = new EscodeDefinition(), RefreshHandler = RefreshAndUpdateFromDialog };
                ACDialog.Show(ft, "iFeatureEditDialog");
            }
            catch (Exception exx)
            {
                m_Diag.CommonDiagnostics(exx, "Error: GeneralSignalPlus.EScodeEdit_Add");
            }
        }


        //data list view click methods
        private void EscodeEdit_Edit(int position)
        {
            // Bounds and null checks repeat here because the position comes from a dialog
            // callback, not straight from the list.
            if (position < 0 || position >= m_EscodeListAdapter.EscodeDefinitionList.Count)
                return;
            EscodeDefinition OriginalEscodeTemplate = m_EscodeListAdapter.EscodeDefinitionList[position];
            if (OriginalEscodeTemplate is null)
                return;

            try
            {
                FragmentTransaction ft = ParentFragmentManager.BeginTransaction();
                // The dialog receives both the listed original and a new EscodeDefinition built
                // from it, so it can work on the copy and still know which entry it came from.
                IFeatureEditDialog ACDialog = new IFeatureEditDialog() { Mode = iFeatureACEmode.Edit, OriginalEscodeDefinition = OriginalEscodeTemplate, EscodeDefinition = new EscodeDefinition(OriginalEscodeTemplate), RefreshHandler = RefreshAndUpdateFromDialog };
                ACDialog.Show(ft, "iFeatureEditDialog");
            }
            catch (Exception exx)
            {
                m_Diag.CommonDiagnostics(exx, "Error: GeneralSignalPlus.EScodeEdit_Edit");
            }
        }


        private void EscodeEdit_Copy(int position)
        {
            // Same position and null checks as the edit path.
            if (position < 0 || position >= m_EscodeListAdapter.EscodeDefinitionList.Count)
                return;
            EscodeDefinition OriginalEscodeTemplate = m_EscodeListAdapter.EscodeDefinitionList[position];
            if (OriginalEscodeTemplate is null)
                return;
            EscodeDefinition newEscode = new EscodeDefinition(OriginalEscodeTemplate);
            // Example: an entry named Alpha becomes "Alpha " followed by the localized copy
            // string, such as "Alpha Copy".
            newEscode.IFE_ChangeName(OriginalEscodeTemplate.Name + " " + Resources.GetString(Resource.String.General_copy));

            try
            {
                FragmentTransaction ft = ParentFragmentManager.BeginTransaction();
                // Copy mode has no original, like add mode, so the dialog treats the result as a
                // new entry rather than a change to the source.
                IFeatureEditDialog ACDialog = new IFeatureEditDialog() { Mode = iFeatureACEmode.Copy, OriginalEscodeDefinition = null, EscodeDefinition = newEscode, RefreshHandler = RefreshAndUpdateFromDialog };
                ACDialog.Show(ft, "iFeatureEditDialog");
            }
            catch (Exception exx)
            {
                m_Diag.CommonDiagnostics(exx, "Error: GeneralSignalPlus.EScodeEdit_Edit");
            }
        }



        private void EscodeEdit_Delete(int position)
        {
            // Position and null checks as in the other row actions.
            if (position < 0 || position >= m_EscodeListAdapter.EscodeDefinitionList.Count)
                return;
            EscodeDefinition escode = m_EscodeListAdapter.EscodeDefinitionList[position];
            if (escode is null)
                return;
            //enable upper layer of user
            Modified = true;

            // Removal happens at once in the store, found by the entry's group name, without a
            // confirmation step; Modified above makes the close button save it.
            m_solvarix.Store.RemoveFeatureModel(escode.GroupName, escode);

            RefreshList();
        }


        private void Escode_Set_Favorite(int position)
        {
            // Position and null checks as in the other row actions.
            if (position < 0 || position >= m_EscodeListAdapter.EscodeDefinitionList.Count)
                return;
            EscodeDefinition escode = m_EscodeListAdapter.EscodeDefinitionList[position];
            if (escode is null)
                return;

            // Toggles the flag on the listed object itself, so the same entry flips back on a
            // second tap.
            escode.IFE_ChangeFavorite(!escode.Favorite);
            //enable upper layer of user
            Modified = true;

            RefreshList();
        }

        /// <summary>
        /// Posted from RefreshList; the null-conditional call leaves it harmless if the adapter has
        /// not been created.
        /// </summary>
        private void UpdateEscodeList()
        {
            m_EscodeListAdapter?.NotifyDataSetChanged();
        }
    }
}
