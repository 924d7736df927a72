using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model.Block;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public partial class PdnFileWorkerBlock
    {
        /// <summary>
        /// Each block is a 64-bit length of what follows it, the block type (0 section views,
        /// 1 new DTM set, 2 transformation, 3 GIS field selection) and the block body. A block of
        /// an unknown type is skipped by its length and gives null.
        /// </summary>
        private BaseBlockModel ReadBlockModel(PdnBinaryReader readStream)
        {
            var length = readStream.ReadInt64();
            var start = readStream.Position;
            var blockType = readStream.ReadInt32();
            switch (blockType)
            {
                case 0:
                    return ReadSectionViewListBlockModel(readStream);
                case 1:
                    return ReadNewDTMSetBlockModel(readStream);
                case 2:
                    return ReadTransformationBlockModel(readStream);
                case 3:
                    return ReadGisFieldSelectionMk1BlockModel(readStream);
                default:
                    readStream.Position = start + length;
                    return null;
            }
        }

        /// <summary>
        /// Fills in the length placeholder written at start with the number of bytes written
        /// after it, then returns to the end.
        /// </summary>
        private void WriteBackToWriteStream(PdnBinaryWriter writeStream, long start, long end)
        {
            writeStream.Position = start;
            writeStream.Write(end - start - sizeof(long));
            writeStream.Position = end;
        }

        private void WriteSectionViewListBlockModel(PdnBinaryWriter writeStream, SectionViewListBlockModel sectionViewListBlock)
        {
            if (sectionViewListBlock == null)
            {
                sectionViewListBlock = new SectionViewListBlockModel();
            }

            var sectionViewBlocks = sectionViewListBlock.SectionViewBlocks ?? new List<SectionViewBlockModel>();

            var position = writeStream.Position;
            writeStream.Write(0L);
            writeStream.Write(0);
            writeStream.Write(sectionViewBlocks.Count);
            foreach (var sectionViewBlock in sectionViewBlocks)
            {
                // Field order of ReadSectionViewBlockModel.
                writeStream.Write(sectionViewBlock.Name);
                writeStream.WriteCoordinateXyz(sectionViewBlock.Coordinate1);
                writeStream.WriteCoordinateXyz(sectionViewBlock.Coordinate2);
                writeStream.Write(sectionViewBlock.Bl);
                writeStream.Write(sectionViewBlock.Vm);
                writeStream.Write(sectionViewBlock.St);
                writeStream.Write(sectionViewBlock.ANodes, false);
            }

            var position1 = writeStream.Position;
            WriteBackToWriteStream(writeStream, position, position1);
        }
    }
}
