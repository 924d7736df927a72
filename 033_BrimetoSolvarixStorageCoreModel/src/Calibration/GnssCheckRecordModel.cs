/*
 * Carries one calibration check as plain settable properties, with nothing computed.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Calibration
{
    /// <summary>
    /// The check of a calibration against a check point.
    /// </summary>
    public class GnssCheckRecordModel
    {
        public EarthCoordinateModel ActCoordinate { get; set; }

        public double ActualCheck { get; set; }

        public bool AveBas { get; set; }

        public bool AveOb { get; set; }

        public EarthCoordinateModel ChkCoordinate { get; set; }

        /// <summary>
        /// HasActPos and HasChkPos are stored on their own; nothing ties them to whether
        /// ActCoordinate or ChkCoordinate is null.
        /// </summary>
        public bool HasActPos { get; set; }

        public bool HasChkPos { get; set; }

        public double MaxCheck { get; set; }

        public int StartSession { get; set; }
    }
}
