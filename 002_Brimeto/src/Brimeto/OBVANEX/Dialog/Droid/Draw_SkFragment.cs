/*
 * Android fragment that shows a signature-style sketch pad, optionally showing an existing image
 * file in its place. NewInstance stores the optional file name in the fragment arguments.
 * OnCreateView inflates the layout, sets the translated button captions and posts a step that
 * sizes both views. OnActivityCreated then loads the file, picks which view is visible and wires
 * the buttons. Cancel and OK go back to the hosting Draw_SkActivity. OK may first save the drawing
 * as a JPEG in the project media folder, along with a thumbnail.
 */
using System;
using System.IO;
using Android;
using Android.App;
using Android.Graphics;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Android.Content;
using Android.OS;
using Java.IO;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.OBVANEX.Dialog.Common;

namespace Brimeto.OBVANEX.Dialog.Droid
{
  public class Draw_SkFragment : AndroidX.Fragment.App.Fragment
  {
    private readonly ITranslationManager translationManager;
    private readonly IFolderProvider folderProvider;
    private readonly Brimeto.Solvarix.Core.Model.Interfaces.ISolvarix solvarix;
    private Draw_SkView mDrawView;
    private ImageView mImageView;
    private ResourceHelper resourceHelper;

    /// <summary>
    /// Null when the fragment is hosted by any other activity type, so the Cancel and OK handlers
    /// would then throw.
    /// </summary>
    private Draw_SkActivity DrawSkActivity => this.Activity as Draw_SkActivity;

    public static Draw_SkFragment NewInstance(string filename)
    {
      Draw_SkFragment SkFragment = new Draw_SkFragment();
      SkFragment.Arguments = new Bundle();
      // A null file name leaves the bundle empty, so OnActivityCreated loads no bitmap and shows
      // the drawing view.
      if (filename != null)
        ((BaseBundle) SkFragment.Arguments).PutString("fileName", filename);
      return SkFragment;
    }

    public Draw_SkFragment()
    {
      this.translationManager = DependencyManager.Get<ITranslationManager>();
      this.folderProvider = DependencyManager.Get<IFolderProvider>();
      this.solvarix = DependencyManager.Get<Brimeto.Solvarix.Core.Model.Interfaces.ISolvarix>();
    }

    public override View OnCreateView(
      LayoutInflater inflater,
      ViewGroup container,
      Bundle savedInstanceState)
    {
      this.resourceHelper = new ResourceHelper(global::Android.App.Application.Context);
      View view = inflater.Inflate(this.resourceHelper.GetLayoutId("drawsk_fragment"), container, false);
      ((TextView) view.FindViewById<Button>(this.resourceHelper.GetViewId("cancel"))).Text = this.translationManager.GetTranslationFromId("_Cancel");
      ((TextView) view.FindViewById<Button>(this.resourceHelper.GetViewId("clear"))).Text = this.translationManager.GetTranslationFromId("Clear");
      ((TextView) view.FindViewById<Button>(this.resourceHelper.GetViewId("ok"))).Text = this.translationManager.GetTranslationFromId("_gl_OK");
      this.mImageView = view.FindViewById<ImageView>(this.resourceHelper.GetViewId("imageView"));
      // Posting defers sizing until after the view has been laid out; run now, View.Width and
      // View.Height would still be zero.
      view.Post(new Action(this.PostDelayedRunnable));
      this.mDrawView = view.FindViewById<Draw_SkView>(this.resourceHelper.GetViewId("drawView"));
      return view;
    }

