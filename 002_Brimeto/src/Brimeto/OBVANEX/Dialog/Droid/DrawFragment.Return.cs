/*
 * Builds the drawing dialog's reply. Its services come from the dependency container when the
 * fragment is constructed. Return saves the drawing as a JPEG in the project media folder, makes a
 * thumbnail, and passes the flags and the file name to the hosting activity.
 */
using System;
using System.IO;
using Android.Content;
using Android.Graphics;
using Brimeto.OBVANEX.Dialog.Common;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Path = System.IO.Path;

namespace Brimeto.OBVANEX.Dialog.Droid
{
	public partial class DrawFragment
	{
		public DrawFragment()
		{
			// These services are resolved here, so they must already be registered before the
			// fragment is instantiated.
			_translationManager = DependencyManager.Get<ITranslationManager>();
			_folderProvider = DependencyManager.Get<IFolderProvider>();
			_solvarixManagement = DependencyManager.Get<ISolvarix>();
		}

		/// <summary>
		/// Hands the drawing back: when something was drawn it is written as a JPEG into the
		/// project's media folder and its bare file name is returned.
		/// </summary>
		private void Return()
		{
			Intent intent = new Intent();
			// Both flags are always sent. The file name is added only when something was drawn.
			intent.PutExtra("isDrawn", _drawView.IsDrawn);
			intent.PutExtra("isCleared", _drawView.IsCleared);
			if (_drawView.IsDrawn)
			{
				Bitmap drawingImage = _drawView.GetDrawingImage();
				// The name is built from local time to the second.
				string fileName = string.Format("sig-{0:yyyyMMdd-HHmmss}.jpg", DateTime.Now);
				string pathToWrite = Path.Combine(_folderProvider.GetProjectMediaFolder(_solvarixManagement.ProjectName), fileName);
				// FileMode.CreateNew throws an IOException if the file already exists, for example
				// after two saves within the same second.
				using (FileStream fileStream = new FileStream(pathToWrite, FileMode.CreateNew))
					drawingImage.Compress(Bitmap.CompressFormat.Jpeg, 100, fileStream);
				// The thumbnail is made from the in-memory bitmap and tied to the path just
				// written.
				ThumbnailCache.Instance.CreateThumbnail(ThumbnailType.Signature, drawingImage, pathToWrite);
				intent.PutExtra("filename", fileName);
			}
			Activity.OnOk(intent);
		}
	}
}
