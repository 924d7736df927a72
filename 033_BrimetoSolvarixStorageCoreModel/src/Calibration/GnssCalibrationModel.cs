using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Calibration
{
    /// <summary>
    /// The GNSS calibrations of a project and the current calibration session.
    /// </summary>
    public class GnssCalibrationModel
    {
        public int GnssCalibrationSession { get; set; }

        public List<GnssCalibrationRecordModel> GnssCalibrationRecordModels { get; set; }
    }
}
