using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Calibration
{
    /// <summary>
    /// One calibration: its calculation record and the observations it was computed from.
    /// </summary>
    public class GnssCalibrationRecordModel
    {
        public GnssCalculationRecordModel GnssCalculationRecord { get; set; }

        public List<CalibrationObsRecordModel> CalibrationObsRecords { get; set; }
    }
}
