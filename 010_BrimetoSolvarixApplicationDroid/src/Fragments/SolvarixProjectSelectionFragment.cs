/*
 * Shows the project list in a swipe-to-refresh recycler view backed by a view model that is
 * created with the view, and passes the view model's property changes on to the host as two
 * events. Pulling to refresh starts a sync unless one is already running, and the refresh spinner
 * is kept in step with the sync flag. A project id returned from another activity is stored and
 * opened on the next resume, because the view model is only subscribed and resumed there.
 */
using System;
using System.Threading.Tasks;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Content;
using AndroidX.SwipeRefreshLayout.Widget;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using Brimeto.Solvarix.Application.Droid.Activities;
using Brimeto.Solvarix.Application.Droid.Adapter;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage;
using Brimeto.Solvarix.Application.Droid.Dialogs;
using System.ComponentModel;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
	public class SolvarixProjectSelectionFragment : Fragment
	{
		#region Fields

		/// <summary>
		/// Lives from OnCreateView until OnDestroyView sets it to null; the recycler adapter is
		/// built over this same instance.
		/// </summary>
		private SolvarixProjectSelectionViewModel viewModel;
		/// <summary>
		/// Set by OnActivityResult, then consumed and cleared by the next OnResume.
		/// </summary>
		private Guid? projectToOpen;

		[InjectView(2131232226)]
		private SwipeRefreshLayout swipeRefreshLayout;

		[InjectView(2131232101)]
		private RecyclerView recyclerView;

		private SolvarixProjectSelectionRecyclerAdapter recyclerAdapter;
		#endregion

		#region Override from Fragment

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View rootView = inflater.Inflate(2131427484, container, false);
			Cheeseknife.Inject(this, rootView);

			swipeRefreshLayout.Refresh += Refresh;

			viewModel = new SolvarixProjectSelectionViewModel();
			var layoutManager = new LinearLayoutManager(Activity);
			recyclerAdapter = new SolvarixProjectSelectionRecyclerAdapter(viewModel);
			recyclerView.SetAdapter(recyclerAdapter);
			recyclerView.SetLayoutManager(layoutManager);

			return rootView;
		}

		public override void OnActivityResult(int requestCode, [GeneratedEnum] Android.App.Result resultCode, Intent data)
		{
			// Results that are not Ok are dropped here and are not passed to the base class
			// either.
			if (resultCode != Android.App.Result.Ok)
				return;


			if (requestCode == 154)
			{
				// Cleared first so an id that cannot be parsed leaves nothing pending; that case
				// then falls through to the base handler.
				projectToOpen = null;
				var id = data.GetStringExtra(ProjectDetailActivity.SOLVARIX_PROJECT_ID);
				if (Guid.TryParse(id, out var parsedId))
				{
					projectToOpen = parsedId;
					return;
				}
			}

			base.OnActivityResult(requestCode, resultCode, data);
		}

		private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (string.Equals(e.PropertyName, nameof(viewModel.SynchronizationInProgress)))
			{
				OnSolvarixProjectsSynchronization(viewModel.SynchronizationInProgress);

				// Writes only when the values differ, and posts the write to the main thread
				// because this handler is not assumed to run there.
				if (viewModel.SynchronizationInProgress != swipeRefreshLayout.Refreshing)
					MainThread.BeginInvokeOnMainThread(()=> swipeRefreshLayout.Refreshing = viewModel.SynchronizationInProgress);
			}
			if (string.Equals(e.PropertyName, nameof(viewModel.SolvarixSubscription)))
				OnSolvarixSubscriptionChanged(viewModel.SolvarixSubscription);
		}

		private void Refresh(object sender, EventArgs e)
		{
			// A pull during a running sync does nothing more; the spinner stays tied to the sync
			// flag through ViewModel_PropertyChanged.
			if (viewModel.SynchronizationInProgress)
				return;

			viewModel.SyncNow();
		}

		public override void OnResume()
		{
			// Removed before adding so repeated resumes keep a single subscription; it is
			// removed again in OnDestroyView before the view model is dropped.
			viewModel.PropertyChanged -= ViewModel_PropertyChanged;
			viewModel.PropertyChanged += ViewModel_PropertyChanged;
			viewModel.Resume();

			base.OnResume();

			if (projectToOpen.HasValue)
			{
				var projectId = projectToOpen.Value;
				// The id is copied to a local before the field is cleared, so the background task
				// opens the right project and the field is free for the next result.
				Task.Run(() => viewModel.OpenSolvarixProject(projectId));
				projectToOpen = null;
			}
		}

		public override void OnDestroyView()
		{
			if (recyclerAdapter != null)
			{
				// The view holders are released before the subscription and the view model they
				// were built over are dropped.
				recyclerAdapter.DestroyViewHolders();
			}

			viewModel.PropertyChanged -= ViewModel_PropertyChanged;
			Cheeseknife.Reset(this);
			viewModel = null;

			base.OnDestroyView();
		}

		public void HandleSearchText(string text)
		{
			viewModel.FilterText = text;
		}

		[InjectOnClick(2131231731)]
		private void OnFABClicked(object sender, EventArgs e)
		{
			viewModel.AddProjectCommand.Execute(null);
		}
		#endregion

		/// <summary>
		/// Raised with the new sync flag each time the view model reports that
		/// SynchronizationInProgress changed.
		/// </summary>
		public event EventHandler<bool> SolvarixProjectsSynchronization;

		private void OnSolvarixProjectsSynchronization(bool synchronising)
		{
			if (SolvarixProjectsSynchronization is null)
				return;

			SolvarixProjectsSynchronization(this, synchronising);
		}

		public event EventHandler<LicensingFlavor> SolvarixSubscriptionChanged;

		private void OnSolvarixSubscriptionChanged(LicensingFlavor solvarixSubscription)
		{
			if (SolvarixSubscriptionChanged is null)
				return;

			SolvarixSubscriptionChanged(this, solvarixSubscription);
		}
	}
}
