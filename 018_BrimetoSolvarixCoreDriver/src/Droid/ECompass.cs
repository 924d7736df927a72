/*
 * Runs the Android compass as a background CompassService and turns its rotation vectors into
 * headings. StartCompass starts and binds the service on a Task. When the binding reports a
 * connection, serviceConnected subscribes to the service's CompassChanged event. Each reading is
 * remapped to the display's orientation, converted to an azimuth, low-pass filtered against the
 * previous result, offset by Declination and sent to ISolvarix. StopCompass waits for that start
 * Task, then stops updates, stops the service and unbinds. Running turns true on the first reading
 * and false on stop.
 */
using System;
using Android.App;
using Android.Content;
using Android.Hardware;
using Android.Views;
using Android.Runtime;
using Android.Widget;
using Java.Lang;
using Brimeto.Solvarix.Core.Driver.AndroidServices.AndroidCompassService;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Tools;
using System.Threading.Tasks;

namespace Brimeto.Solvarix.Core.Driver.Droid
{
  
    public partial class ECompass : ICompassUnit, IDisposable
    {
        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics mDiagnostic;

        #region ICompass Interface properties
        public double Declination
        {
            get { return mDeclination; }
            set { mDeclination = value; }
        }

        public bool DefaultActivatedInStakeout
        {
            get { return mDefaultToggledInStakeout; }
            set{ mDefaultToggledInStakeout = value; }
        }

        public object CurrentActivity
        {
            get { return mCurrentActivity; }
            set
            {
                // Values that are not an Activity are ignored, so the previous activity stays in
                // place.
                if (value is Activity) // since mCurrentActivity is a type Activity, conversion/validation for setting it
                {
                    mCurrentActivity = (Activity)value;
                }
            }
        }

        protected CompassServiceConnection compassServiceConnection;
        protected bool disposed = false;



        public event EventHandler<ServiceConnectedEventArgs> CompassServiceConnected = delegate { };

        #endregion

        /// <summary>
        ///   Started property
        /// </summary>
        protected bool isrunning = false;
        public bool Running
        {
            get { return isrunning; }
            set { isrunning = value; }
        }

        public CompassService CompassService
        {
            // Stays null until a connection exists and its Binder has been set by the service
            // connecting.
            get { return compassServiceConnection?.Binder == null ? null : compassServiceConnection.Binder.Service; }
        }

        /// <summary>
        /// Smoothing factor: each reading moves the filtered value 20% of the way toward the new
        /// input, e.g. output 10 and input 20 give 12.
        /// </summary>
        private const float               cAlpha = 0.2F;

        /// <summary>
        /// In degrees: a raw jump larger than this makes the filter take the new input as it is
        /// instead of easing toward it.
        /// </summary>
        private const double cHighMagnitudeThresh = 340;

        /// <summary>
        /// Previous filtered azimuth used by FilteredAzimuth; it starts at 0 and is not reset by
        /// StopCompass.
        /// </summary>
        private double mLastReadAzimuth = 0;
        private double mDeclination = 0;
        private bool mDefaultToggledInStakeout = false;

        readonly Intent mCompassIntent;

        private Activity mCurrentActivity;

        private Task mCompassTask;
        /// <summary>
        /// Set only when BindService succeeds, so StopCompass unbinds only a connection that was
        /// actually bound.
        /// </summary>
        private bool mBindRequested = false;


        public ECompass()
        {
            mDiagnostic = Brimeto.Solvarix.DependencyInjection.DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();

            mCompassIntent = new Intent(Application.Context, typeof(CompassService));
            // The handler is attached here so that any later connection forwarded to
            // CompassServiceConnected subscribes to the service's readings.
            CompassServiceConnected += new EventHandler<ServiceConnectedEventArgs>(serviceConnected);
        }
        #region Dispose pattern same for all

        ~ECompass()
        {
            Dispose(false);
        }

        #region IDisposable Members

        /// <summary>
        /// Releases the intent and the connection; StopCompass still uses both, so call it first.
        /// </summary>
        public void Dispose()
        {
            mCompassIntent?.Dispose();
            compassServiceConnection?.Dispose();
        }

        #endregion

