using Brimeto.Solvarix.Storage.Core.Model.Calibration;

namespace Brimeto.Solvarix.Storage.Core.Model.Block
{
    /// <summary>
    /// The block holding the project transformation and whether it is in use.
    /// </summary>
    public class TransformationBlockModel : BaseBlockModel
    {
        public bool TransformationEnabled { get; set; }

        public GnssCalibrationRecordModel Transformation { get; set; }
    }
}
