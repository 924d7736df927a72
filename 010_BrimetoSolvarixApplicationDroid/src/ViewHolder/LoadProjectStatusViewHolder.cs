/*
 * Binds one loading step's view model to a list row that shows a title, a progress bar and
 * finished or error icons. Assigning LoadProjectStepViewModel moves the PropertyChanged
 * subscription from the old model to the new one and pushes the new model's current status, title
 * and progress into the views at once. Later change events are routed by property name to typed
 * overloads that each update one part of the row. The views are bound in the constructor, so they
 * exist before any model is assigned.
 */
using System.ComponentModel;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;
using Brimeto.Solvarix.Application.ViewModels.ProjectLoadingPage;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.TypesAndEnums;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid.ViewHolder
{
    public class LoadProjectStatusViewHolder : RecyclerView.ViewHolder
    {
        private ProjectLoadingStepViewModel _loadProjectStepViewModel;

        public ProjectLoadingStepViewModel LoadProjectStepViewModel
        { 
            set
            {
                // Without this unsubscribe, a previously assigned model would keep changing this
                // row's views.
                if (_loadProjectStepViewModel != null)
                {
                    _loadProjectStepViewModel.PropertyChanged -= OnPropertyChanged;
                }
                _loadProjectStepViewModel = value;
                if (_loadProjectStepViewModel != null)
                {
                    _loadProjectStepViewModel.PropertyChanged += OnPropertyChanged;

                    // The event only reports later changes, so the current values are copied into
                    // the views here.
                    OnPropertyChanged(_loadProjectStepViewModel.LoadProjectStepStatus);

                    OnPropertyChanged(_loadProjectStepViewModel.Title);

                    OnPropertyChanged(_loadProjectStepViewModel.Progress);
                }
            }
        }

        [InjectView(Resource.Id.check_iv)]
        private ImageView CheckImageView { get; set; }
        [InjectView(Resource.Id.progressBar)]
        private ProgressBar StepProgressBar { get; set; }
        [InjectView(Resource.Id.error_iv)]
        private ImageView ErrorImageView { get; set; }
        [InjectView(Resource.Id.title)]
        private TextView TitleTextView { get; set; }
        public LoadProjectStatusViewHolder(View itemView) : base(itemView)
        {
            // Fills the InjectView-marked properties from itemView; the OnPropertyChanged
            // overloads rely on these being set.
            Cheeseknife.Inject(this, itemView);
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var model = sender as ProjectLoadingStepViewModel;
            if (model == null)
                return;

            // Property names other than these three are ignored.
            switch (e.PropertyName)
            {
                case nameof(model.LoadProjectStepStatus):

                    OnPropertyChanged(model.LoadProjectStepStatus);

                    break;
                case nameof(model.Title):

                    OnPropertyChanged(model.Title);

                    break;
                case nameof(model.Progress):

                    OnPropertyChanged(model.Progress);

                    break;
            }
        }

        private void OnPropertyChanged(string title)
        {
            // The returned task is not awaited, so the title change is queued for the UI thread
            // and this method returns before it runs.
            MainThread.InvokeOnMainThreadAsync(() =>
            {
                TitleTextView.Text = title;
            });

        }
        private void OnPropertyChanged(LoadProjectStepStatus status)
        {
            MainThread.InvokeOnMainThreadAsync(() =>
            {
                // Exactly one of the three indicators is visible for Finished, InProgress or
                // Error; any other status hides all three.
                CheckImageView.Visibility = status == LoadProjectStepStatus.Finished ?
                    ViewStates.Visible : ViewStates.Gone;
                StepProgressBar.Visibility = status == LoadProjectStepStatus.InProgress ?
                ViewStates.Visible : ViewStates.Gone;
                ErrorImageView.Visibility = status == LoadProjectStepStatus.Error ?
                ViewStates.Visible : ViewStates.Gone;
            });

        }
        /// <summary>
        /// Unlike the title and status overloads, this one updates the bar on the caller's thread
        /// without main-thread dispatch. A null progress makes the bar indeterminate and leaves
        /// Progress unchanged; a value such as 40 makes it determinate and sets Progress to 40.
        /// </summary>
        private void OnPropertyChanged(int? progress)
        {
            if (!progress.HasValue)
            {
                StepProgressBar.Indeterminate = true;

                return;
            }
            else
            {
                StepProgressBar.Indeterminate = false;
            }

            StepProgressBar.Progress = progress.Value;
        }
    }
}
