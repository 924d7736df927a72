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
            if (blockModelLists == null)
            {
                blockModelLists = new List<BaseBlockModel>();
            }
            writeStream.Write(4);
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

        private SectionViewListBlockModel ReadSectionViewListBlockModel(PdnBinaryReader iv)
        {
            SectionViewBlockModel om;
            var sectionViewListBlock = new SectionViewListBlockModel
            {
                SectionViewBlocks = new List<SectionViewBlockModel>()
            };
            var nn = iv.ReadInt32();
            for (var i = 0; i < nn; i++)
            {
                om = ReadSectionViewBlockModel(iv);
                if (om != null)
                {
                    sectionViewListBlock.SectionViewBlocks.Add(om);
                }
            }

            return sectionViewListBlock;
        }

        private SectionViewBlockModel ReadSectionViewBlockModel(PdnBinaryReader jb)
        {
            return new SectionViewBlockModel
            {
                Name = jb.ReadString(),
                Coordinate1 = jb.ReadCoordinateXyz(),
                Coordinate2 = jb.ReadCoordinateXyz(),
                Bl = jb.ReadDouble(),
                Vm = jb.ReadDouble(),
                St = jb.ReadDouble(),
                ANodes = jb.ReadIntValueList()
            };
        }

        #endregion

        #region New DTM Set

        private NewDtmSetBlockModel ReadNewDTMSetBlockModel(PdnBinaryReader je)
        {
            var vi = new NewDtmSetBlockModel();

            var sc = je.ReadInt32();

            if (sc > 0)
            {
                vi.Limits = (je.ReadRectangleBox());

                var nh = ReadNewDtmBlockModelList(je, sc);

                vi.NewDtmsList = (nh);
            }
            else
            {
                vi.Limits = new RectangleBoxModel
                {
                    MaximumCoordinateModel = new CoordinateModel(),
                    MinimumCoordinateModel = new CoordinateModel()
                };

                vi.NewDtmsList = new List<NewDtmBlockModel>();
            }

            return vi;
        }

        private void WriteNewDtmSetBlockModel(PdnBinaryWriter jf, NewDtmSetBlockModel jg)
        {
            if (jg == null)
            {
                jg = new NewDtmSetBlockModel();
            }

            if (jg.NewDtmsList == null)
            {
                jg.NewDtmsList = new List<NewDtmBlockModel>();
            }

            var limits = jg.Limits;
            if (limits == null)
            {
                jg.Limits = (new RectangleBoxModel
                {
                    MaximumCoordinateModel = new CoordinateModel(),
                    MinimumCoordinateModel = new CoordinateModel()
                });
            }

            var position = jf.Position;
            jf.Write(0L);
            jf.Write(1);
            jf.Write(jg.NewDtmsList.Count);
            if (jg.NewDtmsList.Any())
            {
                jf.Write(jg.Limits);
                WriteNewDtmBlockModelList(jf, jg.NewDtmsList);
            }

            var position1 = jf.Position;
            WriteBackToWriteStream(jf, position, position1);
        }

        private List<NewDtmBlockModel> ReadNewDtmBlockModelList(PdnBinaryReader jh, int ji)
        {
            NewDtmBlockModel op;
            var rc = new List<NewDtmBlockModel>();
            for (var i = 0; i < ji; i++)
            {
                op = ReadNewDtmBlockModel(jh);
                if (op != null)
                {
                    rc.Add(op);
                }
            }

            return rc;
        }

        private void WriteNewDtmBlockModelList(PdnBinaryWriter jj, List<NewDtmBlockModel> jk)
        {
            jk.ForEach(xx => WriteNewDtmBlock(jj, xx));
        }

        private NewDtmBlockModel ReadNewDtmBlockModel(PdnBinaryReader jl)
        {
            VertexPointerModel os;
            var rc = new NewDtmBlockModel();
            rc.Limits = (jl.ReadRectangleBox());
            rc.LevelMinimum = jl.ReadDouble();
            rc.LevelMaximum = jl.ReadDouble();
            rc.LevelStep = jl.ReadDouble();
            rc.Levels = jl.ReadDoubleValueList();
            rc.IndexLevelInc = jl.ReadDouble();
            rc.IndexLevels = jl.ReadDoubleValueList();
            rc.TPoints = jl.ReadInt32();
            rc.MaximalVertexStored = jl.ReadInt32();
            rc.Vertex = (jl.ReadCoordinateXyzList(rc.MaximalVertexStored));
            rc.TTris = jl.ReadInt32();
            rc.MaximalTriangeleStored = jl.ReadInt32();
            rc.Triangle = new List<VertexPointerModel>();
            for (var i = 0; i < rc.MaximalTriangeleStored; i++)
            {
                os = new VertexPointerModel();
                os.Vv1 = jl.ReadInt32();
                os.Vv2 = jl.ReadInt32();
                os.Vv3 = jl.ReadInt32();
                rc.Triangle.Add(os);
            }

            return rc;
        }

        private void WriteNewDtmBlock(PdnBinaryWriter jm, NewDtmBlockModel jn)
        {
            jm.Write(jn.Limits);

            jm.Write(jn.LevelMinimum);

            jm.Write(jn.LevelMaximum);

            jm.Write(jn.LevelStep);

            jm.Write(jn.Levels, false, true);

            jm.Write(jn.IndexLevelInc);

            jm.Write(jn.IndexLevels, false, true);

            jm.Write(jn.TPoints);

            jm.Write(jn.MaximalVertexStored);

            foreach (var coordinate in jn.Vertex)
            {
                jm.WriteCoordinateXyz(coordinate);
            }

            jm.Write(jn.TTris);

            jm.Write(jn.MaximalTriangeleStored);

            ProcessLookAndTriangles(jm, jn);
        }

        private void ProcessLookAndTriangles(PdnBinaryWriter jm, NewDtmBlockModel nl)
        {
            foreach (var datum in nl.Triangle)
            {
                jm.Write(datum.Vv1);
                jm.Write(datum.Vv2);
                jm.Write(datum.Vv3);
            }
        }

        #endregion

        #region Transformation

        private TransformationBlockModel ReadTransformationBlockModel(PdnBinaryReader jo)
        {
            var transformationBlock = new TransformationBlockModel
            {
                TransformationEnabled = jo.ReadBoolean()
            };
            var calibrationWorker = new PdnFileWorkerCalibration();
            var transformation = calibrationWorker.ReadGnssCalibrationRecordModel(jo);

            transformationBlock.Transformation = transformation;

            return transformationBlock;
        }

        private void WriteTransformationBlockModel(PdnBinaryWriter jp, TransformationBlockModel jq)
        {
            if (jq == null)
            {
                jq = new TransformationBlockModel();
            }

            var transformation = jq.Transformation;
            if (transformation == null)
            {
                jq.Transformation = new GnssCalibrationRecordModel
                {
                    CalibrationObsRecords = new List<CalibrationObsRecordModel>(),

                    GnssCalculationRecord = new GnssCalculationRecordModel()
                };
            }

            var position = jp.Position;
            jp.Write(0L);
            jp.Write(2);
            jp.Write(jq.TransformationEnabled);
            var pdnFileWorkerCalibration = new PdnFileWorkerCalibration();
            pdnFileWorkerCalibration.WriteGnssCalibrationRecordModel(jp, jq.Transformation);

            var position1 = jp.Position;
            WriteBackToWriteStream(jp, position, position1);
        }

        #endregion

        #region GIS Field Selection

        private GisFieldSelectionMk1BlockModel ReadGisFieldSelectionMk1BlockModel(PdnBinaryReader jr)
        {
            return new GisFieldSelectionMk1BlockModel
            {
                ColumnName = jr.ReadString(),
                Selected = jr.ReadStringValueList()
            };
        }

        private void WriteGisFieldSelectionMk1BlockModel(PdnBinaryWriter js, GisFieldSelectionMk1BlockModel jt)
        {
            if (jt == null)
            {
                jt = new GisFieldSelectionMk1BlockModel();
            }

            var position = js.Position;
            js.Write(0L);
            js.Write(3);
            js.Write(jt.ColumnName);
            js.Write(jt.Selected, false);

            var position2 = js.Position;

            WriteBackToWriteStream(js, position, position2);
        }

        #endregion
    }
}
