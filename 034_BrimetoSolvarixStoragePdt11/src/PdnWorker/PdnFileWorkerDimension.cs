/*
 * Reads and writes lists of dimension records as an Int32 count followed by each record. A record
 * holds an Int32 type, four doubles, an int list, an Int16 version, Int32 flags and a string list.
 */
#region Using Directives

using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model.Dimension;
using Brimeto.Solvarix.Storage.Core.Types;

#endregion

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public partial class PdnFileWorkerDimension
    {
        /// <summary>
        /// Reads exactly count records in stream order. A count of zero or below yields an empty
        /// list.
        /// </summary>
        public List<DimensionModel> ReadDimensionModelList(PdnBinaryReader readStream)
        {
            var dimensionModelList = new List<DimensionModel>();

            var count = readStream.ReadInt32();
            var currentIndex = 0;
            DimensionModel fileWorkerDimension = null;
            while (currentIndex < count)
            {
                fileWorkerDimension = ReadDimensionModel(readStream);
                dimensionModelList.Add(fileWorkerDimension);
                currentIndex++;
            }
            return dimensionModelList;
        }

        /// <summary>
        /// A null list is stored as count 0, so reading it back gives an empty list rather than
        /// null.
        /// </summary>
        public void WriteDimensionModelList(PdnBinaryWriter writeStream, List<DimensionModel> dimensionModels)
        {
            if (dimensionModels == null)
            {
                writeStream.Write(0);
                return;
            }

            writeStream.Write(dimensionModels.Count);
            foreach (var entry in dimensionModels)
            {
                WriteDimensionModel(writeStream, entry);
            }
        }

        /// <summary>
        /// The field order here is the record layout, so reordering or inserting a read shifts
        /// every later field and every following record.
        /// </summary>
        private DimensionModel ReadDimensionModel(PdnBinaryReader readStream)
        {
            var fileWorkerDimension = new DimensionModel
            {
                DimensionsType = (DimensionsType) readStream.ReadInt32(),

                Value1 = readStream.ReadDouble(),
                Value2 = readStream.ReadDouble(),
                Sd1 = readStream.ReadDouble(),
                Sd2 = readStream.ReadDouble(),

                Nodes = readStream.ReadIntValueList(),

                Version = readStream.ReadInt16(),
                Flags = readStream.ReadInt32(),

                Special = readStream.ReadStringValueList()
            };

            return fileWorkerDimension;
        }
    }
}
