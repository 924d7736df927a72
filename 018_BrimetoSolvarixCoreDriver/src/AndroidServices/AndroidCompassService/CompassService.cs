/*
 * Android bound service that reads the rotation vector sensor and raises CompassChanged with each
 * reading. OnCreate looks up the sensors. OnBind hands out a CompassServiceBinder that wraps this
 * instance, and the connection calls StartCompassUpdates through it to register the listeners.
 * Magnetic field events only update the accuracy state. The next rotation vector event reports
 * that state as CalibrationRequired. StopCompassUpdates removes both listeners.
 */
using System;
using System.Linq;
using Android.App;
using Android.Hardware;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Driver.Droid;

namespace Brimeto.Solvarix.Core.Driver.AndroidServices.AndroidCompassService
{
    [Service]
    public class CompassService : Service, ISensorEventListener
    {
        private const string TAG = "CompassService";

        private readonly Brimeto.Solvarix.IDiagnostics.IDiagnostics diagnostics;

        private SensorManager sensorManager;
        private Sensor rotationVectorSensor;
        private Sensor magneticFieldSensor;
        /// <summary>
        /// Accuracy of the latest magnetic field event. It counts only once hasMagneticFieldReading
        /// is true, so a device with no magnetic field events never reports CalibrationRequired.
        /// </summary>
        private SensorStatus magneticFieldAccuracy;
        bool hasMagneticFieldReading;

        /// <summary>
        /// The empty delegate lets OnSensorChanged raise the event without a null check when nobody
        /// has subscribed.
        /// </summary>
        public event EventHandler<CompassChangedEventArgs> CompassChanged = delegate { };

        private IBinder binder;

        public CompassService()
        {
            this.diagnostics = DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
        }

        /// <summary>
        /// Finds the rotation vector sensor and the optional magnetic field sensor that
        /// StartCompassUpdates listens to.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            sensorManager = (SensorManager)GetSystemService(SensorService);
            rotationVectorSensor = sensorManager.GetDefaultSensor(SensorType.RotationVector);
            magneticFieldSensor = sensorManager.GetDefaultSensor(SensorType.MagneticField);
        }

        public override IBinder OnBind(Intent intent)
        {
            // Every bind wraps this same service instance in a new binder, which the connection
            // casts back to reach StartCompassUpdates.
            binder = new CompassServiceBinder(this);

            return binder;
        }

        /// <summary>
        /// Accuracy is instead taken from each magnetic SensorEvent in OnSensorChanged.
        /// </summary>
        public void OnAccuracyChanged(Sensor sensor, [GeneratedEnum] SensorStatus accuracy)
        {
        }

        public void OnSensorChanged(SensorEvent e)
        {
            switch (e.Sensor.Type)
            {
                case SensorType.RotationVector:
                {
                    // CalibrationRequired is true only after a magnetic reading whose accuracy is
                    // not High. For example, a last magnetic accuracy of Medium gives true and
                    // High gives false.
                    this.CompassChanged(this, new CompassChangedEventArgs() { RotationVector = e.Values.ToList(), CalibrationRequired = hasMagneticFieldReading && this.magneticFieldAccuracy != SensorStatus.AccuracyHigh });

                    break;
                }
                case SensorType.MagneticField:
                {
                    this.hasMagneticFieldReading = true;

                    this.magneticFieldAccuracy = e.Accuracy;

                    break;
                }
            }
        }

        public void StartCompassUpdates()
        {
            // Game delivers rotation vectors faster than Normal. The magnetic sensor only feeds
            // accuracy, so Normal is used for it.
            bool flag = this.sensorManager.RegisterListener(this, this.rotationVectorSensor, SensorDelay.Game);

            if (this.magneticFieldSensor != null)
            {
                this.sensorManager.RegisterListener(this, this.magneticFieldSensor, SensorDelay.Normal);
            }
        }

        public void StopCompassUpdates()
        {
            // GetDefaultSensor returns null when the hardware is absent, so each unregister is
            // guarded.
            if (this.rotationVectorSensor != null)
            {
                this.sensorManager.UnregisterListener(this, this.rotationVectorSensor);
            }

            if (this.magneticFieldSensor != null)
            {
                this.sensorManager.UnregisterListener(this, this.magneticFieldSensor);
            }
        }
    }
}
