/*
 * Reads and writes the map background block: three strings (two directories and a mosaic leaf
 * name) followed by an Int32. Reading discards that integer, so it never reaches
 * MapBackgroundModel. Writing emits 0 in its place, which keeps the block's layout the same for
 * the reader.
 */
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public class PdnFileWorkerMapBackground
    {
        #region Public Methods

        public MapBackgroundModel ReadMapBackground(PdnBinaryReader readStream)
        {
            var mapBackground = new MapBackgroundModel();
            mapBackground.BackgroundMapDir = readStream.ReadString();
            mapBackground.BackgroundDMapDir = readStream.ReadString();
            mapBackground.MosaicLeafName = readStream.ReadString();
            // Read only to advance past the field, so the next block starts at the right position.
            readStream.ReadInt32();
            return mapBackground;
        }

        public void WriteMapBackground(PdnBinaryWriter writeStream, MapBackgroundModel mapBackground)
        {
            // Field order of ReadMapBackground; the trailing int is the one the reader skips.
            mapBackground = mapBackground ?? new MapBackgroundModel();
            writeStream.Write(mapBackground.BackgroundMapDir);
            writeStream.Write(mapBackground.BackgroundDMapDir);
            writeStream.Write(mapBackground.MosaicLeafName);
            // The constant 0 fills the slot the reader skips, so the value is never stored in the
            // model.
            writeStream.Write(0);
        }

        #endregion Public Methods
    }
}
