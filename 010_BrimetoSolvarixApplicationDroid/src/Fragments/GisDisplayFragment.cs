/*
 * Android fragment that shows one GIS record as a form and writes the edited values back. On
 * resume it loads or creates the record according to the entry status, looks up the table's
 * definition, builds elements from it and hands them to a child DialogListFragment. Field event
 * handlers are hooked while the fragment is resumed and removed on pause. SaveChanges validates
 * the visible elements, rebuilds the record's value list and stores the record either through the
 * current escode or against the graphic. GisDataChanged keeps the view model's change flag and
 * tells subscribers when a save before leaving becomes needed or stops being needed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Views;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.OBVANEX.Dialog.Droid;
using Brimeto.OBVANEX.Elements;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using IDIAGNOSTICS = Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Application.ViewModels.GisManager;
using System.Threading.Tasks;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    public partial class GisDisplayFragment : SolvarixFragment
    {
        /// <summary>
        /// Four distinct request codes, 1 to 4, so each kind of request can be told apart.
        /// </summary>
        public static readonly int Camera_Pic_Request = 1;
        public static readonly int Image_Review_Request = 2;
        public static readonly int Signature_Draw_Request = 3;
        public static readonly int Relationship_Request = 4;

        private const string TAG = "GisDisplayFragment";

        public bool GisRecordDeleted { get; private set; }

        public List<int> DeleteNodeIdList { get; set; }

        private string currentSelectedFormName { get; set; }

        private string SelectedRelationshipColumnName { get; set; }

        public bool RedrawGISlabels { get; set; }

        public GisRecordModel GisRecordModel { get; private set; }

        /// <summary>
        /// Write-only flag whose state lives in the view model. Subscribers are told only when the
        /// value flips: setting true twice in a row raises the event once.
        /// </summary>
        public bool GisDataChanged
        {
            set
            {
                if (value == gisEditViewModel.GisChanged)
                {
                    return; // no change since last call
                }
                gisEditViewModel.GisChanged = value;
                OnSaveBeforeLeaveRequired(gisEditViewModel.GisChanged);
            }
        }

        private readonly IDIAGNOSTICS.IDiagnostics _idiagnostics;
        private readonly INavigationManager _navigationManager;

        private readonly IFolderProvider.IFolderProvider _folderProviderAndroid;
        private readonly ISolvarix _solvarix;
        private readonly GisEntryStatus gisEntryStatus;
        private readonly int graphicId;
        private readonly int noGraphicId = -1;
        private bool isConfigured;
        private string gisId;
        private List<Element> elementsForMainForm;
        private GisDefinitionModel gisDefinitionModel;
        private GisRecordEditViewModel gisEditViewModel;
        private EventHandler<bool> saveBeforeLeaveRequired;
        private DialogListFragment dialogListFragment;

        /// <summary>
        /// Explicit accessors over a private delegate field, so OnSaveBeforeLeaveRequired can
        /// invoke the handlers directly.
        /// </summary>
        public event EventHandler<bool> SaveBeforeLeaveRequired
        {
            add { saveBeforeLeaveRequired += value; }
            remove { saveBeforeLeaveRequired -= value; }
        }

        /// <summary>
        /// Parameterless construction leaves gisEntryStatus at its enum default, graphicId at 0 and
        /// gisId and Title unset. The view model gets no source id.
        /// </summary>
        public GisDisplayFragment()
        {
            _idiagnostics = DependencyManager.Get<IDIAGNOSTICS.IDiagnostics>();
            _navigationManager = DependencyManager.Get<INavigationManager>();
            RedrawGISlabels = false;
            gisEditViewModel = new GisRecordEditViewModel();
            _folderProviderAndroid = DependencyManager.Get<IFolderProvider.IFolderProvider>();
            _solvarix = DependencyManager.Get<ISolvarix>();
        }

        /// <summary>
        /// Title carries the table name. It is later used both to load a new record and to store it
        /// against its graphic.
        /// </summary>
        public GisDisplayFragment(GisEntryStatus gisEntryStatus, int graphicId, string tableName, string gisId, string sourceGisId)
        {
            _idiagnostics = DependencyManager.Get<IDIAGNOSTICS.IDiagnostics>();
            RedrawGISlabels = false;
            this.gisEntryStatus = gisEntryStatus;

            this.gisEditViewModel = new GisRecordEditViewModel { SourceGisId = sourceGisId };

            this.gisId = gisId;
            this.graphicId = graphicId;
            Title = tableName;
            _solvarix = DependencyManager.Get<ISolvarix>();
            _folderProviderAndroid = DependencyManager.Get<IFolderProvider.IFolderProvider>();
            _navigationManager = DependencyManager.Get<INavigationManager>();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The photo field's thumbnail grid cells, in dp (the library leaves them to its host).
            ImageField.ImageGridViewColumnWidth = ImageField.ImageGridViewRowHeight = 44;
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.FragmentLayoutGis, container, false);
            // The child list can be null if the layout lacks it. Every later use checks for that.
            dialogListFragment = ChildFragmentManager.FindFragmentById(Resource.Id.fragment_dialog_list) as DialogListFragment;

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();
            // Reset on every resume.
            isConfigured = false;
            // Fields only exist once screens were built. On a later resume the same fields are
            // kept and only get back the handlers that OnPause removed, so values already entered
            // survive.
            if (dialogListFragment == null || dialogListFragment.Fields == null || !dialogListFragment.Fields.Any())
            {
                initScreens();
            }
            else
            {
                dialogListFragment.Fields.ForEach(this.HookEvents);
            }
        }

        private void initScreens()
        {
            // Statuses from 0 up to AddGisToUnfinishedGraphic load a new record by table name, and
            // EditGis loads an existing one. Any other status loads nothing.
            if (gisEntryStatus >= 0 && gisEntryStatus <= GisEntryStatus.AddGisToUnfinishedGraphic)
            {
                LoadGisRecord(Title, gisEntryStatus);
            }
            else if (gisEntryStatus == GisEntryStatus.EditGis)
            {
                LoadGisRecordModel();
            }

            // Without a model there is no table name to look up a definition, so the form stays
            // empty.
            if (GisRecordModel == null)
            {
                //An error ocurred, we couldn't find the record
                return;
            }

            // The definition must be fetched before building elements, because the elements are
            // derived from it.
            gisDefinitionModel = _solvarix.GisMain.GetGisDefinition(GisRecordModel.TableName);
            elementsForMainForm = GetGisElements();

            if (dialogListFragment != null)
                dialogListFragment.AddElements(elementsForMainForm);

            if (dialogListFragment == null || dialogListFragment.Fields == null)
            {
                return;
            }
            dialogListFragment.Fields.ForEach(this.HookEvents);
        }

        public override void OnPause()
        {
            base.OnPause();
            if (dialogListFragment == null || dialogListFragment.Fields == null)
            {
                return;
            }
            // Removing handlers here pairs with the rehooking in OnResume, so no field is
            // subscribed twice.
            dialogListFragment.Fields.ForEach(this.UnsubscribeFieldEvents);
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        /// <summary>
        /// A record was added or changed from this form (a linked record): the relationship fields
        /// read their linked records again.
        /// </summary>
        public void UpdateChangedElements(string changedGisId)
        {
            // The id is only checked for being present. Every relationship element is refreshed,
            // whichever record changed.
            if (string.IsNullOrEmpty(changedGisId) || elementsForMainForm == null)
            {
                return;
            }
            foreach (var relationshipElement in elementsForMainForm.OfType<RelationshipElement>())
            {
                ((Element)relationshipElement).RaiseValueChanged();
            }
        }

        private void BarcodeElement_Clicked(object sender, EventArgs e)
        {
            InitiateBarcodeSearch(sender);
        }

        /// <summary>
        /// Opens the camera for a new photo of the image field; the photo comes back to the host
        /// activity, which hands it on through UpdateImageOfGISEditor.
        /// </summary>
        private void TakePhoto(ImageElement element)
        {
            // When the record's type includes "gnss_photo", -1 is passed instead of the graphic's
            // last node id.
            bool isBrimetoInternal = HasExtendedType("gnss_photo");
            _navigationManager.ShowCameraPage(isBrimetoInternal, isBrimetoInternal ? -1 : LastGISNodeId(graphicId));
        }

        protected virtual void OnSaveBeforeLeaveRequired(bool requiresSave)
        {
            saveBeforeLeaveRequired?.Invoke(this, requiresSave);
        }

        /// <summary>
        /// Returns false when there are no elements, when a visible required element is empty, or
        /// when anything throws. Hidden elements are neither checked nor saved.
        /// </summary>
        public bool SaveChanges()
        {
            if (elementsForMainForm == null || !elementsForMainForm.Any())
            {
                return false;
            }
            try
            {
                // Commits the value still being typed in the focused field, so it is included in
                // the values read below.
                dialogListFragment.SaveAndClearFocusedField();

                // The value list is rebuilt from scratch on each save.
                GisRecordModel.GisRecordValueList = new List<GisRecordValueModel>();
                foreach (var element in elementsForMainForm.Where(x => x.ShowElement))
                {
                    // Stops at the first empty required element. The list replaced above is then
                    // left holding only the elements before it.
                    if (!CheckRequired(element))
                    {
                        _solvarix.SendNotification(string.Format(Resources.GetString(Resource.String.gis_record_fill_required_field), element.Caption), ToastType.Error); return false;
                    }
                    // The graphic's information values are no record columns; the store adds
                    // them again when it reads the record.
                    else if (!(element is PageElement) && !element.IsGisInformation)
                    {
                        var entryElement = element as EntryElement;
                        if (entryElement != null)
                        {
                            // Saving to history runs in the background without being awaited, so
                            // the record save does not wait for it or depend on it.
                            System.Threading.Tasks.Task.Run(entryElement.SaveValueToHistory);
                        }

                        GisRecordModel.GisRecordValueList.Add(GetGisRecordValueModel(element));
                    }
                }

                // Reached only after every visible element passed the required check.
                UpdateGisRecordModel();

            }
            catch (Exception ex)
            {
                _idiagnostics.CommonDiagnostics(ex, "GISDisplayDialog");
                return false;
            }
            return true;
        }

        private void UpdateGisRecordModel()
        {
            try
            {
                // For an unfinished graphic, the record is attached to the current escode and two
                // points are recorded. The method returns before RedrawGISlabels is set. With no
                // current escode nothing is stored, yet SaveChanges still returns true.
                if (gisEntryStatus == GisEntryStatus.AddGisToUnfinishedGraphic)
                {
                    var escode = _solvarix.EscodeWorker.ESCODE_GetCurrentCode();
                    if (escode == null)
                    {
                        return;
                    }
                    escode.GisRecordModel = GisRecordModel;
                    _solvarix.EscodeWorker.ESCODE_RecordPoint(escoderecordtype.GIS_OffMain_Target, escode.Name);
                    _solvarix.EscodeWorker.ESCODE_RecordPoint(escoderecordtype.GIS_RadMain_Observation, escode.Name);
                    return;
                }

                // A record with a known id is stored with graphic id -1. Otherwise it is stored
                // only when graphicId is 0 or greater. In both cases, including the one that
                // stores nothing, labels are marked for redraw.
                if (!string.IsNullOrEmpty(gisId))
                {
                    _solvarix.GisMain.UpdateGisRecordModelForGraphic(Title, -1, GisRecordModel);
                }
                else
                {
                    if (graphicId >= 0)
                    {
                        _solvarix.GisMain.UpdateGisRecordModelForGraphic(Title, graphicId, GisRecordModel);
                    }
                }
                RedrawGISlabels = true;
            }
            catch (Exception ex)
            {
                // Logged here and rethrown, so SaveChanges catches it and returns false.
                _idiagnostics.CommonDiagnostics(ex, "");
                throw;
            }
        }

        /// <summary>
        /// Elements that are not required always pass. Sketches and signatures need an item with a
        /// non-empty file name, and image fields need at least one item. String values must be
        /// non-empty and any other value must be non-null. A required text field holding "" fails,
        /// while a required numeric field holding 0 passes.
        /// </summary>
        private bool CheckRequired(Element pg)
        {
            if (!pg.Required)
            {
                return true;
            }

            if (pg is SketchElement skElement)
            {
                return (skElement.Item != null) && (!string.IsNullOrEmpty(skElement.Item.FileName));
            }

            if (pg is SignatureElement sgeElement)
            {
                return (sgeElement.Item != null) && (!string.IsNullOrEmpty(sgeElement.Item.FileName));
            }

            if (pg is ImageElement imageElement)
            {
                return imageElement.HasItems;
            }

            if (pg.Value is string strValue)
            {
                return !string.IsNullOrEmpty(strValue);
            }

            return pg.Value != null;
        }
    }
}
