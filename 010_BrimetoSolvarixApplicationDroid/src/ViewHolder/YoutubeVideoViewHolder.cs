/*
 * Binds a YouTube video view model to a RecyclerView row. Setting YoutubeVideoViewModel moves the
 * PropertyChanged subscription to the new model, starts a background thumbnail download and posts
 * the title, date, new badge and watched styling to the main thread. The constructor passes the
 * row view to Cheeseknife.Inject, and no other code here sets the four private view properties.
 * Later "Watched" changes restyle the row, a click runs the bound model's open command, and
 * CleanupBitmaps releases the shown thumbnail drawable.
 */
namespace Brimeto.Solvarix.Application.Droid.ViewHolder {
    public class YoutubeVideoViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder {
        /// <summary>
        /// The model currently bound. LoadThumbnail and OnItemClick read it, and the download
        /// compares against it before showing a bitmap.
        /// </summary>
        private Brimeto.Solvarix.Application.ViewModels.EntryPage.YoutubeVideoViewModel viewModel;
        private Android.Widget.ImageView thumbnailImageView;
        private Android.Widget.ImageView newBadgeImageView;
        private Android.Widget.TextView titleTextView;
        private Android.Widget.TextView dateTextView;
        public Brimeto.Solvarix.Application.ViewModels.EntryPage.YoutubeVideoViewModel YoutubeVideoViewModel {
            set {
                // Unsubscribing first stops a recycled row from restyling itself on the previous
                // item's Watched changes.
                if (this.viewModel != null) {
                    this.viewModel.PropertyChanged -= this.OnViewModelPropertyChanged;
                    this.viewModel = null;
                }
                this.viewModel = value;
                // Binding null leaves the row unsubscribed, with its old texts, badge and
                // thumbnail still showing.
                if (value == null) {
                    return;
                }
                value.PropertyChanged += this.OnViewModelPropertyChanged;
                // The download runs on a worker thread. By now this.viewModel already equals
                // value, which LoadThumbnail reads.
                global::System.Threading.Tasks.Task.Run(() => this.LoadThumbnail());
                // The captured value is used, not the field. Main-thread posts run in order, so a
                // later rebind's post overwrites these texts.
                global::Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() => {
                    this.TitleTextView.Text = value.Title;
                    this.DateTextView.Text = value.PublishDateTimeString;
                    this.NewBadgeImageView.Visibility = value.New ? global::Android.Views.ViewStates.Visible : global::Android.Views.ViewStates.Gone;
                    this.ApplyWatchedState(value.Watched);
                });
            }
        }
        /// <summary>
        /// Both branches set all three views, so a recycled row never keeps the previous item's
        /// styling. Watched rows get light grey at alpha 150 of 255; other rows get opaque black
        /// text and no thumbnail filter.
        /// </summary>
        private void ApplyWatchedState(bool watched) {
            if (watched) {
                this.DateTextView.SetTextColor(global::Android.Graphics.Color.Argb(150, 200, 200, 200));
                this.TitleTextView.SetTextColor(global::Android.Graphics.Color.Argb(150, 200, 200, 200));
                this.ThumbnailImageView.SetColorFilter(global::Android.Graphics.Color.Argb(150, 200, 200, 200));
                return;
            }
            this.DateTextView.SetTextColor(global::Android.Graphics.Color.Argb(255, 0, 0, 0));
            this.TitleTextView.SetTextColor(global::Android.Graphics.Color.Argb(255, 0, 0, 0));
            this.ThumbnailImageView.SetColorFilter((global::Android.Graphics.ColorFilter)null);
        }
        /// <summary>
        /// Downloads the thumbnail of the model bound at the start; a row rebound meanwhile does
        /// not show it, since the newer model's own load sets the picture.
        /// </summary>
        private void LoadThumbnail() {
            // With no URL, a fixed drawable resource is shown and nothing is downloaded.
            if (string.IsNullOrEmpty(this.viewModel.ThumbnailUrl)) {
                global::Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() => this.ThumbnailImageView.SetImageResource(2131165555));
                return;
            }
            // Without internet access the image is left untouched, so a recycled row keeps the
            // thumbnail it already showed.
            if (global::Xamarin.Essentials.Connectivity.NetworkAccess != global::Xamarin.Essentials.NetworkAccess.Internet) {
                return;
            }
            global::Android.Graphics.Bitmap bitmap = null;
            global::Brimeto.Solvarix.Application.ViewModels.EntryPage.YoutubeVideoViewModel model = this.viewModel;
            using (global::System.Net.WebClient client = new global::System.Net.WebClient()) {
                try {
                    // DownloadData blocks this worker thread. Any exception is swallowed, leaving
                    // bitmap null, so nothing is shown.
                    byte[] data = client.DownloadData(model.ThumbnailUrl);
                    if (data != null && data.Length != 0) {
                        // Data that fails to decode yields no bitmap and is treated like a failed
                        // download.
                        bitmap = global::Android.Graphics.BitmapFactory.DecodeByteArray(data, 0, data.Length);
                    }
                } catch {
                }
            }
            global::Xamarin.Essentials.MainThread.BeginInvokeOnMainThread(() => {
                // Reference comparison. If the row was rebound to model B while A's image
                // downloaded, A's bitmap is dropped and B's own load sets the picture.
                if (bitmap != null && model == this.viewModel) {
                    this.ThumbnailImageView.SetImageBitmap(bitmap);
                }
            });
        }
        [global::Brimeto.Solvarix.Application.Droid.Helper.InjectView(2131231875)]
        private Android.Widget.ImageView ThumbnailImageView {
            get {
                return this.thumbnailImageView;
            }
            set {
                this.thumbnailImageView = value;
            }
        }
        [global::Brimeto.Solvarix.Application.Droid.Helper.InjectView(2131231871)]
        private Android.Widget.ImageView NewBadgeImageView {
            get {
                return this.newBadgeImageView;
            }
            set {
                this.newBadgeImageView = value;
            }
        }
        [global::Brimeto.Solvarix.Application.Droid.Helper.InjectView(2131232290)]
        private Android.Widget.TextView TitleTextView {
            get {
                return this.titleTextView;
            }
            set {
                this.titleTextView = value;
            }
        }
        [global::Brimeto.Solvarix.Application.Droid.Helper.InjectView(2131232289)]
        private Android.Widget.TextView DateTextView {
            get {
                return this.dateTextView;
            }
            set {
                this.dateTextView = value;
            }
        }
        public YoutubeVideoViewHolder(Android.Views.View itemView) : base(itemView) {
            // Injection happens before any binding, because the setter and ApplyWatchedState use
            // the view properties.
            global::Brimeto.Solvarix.Application.Droid.Helper.Cheeseknife.Inject(this, itemView);
            itemView.Click += this.OnItemClick;
        }
        private void OnItemClick(object sender, System.EventArgs e) {
            this.viewModel.OpenYoutubeVideoCommand.Execute(null);
        }
        private void OnViewModelPropertyChanged(object sender, global::System.ComponentModel.PropertyChangedEventArgs e) {
            // Only "Watched" is handled. Title, date or New changes after binding show up only
            // when the model is set again.
            global::Brimeto.Solvarix.Application.ViewModels.EntryPage.YoutubeVideoViewModel videoViewModel = sender as global::Brimeto.Solvarix.Application.ViewModels.EntryPage.YoutubeVideoViewModel;
            if (videoViewModel == null) {
                return;
            }
            if (e.PropertyName == "Watched") {
                this.ApplyWatchedState(videoViewModel.Watched);
            }
        }
        /// <summary>
        /// The drawable is read before the image is cleared with a null URI, then disposed. Does
        /// nothing when no image is set.
        /// </summary>
        public void CleanupBitmaps() {
            Android.Graphics.Drawables.Drawable drawable = this.ThumbnailImageView.Drawable;
            if (drawable == null) {
                return;
            }
            this.ThumbnailImageView.SetImageURI((global::Android.Net.Uri)null);
            drawable.Dispose();
        }
    }
}
