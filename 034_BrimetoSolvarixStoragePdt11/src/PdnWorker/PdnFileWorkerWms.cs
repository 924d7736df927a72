using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Wms;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    /// <summary>
    /// Worker for the PDN binary data stream. This class is responsible for de-/serializing the structure of the binary file.
    /// </summary>
    public class PdnFileWorkerWms
    {
        #region Methods

        /// <summary>
        /// Method for reading from binary stream.
        /// </summary>
        /// <param name="readStream">The binary read stream.</param>
        /// <returns>Returns a populated wms model.</returns>
        public WmsModel ReadWmsModel(PdnBinaryReader readStream)
        {
            // Fields are read in exactly the order WriteWmsModel writes them; adding, removing or
            // reordering a field on one side only shifts every later field and corrupts the rest
            // of the stream.
            WmsModel wmsModel = new WmsModel();

            wmsModel.Source = readStream.ReadString();
            wmsModel.Layer = readStream.ReadString();
            wmsModel.Crs = readStream.ReadString();
            wmsModel.Brightness = readStream.ReadSingle();
            wmsModel.Visible = readStream.ReadBoolean();
            wmsModel.Format = readStream.ReadString();
            wmsModel.Exception = readStream.ReadString();
            wmsModel.Style = readStream.ReadString();
            wmsModel.Version = readStream.ReadString();
            wmsModel.Box = readStream.ReadRectangleBox();
            // Trimming means surrounding whitespace in the colour configuration does not survive a
            // write/read round trip.
            wmsModel.ColorConfiguration = readStream.ReadString().Trim();

            // An empty or missing format falls back to "image/png", so a model written with no
            // format comes back as PNG rather than as an empty string.
            if (string.IsNullOrEmpty(wmsModel.Format))
                wmsModel.Format = "image/png";

            return wmsModel;
        }

        /// <summary>
        /// Method for writing into binary stream.
        /// </summary>
        /// <param name="writeStream">The binary write stream.</param>
        /// <param name="wmsModel">The wms model to serialize.</param>
        public void WriteWmsModel(PdnBinaryWriter writeStream, WmsModel wmsModel)
        {
            if (wmsModel == null)
            {
                // A null model is still written as a full record so the stream keeps its layout;
                // the box is created explicitly because it goes through the writer's own box
                // overload.
                wmsModel = new WmsModel
                {
                    Box = new RectangleBoxModel()
                };
            }

            ((System.IO.BinaryWriter)writeStream).Write(wmsModel.Source);
            ((System.IO.BinaryWriter)writeStream).Write(wmsModel.Layer);
            ((System.IO.BinaryWriter)writeStream).Write(wmsModel.Crs);
            ((System.IO.BinaryWriter)writeStream).Write(wmsModel.Brightness);
            ((System.IO.BinaryWriter)writeStream).Write(wmsModel.Visible);
            ((System.IO.BinaryWriter)writeStream).Write(wmsModel.Format);
            ((System.IO.BinaryWriter)writeStream).Write(wmsModel.Exception);
            ((System.IO.BinaryWriter)writeStream).Write(wmsModel.Style);
            ((System.IO.BinaryWriter)writeStream).Write(wmsModel.Version);
            // This uses the writer's own overload rather than a BinaryWriter method, matching
            // ReadRectangleBox on the read side.
            writeStream.Write(wmsModel.Box);
            ((System.IO.BinaryWriter)writeStream).Write(wmsModel.ColorConfiguration);
        }

        #endregion
    }
}