        /// <summary>
        /// Only sets the disposed flag and releases nothing; the finalizer reaches it with false.
        /// </summary>
        protected void Dispose(bool disposing)
        {

            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
            }
            disposed = true;
        }
        #endregion Dispose pattern



        public bool StartCompass()
        {
            mDiagnostic.CommonDiagnostics("*****ECompass Start, Running: " + Running + "******", DiagnosticsLevel.Terse);
            // The start runs on a Task because StartService and BindService are Android context
            // calls made off the caller's thread.
            Task compassTask = new Task(StartCompassNoUI);
            mCompassTask = compassTask;
            compassTask.Start();
            // Returns Running as it is when the Task is queued; it becomes true only when
            // CompassServiceCompassChanged receives a reading.
            return Running;
        }

        public bool StopCompass()
        {


            try
            {
                // A pending start is allowed to finish so that its bind is undone below.
                mCompassTask?.Wait();

                // Null-conditional because the service may never have connected.
                CompassService?.StopCompassUpdates();

                Application.Context.StopService(mCompassIntent);
                if (mBindRequested && compassServiceConnection != null)
                {
                    Application.Context.UnbindService(compassServiceConnection);
                    mBindRequested = false;
                    if (compassServiceConnection.Binder != null)
                        compassServiceConnection.Binder.IsBound = false;
                }
            }
            catch (System.Exception e)
            {
                // Errors are logged and not rethrown, so Running is still cleared below.
                mDiagnostic.CommonDiagnostics(e.Source, e.Message, DiagnosticsLevel.Terse);
            }

            Running = false;
            mDiagnostic.CommonDiagnostics("*****ECompass StopUpdates, Running: " + Running + "******", DiagnosticsLevel.Terse);
            // Running was just set to false, so this returns true.
            return !Running;
        }


        #region NonPublic/Private Functions
        /// <summary>
        /// protected function to adjust rototation matrix based on display rotation
        /// </summary>
        /// <returns>The adjusted matrix.</returns>
        /// <param name="matrix">Magnetic-field matrix.</param>
        private float[] AdjustRotationMatrix(float[] matrix)
        {

            float[] result = new float[9];

            float[] outR = new float[9];
            // The input is a rotation vector; this expands it into a 3x3 rotation matrix stored as
            // 9 floats.
            SensorManager.GetRotationMatrixFromVector(outR, matrix);


            Axis newX = Axis.X;
            Axis newY = Axis.Y;

            Activity activity = (CurrentActivity as Activity);
            SurfaceOrientation rotation;
            if (activity != null)
            {
                rotation = activity.WindowManager.DefaultDisplay.Rotation;
            }
            else
            {//set default orientation
                // Without an activity the display rotation is unknown, so the axes stay
                // unremapped.
                rotation = SurfaceOrientation.Rotation0;
            }
            switch (rotation)
            {
                case SurfaceOrientation.Rotation0:
                    newX = Axis.X;
                    newY = Axis.Y;
                    break;
                // Each case swaps or negates axes so the azimuth follows the screen's top edge,
                // e.g. at 90 degrees the device Y axis becomes X and minus X becomes Y.
                case SurfaceOrientation.Rotation90:
                    newX = Axis.Y;
                    newY = Axis.MinusX;
                    break;

                case SurfaceOrientation.Rotation180:
                    newX = Axis.MinusX;
                    newY = Axis.MinusY;
                    break;

                case SurfaceOrientation.Rotation270:
                    newX = Axis.MinusY;
                    newY = Axis.X;
                    break;
            }

            SensorManager.RemapCoordinateSystem(outR, newX, newY, result);

            return result;
        }

        /// <summary>
        /// returns macnetic north corrected angle
        /// </summary>
        /// <returns>The azimuth</returns>
        /// <param name="matrix">Magnetic-Field Matrix</param>
        private double AngleFromMagnetic(float[] matrix)
        {
            float[] orienation = new float[3];
            // Orientation index 0 is the azimuth in radians, from -pi to pi.
            SensorManager.GetOrientation(matrix, orienation);
            // Converts to degrees and folds into 0 to 360, e.g. -90 becomes (-90 + 360) % 360 =
            // 270.
            return (Java.Lang.Math.ToDegrees(orienation[0]) + 360) % 360;
        }

