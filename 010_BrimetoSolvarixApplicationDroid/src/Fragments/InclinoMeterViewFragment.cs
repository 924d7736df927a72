/*
 * Shows a camera target view for capturing a position. It feeds the view the rover pole height and
 * warns when no camera calibration file exists for the connected receiver model. The constructor
 * resolves its services from the dependency manager. OnCreateView picks the calibration file and
 * inflates the layout. OnViewCreated starts an inclinometer with this fragment as listener, pushes
 * the pole height and checks the calibration file. OnDestroyView stops and releases that
 * inclinometer.
 */
using Android.Views;
using Android.OS;
using System;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Interfaces;
using Com.Garviro.Trotter;
using Android.Content;
using Brimeto.Solvarix.IFolderProvider;
using System.IO;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    public partial class InclinoMeterViewFragment : SolvarixPropertyFragment, Brimeto.Solvarix.Inclinometer.Droid.IInclinometerListener
    {
        readonly IFolderProvider.IFolderProvider folderProvider;
        private readonly string calibrationFileName = "calibration";
        private void  RefreshView()
        {
            SetAntennaHeight();
            CheckCameraCalibration();
        }

        /// <summary>
        /// The three calibration paths share the folder provider's camera calibration directory and
        /// differ only in suffix: calibration.xml, calibration_TDC150.xml or
        /// calibration_TDC650.xml.
        /// </summary>
        public string DefaultCalibrationFilePath
        {
            get => Path.Combine(folderProvider.CameraCalibrationDir, calibrationFileName + ".xml");
        }

        public string DefaultTdc150CalibrationFilePath
        {
            get => Path.Combine(folderProvider.CameraCalibrationDir, calibrationFileName + "_TDC150.xml");
        }

        public string DefaultTdc650CalibrationFilePath
        {
            get => Path.Combine(folderProvider.CameraCalibrationDir, calibrationFileName + "_TDC650.xml");
        }

        /// <summary>
        /// The calibration file for the rover in use: the TDC150/SP20 and TDC650/SP30 pairings
        /// (BrimetoControllerType) have their own file, every other rover the default one.
        /// </summary>
        string GetCalibrationFilePath()
        {
            switch (gnssDriverModel.gps7_model)
            {
                case Brimeto.Solvarix.Storage.Core.Types.GpsModel.GarviRo_TDC150:
                case Brimeto.Solvarix.Storage.Core.Types.GpsModel.GarviRo_20:
                    return DefaultTdc150CalibrationFilePath;
                case Brimeto.Solvarix.Storage.Core.Types.GpsModel.GarviRo_TDC650:
                case Brimeto.Solvarix.Storage.Core.Types.GpsModel.GarviRo_30:
                    return DefaultTdc650CalibrationFilePath;
                default:
                    return DefaultCalibrationFilePath;
            }
        }

        readonly IGNSSDriverModel gnssDriverModel;
        readonly IToastManager toastManager;
        readonly ISolvarix solvarix;
        Brimeto.Solvarix.Inclinometer.Droid.Inclinometer inclinometer;
        Com.Garviro.Trotter.CamTargetView camTargetView;
        /// <summary>
        /// Holds the height last sent to the target view, which SetAntennaHeight compares against.
        /// OnCreateView replaces this starting value with NaN.
        /// </summary>
        double antennaHeight = 1.2f;
        string calibrationFilePath;
        View rootView;

        public InclinoMeterViewFragment()
        {
            folderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
            gnssDriverModel = DependencyManager.Get<IGNSSDriverModel>();
            toastManager = DependencyManager.Get<IToastManager>();
            solvarix = DependencyManager.Get<ISolvarix>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // The path is resolved again on each view creation, so a different receiver model gets
            // its matching file. It is stored for CheckCameraCalibration and set on the target
            // view class before the layout is inflated.
            calibrationFilePath = this.GetCalibrationFilePath();
            Com.Garviro.Trotter.CamTargetView.SetCalibrationPath(calibrationFilePath);
            rootView = inflater.Inflate(Resource.Layout.fragment_campositionview, container, false);
            if (rootView == null)
            {
                return null;
            }

            camTargetView = rootView.FindViewById<Com.Garviro.Trotter.CamTargetView>(Resource.Id.camTargetView);
            // A new target view starts with its own height, so the cached one is forgotten and
            // SetAntennaHeight sends the pole height to it.
            antennaHeight = double.NaN;
            return rootView;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            ((Android.App.Activity)base.Activity).Title = "Capture Position";

            // A new inclinometer is made for each view and released in OnDestroyView. This
            // fragment receives its callbacks.
            inclinometer = new Brimeto.Solvarix.Inclinometer.Droid.Inclinometer(base.Activity, this);
            // This call sends the height because the cache is NaN. The second call, inside
            // RefreshView, sends nothing unless the pole height changed in between.
            SetAntennaHeight();
            InitializeView();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // Stop comes before Dispose, and the reference is then dropped; OnViewCreated makes a
            // fresh instance.
            inclinometer.Stop();
            inclinometer.Dispose();
            inclinometer = null;
        }

        public void OnLevelled()
        {
            
        }

        public void OnOutOfLevel()
        {            
            
        }

        public void OnValues(float[] p0)
        {
            
        }
                
        public bool IsLeveled = true;

        public void CheckCameraCalibration()
        {
            // A missing file only raises a short error toast; the method does nothing else.
            if (!File.Exists(calibrationFilePath))
                toastManager.ShowToastShort(base.Resources.GetString(Resource.String.cam_cali_file_not_exit), ToastType.Error);
         }

        public void SetAntennaHeight()
        {
            // The 0.001 tolerance avoids pushing a new height to the target view for float noise;
            // a forgotten (NaN) height always sends it.
            if (!(Math.Abs(gnssDriverModel.RoverPoleHeight - antennaHeight) <= 0.001))
            {
                // Example: with 1.2 cached, a pole height of 1.2005 differs by 0.0005 and does not
                // get here, while 1.25 differs by 0.05, so 1.25 is cached and sent as a float.
                // This step needs camTargetView, which is set in OnCreateView.
                antennaHeight = gnssDriverModel.RoverPoleHeight;
                camTargetView.SetAntHeight((float)antennaHeight);
            }
        }

        private void InitializeView()
        {
            RefreshView();
        }

        public override void ReferenceStrings()
        {
            // Refreshing here updates only the pole height on the target view.
            SetAntennaHeight();
        }

        public override void BackToScreen()
        {
            
        }
    }
}
