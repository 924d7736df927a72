/*
 * Converts observation extra property models to and from a PDN binary stream, either one record at
 * a time or as a list with a count in front. The writer emits every field in a fixed sequence and
 * the reader takes them back in that same sequence. The two single-record methods must therefore
 * change together, because adding, dropping or reordering a field on one side shifts every value
 * read after it. The list methods wrap the single-record methods. Writing always emits the six
 * trailing device fields, while reading them depends on the reader's PdnVersion.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public class PdnFileWorkerObservationExtra
    {
        /// <summary>
        /// Writes the observation extra property.
        /// </summary>
        /// <param name="writeStream">The write stream.</param>
        /// <param name="obsExtraPropertyModel">The observation extra property model.</param>
        public void WriteObsExtraProperty(PdnBinaryWriter writeStream, ObservationExtraPropertyModel obsExtraPropertyModel)
        {
            // A null model is swapped for a freshly constructed one so the record still fills its
            // place in the stream. A later reader then gets the model's default values instead of
            // losing alignment with the data that follows.
            if (obsExtraPropertyModel == null)
            {
                obsExtraPropertyModel = new ObservationExtraPropertyModel();
            }

            // This order must match ReadObsExtraProperty field for field. The read call used for
            // each field (double, Int32, Boolean, Int16 or string) sets the width the matching
            // Write overload has to produce.
            writeStream.Write(obsExtraPropertyModel.AngWt);
            writeStream.Write(obsExtraPropertyModel.AveObs);
            writeStream.Write(obsExtraPropertyModel.CalibLimit);
            writeStream.Write(obsExtraPropertyModel.CentWt);
            writeStream.Write(obsExtraPropertyModel.CheckValOrder);
            writeStream.Write(obsExtraPropertyModel.ColError);
            writeStream.Write(obsExtraPropertyModel.ConstDistWt);
            writeStream.Write(obsExtraPropertyModel.Curvature);
            writeStream.Write(obsExtraPropertyModel.EdmScale);
            writeStream.Write(obsExtraPropertyModel.GpsSetOutLimit);
            writeStream.Write(obsExtraPropertyModel.IndexCorr);
            writeStream.Write(obsExtraPropertyModel.LevelConst);
            writeStream.Write(obsExtraPropertyModel.LinearDistWt);
            writeStream.Write(obsExtraPropertyModel.MslHt);
            writeStream.Write(obsExtraPropertyModel.NeighborExponent);
            writeStream.Write(obsExtraPropertyModel.OrientCheckVal);
            writeStream.Write(obsExtraPropertyModel.OrientFirstFlag);
            writeStream.Write(obsExtraPropertyModel.OrientLimit);
            writeStream.Write(obsExtraPropertyModel.Pres);
            writeStream.Write(obsExtraPropertyModel.PrismOffset);
            writeStream.Write(obsExtraPropertyModel.Radius);
            writeStream.Write(obsExtraPropertyModel.Scale);
            writeStream.Write(obsExtraPropertyModel.SqrDistWt);
            writeStream.Write(obsExtraPropertyModel.SqrtDistWt);
            writeStream.Write(obsExtraPropertyModel.StationCall);
            writeStream.Write(obsExtraPropertyModel.Temp);
            writeStream.Write(obsExtraPropertyModel.TestVerLimit);
            writeStream.Write(obsExtraPropertyModel.UseErrors);
            writeStream.Write(obsExtraPropertyModel.UseNeighbor);
            writeStream.Write(obsExtraPropertyModel.UseOrientLimit);
            writeStream.Write(obsExtraPropertyModel.Vaf);
            writeStream.Write(obsExtraPropertyModel.Vax);
            writeStream.Write(obsExtraPropertyModel.VerLimit);
            writeStream.Write(obsExtraPropertyModel.Vlf);
            writeStream.Write(obsExtraPropertyModel.Vlx);
            writeStream.Write(obsExtraPropertyModel.Vqf);
            writeStream.Write(obsExtraPropertyModel.Vqx);
            writeStream.Write(obsExtraPropertyModel.CarrierWavelength);
            writeStream.Write(obsExtraPropertyModel.RefractionIndex);
            writeStream.Write(obsExtraPropertyModel.WeatherModel);
            // These six device fields are always written here, but ReadObsExtraProperty reads them
            // back only when the stream's PdnVersion is V3034 or later.
            writeStream.Write(obsExtraPropertyModel.DriverIdTs);
            writeStream.Write(obsExtraPropertyModel.DeviceEdmTs);
            writeStream.Write(obsExtraPropertyModel.DeviceNameTs);
            writeStream.Write(obsExtraPropertyModel.DriverIdGnss);
            writeStream.Write(obsExtraPropertyModel.DeviceAntennaIdGnss);
            writeStream.Write(obsExtraPropertyModel.DeviceNameGnss);
        }

        /// <summary>
        /// Reads the observation extra property.
        /// </summary>
        /// <param name="readStream">The read stream.</param>
        /// <returns>ObservationExtraPropertyModel.</returns>
        public ObservationExtraPropertyModel ReadObsExtraProperty(PdnBinaryReader readStream)
        {
            // Starts from a new model so that any field not read below keeps whatever its
            // constructor sets.
            var obsExtraProperty = new ObservationExtraPropertyModel();
            obsExtraProperty.AngWt = readStream.ReadDouble();
            obsExtraProperty.AveObs = readStream.ReadDouble();
            obsExtraProperty.CalibLimit = readStream.ReadDouble();
            obsExtraProperty.CentWt = readStream.ReadDouble();
            // CheckValOrder is read as a 32-bit integer between doubles, so a width change on the
            // writer side would misplace every later field.
            obsExtraProperty.CheckValOrder = readStream.ReadInt32();
            obsExtraProperty.ColError = readStream.ReadDouble();
            obsExtraProperty.ConstDistWt = readStream.ReadDouble();
            // Curvature, OrientFirstFlag, StationCall and the three Use flags are read as single
            // Booleans rather than numbers.
            obsExtraProperty.Curvature = readStream.ReadBoolean();
            obsExtraProperty.EdmScale = readStream.ReadDouble();
            obsExtraProperty.GpsSetOutLimit = readStream.ReadDouble();
            obsExtraProperty.IndexCorr = readStream.ReadDouble();
            obsExtraProperty.LevelConst = readStream.ReadDouble();
            obsExtraProperty.LinearDistWt = readStream.ReadDouble();
            obsExtraProperty.MslHt = readStream.ReadDouble();
            obsExtraProperty.NeighborExponent = readStream.ReadDouble();
            obsExtraProperty.OrientCheckVal = readStream.ReadDouble();
            obsExtraProperty.OrientFirstFlag = readStream.ReadBoolean();
            obsExtraProperty.OrientLimit = readStream.ReadDouble();
            obsExtraProperty.Pres = readStream.ReadDouble();
            obsExtraProperty.PrismOffset = readStream.ReadDouble();
            obsExtraProperty.Radius = readStream.ReadDouble();
            obsExtraProperty.Scale = readStream.ReadDouble();
            obsExtraProperty.SqrDistWt = readStream.ReadDouble();
            obsExtraProperty.SqrtDistWt = readStream.ReadDouble();
            obsExtraProperty.StationCall = readStream.ReadBoolean();
            obsExtraProperty.Temp = readStream.ReadDouble();
            obsExtraProperty.TestVerLimit = readStream.ReadDouble();
            obsExtraProperty.UseErrors = readStream.ReadBoolean();
            obsExtraProperty.UseNeighbor = readStream.ReadBoolean();
            obsExtraProperty.UseOrientLimit = readStream.ReadBoolean();
            obsExtraProperty.Vaf = readStream.ReadDouble();
            obsExtraProperty.Vax = readStream.ReadDouble();
            obsExtraProperty.VerLimit = readStream.ReadDouble();
            obsExtraProperty.Vlf = readStream.ReadDouble();
            obsExtraProperty.Vlx = readStream.ReadDouble();
            obsExtraProperty.Vqf = readStream.ReadDouble();
            obsExtraProperty.Vqx = readStream.ReadDouble();
            obsExtraProperty.CarrierWavelength = readStream.ReadDouble();
            obsExtraProperty.RefractionIndex = readStream.ReadDouble();
            // WeatherModel is the last field in the record for streams older than V3034.
            obsExtraProperty.WeatherModel = readStream.ReadInt32();
            // For older streams the device block is skipped entirely. The stream position is left
            // just after WeatherModel, which is where the next record or structure starts, and the
            // six device properties keep their constructor defaults.
            if (readStream.PdnVersion >= PdnVersion.V3034)
            {
                // Driver and device identifiers are 16-bit integers, and the two device names are
                // length-prefixed strings in the reader's string format.
                obsExtraProperty.DriverIdTs = readStream.ReadInt16();
                obsExtraProperty.DeviceEdmTs = readStream.ReadInt16();
                obsExtraProperty.DeviceNameTs = readStream.ReadString();
                obsExtraProperty.DriverIdGnss = readStream.ReadInt16();
                obsExtraProperty.DeviceAntennaIdGnss = readStream.ReadInt16();
                obsExtraProperty.DeviceNameGnss = readStream.ReadString();
            }
            return obsExtraProperty;
        }

        /// <summary>
        /// Writes the observation extra property list.
        /// </summary>
        /// <param name="writeStream">The write stream.</param>
        /// <param name="observationExtraPropertyModelList">The observation extra property model list.</param>
        public void WriteObservationExtraPropertyList(PdnBinaryWriter writeStream, List<ObservationExtraPropertyModel> observationExtraPropertyModelList)
        {
            // A null list is treated as empty, so it is written as a count of 0. Reading it back
            // then yields an empty list rather than null.
            if (observationExtraPropertyModelList == null)
            {
                observationExtraPropertyModelList = new List<ObservationExtraPropertyModel>();
            }

            // The count comes first so ReadObservationExtraPropertyList knows how many records
            // follow. A null element inside the list is still written, as a default record, so the
            // count stays equal to the number of records in the stream.
            writeStream.Write(observationExtraPropertyModelList.Count);
            foreach (var observationExtraPropertyModel in observationExtraPropertyModelList)
            {
                WriteObsExtraProperty(writeStream, observationExtraPropertyModel);
            }
        }

        /// <summary>
        /// Reads the observation extra property list.
        /// </summary>
        /// <param name="readStream">The read stream.</param>
        /// <returns>List&lt;ObservationExtraPropertyModel&gt;.</returns>
        public List<ObservationExtraPropertyModel> ReadObservationExtraPropertyList(PdnBinaryReader readStream)
        {
            List<ObservationExtraPropertyModel> list;
            // The count decides how many records are consumed. For example, a count of 3 reads
            // three back-to-back records, while a count of 0 or less leaves the loop body unrun
            // and returns an empty list.
            var count = readStream.ReadInt32();
            int j;

            // The list is created in the loop initializer, so the method returns an empty list,
            // never null, even when no record is read.
            for (list = new List<ObservationExtraPropertyModel>(), j = 0; j < count; ++j)
            {
                // Each call moves the stream past one full record, including the device block when
                // the version calls for it, so the next iteration begins at the next record.
                var temp = ReadObsExtraProperty(readStream);
                list.Add(temp);
            }
            return list;
        }
    }
}
