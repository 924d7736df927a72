using System.Collections.Generic;

#nullable enable

namespace Brimeto.Solvarix.Core.Model
{
    /// <summary>
    /// Compass reading raised as an event. Every value stays at its default until a setter is
    /// called.
    /// </summary>
    public class CompassChangedEventArgs : System.EventArgs
    {
        /// <summary>
        /// There is no initializer and no constructor, so this is null until RotationVector is set,
        /// even though nullable checking is enabled.
        /// </summary>
        private List<float> rotationVector;
        private double azimuth;
        /// <summary>
        /// Defaults to false, so calibration is reported as required only when a caller sets it.
        /// </summary>
        private bool calibrationRequired;

        /// <summary>
        /// Get or sets the rotation vector
        /// </summary>
        public List<float> RotationVector
        {
            get
            {
                return rotationVector;
            }

            set
            {
                rotationVector = value;
            }
        }

        /// <summary>
        /// Get or sets the azimuth
        /// </summary>
        public double Azimuth
        {
            get
            {
                return azimuth;
            }

            set
            {
                azimuth = value;
            }
        }

        /// <summary>
        /// Get or sets a value indicating whether calibration is required.
        /// </summary>
        public bool CalibrationRequired
        {
            get
            {
                return calibrationRequired;
            }

            set
            {
                calibrationRequired = value;
            }
        }
    }
}
