/*
 * Pairs a file name with a usage flag; FileName starts null.
 */
namespace Brimeto.Solvarix.Storage.Core.Model
{
    public class RtcmOnlineTransformationModel
    {
        public string FileName { get; set; }
        public bool UseRtcmOnlineTransformation { get; set; }
    }
}
