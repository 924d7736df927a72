/*
 * Passes the RTX settings through as a raw 16-bit integer, read and written without interpretation
 * or validation.
 */
namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
  public class PdnFileWorkerRtxSettings
  {
    public short ReadRtxSettings(PdnBinaryReader readStream)
    {
      return readStream.ReadInt16();
    }

    public void WriteRtxSettings(PdnBinaryWriter writeStream, short rtxSettings)
    {
      writeStream.Write(rtxSettings);
    }
  }
}
