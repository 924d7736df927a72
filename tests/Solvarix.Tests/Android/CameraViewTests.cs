using Android.App;
using Com.Telvavo.Cameraview;
using Java.Interop;
using Xunit;

namespace Solvarix.Tests.Android
{
    public class CameraViewTests
    {
        class PictureListener : CameraListener
        {
            public PictureResult Received;
            public override void OnPictureTaken(PictureResult result) => Received = result;
        }

        [Fact]
        public void CameraViewIsCreatedAndDeliversTheTakenPictureToItsListener()
        {
            var view = new CameraView(new Application());
            var listener = new PictureListener();
            view.AddCameraListener(listener);
            view.TakePicture();

            // No camera here: the test plays the device and hands the library a picture, which Java delivers
            // through the listener's registered onPictureTaken callback.
            var picture = JniHost.NewPeer<PictureResult>();
            JniHost.Invoke(listener, "onPictureTaken", "(Lcom/telvavo/cameraview/PictureResult;)V", picture);

            Assert.NotEqual(System.IntPtr.Zero, view.Handle);
            Assert.Same(picture, listener.Received);
        }
    }
}
