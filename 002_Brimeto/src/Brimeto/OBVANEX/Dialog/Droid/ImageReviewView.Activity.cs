/*
 * Shows one picture in a review activity. CreateIntent puts the title and the resolved path into
 * extras. OnCreate reads those extras and hosts the review fragment. OnResult hands the replaced
 * and deleted flags back to the caller and closes the activity.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace Brimeto.OBVANEX.Dialog.Droid
{
    public partial class ImageReviewView
    {
        /// <summary>
        /// Intent that shows the picture fileName (taken from folder when not a full path) under
        /// the given title.
        /// </summary>
        public static Intent CreateIntent(Context context, string title, string fileName, string folder)
        {
            Intent intent = new Intent(context, typeof(ImageReviewView));
            intent.PutExtra("title", title);
            // For example, "a.jpg" with folder "/data/media" becomes "/data/media/a.jpg". A rooted
            // path, or a null folder, is passed on unchanged.
            intent.PutExtra("filename", System.IO.Path.IsPathRooted(fileName) || folder == null ? fileName : System.IO.Path.Combine(folder, fileName));
            return intent;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            Title = Intent.GetStringExtra("title");
            SupportActionBar?.SetDisplayHomeAsUpEnabled(true);

            // The fragment manager restores the fragment after the activity is recreated, for
            // example after a rotation. The tag check stops a second copy from being added.
            if (SupportFragmentManager.FindFragmentByTag("imageReviewFragment") == null)
            {
                SupportFragmentManager.BeginTransaction()
                    .Add(Android.Resource.Id.Content, ImageReviewFragment.NewInstance(Intent.GetStringExtra("filename")), "imageReviewFragment")
                    .Commit();
            }
        }

        /// <inheritdoc/>
        public void OnResult(bool replaced, bool deleted)
        {
            Intent intent = new Intent();
            intent.PutExtra("replaced", replaced);
            intent.PutExtra("deleted", deleted);
            // The Ok result always carries both flags, and Finish then returns control to the
            // caller.
            SetResult(Result.Ok, intent);
            Finish();
        }
    }
}