    public override void OnActivityCreated(Bundle savedInstanceState)
    {
      base.OnActivityCreated(savedInstanceState);
      Bitmap bitmap = (Bitmap) null;
      if (this.Arguments != null)
      {
        string filename = ((BaseBundle) this.Arguments).GetString("fileName");
        if (filename != null)
        {
          Bitmap toBitmap = BitmapFactory.DecodeFile(filename);
          bitmap = toBitmap;
          this.mImageView.SetImageBitmap(bitmap);
        }
      }
      // RestoreInstanceState is always attempted first. The image is shown only when nothing was
      // restored and a bitmap was loaded. A restored drawing wins over the file.
      if (!this.mDrawView.RestoreInstanceState(savedInstanceState) && bitmap != null)
      {
        this.mDrawView.Visibility = ViewStates.Gone;
        this.mImageView.Visibility = ViewStates.Visible;
      }
      else
      {
        this.mDrawView.Visibility = ViewStates.Visible;
        this.mImageView.Visibility = ViewStates.Gone;
      }
      // Handlers are attached here rather than in OnCreateView because this.View is only set after
      // OnCreateView returns.
      this.View.FindViewById<Button>(this.resourceHelper.GetViewId("cancel")).Click += new EventHandler(this.CancelButtonClick);
      this.View.FindViewById<Button>(this.resourceHelper.GetViewId("clear")).Click += new EventHandler(this.ClearButtonClick);
      this.View.FindViewById<Button>(this.resourceHelper.GetViewId("ok")).Click += new EventHandler(this.OkButtonClick);
    }

    private void OnCancelButtonClick() => this.DrawSkActivity.OnCancel();

    private void OnClearButtonClick()
    {
      this.mDrawView.Clear();
      // Clearing while the preloaded image is shown switches to the empty drawing view, and
      // RequestLayout reflows the layout for the swap.
      if (this.mImageView.Visibility == ViewStates.Visible)
      {
        this.mDrawView.Visibility = ViewStates.Visible;
        this.mImageView.Visibility = ViewStates.Gone;
        this.mDrawView.RootView.RequestLayout();
      }
    }

    private void OnOkButtonClick()
    {
      Intent intent = new Intent();
      intent.PutExtra("isDrawn", this.mDrawView.IsDrawn);
      intent.PutExtra("isCleared", this.mDrawView.IsCleared);
      // A file is written only when something was drawn; otherwise the intent carries just the two
      // flags and no file name.
      if (this.mDrawView.IsDrawn)
      {
        Bitmap drawingImage = this.mDrawView.GetDrawingImage();
        // The name is sk- plus a date and time to the second. FileMode.CreateNew throws if that
        // name already exists, for example on a second save within the same second.
        string path1 = string.Format("sk-{0:yyyyMMdd-HHmmss}.jpg", (object) DateTime.Now);
        string pathToWrite = System.IO.Path.Combine(this.folderProvider.GetProjectMediaFolder(this.solvarix.ProjectName), path1);
        using (System.IO.FileStream fileStream = new System.IO.FileStream(pathToWrite, FileMode.CreateNew))
          drawingImage.Compress(Bitmap.CompressFormat.Jpeg, 100, (Stream) fileStream);
        ThumbnailCache.Instance.CreateThumbnail(ThumbnailType.Signature, drawingImage, pathToWrite);
        // Only the bare file name is returned, not pathToWrite, so the receiver must know the
        // media folder.
        intent.PutExtra("filename", path1);
      }
      this.DrawSkActivity.OnOk(intent);
    }

    public override void OnSaveInstanceState(Bundle outState)
    {
      // Drawing state is saved only while the drawing view is visible. When the image is shown,
      // nothing is saved, restoration returns false and the image is shown again.
      if (this.mDrawView.Visibility == ViewStates.Visible)
        this.mDrawView.SaveInstanceState(outState);
      base.OnSaveInstanceState(outState);
    }

    private void PostDelayedRunnable()
    {
      // Both views become a square whose side is the smaller dimension. For 1080 wide by 1920
      // high, the else branch gives 1080 by 1080; for 1920 by 1080, the first branch gives 1080 by
      // 1080. Equal sides take the else branch.
      int width = this.View.Height;
      int height;
      if (this.View.Width > this.View.Height)
      {
        height = width;
      }
      else
      {
        width = this.View.Width;
        height = width;
      }
      this.mDrawView.LayoutParameters = (ViewGroup.LayoutParams) new LinearLayout.LayoutParams(width, height);
      this.mImageView.LayoutParameters = (ViewGroup.LayoutParams) new LinearLayout.LayoutParams(width, height);
    }

    private void CancelButtonClick(object sender, EventArgs e) => this.OnCancelButtonClick();

    private void ClearButtonClick(object sender, EventArgs e) => this.OnClearButtonClick();

    private void OkButtonClick(object sender, EventArgs e) => this.OnOkButtonClick();
  }
}
