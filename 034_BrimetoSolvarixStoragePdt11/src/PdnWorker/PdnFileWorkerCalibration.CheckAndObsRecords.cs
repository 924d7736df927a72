/*
 * Serializes GNSS calibration data for the binary format: the calibration model as a record count,
 * a session and the records; check records as a fixed run of fields; and observation records with
 * a quality list padded to a fixed length. The stream carries no field tags or names. Each writer
 * therefore emits its fields in exactly the order the matching reader consumes them, and changing
 * one side means changing the other. Counts are written as Int32 ahead of their items.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model.Calibration;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public partial class PdnFileWorkerCalibration
    {
        /// <summary>
        /// Reads what WriteGnssCalibrationModel writes: the record count, the session, then the
        /// records.
        /// </summary>
        public GnssCalibrationModel ReadGnssCalibrationModel(PdnBinaryReader readStream)
        {
            var gnssCalibrationModel = new GnssCalibrationModel();

            // The count comes first in the stream but is used only after the session, because the
            // session value sits between the count and the records.
            var count = readStream.ReadInt32();
            gnssCalibrationModel.GnssCalibrationSession = readStream.ReadInt32();

            gnssCalibrationModel.GnssCalibrationRecordModels = new List<GnssCalibrationRecordModel>();
            // A count of zero or less reads no records and leaves an empty list, not null.
            for (var index = 0; index < count; index++)
            {
                gnssCalibrationModel.GnssCalibrationRecordModels.Add(ReadGnssCalibrationRecordModel(readStream));
            }

            return gnssCalibrationModel;
        }

        private void WriteGnssCheckRecordModel(PdnBinaryWriter writeStream, GnssCheckRecordModel gnssCheckRecord)
        {
            // Field order of ReadGnssCheckRecordModel.
            gnssCheckRecord = gnssCheckRecord ?? new GnssCheckRecordModel();
            // A null record was replaced by a new model above, so its default values are still
            // written and every field the reader expects is present.
            writeStream.Write(gnssCheckRecord.ActCoordinate);
            writeStream.Write(gnssCheckRecord.ActualCheck);
            writeStream.Write(gnssCheckRecord.AveBas);
            writeStream.Write(gnssCheckRecord.AveOb);
            writeStream.Write(gnssCheckRecord.ChkCoordinate);
            writeStream.Write(gnssCheckRecord.HasActPos);
            writeStream.Write(gnssCheckRecord.HasChkPos);
            writeStream.Write(gnssCheckRecord.MaxCheck);
            writeStream.Write(gnssCheckRecord.StartSession);
        }

        private List<CalibrationObsRecordModel> ReadCalibrationObsRecordModels(PdnBinaryReader readStream)
        {
            var calibrationObsRecordModels = new List<CalibrationObsRecordModel>();
            // Zero or a negative count returns an empty list.
            var count = readStream.ReadInt32();
            for (var index = 0; index < count; index++)
            {
                calibrationObsRecordModels.Add(ReadCalibrationObsRecordModel(readStream));
            }
            return calibrationObsRecordModels;
        }

        private void WriteCalibrationObsRecordModel(PdnBinaryWriter writeStream, CalibrationObsRecordModel calibrationObsRecord)
        {
            // Field order of ReadCalibrationObsRecordModel; the quality list always holds 5 values.
            var wgs84Quality = new List<double>(calibrationObsRecord.Wgs84Quality ?? new List<double>());
            // Pads a copy, so the model's own list is never changed. For example, 3 stored values
            // become q0, q1, q2, 0.0, 0.0, and a null list becomes five zeros.
            while (wgs84Quality.Count < 5)
            {
                wgs84Quality.Add(0.0);
            }
            writeStream.WriteCoordinateXyz(calibrationObsRecord.AdjustCoordinate);
            writeStream.WriteCoordinateXyz(calibrationObsRecord.AdjustCoordinateCal);
            writeStream.Write(calibrationObsRecord.AntennaHeight);
            // The enum is stored as its Int32 value, so the reader must cast it back to the same
            // enum.
            writeStream.Write((int)calibrationObsRecord.CalibratoinType);
            writeStream.Write(calibrationObsRecord.E);
            writeStream.Write(calibrationObsRecord.IdType);
            writeStream.Write(calibrationObsRecord.LocalEll);
            writeStream.WriteCoordinateXyz(calibrationObsRecord.LocalGeo);
            writeStream.Write(calibrationObsRecord.Name);
            writeStream.WriteCoordinateXyz(calibrationObsRecord.PlaneCoordinate);
            writeStream.WriteCoordinateXyz(calibrationObsRecord.PlaneCoordinateCal);
            writeStream.Write(calibrationObsRecord.PlaneCoordinateIndex);
            writeStream.WriteCoordinateXyz(calibrationObsRecord.Residual);
            writeStream.Write(calibrationObsRecord.Wgs84Ell);
            writeStream.WriteCoordinateXyz(calibrationObsRecord.Wgs84Geo);
            // GetRange keeps exactly five values: a list of 7 loses its last two, which keeps the
            // record length fixed for the reader.
            writeStream.Write(wgs84Quality.GetRange(0, 5), false, false);
            writeStream.Write(calibrationObsRecord.Wt);
            writeStream.Write(calibrationObsRecord.MeasuredCoordinateIndex);
        }
    }
}
