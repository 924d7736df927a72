/*
 * Opens an editor for a single node. Launch packs the node id and type into the intent, and
 * OnCreate copies them into the view model. OnCreate then picks a GNSS or free-node display
 * fragment and hosts it as the only page of a view pager. The save button asks that fragment to
 * save, and only on success marks the node changed. Finish then returns Ok with the id and code to
 * the caller, or Canceled otherwise. Notification events are subscribed only between OnResume and
 * OnPause.
 */
using System.Collections.Generic;

using Android.OS;
using Android.App;
using AndroidX.Fragment.App;
using Android.Content;
using Android.Views;
using AndroidX.ViewPager.Widget;
using Android.Widget;

using Xamarin.Essentials;


using Brimeto.Solvarix.Tools;

using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using NodeType = Brimeto.Solvarix.Storage.Core.Types.PointType;

using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.Droid.Fragments;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using Brimeto.Solvarix.Application.Droid.Helper.Adapter;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Application.ViewModels.NodeEdit;
using Brimeto.Solvarix.Core.Model.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Activities
{
    [Activity(Theme = "@style/AppTheme", ConfigurationChanges = Android.Content.PM.ConfigChanges.KeyboardHidden | Android.Content.PM.ConfigChanges.ScreenSize | Android.Content.PM.ConfigChanges.Orientation, WindowSoftInputMode = SoftInput.AdjustResize | SoftInput.StateVisible, HardwareAccelerated = false)]
    public class NodeEditActivity : SolvarixActivity
    {
        [InjectView(Resource.Id.vpBase)] private ViewPager viewpager;

        private NodeValuesDisplayFragment fDisplayCoordKeypad;
        private FragmentPagerAdapter fAdapter;
        private NodeEditViewModel viewModel;

        private static readonly string NODE_ID = "NODE_ID";
        private static readonly string NODE_TYPE = "NODE_TYPE";

        /// <summary>
        /// The default arguments match the fallbacks OnCreate uses when the extras are missing, so
        /// a bare Launch(activity) and an intent without extras produce the same node id and type.
        /// </summary>
        public static void Launch(Activity activity, int nodeId = -1, int pointType = (int)NodeType.FreeNode)
        {
            Intent callNodeEdit = new Intent(activity, typeof(NodeEditActivity));
            callNodeEdit.PutExtra(NODE_ID, nodeId);
            callNodeEdit.PutExtra(NODE_TYPE, pointType);

            activity.StartActivity(callNodeEdit);
        }

        /// <summary>
        /// The view model is built here, before any lifecycle callback, so OnCreate can write the
        /// intent values into it straight away.
        /// </summary>
        public NodeEditActivity() :
            base()
        {
            _intaface = DependencyManager.Get<ISolvarix>();
            viewModel = new NodeEditViewModel();
        }

        #region OnCreate, OnStart, OnResume

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            SetContentView(Resource.Layout.activity_node_edit);

            // This must come after SetContentView because the injected viewpager field is looked
            // up in the inflated layout; run earlier, viewpager stays null and the Adapter
            // assignment below fails.
            Cheeseknife.Inject(this);

            // on call activity starting points, client id/type need to be transmitted !!
            if (Intent != null)
            {
                viewModel.NodeId = Intent.GetIntExtra(NODE_ID, -1);
                viewModel.NodeType = Intent.GetIntExtra(NODE_TYPE, (int)NodeType.FreeNode);
            }

            if (Resources != null)
                Title = Resources.GetString(Resource.String.Title_NodeEdit);

            if (ActionBar != null)
                ActionBar.DisplayOptions = ActionBarDisplayOptions.ShowTitle;

            // For example, NodeType GNSS_Boundary falls through to the GNSS fragment, while
            // FreeNode and every other value, including an unknown one, get the free-node
            // fragment.
            switch (viewModel.NodeType)
            {
                case (int)NodeType.GNSS:
                case (int)NodeType.GNSS_Boundary:
                    fDisplayCoordKeypad = new NodeValuesDisplayFragmentGnssNode(viewModel.NodeId);
                    break;
                default:
                    fDisplayCoordKeypad = new NodeValuesDisplayFragmentFreeNode(viewModel.NodeId);
                    break;
            }

            // The pager holds exactly one page, so fDisplayCoordKeypad is always the fragment that
            // ivSave_OnClick saves through.
            List<SolvarixFragment> fragmentsView = new List<SolvarixFragment>()
            {
                fDisplayCoordKeypad
            };

            fAdapter = new SimpleFragmentPagerAdapter(SupportFragmentManager, fragmentsView);
            viewpager.Adapter = fAdapter;
        }

        protected override void OnResume()
        {
            base.OnResume();

            SolvarixApplication.CurrentActivity = this;

            // Subscribed in OnResume and removed in OnPause, so each resume adds it again.
            _intaface.NotificationEvent += NotificationEventHandler;
        }

        protected override void OnStart()
        {
            base.OnStart();
        }

        protected override void OnPause()
        {
            base.OnPause();
            _intaface.NotificationEvent -= NotificationEventHandler;
        }

        #endregion

        #region Abstract Functions

        public override void ReferenceStrings()
        {
            return;
        }
        #endregion

        #region Method: Finish
        public override void Finish()
        {
            // The view model's Finish runs before the result is built, so NodeChanged, NodeId and
            // Code are read after it.
            viewModel.Finish();

            Result result;
            Intent returnIntent = new Intent();
            
            // go back to map
            if (viewModel.NodeChanged)
            {
                // Only a changed node sends extras back; on Canceled the caller receives an empty
                // intent.
                result = Result.Ok;
                returnIntent.PutExtra("ViewportIsLocked", true);
                returnIntent.PutExtra("NODE_ID", viewModel.NodeId);
                returnIntent.PutExtra("CODE", viewModel.Code);
            }
            else
            {
                result = Result.Canceled;
            }

            SetResult(result, returnIntent);

            // SetResult has already run synchronously, so the result is in place before the posted
            // base.Finish closes the activity on the main thread.
            MainThread.BeginInvokeOnMainThread(base.Finish);
        }

        #endregion

        #region DialogFragment Listener
        #region OnClick
        [InjectOnClick(Resource.Id.ivSave)]
        private void ivSave_OnClick(object sender, System.EventArgs e)
        {
            // When SaveChanges reports failure, the activity stays open and NodeChanged is not
            // set, so the user can correct the values.
            if (!fDisplayCoordKeypad.SaveChanges())
            {
                return;
            }
            viewModel.NodeChanged = true;
            Finish();
        }

        [InjectOnClick(Resource.Id.ivCancel)]
        private void ivCancel_OnClick(object sender, System.EventArgs e)
        {
            // Cancel goes through the same Finish but does not set NodeChanged itself, so the
            // result is Canceled unless the view model already reports a change.
            Finish();
        }
        #endregion
        #endregion
    }
}
