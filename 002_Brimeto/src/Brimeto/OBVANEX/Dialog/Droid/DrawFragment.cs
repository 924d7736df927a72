/*
 * Shows either a drawing surface or a saved image inside a DrawActivity, with cancel, ok and clear
 * buttons. NewInstance stores an optional image path in the arguments. OnCreateView inflates the
 * layout, labels the buttons and queues a resize. OnActivityCreated decodes the image and picks
 * which view is visible. Clear switches back to the drawing surface, and strokes are saved only
 * while that surface is showing.
 */
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using System;
using System.IO;
using Path = System.IO.Path;

using AndroidX.Fragment.App;

using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.OBVANEX.Dialog.Droid
{
	public partial class DrawFragment : Fragment
	{
		private readonly ITranslationManager _translationManager;
		private readonly IFolderProvider _folderProvider;
		private readonly ISolvarix _solvarixManagement;

		/// <summary>
		/// Yields null when the host activity is not a DrawActivity.
		/// </summary>
		private DrawActivity Activity => base.Activity as DrawActivity;

		private DrawView _drawView;
		private ImageView _imageView;
		private ResourceHelper _resourceHelper;

		public static DrawFragment NewInstance(string filename)
		{
			DrawFragment drawFragment = new DrawFragment
			{
				Arguments = new Bundle()
			};

			// With no path the arguments stay empty, so the fragment opens on the drawing surface.
			if (filename != null)
			{
				drawFragment.Arguments.PutString("fileName", filename);
			}

			return drawFragment;
		}

		public override Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			_resourceHelper = new ResourceHelper(Android.App.Application.Context);
			var view = inflater.Inflate(_resourceHelper.GetLayoutId("draw_fragment"), container, false);
			// Posting defers the resize until after layout, when View.Width holds the measured
			// width instead of zero.
			view.Post(OpenSignatureWindow);

			_imageView = view.FindViewById<ImageView>(_resourceHelper.GetViewId("imageView"));

			_drawView = view.FindViewById<DrawView>(_resourceHelper.GetViewId("drawView"));

			var cancel = view.FindViewById<Button>(_resourceHelper.GetViewId("cancel"));
			cancel.Text = _translationManager.GetTranslationFromId("_Cancel");

			var ok = view.FindViewById<Button>(_resourceHelper.GetViewId("ok"));
			ok.Text = _translationManager.GetTranslationFromId("_gl_OK");

			var clear = view.FindViewById<Button>(_resourceHelper.GetViewId("clear"));
			clear.Text = _translationManager.GetTranslationFromId("Clear");
			return view;
		}

		public override void OnActivityCreated(Bundle savedInstanceState)
		{
			base.OnActivityCreated(savedInstanceState);

			Bitmap bitmap = null;

			if (base.Arguments != null)
			{
				string filename = base.Arguments.GetString("fileName");

				if (filename != null)
				{
					// A path that cannot be decoded leaves bitmap null, which later selects the
					// drawing surface.
					bitmap = BitmapFactory.DecodeFile(filename);
					_imageView.SetImageBitmap(bitmap);
				}
			}

			// The drawing surface wins when it restored saved strokes or when no image exists;
			// otherwise the decoded image is shown.
			if (_drawView.RestoreInstanceState(savedInstanceState) || bitmap == null)
			{
				_drawView.Visibility = ViewStates.Visible;
				_imageView.Visibility = ViewStates.Gone;
			}
			else
			{
				_drawView.Visibility = ViewStates.Gone;
				_imageView.Visibility = ViewStates.Visible;
			}

			View.FindViewById<Button>(_resourceHelper.GetViewId("cancel")).Click += OnCancel;
			View.FindViewById<Button>(_resourceHelper.GetViewId("ok")).Click += OnOk;
			View.FindViewById<Button>(_resourceHelper.GetViewId("clear")).Click += OnClear;
		}

		private void Cancel()
		{
			Activity.OnCancel();
		}

		private void Clear()
		{
			// Wipes the strokes, then swaps a visible image out for the drawing surface and
			// requests a new layout.
			_drawView.Clear();
			if (_imageView.Visibility == ViewStates.Visible)
			{
				_drawView.Visibility = ViewStates.Visible;
				_imageView.Visibility = ViewStates.Gone;
				_drawView.RootView.RequestLayout();
			}
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			// Saving only while drawing keeps a shown image in place on restore, because
			// RestoreInstanceState then finds nothing.
			if (_drawView.Visibility == ViewStates.Visible)
			{
				_drawView.SaveInstanceState(outState);
			}
			base.OnSaveInstanceState(outState);
		}

		private void OpenSignatureWindow()
		{
            // Multiplying before dividing keeps integer precision, e.g. width 1000 gives 6000 / 16
            // = 375.
            int newHeight = View.Width * 6 / 16;
            _drawView.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(View.Width, newHeight);
			_imageView.LayoutParameters = new Android.Widget.LinearLayout.LayoutParams(View.Width, newHeight);
		}
        /// <summary>
        /// The click handlers forward to the matching private action.
        /// </summary>
        void OnOk(object sender, System.EventArgs e)
        {
            Return();
        }
        void OnClear(object sender, System.EventArgs e)
        {
            Clear();
        }
        void OnCancel(object sender, System.EventArgs e)
        {
            Cancel();
        }
    }
}
