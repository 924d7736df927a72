/*
 * Reads or writes a single string, the HeXml file name, at the stream's current position, so both
 * sides must call it at the same point in their sequence.
 */
using Brimeto.Solvarix.Storage.Core.Model;


namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public class PdnFileWorkerHeXmlFileName
    {
        #region Public Methods

        public string ReadHeXmlFileName(PdnBinaryReader readStream)
        {
            var heXmlFileName = readStream.ReadString();

            return heXmlFileName;
        }

        public void WriteHeXmlFileName(PdnBinaryWriter writeStream,string heXmlFileName)
        {
            writeStream.Write(heXmlFileName);
        }
        #endregion Public Methods

    }
}
