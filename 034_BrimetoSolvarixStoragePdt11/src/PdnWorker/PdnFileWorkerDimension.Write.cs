/*
 * Writes one dimension record to the binary stream with no tags: the type, the two values and Sd1
 * and Sd2, the node list, the version and flags, then the special data.
 */
using Brimeto.Solvarix.Storage.Core.Model.Dimension;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public partial class PdnFileWorkerDimension
    {
        /// <summary>
        /// Field order of ReadDimensionModel.
        /// </summary>
        private void WriteDimensionModel(PdnBinaryWriter writeStream, DimensionModel dimensionModel)
        {
            // The type is written as its Int32 value, so the reader must cast it back to the same
            // enum.
            writeStream.Write((int)dimensionModel.DimensionsType);

            writeStream.Write(dimensionModel.Value1);
            writeStream.Write(dimensionModel.Value2);
            writeStream.Write(dimensionModel.Sd1);
            writeStream.Write(dimensionModel.Sd2);

            writeStream.Write(dimensionModel.Nodes);

            writeStream.Write(dimensionModel.Version);
            writeStream.Write(dimensionModel.Flags);

            writeStream.Write(dimensionModel.Special);
        }
    }
}
