/*
 * Shows one GIS record in a hosted fragment and reports back to the screen that opened it. Launch
 * packs the entry status, graphic id, table name, record id and source id into intent extras, and
 * OnCreate reads them back to build the fragment. The fragment's save-required signal switches
 * which save and cancel buttons are visible. Results from screens opened later are routed by
 * request code, either to the fragment or into _bundle. Finish uses _bundle as the base of the
 * result intent and decides between Ok and Canceled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.Fragment.App;
using Newtonsoft.Json;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.GUI.Droid.Buttons;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid.Activities
{
    [Activity(Theme = "@style/SolvarixThemeNoActionBar",
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.KeyboardHidden
        , WindowSoftInputMode = SoftInput.AdjustResize, HardwareAccelerated = false)]
    public class GisDisplayActivity : SolvarixActivity
    {
        /// <summary>
        /// Extra keys written by Launch and read in OnCreate; both sides must use the same strings.
        /// </summary>
        private const string _GIS_ID_ = "GIS_ID";
        private const string _GRAPHIC_ID_ = "GRAPHIC_ID";
        private const string _TABLE_NAME_ = "TABLE_NAME";
        private const string _GIS_ENTRY_STATUS_ = "GIS_ENTRY_STATUS";
        private const string _SOURCE_ID_ = "SOURCE_ID";

        /// <summary>
        /// Request codes that OnActivityResult matches against.
        /// </summary>
        private const int GIS_IMAGE_REQUEST_CODE = 23;
        private const int FRAGMENT_PHOTO_REQUEST_CODE = 103;

        /// <summary>
        /// Launch uses ADD_GIS_RECORD_REQUEST_CODE for AddGis and DELETE_NODES_REQUEST_CODE for
        /// every other status, so the caller can tell the two result kinds apart.
        /// </summary>
        public const int DELETE_NODES_REQUEST_CODE = 32;
        public const int ADD_GIS_RECORD_REQUEST_CODE = 33;

        /// <summary>
        /// Keys of the result extras that Finish writes; CHANGED_GIS_ID is also read from results
        /// that come back with ADD_GIS_RECORD_REQUEST_CODE.
        /// </summary>
        public const string DELETE_NODE_ID_LIST = "DELETE_NODE_ID_LIST";
        public const string REDRAW_GISLABELS = "REDRAW_GISLABELS";
        public const string CHANGED_GIS_ID = "CHANGED_GIS_ID";

        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private readonly INavigationManager _navigationManager;

        /// <summary>
        /// Bound by Cheeseknife.Inject in OnCreate. _ibCancelBottom is bound to ibCancel and
        /// _ibCancel to ibCancelTop.
        /// </summary>
        [InjectView(Resource.Id.ibSave)]
        private SolvarixButton _ibSave;

        [InjectView(Resource.Id.ibCancel)]
        private SolvarixButton _ibCancelBottom;

        [InjectView(Resource.Id.ibCancelTop)]
        private SolvarixButton _ibCancel;

        private GisDisplayFragment _gisDisplayFragment;
        private GisEntryStatus _gisEntryStatus;
        private string _tableName;
        private int _graphicId;
        private string _gisId;
        /// <summary>
        /// Extras kept from an image result and reused by Finish as the start of the result bundle.
        /// </summary>
        private Bundle _bundle;
        private string _sourceGisId;

        /// <summary>
        /// The defaults match the ones OnCreate uses when reading, so a plain call with only a
        /// status gives graphic id -1 and null strings.
        /// </summary>
        public static void Launch(Activity activity, GisEntryStatus gisEntryStatus, int graphicId = -1, string tableName = null, string gisId = null, string sourceGisId = null)
        {
            var intent = new Intent(activity, typeof(GisDisplayActivity));

            intent.PutExtra(_GIS_ENTRY_STATUS_, (int)gisEntryStatus);
            intent.PutExtra(_GRAPHIC_ID_, graphicId);
            intent.PutExtra(_TABLE_NAME_, tableName);
            intent.PutExtra(_GIS_ID_, gisId);
            intent.PutExtra(_SOURCE_ID_, sourceGisId);

            if (gisEntryStatus == GisEntryStatus.AddGis)
            {
                activity.StartActivityForResult(intent, ADD_GIS_RECORD_REQUEST_CODE);
            }
            else
            {
                activity.StartActivityForResult(intent, DELETE_NODES_REQUEST_CODE);
            }
        }

        /// <summary>
        /// Dependencies are resolved at construction, so they are ready before OnCreate runs.
        /// </summary>
        public GisDisplayActivity()
        {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _navigationManager = DependencyManager.Get<INavigationManager>();
            _intaface = DependencyManager.Get<ISolvarix>();
        }

        /// <summary>
        /// The form for the record Launch names: the fragment is built from the extras and shown
        /// in the screen's frame; its data-changed signal shows or hides the save buttons.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_gis_display);
            Cheeseknife.Inject(this);

            // If the status extra is missing, it falls back to NotDefined.
            _gisEntryStatus = (GisEntryStatus)Intent.GetIntExtra(_GIS_ENTRY_STATUS_, (int)GisEntryStatus.NotDefined);
            _graphicId = Intent.GetIntExtra(_GRAPHIC_ID_, -1);
            _tableName = Intent.GetStringExtra(_TABLE_NAME_);
            _gisId = Intent.GetStringExtra(_GIS_ID_);
            _sourceGisId = Intent.GetStringExtra(_SOURCE_ID_);

            _gisDisplayFragment = new GisDisplayFragment(_gisEntryStatus, _graphicId, _tableName, _gisId, _sourceGisId);
            // The fragment passes a bool; see the handler below for how it sets the buttons.
            _gisDisplayFragment.SaveBeforeLeaveRequired += _gisDisplayFragment_InsertRecordCallback;
            // Replace puts the new fragment into the layout's container, in place of whatever was
            // there.
            SupportFragmentManager.BeginTransaction().Replace(Resource.Id.GISdisplayViewFragment, _gisDisplayFragment).Commit();
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            // Any result other than Ok clears the fragment's delete list before the request code
            // is checked, so a later Finish adds no DELETE_NODE_ID_LIST.
            if (resultCode != Result.Ok)
            {
                _gisDisplayFragment.DeleteNodeIdList = null;
                return;
            }

            // Photo results are passed to the fragment with the result code as an int, and base
            // handling is skipped.
            if (requestCode == FRAGMENT_PHOTO_REQUEST_CODE)
            {
                _gisDisplayFragment.OnActivityResult(requestCode, (int)resultCode, data);
                return;
            }

            if (requestCode == GIS_IMAGE_REQUEST_CODE)
            {
                // The GIS definition is looked up by the fragment's Title.
                var gisModel = _intaface.GisMain.GetGisDefinition(_gisDisplayFragment.Title);

                // For a definition whose extended type contains "gnss_photo", when SetFreeNodes is
                // false, the image extras are kept and the screen closes, so Finish returns those
                // extras to the caller.
                if (!string.IsNullOrEmpty(gisModel.ExtendedType) &&
                    gisModel.ExtendedType.Contains("gnss_photo") &&
                    !_intaface.SetFreeNodes)
                {
                    _bundle = data?.Extras;
                    Finish();
                    return;
                }

                // Otherwise the image extras, which may be null, go to the fragment's editor and
                // the screen stays open.
                _gisDisplayFragment.UpdateImageOfGISEditor(data?.Extras);
                return;
            }

            if (requestCode == ADD_GIS_RECORD_REQUEST_CODE)
            {
                // The record id changed by the child screen is passed on so the fragment can
                // update it.
                string changedGisId = data.GetStringExtra(CHANGED_GIS_ID);
                _gisDisplayFragment.UpdateChangedElements(changedGisId);
            }
            // Only results that did not return early above reach the base class.
            base.OnActivityResult(requestCode, resultCode, data);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Registers this activity as the application's current one while it is in the
            // foreground.
            SolvarixApplication.CurrentActivity = this;

            _intaface.NotificationEvent += NotificationEventHandler;
        }

        protected override void OnStart()
        {
            // The handler is added in OnResume and removed in OnPause, so each resume adds it again.
            base.OnStart();
        }

        protected override void OnPause()
        {
            base.OnPause();

            _intaface.NotificationEvent -= NotificationEventHandler;
        }

        private void _gisDisplayFragment_InsertRecordCallback(object sender, bool hasGisRecord)
        {
            // When true, Save and the bottom cancel are shown and the top cancel is hidden; when
            // false, only the top cancel is shown.
            _ibSave.Visibility = hasGisRecord ? ViewStates.Visible : ViewStates.Gone;
            _ibCancel.Visibility = hasGisRecord ? ViewStates.Gone : ViewStates.Visible;
            _ibCancelBottom.Visibility = hasGisRecord ? ViewStates.Visible : ViewStates.Gone;
        }

        public override void ReferenceStrings() { }

        /// <summary>
        /// Builds the result for the opening screen. Result is Ok when nodes were deleted, labels
        /// must be redrawn, or a record was inserted and has a changed record id.
        /// </summary>
        public override void Finish()
        {
            // The fragment is told first, before its delete list, label flag and record model are
            // read.
            _gisDisplayFragment.OnFinish();

            Result resultCode = Result.Canceled;
            Bundle extras = _bundle;
            bool contentsChanged = false;

            if (extras == null)
            {
                extras = new Bundle();
            }

            // When the worker has a feature-end callback set, it is marked as having collected
            // GIS.
            if (_intaface.EscodeWorker.FeatureEndCallback != null)
            {
                _intaface.EscodeWorker.FeatureEndCollecedGIS = true;
            }

            List<int> deleteNodeIdList = _gisDisplayFragment.DeleteNodeIdList;
            if (deleteNodeIdList is not null && deleteNodeIdList.Any())
            {
                contentsChanged = true;
                // For example, a list of 4 and 9 is stored as the JSON text [4,9].
                var jsonString = JsonConvert.SerializeObject(deleteNodeIdList);
                extras.PutString(DELETE_NODE_ID_LIST, jsonString);
            }
            
            if (_gisDisplayFragment.RedrawGISlabels)
            {
                contentsChanged = true;
                extras.PutBoolean(REDRAW_GISLABELS, _gisDisplayFragment.RedrawGISlabels);
            }

            // The changed record id is always sent when present, but it only makes the result Ok
            // in AddGis mode. In other modes the id goes out under a Canceled result unless
            // deletes or label redraws happened.
            if (!string.IsNullOrEmpty(_gisDisplayFragment.GisRecordModel?.SolvarixGuid))
            {
                extras.PutString(CHANGED_GIS_ID, _gisDisplayFragment.GisRecordModel.SolvarixGuid);
                if (_gisEntryStatus == GisEntryStatus.AddGis)
                {
                    contentsChanged = true;
                }
            }
       
            if (contentsChanged)
            {
                resultCode = Result.Ok;
            }

            // The extras are attached even when the result is Canceled.
            Intent intent = new Intent();
            intent.PutExtras(extras);

            SetResult(resultCode, intent);

            // base.Finish is queued on the main thread; calling this.Finish, as OnActivityResult
            // and the buttons do, always builds the result first.
            MainThread.BeginInvokeOnMainThread(base.Finish);
        }

        /// <summary>
        /// Cancel still goes through Finish, so earlier deletes or label changes can still return
        /// Ok.
        /// </summary>
        [InjectOnClick(Resource.Id.ibCancel)]
        private void ibCancel_Click(object sender, EventArgs e)
        {
            Finish();
        }

        [InjectOnClick(Resource.Id.ibCancelTop)]
        private void ibCancelTop_Click(object sender, EventArgs e)
        {
            Finish();
        }

        [InjectOnClick(Resource.Id.ibSave)]
        private void ibSave_Click(object sender, EventArgs e)
        {
            // SaveChanges returning false keeps the screen open.
            if (_gisDisplayFragment.SaveChanges())
            {
                Finish();
            }
        }
    }
}
