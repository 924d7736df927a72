using System.Collections.Generic;

namespace Brimeto.Solvarix.Storage.Core.Model.Calibration
{
    /// <summary>
    /// The GNSS calibrations of a project and the current calibration session.
    /// </summary>
    public class GnssCalibrationModel
    {
        /// <summary>
        /// -1 (as the GNSS settings' own default) while the project has no calibration session; a
        /// new project's empty model is written with it.
        /// </summary>
        public int GnssCalibrationSession { get; set; } = -1;

        public List<GnssCalibrationRecordModel> GnssCalibrationRecordModels { get; set; }
    }
}
