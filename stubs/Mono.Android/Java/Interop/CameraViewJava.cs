// Stand-in for the Java side of the camera view library the app binds (com.telvavo.cameraview, part 001): the phone's
// camera, a device. A view keeps the camera listeners added to it; takePicture hands each one a picture, as the camera
// does once it has taken one: blank (white) JPEG data of the preview's size (the view's, else the screen's); the
// picture's toFile writes that data to the file and tells its callback. Both arrive on the UI loop, as the library
// delivers them. Every other call into the library does nothing (JniPeerMembers).
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Views;

namespace Java.Interop
{
	static unsafe class CameraViewJava
	{
		const string CameraView = "com/telvavo/cameraview/CameraView.", PictureResult = "com/telvavo/cameraview/PictureResult.";

		// The library's methods the stand-in carries, by class and encoded member.
		internal static readonly Dictionary<string, JniPeerMembers.JavaVoidMethod> Methods = new Dictionary<string, JniPeerMembers.JavaVoidMethod> {
			[CameraView + "addCameraListener.(Lcom/telvavo/cameraview/CameraListener;)V"] = AddCameraListener,
			[CameraView + "takePicture.()V"] = TakePicture,
			[PictureResult + "toFile.(Ljava/io/File;Lcom/telvavo/cameraview/FileCallback;)V"] = ToFile,
		};

		static readonly Dictionary<IntPtr, List<IntPtr>> listeners = new Dictionary<IntPtr, List<IntPtr>> ();
		static readonly Dictionary<IntPtr, byte []> pictures = new Dictionary<IntPtr, byte []> ();

		static void AddCameraListener (IJavaPeerable view, JniArgumentValue* args)
		{
			lock (listeners) {
				if (!listeners.TryGetValue (view.PeerReference.Handle, out var list))
					listeners [view.PeerReference.Handle] = list = new List<IntPtr> ();
				list.Add ((IntPtr) args [0].Bits);
			}
		}

		static void TakePicture (IJavaPeerable view, JniArgumentValue* args)
		{
			var v = view as View;
			var display = new Display ();
			int width = v?.Width > 0 ? v.Width : display.Width, height = v?.Height > 0 ? v.Height : display.Height;
			new Handler (Looper.MainLooper).Post (() => {
				var data = new System.IO.MemoryStream ();
				var blank = Bitmap.CreateBitmap (width, height, Bitmap.Config.Argb8888);
				blank.EraseColor (Color.White);
				blank.Compress (Bitmap.CompressFormat.Jpeg, 90, data);
				List<IntPtr> to;
				lock (listeners)
					to = listeners.TryGetValue (view.PeerReference.Handle, out var list) ? new List<IntPtr> (list) : new List<IntPtr> ();
				foreach (var listener in to) {
					// The picture is a Java object of the library's; the app's peer of it is made when the listener gets it.
					var picture = new global::Java.Lang.Object ();
					lock (pictures)
						pictures [picture.Handle] = data.ToArray ();
					if (PeerTable.Peek (listener) is IJavaPeerable l)
						JniHost.Invoke (l, "onPictureTaken", "(Lcom/telvavo/cameraview/PictureResult;)V", picture);
				}
			});
		}

		static void ToFile (IJavaPeerable picture, JniArgumentValue* args)
		{
			var file = PeerTable.Peek ((IntPtr) args [0].Bits) as global::Java.IO.File;
			var callback = PeerTable.Peek ((IntPtr) args [1].Bits) as IJavaPeerable;
			byte [] data;
			lock (pictures)
				pictures.TryGetValue (picture.PeerReference.Handle, out data);
			new Handler (Looper.MainLooper).Post (() => {
				if (file != null && data != null)
					System.IO.File.WriteAllBytes (file.Path, data);
				if (callback != null)
					JniHost.Invoke (callback, "onFileReady", "(Ljava/io/File;)V", file);
			});
		}
	}
}
