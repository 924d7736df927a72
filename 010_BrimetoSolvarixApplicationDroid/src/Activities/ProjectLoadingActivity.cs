/*
 * Shows a loading screen for one project. Launch passes the project Guid as an intent extra, and
 * OnCreate parses it into the view model. OnCreate then binds a status list adapter to that same
 * view model and starts the view model's Init on a background task. When the view model raises
 * LoadingFinished, a success opens the main activity with the loaded project view model, and the
 * screen closes either way. Back must be pressed twice within two seconds before the view model's
 * launch is cancelled.
 */
using System;
using System.Threading.Tasks;
using AndroidX.RecyclerView.Widget;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using Brimeto.Solvarix.Application.Droid.Adapter;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Application.ViewModels.ProjectLoadingPage;

namespace Brimeto.Solvarix.Application.Droid.Activities
{
	[Activity(Theme = "@style/ThemeMaterial", HardwareAccelerated = true, WindowSoftInputMode = SoftInput.StateHidden, ConfigurationChanges = ( ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize))]
	public class ProjectLoadingActivity : SolvarixActivity
	{

		//Fields
		private static readonly string PROJECT_ID = "SOLVARIX_PROJECT_ID";
		private RecyclerView _statusRecyclerView;
		private ProjectLoadingStatusRecyclerAdapter _adapter;
		private ProjectLoadingViewModel _projectLoadingViewModel;
                
        /// <summary>
        /// Set by the first back press and cleared two seconds later by ResetCloseConfirmed; a
        /// second press while it is set cancels the launch.
        /// </summary>
        private bool closeConfirmed;
        // Properties

        [InjectView(Resource.Id.status_recycler_view)]
		private RecyclerView StatusRecyclerView { get { return _statusRecyclerView; } set { _statusRecyclerView = value; } }

		/// <summary>
		/// Creates one view model per activity instance on first use; the adapter, the background
		/// Init and the finished handler all share it.
		/// </summary>
		private ProjectLoadingViewModel LoadingViewModel {
			get
			{
				if (_projectLoadingViewModel == null)
				{
					_projectLoadingViewModel = new ProjectLoadingViewModel();
				}
				return _projectLoadingViewModel;
			}
		}

		// Methods
		public static void Launch(Activity activity, Guid projectGuid)
		{
			var intent = new Intent(activity, typeof(ProjectLoadingActivity));
			var bundle = new Bundle();
			bundle.PutString(PROJECT_ID, projectGuid.ToString());
			intent.PutExtras(bundle);
			activity.StartActivity(intent);
		}


		protected override void OnCreate(Bundle savedInstanceState)
		{
			// Call super
			base.OnCreate(savedInstanceState);

			// Load UI
			SetContentView(Resource.Layout.activity_project_loading);

			// Initialize Cheeseknife
			Cheeseknife.Inject(this);

			    // A missing or unparseable id throws, so the activity cannot start without a valid
			    // Guid as written by Launch.
			    string projectGuidString = Intent?.Extras?.GetString(PROJECT_ID);
			    if (string.IsNullOrEmpty(projectGuidString) || !Guid.TryParse(projectGuidString, out var projectGuid))
			    {
			        throw new ArgumentException("ProjectLoadingActivity: project id is missing");
			    }

			    // Set before the adapter is built and before Init runs, so both see the chosen
			    // project.
			    LoadingViewModel.ProjectId = projectGuid;

			// Set adapter
			_adapter = new ProjectLoadingStatusRecyclerAdapter(LoadingViewModel);
			var layoutManager = new LinearLayoutManager(this);
			StatusRecyclerView.SetLayoutManager(layoutManager);
			StatusRecyclerView.SetAdapter(_adapter);

			// Start initializing view model
			Task.Run(LoadingViewModel.Init);

			// Handle finished Event
			LoadingViewModel.LoadingFinished += HandleProjectLoadingFinished;
		}

		/// <summary>
		/// Handles the LoadingFinished event of the loading view model.
		/// </summary>
		/// <param name="sender">The sender<see cref="object"/>.</param>
		/// <param name="succeeded">The succeeded<see cref="bool"/>.</param>
		private void HandleProjectLoadingFinished(object sender, bool succeeded)
		{
			if (succeeded)
			{
				MainActivity.Launch(this, LoadingViewModel.SolvarixProjectViewModel);
			}
			// Finish runs on both outcomes, so a failed load also closes this screen.
			Finish();
		}

		protected override void OnResume()
		{
			base.OnResume();
			// Registers this activity as the application's current activity on each resume.
			SolvarixApplication.CurrentActivity = this;
		}

		public override void ReferenceStrings()
		{
		}

		public override void OnBackPressed()
		{
		    HandleCancel();
		}


		private void HandleCancel()
		{
		    if (!closeConfirmed)
		    {
		        closeConfirmed = true;
		        Toast.MakeText(this, "Please click BACK again to cancel opening project", ToastLength.Short).Show();
		        // After 2000 ms the flag resets, so a later single press only shows the toast
		        // again.
		        new Handler().PostDelayed(ResetCloseConfirmed, 2000);
		    }
		    else
		    {
		        LoadingViewModel.CancelLaunch();
		    }
		}
		
		private void ResetCloseConfirmed()
		{
		    closeConfirmed = false;
		}
	}

}
