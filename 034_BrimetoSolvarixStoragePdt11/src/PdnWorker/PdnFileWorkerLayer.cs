/*
 * Converts layer records between LayerModel objects and the binary stream, and builds LayerModel
 * lists from LayerModel10 records. Lists are stored as an Int32 count followed by nine fields per
 * layer, and ReadLayerModel must consume them in WriteLayerModel's order. LayerModel10 records
 * have their own, longer layout, which this code only reads. GenerateLayerModelList maps those
 * records to LayerModel and first inserts a blank layer at index 0 when none is named "default".
 */
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Group;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public class PdnFileWorkerLayer
    {
        #region Public Methods

        public void WriteLayerModelList(PdnBinaryWriter writeStream, List<LayerModel> layerModelList)
        {
            // A null list is written as a count of zero, keeping the count-then-records layout
            // intact.
            if (layerModelList is null)
            {
                layerModelList = new List<LayerModel>();
            }

            writeStream.Write(layerModelList.Count);
            foreach (var lm in layerModelList)
            {
                WriteLayerModel(writeStream, lm);
            }
        }

        public List<LayerModel> ReadLayerModelList(PdnBinaryReader readStream)
        {
            var layerModelList = new List<LayerModel>();
            var count = readStream.ReadInt32();

            for (var i = 0; i < count; i++)
            {
                layerModelList.Add(ReadLayerModel(readStream));
            }
            return layerModelList;
        }

        /// <summary>
        /// The order must match WriteLayerModel exactly: two strings, visibility, two Int32s,
        /// locked, two group strings, then a colour. Any shift misaligns this record and every
        /// record after it.
        /// </summary>
        private LayerModel ReadLayerModel(PdnBinaryReader readStream)
        {
            var layerModel = new LayerModel();
            layerModel.ExternalId = readStream.ReadString();
            layerModel.Name = readStream.ReadString();
            layerModel.Visibility = readStream.ReadBoolean();
            layerModel.VerticalScale = readStream.ReadInt32();
            layerModel.Priority = readStream.ReadInt32();
            layerModel.Locked = readStream.ReadBoolean();
            layerModel.GroupId = readStream.ReadString();
            layerModel.GroupName = readStream.ReadString();
            layerModel.LayerColor = readStream.ReadColor();

            return layerModel;
        }

        private void WriteLayerModel(PdnBinaryWriter writeStream, LayerModel layerModel)
        {
            // A null layer is replaced by a fresh LayerModel, so nine fields are still written and
            // the record count matches the records.
            if (layerModel is null)
            {
                layerModel = new LayerModel();
            }
            writeStream.Write(layerModel.ExternalId);
            writeStream.Write(layerModel.Name);
            writeStream.Write(layerModel.Visibility);
            writeStream.Write(layerModel.VerticalScale);
            writeStream.Write(layerModel.Priority);
            writeStream.Write(layerModel.Locked);
            writeStream.Write(layerModel.GroupId);
            writeStream.Write(layerModel.GroupName);
            writeStream.Write(layerModel.LayerColor);
        }

        public List<LayerModel> GenerateLayerModelList(List<LayerModel10> layerModel10List)
        {
            var layerModelList = new List<LayerModel>();
            // This inserts into the caller's own list object, so the LayerModel10 list passed in
            // also gains the blank entry.
            CheckAndAddDefaultLayer(ref layerModel10List);
            foreach (var lm in layerModel10List)
            {
                layerModelList.Add(GenerateLayerModel(lm));
            }
            return layerModelList;
        }

        private void CheckAndAddDefaultLayer(ref List<LayerModel10> layerModel10List)
        {
            // The match ignores case and culture, so "Default" or "DEFAULT" counts as present. A
            // blank record is inserted at index 0 only when no name matches.
            var defaultLayerModel = layerModel10List.Find(item => item.Name.Equals("default", System.StringComparison.InvariantCultureIgnoreCase));

            if (defaultLayerModel == null)
            {
                layerModel10List.Insert(0, new LayerModel10() { TextSpecification = new TextSpecification() });
            }
        }

        /// <summary>
        /// This overload works on already converted layers. It converts a blank LayerModel10, so
        /// the inserted layer gets the same fixed values as GenerateLayerModel gives.
        /// </summary>
        public void CheckAndAddDefaultLayer(ref List<LayerModel> list)
        {
            var defaultLayerModel = list.Find(item => item.Name.Equals("default", System.StringComparison.InvariantCultureIgnoreCase));

            if (defaultLayerModel == null)
            {
                list.Insert(0, GenerateLayerModel(new LayerModel10() { TextSpecification = new TextSpecification() }));
            }
        }

        /// <summary>
        /// Only Name, Frozen and ColorLine carry over; the other fields get fixed values. Example:
        /// a record with Frozen true gives Visibility false, Priority -1, VerticalScale 0 and
        /// Locked false, with an empty ExternalId and empty group fields.
        /// </summary>
        private LayerModel GenerateLayerModel(LayerModel10 layerModel10)
        {
            var layerModel = new LayerModel();
            layerModel.ExternalId = "";
            layerModel.Name = layerModel10.Name;
            layerModel.Visibility = !layerModel10.Frozen;
            layerModel.VerticalScale = 0;
            layerModel.Priority = -1;
            layerModel.Locked = false;
            layerModel.GroupId = "";
            layerModel.GroupName = string.Empty;
            layerModel.LayerColor = layerModel10.ColorLine;
            return layerModel;
        }

        public List<LayerModel10> ReadLayerModel10List(PdnBinaryReader readStream)
        {
            var layerModelList = new List<LayerModel10>();
            var count = readStream.ReadInt32();

            for (var i = 0; i < count; i++)
            {
                var layerModel = ReadLayerModel10(readStream);
                layerModelList.Add(layerModel);
            }
            return layerModelList;
        }

        /// <summary>
        /// The LayerModel10 layout is: name, four colours, contour, two flags, line style, three
        /// doubles, a text specification and its use flag, fill style, fill colour, transparency
        /// and bitmap name. These must be read in exactly this order.
        /// </summary>
        private LayerModel10 ReadLayerModel10(PdnBinaryReader readStream)
        {
            var layerModel = new LayerModel10();
            layerModel.Name = readStream.ReadString();
            layerModel.ColorPen = readStream.ReadColor();
            layerModel.ColorBrush = readStream.ReadColor();
            layerModel.ColorLine = readStream.ReadColor();
            layerModel.ColorText = readStream.ReadColor();
            layerModel.Contour = readStream.ReadString();
            layerModel.Frozen = readStream.ReadBoolean();
            layerModel.Invalid = readStream.ReadBoolean();
            layerModel.LineStyle = readStream.ReadString();
            layerModel.PenLength = readStream.ReadDouble();
            layerModel.PenThickness = readStream.ReadDouble();
            layerModel.PenWidth = readStream.ReadDouble();
            layerModel.TextSpecification = readStream.ReadTextSpecification();
            layerModel.UseTextSpecification = readStream.ReadBoolean();
            // The fill style is stored as an Int32 and cast to LayerFillStyle.
            layerModel.LayerFillStyle = (LayerFillStyle)(readStream.ReadInt32());
            layerModel.FillColor = readStream.ReadColor();
            layerModel.FillTransparencyPercent = readStream.ReadInt32();
            layerModel.FillBitmapName = readStream.ReadString();
            return layerModel;
        }

        #endregion Public Methods
    }
}