        /// <summary>
        /// protected method to apply filter to smoothe readings
        /// </summary>
        /// <returns>The pass.</returns>
        /// <param name="input">Input.</param>
        /// <param name="output">Output.</param>
        protected float[] LowPass(float[] input, float[] output)
        {
            // Without a previous output the first input is returned as is, with no smoothing.
            if (output == null) return input;

            for (int i = 0; i < input.Length; i++)
            {
                output[i] = output[i] + cAlpha * (input[i] - output[i]);
            }
            return output;
        }

        protected double LowPass(double input, double output)
        {
            // protects against a sharp wraparound, should it occur around a degree we don't want it to hop too much
            double diffFirst = System.Math.Abs(input - output);

            // Example: output 0 (the starting value) and input 350 give a difference of 350, so
            // the filter snaps to 350.
            if (diffFirst > cHighMagnitudeThresh)
            {
                return input;
            }
            else
            {
                double delta = input - output;
                // Takes the short way round the circle: output 350 and input 30 give delta -320,
                // corrected to 40, so the result is (350 + 8 + 360) % 360 = 358.
                if (delta > 180) delta -= 360;
                else if (delta < -180) delta += 360;
                output = (output + cAlpha * delta + 360) % 360;
            }

            return output;
        }

        private double FilteredAzimuth(double azimuth)
        {

            double filtered = LowPass(azimuth, mLastReadAzimuth);
            // Each result becomes the reference for the next reading, so the filter keeps state
            // across calls.
            mLastReadAzimuth = filtered;
            return filtered;
        }

        private double GetGeographicHeading(double azimuth)
        {
            return (Brimeto.Solvarix.Core.Tools.SolvarixUnits.RadiansToDegrees(2.0 * System.Math.PI)) - azimuth;
        }


        /// <summary>
        /// A new rotation vector from the compass service: turned to the display's orientation,
        /// smoothed, corrected by the declination and passed to the engine as the azimuth.
        /// </summary>
        private void CompassServiceCompassChanged(object sender, CompassChangedEventArgs e)
        {
            // The first reading is what marks the compass as running.
            Running = true;
            float[] matrix = AdjustRotationMatrix(e.RotationVector.ToArray());
            // Declination is added after the 0 to 360 fold and is not wrapped again, e.g. 359 plus
            // 2 gives 361.
            e.Azimuth = FilteredAzimuth(AngleFromMagnetic(matrix)) + Declination;
            DependencyManager.Get<ISolvarix>()?.SendAzimuth(e);
        }

        private void serviceConnected(object sender, ServiceConnectedEventArgs e)
        {
            // Subscribes once per connection; without a bound service no readings ever reach
            // CompassServiceCompassChanged.
            if (CompassService != null)
                CompassService.CompassChanged += new EventHandler<CompassChangedEventArgs>(CompassServiceCompassChanged);
            else
                mDiagnostic.CommonDiagnostics("ECompass compass service is NULL", DiagnosticsLevel.Terse);
        }


        private void StartCompassNoUI()
        {
            mDiagnostic.CommonDiagnostics("ECompass: Calling StartService", DiagnosticsLevel.Terse);

            // Starting the service as well as binding it keeps it running until StopCompass calls
            // StopService, not only while bound.
            Application.Context.StartService(mCompassIntent);

            mDiagnostic.CommonDiagnostics("ECompass: Calling service binding", DiagnosticsLevel.Terse);
            compassServiceConnection = new CompassServiceConnection(null);
            // Wraps the handlers subscribed to CompassServiceConnected at this moment; handlers
            // added later are not reached through this connection.
            compassServiceConnection.ServiceConnected += new EventHandler<ServiceConnectedEventArgs>(CompassServiceConnected);
            // AutoCreate creates the service if it is not already running.
            if (!Application.Context.BindService(mCompassIntent, compassServiceConnection, Bind.AutoCreate))
            {
                mDiagnostic.CommonDiagnostics("ECompass: service binding failed!", DiagnosticsLevel.Terse);
            }
            else
            {
                mBindRequested = true;
            }
        }
        #endregion
    }
}
