/*
 * Shows an image file in a fragment with Replace and Remove buttons, hosted by an activity whose
 * subclasses differ only in their fixed screen orientation. NewInstance stores the file name in
 * the fragment's arguments. Once the activity exists, the fragment loads a bitmap from that file,
 * and it frees the bitmap when it is destroyed. The Replace and Remove buttons pass the flag pairs
 * (true, false) and (false, true) to the host through IImageReviewActivity.OnResult, so the host
 * activity must implement that interface. Each activity lists locale, orientation, screen size and
 * layout direction as handled configuration changes, so Android does not recreate it for those
 * changes.
 */
namespace Brimeto.OBVANEX.Dialog.Droid
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Graphics.Drawables;
    using Android.OS;
    using Android.Views;
    using Android.Widget;
    using AndroidX.AppCompat.App;
    using Brimeto.Solvarix.Core.Utils;
    using Brimeto.Solvarix.Core.Utils.Interfaces;
    using Brimeto.Solvarix.DependencyInjection;

    /// <summary>
    /// A fragment for reviewing an image file.
    /// </summary>
    public class ImageReviewFragment : AndroidX.Fragment.App.Fragment
    {
        /// <summary>
        /// Resolved once in the constructor and used only to set the button captions.
        /// </summary>
        private readonly ITranslationManager translationManager;
        /// <summary>
        /// Kept so OnDestroy can recycle the bitmap; it stays null when the arguments hold no file
        /// name.
        /// </summary>
        private BitmapDrawable bitmapDrawable;
        /// <summary>
        /// Created in OnCreateView, so OnActivityCreated depends on Android calling OnCreateView
        /// first.
        /// </summary>
        private ResourceHelper resourceHelper;

        /// <summary>
        /// Creates a new instance of this fragment.
        /// </summary>
        /// <param name="filename">
        /// The filename of the file to view.
        /// </param>
        /// <returns>
        /// A new instance of this fragment.
        /// </returns>
        public static ImageReviewFragment NewInstance(string filename)
        {
            // An empty bundle is always attached, so Arguments is non-null even when no file name
            // is given.
            ImageReviewFragment fragment = new()
            {
                Arguments = new Bundle(),
            };
            // A null file name is not stored, and the fragment then shows no image.
            if (filename != null)
            {
                fragment.Arguments.PutString("fileName", filename);
            }

            return fragment;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageReviewFragment"/> class.
        /// </summary>
        public ImageReviewFragment()
            : base()
        {
            // Resolved in the parameterless constructor, which Android also uses when it recreates
            // a fragment, so the service is set whether or not NewInstance was used.
            this.translationManager = DependencyManager.Get<ITranslationManager>();
        }

        /// <inheritdoc />
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Layout and view ids are looked up by name at run time through the application
            // context.
            this.resourceHelper = new ResourceHelper(Application.Context);
            // Passing false for attachToRoot leaves adding the view to the container to the
            // fragment manager.
            View view = inflater.Inflate(this.resourceHelper.GetLayoutId("image_review_fragment"), container, false);

            // Button captions come from the translation manager by id, overriding any text in the
            // layout.
            view.FindViewById<Button>(this.resourceHelper.GetViewId("replaceButton")).Text =
                this.translationManager.GetTranslationFromId("Replace");
            view.FindViewById<Button>(this.resourceHelper.GetViewId("removeButton")).Text =
                this.translationManager.GetTranslationFromId("Remove");
            return view;
        }

        /// <inheritdoc />
        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // Lookups go through this.View, which is the view returned by OnCreateView.
            ImageView imageView = this.View.FindViewById<ImageView>(this.resourceHelper.GetViewId("imageReviewView"));

            Button replaceButton = this.View.FindViewById<Button>(this.resourceHelper.GetViewId("replaceButton"));
            // Handlers are attached here, after the view exists, once for each time the activity
            // is created.
            replaceButton.Click += this.OnReplace;

            Button removeButton = this.View.FindViewById<Button>(this.resourceHelper.GetViewId("removeButton"));
            removeButton.Click += this.OnRemove;

            // Arguments can be null when the fragment was built with the constructor instead of
            // NewInstance.
            if (this.Arguments != null)
            {
                string filename = this.Arguments.GetString("fileName");
                if (filename != null)
                {
                    // The bitmap is wrapped with the fragment's resources so the drawable scales
                    // for the display density, and the reference is kept so OnDestroy can recycle
                    // it.
                    this.bitmapDrawable = new BitmapDrawable(this.Resources, BitmapHelper.FromFile(filename));
                    imageView.SetImageDrawable(this.bitmapDrawable);
                }
            }
        }

        /// <inheritdoc />
        public override void OnDestroy()
        {
            // Frees the bitmap's memory as soon as the fragment is destroyed, without waiting for
            // garbage collection.
            if (this.bitmapDrawable != null)
            {
                if (this.bitmapDrawable.Bitmap != null)
                {
                    // Guards against recycling a bitmap a second time.
                    if (!this.bitmapDrawable.Bitmap.IsRecycled)
                    {
                        this.bitmapDrawable.Bitmap.Recycle();
                    }
                }

                // Clearing the field turns a repeated OnDestroy into a no-op.
                this.bitmapDrawable = null;
            }

            // The base call comes after the cleanup, so the bitmap is released before the fragment
            // finishes its own teardown.
            base.OnDestroy();
        }

        /// <summary>
        /// Called when the replace button is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event information.</param>
        private void OnReplace(object sender, EventArgs e)
        {
            ((IImageReviewActivity)this.Activity).OnResult(true, false);
        }

        /// <summary>
        /// Called when the remove button is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The event information.</param>
        private void OnRemove(object sender, EventArgs e)
        {
            ((IImageReviewActivity)this.Activity).OnResult(false, true);
        }
    }

    /// <summary>
    /// An activity for reviewing an image file.
    /// </summary>
    [Activity(
        Theme = "@style/Theme.AppCompat",
        Icon = "@drawable/ic_action_arrow_left",
        ScreenOrientation = ScreenOrientation.Nosensor,
        ConfigurationChanges = ConfigChanges.Locale | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.LayoutDirection)]
    public partial class ImageReviewView : AppCompatActivity, IImageReviewActivity
    {
        /// <inheritdoc/>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home is the id of the action bar's home or up item.
            if (item.ItemId == Android.Resource.Id.Home)
            {
                this.Finish();
                // Returning true marks the item as handled, so the base class does not process it
                // as well.
                return true;
            }

            // All other menu items get the default handling.
            return base.OnOptionsItemSelected(item);
        }
    }

    /// <summary>
    /// A portrait version of the <see cref="ImageReviewView"/> class.
    /// </summary>
    [Activity(
        Theme = "@style/Theme.AppCompat",
        Icon = "@drawable/ic_action_arrow_left",
        ScreenOrientation = ScreenOrientation.Portrait,
        ConfigurationChanges = ConfigChanges.Locale | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.LayoutDirection)]
    public class ImageReviewViewP : ImageReviewView
    {
    }

    /// <summary>
    /// A reverse portrait version of the <see cref="ImageReviewView"/> class.
    /// </summary>
    [Activity(
        Theme = "@style/Theme.AppCompat",
        Icon = "@drawable/ic_action_arrow_left",
        ScreenOrientation = ScreenOrientation.ReversePortrait,
        ConfigurationChanges = ConfigChanges.Locale | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.LayoutDirection)]
    public class ImageReviewViewRP : ImageReviewView
    {
    }

    /// <summary>
    /// A landscape version of the <see cref="ImageReviewView"/> class.
    /// </summary>
    [Activity(
        Theme = "@style/Theme.AppCompat",
        Icon = "@drawable/ic_action_arrow_left",
        ScreenOrientation = ScreenOrientation.Landscape,
        ConfigurationChanges = ConfigChanges.Locale | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.LayoutDirection)]
    public class ImageReviewViewL : ImageReviewView
    {
    }

    /// <summary>
    /// A reverse landscape version of the <see cref="ImageReviewView"/> class.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1649:FileHeaderFileNameDocumentationMustMatchTypeName", Justification = "Reviewed.")]
    [Activity(
        Theme = "@style/Theme.AppCompat",
        Icon = "@drawable/ic_action_arrow_left",
        ScreenOrientation = ScreenOrientation.ReverseLandscape,
        ConfigurationChanges = ConfigChanges.Locale | ConfigChanges.Orientation | ConfigChanges.ScreenSize | ConfigChanges.LayoutDirection)]
    public class ImageReviewViewRL : ImageReviewView
    {
    }
}
