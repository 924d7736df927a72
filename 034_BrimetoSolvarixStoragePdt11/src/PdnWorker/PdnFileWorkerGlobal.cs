/*
 * Reads and writes the global block of a PDN stream as a string list, using the reader's and
 * writer's own list encoding.
 */
#region Using Directives

using System.Collections.Generic;

#endregion

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public class PdnFileWorkerGlobal
    {
        #region Public Methods

        public List<string> ReadGlobalList(PdnBinaryReader readStream)
        {
            return readStream.ReadStringValueList();
        }

        public void WriteGlobalList(PdnBinaryWriter writeStream, List<string> globalList)
        {
            writeStream.Write(globalList, false);
        }

        #endregion
    }
}
