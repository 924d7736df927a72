using System;
using System.IO;
using Android.Hardware;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Com.Telvavo.Cameraview;
using Brimeto.Solvarix.Application.Droid.Helper.Camera;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    /// <summary>
    /// State of one camera screen: what the caller asked for and what was captured.
    /// </summary>
    public class CameraViewModel
    {
        public bool MeasurePoint { get; set; }

        public int CurrentNodeId { get; set; }

        public bool? PictureTaken { get; set; }

        /// <summary>Full path of the captured picture in the project's media folder.</summary>
        public string ImageFileName { get; set; }
    }

    /// <summary>
    /// The camera screen's body: a camera preview that takes one picture into the project's media folder. At the
    /// shot it keeps the current GNSS node and the compass direction the device points to, which the camera
    /// activity hands back with the picture.
    /// </summary>
    public class Camera2Fragment : AndroidX.Fragment.App.Fragment, ISensorEventListener
    {
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private readonly IFolderProvider.IFolderProvider _folderProvider;
        private readonly ISolvarix _solvarix;
        private CameraView _cameraView;
        private SolvarixCameraListener _cameraListener;
        private SensorManager _sensorManager;
        private double? _heading;

        public Camera2Fragment()
        {
            _diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            _folderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
            _solvarix = DependencyManager.Get<ISolvarix>();
            CameraViewModel = new CameraViewModel();
        }

        public static Camera2Fragment Create(bool measurePoint, int currentNodeId)
        {
            var fragment = new Camera2Fragment();
            fragment.CameraViewModel.MeasurePoint = measurePoint;
            fragment.CameraViewModel.CurrentNodeId = currentNodeId;
            return fragment;
        }

        public CameraViewModel CameraViewModel { get; private set; }

        /// <summary>The GNSS node current when the picture was taken (null without a position).</summary>
        public gpsnode GpsNode { get; private set; }

        /// <summary>The compass direction in degrees when the picture was taken (null without a compass reading).</summary>
        public double? Orientation { get; private set; }

        /// <summary>The picture size in use; the size selector keeps it among the sizes the camera offers.</summary>
        public Com.Telvavo.Cameraview.Size.Size CurrentCameraSize { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            _cameraView = new CameraView(Activity);
            _cameraView.SetLifecycleOwner(ViewLifecycleOwner);
            _cameraView.SetPictureSize(new SizeSelector(this));
            _cameraListener = new SolvarixCameraListener(_diagnostics) { CompressionQuality = CompressionQuality.High };
            _cameraListener.PictureTaken += OnPictureTaken;
            _cameraListener.ExceptionThrown += OnCameraException;
            _cameraView.AddCameraListener(_cameraListener);
            return _cameraView;
        }

        public override void OnResume()
        {
            base.OnResume();
            _sensorManager = Activity.GetSystemService(Android.Content.Context.SensorService) as SensorManager;
            _sensorManager?.RegisterListener(this, _sensorManager.GetDefaultSensor(SensorType.Orientation), SensorDelay.Ui);
        }

        public override void OnPause()
        {
            _sensorManager?.UnregisterListener(this);
            base.OnPause();
        }

        public void TakePicture()
        {
            if (_cameraView == null || _cameraView.IsTakingPicture)
                return;

            var mediaFolder = _folderProvider.GetProjectMediaFolder(_solvarix.ProjectName);
            Directory.CreateDirectory(mediaFolder);
            CameraViewModel.ImageFileName = Path.Combine(mediaFolder, "IMG_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".jpg");
            _cameraListener.ImageDestinationPath = CameraViewModel.ImageFileName;

            // The position and direction belong to the moment of the shot.
            if (!CameraViewModel.MeasurePoint)
            {
                GpsNode = _solvarix.ReturnCurrentGNSSnode();
                Orientation = _heading;
            }

            _cameraView.TakePicture();
        }

        /// <summary>Drops the picture taken and goes back to the preview.</summary>
        public void RetakePicture()
        {
            if (!string.IsNullOrEmpty(CameraViewModel.ImageFileName) && File.Exists(CameraViewModel.ImageFileName))
                File.Delete(CameraViewModel.ImageFileName);

            CameraViewModel.ImageFileName = null;
            CameraViewModel.PictureTaken = false;
            GpsNode = null;
            Orientation = null;
        }

        private void OnPictureTaken(object sender, bool successful)
        {
            CameraViewModel.PictureTaken = successful;
        }

        private void OnCameraException(object sender, CameraException exception)
        {
            _diagnostics.CommonDiagnostics(exception, nameof(Camera2Fragment));
        }

        public void OnAccuracyChanged(Sensor sensor, [GeneratedEnum] SensorStatus accuracy)
        {
        }

        public void OnSensorChanged(SensorEvent e)
        {
            if (e?.Values != null && e.Values.Count > 0)
                _heading = e.Values[0];
        }
    }
}
