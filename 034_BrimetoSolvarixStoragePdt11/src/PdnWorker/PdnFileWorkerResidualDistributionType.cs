/*
 * Reads and writes a ResidualDistributionType as a single byte. The Num alias is Byte, so the
 * writer's cast matches the reader's ReadByte, and values read back are cast without validation.
 */
using System;
using Num = global::System.Byte;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
  public class PdnFileWorkerResidualDistributionType
  {
    public ResidualDistributionType ReadResidualDistributionType(PdnBinaryReader readStream)
    {
      return (ResidualDistributionType) readStream.ReadByte();
    }

    public void WriteResidualDistributionType(
      PdnBinaryWriter writeStream,
      ResidualDistributionType residualDistributionType)
    {
      writeStream.Write((Num) residualDistributionType);
    }
  }
}
