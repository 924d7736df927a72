using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public class PdnFileWorkerMapBackground
    {
        #region Public Methods

        /// <summary>
        /// Reads three directory or name strings and one integer in file order.
        /// </summary>
        public MapBackgroundModel ReadMapBackground(PdnBinaryReader readStream)
        {
            var mapBackground = new MapBackgroundModel();
            mapBackground.BackgroundMapDir = readStream.ReadString();
            mapBackground.BackgroundDMapDir = readStream.ReadString();
            mapBackground.MosaicLeafName = readStream.ReadString();
            // The integer is read only to move the stream past it; its value is discarded.
            readStream.ReadInt32();
            return mapBackground;
        }

        #endregion Public Methods
    }
}
