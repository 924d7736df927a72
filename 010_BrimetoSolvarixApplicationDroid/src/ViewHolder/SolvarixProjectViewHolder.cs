/*
 * A RecyclerView row that shows one project view model: its name and group, a progress bar, a
 * sync-state icon or spinner, a thumbnail and a last-modified note. Setting
 * SolvarixProjectViewModel moves the PropertyChanged subscription to the new model and replays the
 * handler for a fixed list of property names, so the row shows the model's current values. Later
 * changes go through OnPropertyChanged to a small updater per property. Most view changes are
 * posted to the main thread, but ProcessingProgress is written on whatever thread raised the
 * event. Views are injected in the constructor before any handler touches them. Plain clicks run
 * the select command, and long clicks or image taps run the details command.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;

using AndroidX.DrawerLayout.Widget;
using AndroidX.RecyclerView.Widget;
using Brimeto.Solvarix.Application.Droid.Helper;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage;
using System;
using System.ComponentModel;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid.ViewHolder
{
    /// <summary>
    /// SolvarixProjectViewHolder
    /// </summary>
    public class SolvarixProjectViewHolder : RecyclerView.ViewHolder
    {
        #region FIELDS
        /// <summary>
        /// DataContext
        /// </summary>
        private SolvarixProjectViewModel dataContext;

        /// <summary>
        /// The project this row shows. Binding a new one moves the change subscription to it and
        /// pushes its current values at once, because PropertyChanged reports only later changes.
        /// </summary>
        public SolvarixProjectViewModel SolvarixProjectViewModel
        {
            get => dataContext;
            set
            {
                // Unsubscribe before switching models, so that a recycled row no longer receives
                // changes from the project it showed before.
                if (dataContext != null)
                    dataContext.PropertyChanged -= OnPropertyChanged;

                dataContext = value;
                // A null value only drops the subscription; the views keep showing the previous
                // project's values.
                if (dataContext == null)
                    return;

                dataContext.PropertyChanged += OnPropertyChanged;
                // This hides the overdue text first; replaying LastModified below shows it again
                // when the model has a non-empty LastModifiedText.
                InintializeViewHoledr();
                // ProjectGroupName is not in this list, but replaying Name refreshes it too,
                // because the Name case writes both text views.
                foreach (var name in new[] { nameof(dataContext.Name), nameof(dataContext.CurrentProgressType), nameof(dataContext.ProcessingProgress), nameof(dataContext.SyncStatus), nameof(dataContext.ThumbnailData), nameof(dataContext.LastModified) })
                    OnPropertyChanged(dataContext, new PropertyChangedEventArgs(name));
            }
        }
        #endregion
        #region UI_OBJECTS
        /// <summary>
        /// ToDoImageView
        /// </summary>
        [InjectView(Resource.Id.ToDoImageView)]
        private ImageView ToDoImageView { get; set; }
        /// <summary>
        /// BackgroundImageView
        /// </summary>
        [InjectView(Resource.Id.BackgroundImageView)]
        private ImageView BackgroundImageView { get; set; }
        /// <summary>
        /// SpinnerProgressBar
        /// </summary>
        [InjectView(Resource.Id.SpinnerProgressBar)]
        private ProgressBar SpinnerProgressBar { get; set; }
        /// <summary>
        /// ToDoFileNameText
        /// </summary>
        [InjectView(Resource.Id.ToDoFileNameText)]
        private TextView ToDoFileNameText { get; set; }
        /// <summary>
        /// ToDoGroupNameText
        /// </summary>
        [InjectView(Resource.Id.ToDoGroupNameText)]
        private TextView ToDoGroupNameText { get; set; }
        /// <summary>
        /// ToDoOverDueText
        /// </summary>
        [InjectView(Resource.Id.ToDoOverDueText)]
        private TextView ToDoOverDueText { get; set; }
        /// <summary>
        /// HorizontalProgressBar
        /// </summary>
        [InjectView(Resource.Id.HorizontalProgressBar)]
        private ProgressBar HorizontalProgressBar { get; set; }

        /// <summary>
        /// Cleanup thumbnail bitmaps to prevent memory leaks
        /// </summary>
        public void CleanupBitmaps()
        {
            // Only the main thumbnail view is cleared here; the drawable is detached before it is
            // disposed, so the view does not keep a disposed object.
            var drawable = ToDoImageView.Drawable;
            if (drawable != null)
            {
                ToDoImageView.SetImageURI(null);
                drawable.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// Initialize SolvarixProjectViewHolder
        /// </summary>
        /// <param name="itemView">ItemView</param>
        public SolvarixProjectViewHolder(View itemView) : base(itemView)
        {

            Cheeseknife.Inject(this, itemView);

            // The LongClick event takes the View.LongClickEventArgs overload of Onclick, so long
            // presses on the image or the row run the details command.
            ToDoImageView.LongClick += Onclick;

            itemView.LongClick += Onclick;
            // Click takes the EventArgs overload, so a plain tap on the row runs the select
            // command.
            itemView.Click += Onclick;
        }

        /// <summary>
        /// Handles property changes of the project view model
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">PropertyChangedEventArgs</param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes from any sender that is not a SolvarixProjectViewModel are ignored.
            var solvarixProject = sender as SolvarixProjectViewModel;
            if (solvarixProject is null)
            {
                return;
            }

            switch (e.PropertyName)
            {
                // Both cases fall through to one update, so a change to either the name or the
                // group name rewrites both text views.
                case nameof(solvarixProject.Name):
                case nameof(solvarixProject.ProjectGroupName):
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        if (ToDoFileNameText is not null)
                        {
                            ToDoFileNameText.Text = solvarixProject.Name;
                        }
                        if (ToDoGroupNameText is not null)
                        {
                            ToDoGroupNameText.Text = solvarixProject.ProjectGroupName;
                        }
                    });
                    break;
                case nameof(solvarixProject.CurrentProgressType):
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        if (HorizontalProgressBar is not null)
                        {
                            // The bar is shown for every progress type except None. For example,
                            // None gives Gone and any other value gives Visible.
                            HorizontalProgressBar.Visibility = solvarixProject.CurrentProgressType != Core.Utils.Enums.CurrentProgressType.None ? ViewStates.Visible : ViewStates.Gone;
                        }
                    });
                    break;
                case nameof(solvarixProject.ProcessingProgress):
                    // Unlike the neighbouring cases, this write is not posted to the main thread.
                    if (HorizontalProgressBar is not null)
                    {
                        HorizontalProgressBar.Progress = solvarixProject.ProcessingProgress;
                    }
                    break;
                case nameof(solvarixProject.SyncStatus):
                    // Fetching shows the spinner, and every other status chooses an icon or hides
                    // both indicators.
                    UpdateSyncStatus(solvarixProject.SyncStatus);
                    break;
                case nameof(solvarixProject.ThumbnailData):
                    // The thumbnail is reloaded from the bound model's ThumbnailData, not from the
                    // sender.
                    LoadImage();
                    break;
                case nameof(solvarixProject.LastModified):
                    UpdateOverdueText(solvarixProject);
                    break;
            }
        }

        /// <summary>
        /// Initialize ViewHolder
        /// </summary>
        public void InintializeViewHoledr()
        {
            // Called on every bind, so a recycled row does not show the overdue note left from its
            // previous project.
            if (ToDoOverDueText is not null)
            {
                ToDoOverDueText.Visibility = ViewStates.Gone;
            }
           
        }

        /// <summary>
        /// Initialize UI
        /// </summary>
        /// <param name="solvarixProject">SolvarixProject</param>
        private void UpdateOverdueText(SolvarixProjectViewModel solvarixProject)
        {
            // A null or empty text gives Gone; any other text makes the field Visible with that
            // text.
            string text = solvarixProject.LastModifiedText;
            if (ToDoOverDueText is not null)
            {
                ToDoOverDueText.Visibility = this.ShowOverdue(!string.IsNullOrEmpty(text));
                ToDoOverDueText.Text = text;
            }
        }

        /// <summary>
        /// OnOnClick
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">EventArgs</param>
        private void Onclick(object sender, EventArgs e)
        {
            // The guard covers taps on a row that is not bound to a model.
            if(this.dataContext == null) return;

            // The command is executed with no parameter; the bound model itself identifies the
            // project.
            this.dataContext.SelectSolvarixProjectCommand.Execute(null);
            
        }
        /// <summary>
        /// Onclick longclick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Onclick(object sender, View.LongClickEventArgs e)
        {
            if (this.dataContext == null) return;

            dataContext.DetailsSolvarixProjectCommand.Execute(null);
        }

        /// <summary>
        /// OnClickToDoImageView
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">args</param>
        [InjectOnClick(Resource.Id.ToDoImageView)]
        public void OnClickTodoImageView(Object sender, EventArgs args)
        {
            // Does the same as a long click: an image tap also opens the details command.
            if (this.dataContext == null) return;

            this.dataContext.DetailsSolvarixProjectCommand.Execute(null);
        }

        private void UpdateSyncStatus(SyncStatus syncStatus)
        {
            if (syncStatus == SyncStatus.Fetching)
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    SpinnerProgressBar.Visibility = ViewStates.Visible;
                    BackgroundImageView.Visibility = ViewStates.Gone;
                });
            }
            else
            {
                // For example, ClientNewer yields ic_pending, which is shown in place of the
                // spinner. A status with no mapped image hides both the spinner and the icon.
                var syncStateImage = GetSyncStateImage(syncStatus);

                if (syncStateImage.HasValue)
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        SpinnerProgressBar.Visibility = ViewStates.Gone;
                        BackgroundImageView.SetImageResource(syncStateImage.Value);
                        BackgroundImageView.Visibility = ViewStates.Visible;
                    });
                }
                else
                {
                    // Both indicators are hidden, so the row shows neither a spinner nor an icon
                    // for this status.
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        SpinnerProgressBar.Visibility = ViewStates.Gone;
                        BackgroundImageView.Visibility = ViewStates.Gone;
                    });
                }
            }
        }

        /// <summary>
        /// Returns a drawable id for the sync state. ClientOnly maps to local, ClientNewer maps to
        /// pending, and ServerOnly and Synchronized both map to cloud. Any other status gives null.
        /// </summary>
        private int? GetSyncStateImage(SyncStatus syncStatus) 
        {
            switch (syncStatus)
            {
                case SyncStatus.ClientOnly:
                    return Resource.Drawable.ic_local;
                case SyncStatus.ClientNewer:
                    return Resource.Drawable.ic_pending;
                case SyncStatus.ServerOnly:
                case SyncStatus.Synchronized:
                    return Resource.Drawable.ic_cloud;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Maps true to Visible and false to Gone, so hidden text takes no layout space.
        /// </summary>
        private ViewStates ShowOverdue(bool showOverdue)
        {
            if (showOverdue)
            {
                return ViewStates.Visible;
            }
            else
            {
                return ViewStates.Gone;
            }
        }
        private void LoadImage()
        {
            // The default background is always posted first. When thumbnail data exists, the later
            // post replaces it, because posts run in the order they were queued.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Release the previous image before showing the default one
                var drawable = ToDoImageView.Drawable;
                if (drawable != null)
                {
                    // The current drawable is detached before Dispose, so the view never draws a
                    // disposed object.
                    ToDoImageView.SetImageResource(0);
                    drawable.Dispose();
                }
                // Projects with no thumbnail data keep this background.
                ToDoImageView.SetImageResource(Resource.Drawable.brimeto_background);
            });

            // The byte array is decoded on the calling thread, outside the main-thread post. Only
            // the swap of the image runs on the main thread.
            if (this.dataContext?.ThumbnailData != null)
            {
                var imageBitmap = BitmapFactory.DecodeByteArray(dataContext.ThumbnailData, 0, dataContext.ThumbnailData.Length);

                MainThread.BeginInvokeOnMainThread(() =>
                {
                    // Release the previous image before showing the thumbnail
                    var drawable = ToDoImageView.Drawable;
                    if (drawable != null)
                    {
                        // Like the earlier post, this detaches the default background before
                        // disposing it and showing the decoded bitmap.
                        ToDoImageView.SetImageBitmap(null);
                        drawable.Dispose();
                    }
                    ToDoImageView.SetImageBitmap(imageBitmap);
                });
            }
        }
    }
}
