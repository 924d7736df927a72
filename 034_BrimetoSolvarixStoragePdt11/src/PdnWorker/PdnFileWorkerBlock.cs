/*
 * Serializes a fixed set of four block models to and from the PDN binary stream, and reads a
 * counted list of block models back. WriteBlockModelList always emits exactly four blocks, picking
 * the first model of each expected type from the list and writing a defaulted model when one is
 * missing. Each block writer records the stream position, writes a zero long and a block tag,
 * writes its body, and then hands the start and end positions to WriteBackToWriteStream. The
 * readers mirror each body's field order, so any field added to a writer must be read at the same
 * point, in the same form.
 */
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Block;
using Brimeto.Solvarix.Storage.Core.Model.Calibration;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker

{
    public partial class PdnFileWorkerBlock
    {
        #region Model List

        /// <summary>
        /// Reads a count and then that many models through ReadBlockModel; null results are
        /// skipped, so the returned list can be shorter than the count, and a count of zero or less
        /// yields an empty list.
        /// </summary>
        public List<BaseBlockModel> ReadBlockModelList(PdnBinaryReader readStream)
        {
            BaseBlockModel bm;
            var blockModelList = new List<BaseBlockModel>();
            var count = readStream.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                bm = ReadBlockModel(readStream);
                if (bm != null)
                {
                    blockModelList.Add(bm);
                }
            }

            return blockModelList;
        }

        public void WriteBlockModelList(PdnBinaryWriter writeStream, List<BaseBlockModel> blockModelLists)
        {
            // A null list still produces a complete output: the count of four and four defaulted
            // blocks.
            if (blockModelLists == null)
            {
                blockModelLists = new List<BaseBlockModel>();
            }
            // The block count is a constant because the four writer calls below always run, even
            // when a model of that type is absent and the writer receives null.
            writeStream.Write(4);
            // Only the first model of each type is written; later duplicates of the same type are
            // ignored, and models of any other type are dropped.
            var blockModel =
                blockModelLists.FirstOrDefault(xx => xx is SectionViewListBlockModel) as SectionViewListBlockModel;
            WriteSectionViewListBlockModel(writeStream, blockModel);

            var blockModel1 = blockModelLists.FirstOrDefault(m => m is NewDtmSetBlockModel) as NewDtmSetBlockModel;
            WriteNewDtmSetBlockModel(writeStream, blockModel1);

            var blockModel2 = blockModelLists.FirstOrDefault(m2 => m2 is TransformationBlockModel) as TransformationBlockModel;
            WriteTransformationBlockModel(writeStream, blockModel2);

            var blockModel3 = blockModelLists.FirstOrDefault(m1 => m1 is GisFieldSelectionMk1BlockModel) as GisFieldSelectionMk1BlockModel;
            WriteGisFieldSelectionMk1BlockModel(writeStream, blockModel3);
        }

        #endregion

        #region Section View List

        /// <summary>
        /// Reads a count and then that many section views, keeping only non-null results; the
        /// returned list object is never null.
        /// </summary>
        private SectionViewListBlockModel ReadSectionViewListBlockModel(PdnBinaryReader readStream)
        {
            SectionViewBlockModel sectionViewBlock;
            var sectionViewListBlock = new SectionViewListBlockModel
            {
                SectionViewBlocks = new List<SectionViewBlockModel>()
            };
            var count = readStream.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                sectionViewBlock = ReadSectionViewBlockModel(readStream);
                if (sectionViewBlock != null)
                {
                    sectionViewListBlock.SectionViewBlocks.Add(sectionViewBlock);
                }
            }

            return sectionViewListBlock;
        }

        /// <summary>
        /// Field order here is the byte order on the stream: name, two XYZ coordinates, three
        /// doubles, then an int list.
        /// </summary>
        private SectionViewBlockModel ReadSectionViewBlockModel(PdnBinaryReader readStream)
        {
            return new SectionViewBlockModel
            {
                Name = readStream.ReadString(),
                Coordinate1 = readStream.ReadCoordinateXyz(),
                Coordinate2 = readStream.ReadCoordinateXyz(),
                Bl = readStream.ReadDouble(),
                Vm = readStream.ReadDouble(),
                St = readStream.ReadDouble(),
                ANodes = readStream.ReadIntValueList()
            };
        }

        #endregion

        #region New DTM Set

        /// <summary>
        /// The overall Limits box is present only when the count is positive, matching
        /// WriteNewDtmSetBlockModel, which writes Limits only for a non-empty list. For example, a
        /// count of 0 consumes just the int, and the model gets zero coordinates and an empty list
        /// instead of being left with nulls.
        /// </summary>
        private NewDtmSetBlockModel ReadNewDTMSetBlockModel(PdnBinaryReader readStream)
        {
            var newDtmSetBlock = new NewDtmSetBlockModel();

            var count = readStream.ReadInt32();

            if (count > 0)
            {
                newDtmSetBlock.Limits = (readStream.ReadRectangleBox());

                var newDtmBlocks = ReadNewDtmBlockModelList(readStream, count);

                newDtmSetBlock.NewDtmsList = (newDtmBlocks);
            }
            else
            {
                newDtmSetBlock.Limits = new RectangleBoxModel
                {
                    MaximumCoordinateModel = new CoordinateModel(),
                    MinimumCoordinateModel = new CoordinateModel()
                };

                newDtmSetBlock.NewDtmsList = new List<NewDtmBlockModel>();
            }

            return newDtmSetBlock;
        }

        private void WriteNewDtmSetBlockModel(PdnBinaryWriter writeStream, NewDtmSetBlockModel newDtmSetBlock)
        {
            // The defaults are assigned back onto the caller's model, so after this call a
            // passed-in set has a non-null NewDtmsList and Limits.
            if (newDtmSetBlock == null)
            {
                newDtmSetBlock = new NewDtmSetBlockModel();
            }

            if (newDtmSetBlock.NewDtmsList == null)
            {
                newDtmSetBlock.NewDtmsList = new List<NewDtmBlockModel>();
            }

            var limits = newDtmSetBlock.Limits;
            if (limits == null)
            {
                newDtmSetBlock.Limits = (new RectangleBoxModel
                {
                    MaximumCoordinateModel = new CoordinateModel(),
                    MinimumCoordinateModel = new CoordinateModel()
                });
            }

            // The start position is captured before the zero long placeholder, and both positions
            // are passed to WriteBackToWriteStream after the body is written.
            var position = writeStream.Position;
            writeStream.Write(0L);
            // Tag 1 marks this block; the other writers use 2 and 3.
            writeStream.Write(1);
            writeStream.Write(newDtmSetBlock.NewDtmsList.Count);
            // With an empty list, only the zero count follows the tag, so the default Limits set
            // above are never written.
            if (newDtmSetBlock.NewDtmsList.Any())
            {
                writeStream.Write(newDtmSetBlock.Limits);
                WriteNewDtmBlockModelList(writeStream, newDtmSetBlock.NewDtmsList);
            }

            var position1 = writeStream.Position;
            WriteBackToWriteStream(writeStream, position, position1);
        }

        /// <summary>
        /// The caller supplies the count because the set reader has already read it, together with
        /// the Limits box that sits between the count and the first DTM.
        /// </summary>
        private List<NewDtmBlockModel> ReadNewDtmBlockModelList(PdnBinaryReader readStream, int count)
        {
            NewDtmBlockModel newDtmBlock;
            var newDtmBlocks = new List<NewDtmBlockModel>();
            for (var i = 0; i < count; i++)
            {
                newDtmBlock = ReadNewDtmBlockModel(readStream);
                if (newDtmBlock != null)
                {
                    newDtmBlocks.Add(newDtmBlock);
                }
            }

            return newDtmBlocks;
        }

        private void WriteNewDtmBlockModelList(PdnBinaryWriter writeStream, List<NewDtmBlockModel> newDtmBlocks)
        {
            newDtmBlocks.ForEach(newDtmBlock => WriteNewDtmBlock(writeStream, newDtmBlock));
        }

        /// <summary>
        /// The vertex and triangle counts stored here drive how many entries are read. For example,
        /// MaximalVertexStored of 3 reads three XYZ coordinates, and MaximalTriangeleStored of 2
        /// reads six ints as two index triples. TPoints and TTris are read but do not affect how
        /// much is consumed.
        /// </summary>
        private NewDtmBlockModel ReadNewDtmBlockModel(PdnBinaryReader readStream)
        {
            VertexPointerModel triangle;
            var newDtmBlock = new NewDtmBlockModel();
            newDtmBlock.Limits = (readStream.ReadRectangleBox());
            newDtmBlock.LevelMinimum = readStream.ReadDouble();
            newDtmBlock.LevelMaximum = readStream.ReadDouble();
            newDtmBlock.LevelStep = readStream.ReadDouble();
            newDtmBlock.Levels = readStream.ReadDoubleValueList();
            newDtmBlock.IndexLevelInc = readStream.ReadDouble();
            newDtmBlock.IndexLevels = readStream.ReadDoubleValueList();
            newDtmBlock.TPoints = readStream.ReadInt32();
            newDtmBlock.MaximalVertexStored = readStream.ReadInt32();
            newDtmBlock.Vertex = (readStream.ReadCoordinateXyzList(newDtmBlock.MaximalVertexStored));
            newDtmBlock.TTris = readStream.ReadInt32();
            newDtmBlock.MaximalTriangeleStored = readStream.ReadInt32();
            // Each triangle is three consecutive ints, read in Vv1, Vv2, Vv3 order.
            newDtmBlock.Triangle = new List<VertexPointerModel>();
            for (var i = 0; i < newDtmBlock.MaximalTriangeleStored; i++)
            {
                triangle = new VertexPointerModel();
                triangle.Vv1 = readStream.ReadInt32();
                triangle.Vv2 = readStream.ReadInt32();
                triangle.Vv3 = readStream.ReadInt32();
                newDtmBlock.Triangle.Add(triangle);
            }

            return newDtmBlock;
        }

        private void WriteNewDtmBlock(PdnBinaryWriter writeStream, NewDtmBlockModel newDtmBlock)
        {
            writeStream.Write(newDtmBlock.Limits);

            writeStream.Write(newDtmBlock.LevelMinimum);

            writeStream.Write(newDtmBlock.LevelMaximum);

            writeStream.Write(newDtmBlock.LevelStep);

            // The two extra arguments are flags on the writer's list overload; the same call shape
            // is used for IndexLevels below.
            writeStream.Write(newDtmBlock.Levels, false, true);

            writeStream.Write(newDtmBlock.IndexLevelInc);

            writeStream.Write(newDtmBlock.IndexLevels, false, true);

            writeStream.Write(newDtmBlock.TPoints);

            // The writer emits every element of Vertex after this count, so Vertex.Count must
            // equal MaximalVertexStored, or the reader will consume the wrong number of
            // coordinates and misread every field after it.
            writeStream.Write(newDtmBlock.MaximalVertexStored);

            foreach (var coordinate in newDtmBlock.Vertex)
            {
                writeStream.WriteCoordinateXyz(coordinate);
            }

            writeStream.Write(newDtmBlock.TTris);

            // As with vertices, Triangle.Count must equal MaximalTriangeleStored for the reader to
            // stay aligned.
            writeStream.Write(newDtmBlock.MaximalTriangeleStored);

            WriteTriangles(writeStream, newDtmBlock);
        }

        /// <summary>
        /// Writes three ints per triangle with no count prefix, because the count has already been
        /// written by the caller.
        /// </summary>
        private void WriteTriangles(PdnBinaryWriter writeStream, NewDtmBlockModel newDtmBlock)
        {
            foreach (var datum in newDtmBlock.Triangle)
            {
                writeStream.Write(datum.Vv1);
                writeStream.Write(datum.Vv2);
                writeStream.Write(datum.Vv3);
            }
        }

        #endregion

        #region Transformation

        /// <summary>
        /// The body is a boolean followed by a GNSS calibration record, which is read by the
        /// calibration worker so that both files share one record layout.
        /// </summary>
        private TransformationBlockModel ReadTransformationBlockModel(PdnBinaryReader readStream)
        {
            var transformationBlock = new TransformationBlockModel
            {
                TransformationEnabled = readStream.ReadBoolean()
            };
            var calibrationWorker = new PdnFileWorkerCalibration();
            var transformation = calibrationWorker.ReadGnssCalibrationRecordModel(readStream);

            transformationBlock.Transformation = transformation;

            return transformationBlock;
        }

        private void WriteTransformationBlockModel(PdnBinaryWriter writeStream, TransformationBlockModel transformationBlock)
        {
            // A missing model, or a missing Transformation, is replaced by an empty calibration
            // record with an empty observation list and a default calculation record. That default
            // is assigned onto the caller's model.
            if (transformationBlock == null)
            {
                transformationBlock = new TransformationBlockModel();
            }

            var transformation = transformationBlock.Transformation;
            if (transformation == null)
            {
                transformationBlock.Transformation = new GnssCalibrationRecordModel
                {
                    CalibrationObsRecords = new List<CalibrationObsRecordModel>(),

                    GnssCalculationRecord = new GnssCalculationRecordModel()
                };
            }

            var position = writeStream.Position;
            writeStream.Write(0L);
            // Tag 2, then the enabled flag and the record, in the same order the reader consumes
            // them.
            writeStream.Write(2);
            writeStream.Write(transformationBlock.TransformationEnabled);
            var pdnFileWorkerCalibration = new PdnFileWorkerCalibration();
            pdnFileWorkerCalibration.WriteGnssCalibrationRecordModel(writeStream, transformationBlock.Transformation);

            var position1 = writeStream.Position;
            WriteBackToWriteStream(writeStream, position, position1);
        }

        #endregion

        #region GIS Field Selection

        /// <summary>
        /// Reads a column name and then a string list, the order
        /// WriteGisFieldSelectionMk1BlockModel uses after its tag.
        /// </summary>
        private GisFieldSelectionMk1BlockModel ReadGisFieldSelectionMk1BlockModel(PdnBinaryReader readStream)
        {
            return new GisFieldSelectionMk1BlockModel
            {
                ColumnName = readStream.ReadString(),
                Selected = readStream.ReadStringValueList()
            };
        }

        private void WriteGisFieldSelectionMk1BlockModel(PdnBinaryWriter writeStream, GisFieldSelectionMk1BlockModel gisFieldSelectionBlock)
        {
            // A null model is written with the default values of a new instance rather than being
            // skipped, which keeps the block count at four.
            if (gisFieldSelectionBlock == null)
            {
                gisFieldSelectionBlock = new GisFieldSelectionMk1BlockModel();
            }

            var position = writeStream.Position;
            writeStream.Write(0L);
            // Tag 3 identifies this block; the string list is written with a false flag on the
            // writer's list overload.
            writeStream.Write(3);
            writeStream.Write(gisFieldSelectionBlock.ColumnName);
            writeStream.Write(gisFieldSelectionBlock.Selected, false);

            var position2 = writeStream.Position;

            WriteBackToWriteStream(writeStream, position, position2);
        }

        #endregion
    }
}
