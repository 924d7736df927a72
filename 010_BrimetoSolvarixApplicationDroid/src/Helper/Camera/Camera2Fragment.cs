/*
 * Hosts a camera preview and takes pictures into the current project's media folder. TakePicture
 * fixes the target path and records the GNSS position and the latest screen rotation before asking
 * the camera to shoot; the listener's callback later sets PictureTaken. RetakePicture deletes the
 * file and clears all of that state again. CameraViewModel is set only by Create, so TakePicture
 * needs a fragment built through it.
 */
using System;
using System.IO;
using Android.Hardware;
using Android.OS;
using Android.Views;
using Brimeto.Solvarix.Application.Droid.Helper.Camera;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.TypesAndEnums;
using Com.Telvavo.Cameraview;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    /// <summary>
    /// What the camera screen shows and returns: whether a picture is taken and where it is stored.
    /// </summary>
    public class CameraViewModel
    {
        public bool MeasurePoint { get; set; }
        public int CurrentNodeId { get; set; }
        public bool PictureTaken { get; set; }
        public string ImageFileName { get; set; }
    }

    /// <summary>
    /// The camera screen's body: a camera preview whose pictures go into the project's media folder, with the
    /// GNSS position and the device rotation at the moment the picture is taken.
    /// </summary>
    public class Camera2Fragment : AndroidX.Fragment.App.Fragment
    {
        private CameraView _cameraView;
        private SolvarixCameraListener _cameraListener;
        private OrientationListener _orientationListener;
        /// <summary>
        /// Last rotation reported by the orientation listener; TakePicture turns it into degrees.
        /// </summary>
        private SurfaceOrientation _surfaceOrientation;

        public CameraViewModel CameraViewModel { get; private set; }

        public gpsnode GpsNode { get; private set; }

        /// <summary>Device rotation in degrees when the picture was taken.</summary>
        public double? Orientation { get; private set; }

        public Com.Telvavo.Cameraview.Size.Size CurrentCameraSize { get; set; }

        public static Camera2Fragment Create(bool measurePoint, int currentNodeId)
        {
            return new Camera2Fragment
            {
                CameraViewModel = new CameraViewModel { MeasurePoint = measurePoint, CurrentNodeId = currentNodeId }
            };
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _cameraView = new CameraView(Context);
            _cameraView.SetLifecycleOwner(this);
            _cameraView.SetPictureSize(new SizeSelector(this));
            _cameraListener = new SolvarixCameraListener { CompressionQuality = CompressionQuality.Original };
            _cameraListener.PictureTaken += OnPictureTaken;
            _cameraView.AddCameraListener(_cameraListener);

            _orientationListener = new OrientationListener(Activity, SensorDelay.Normal);
            // The listener only stores the latest rotation; it runs from Enable here until Disable
            // in OnDestroyView.
            _orientationListener.OrientationChanged += (sender, orientation) => _surfaceOrientation = orientation;
            _orientationListener.Enable();
            return _cameraView;
        }

        public override void OnDestroyView()
        {
            _orientationListener?.Disable();
            base.OnDestroyView();
        }

        public void TakePicture()
        {
            var solvarix = DependencyManager.Get<ISolvarix>();
            var folder = DependencyManager.Get<IFolderProvider.IFolderProvider>().GetProjectMediaFolder(solvarix.ProjectName);
            // CreateDirectory does nothing when the folder exists, so the first picture of a
            // project also works.
            Directory.CreateDirectory(folder);
            // The name has one-second resolution, so two pictures in the same second get the same
            // path.
            CameraViewModel.ImageFileName = Path.Combine(folder, $"IMG_{DateTime.Now:yyyyMMdd_HHmmss}.jpg");
            _cameraListener.ImageDestinationPath = CameraViewModel.ImageFileName;

            // Position and rotation are captured when the picture is requested, not when the
            // camera delivers it; with no GNSS unit or node, GpsNode is null.
            var position = solvarix.GNSSUnit?.oldnode;
            GpsNode = position == null ? null : new gpsnode(position);
            // Surface rotations count quarter turns, so Rotation270 (3) gives 270 degrees and
            // Rotation0 gives 0.
            Orientation = (int)_surfaceOrientation * 90;
            _cameraView.TakePicture();
        }

        public void RetakePicture()
        {
            // File.Exists is false for a null name, so retaking before any picture just skips the
            // delete.
            if (File.Exists(CameraViewModel.ImageFileName))
                File.Delete(CameraViewModel.ImageFileName);
            CameraViewModel.ImageFileName = null;
            CameraViewModel.PictureTaken = false;
            GpsNode = null;
            Orientation = null;
        }

        private void OnPictureTaken(object sender, bool successful)
        {
            // Set only by the listener callback, so it stays false until the camera reports a
            // result.
            CameraViewModel.PictureTaken = successful;
        }
    }
}
