/*
 * Reads and writes an RTCM online transformation model as a file name string followed by a
 * use-flag boolean, and both methods must keep this field order.
 */
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
  public class PdnFileWorkerRtcmOnlineTransformation
  {
    public RtcmOnlineTransformationModel ReadRtcmOnlineTransformation(
      PdnBinaryReader readStream)
    {
      return new RtcmOnlineTransformationModel()
      {
        FileName = readStream.ReadString(),
        UseRtcmOnlineTransformation = readStream.ReadBoolean()
      };
    }

    public void WriteRtcmOnlineTransformation(
      PdnBinaryWriter writeStream,
      RtcmOnlineTransformationModel rtcmOnlineTransformation)
    {
      // A null model is written with the property values of a new RtcmOnlineTransformationModel,
      // so the reader still finds both fields.
      if (rtcmOnlineTransformation == null)
        rtcmOnlineTransformation = new RtcmOnlineTransformationModel();
      writeStream.Write(rtcmOnlineTransformation.FileName);
      writeStream.Write(rtcmOnlineTransformation.UseRtcmOnlineTransformation);
    }
  }
}
