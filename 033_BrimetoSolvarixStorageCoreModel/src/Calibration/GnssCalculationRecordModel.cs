/*
 * Carries one calibration calculation result as plain settable properties, with a nested check
 * record. No member computes or validates anything.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Calibration
{
    /// <summary>
    /// The result of a calibration calculation: base, centroid, parameters with their standard
    /// deviations, check data and the check record.
    /// </summary>
    public class GnssCalculationRecordModel
    {
        public EarthCoordinateModel BaseCoordinate { get; set; }

        public CoordinateModel BaseLocal { get; set; }

        public int BasePosition { get; set; }

        public bool Calcht { get; set; }

        public CoordinateModel Centroid { get; set; }

        /// <summary>
        /// CheckData, Parameters and SdParameters stay null until set, and nothing here keeps their
        /// lengths in step with each other.
        /// </summary>
        public List<double> CheckData { get; set; }

        /// <summary>
        /// An unset value reads as CalibrationType.None (0).
        /// </summary>
        public CalibrationType CalibrationType { get; set; }

        public int CurrentSessionIndex { get; set; }

        public double Exponent { get; set; }

        public double GeoidHeightApprox { get; set; }

        public int GeoidStatus { get; set; }

        public GnssCheckRecordModel GnssCheckRecord { get; set; }

        public bool Nachbar { get; set; }

        public string Name { get; set; }

        public List<double> Parameters { get; set; }

        public double S0 { get; set; }

        public List<double> SdParameters { get; set; }

        public bool UserDefinedHeight { get; set; }

        public bool ValidParameters { get; set; }
    }
}
