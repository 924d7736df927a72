/*
 * Serializes GNSS calibration data to and from a binary stream in a fixed field order. A
 * calibration model is written as its record count and session, then each record as a calculation
 * record followed by its list of observation records. Each Read method rebuilds an object by
 * consuming fields in exactly the order its Write counterpart emits them, so moving a field on one
 * side shifts every value read after it. Writers replace null models and lists with empty ones,
 * and padding the calculation record's double lists keeps the fixed-length reads of 5, 9 and 9
 * values aligned.
 */
using System.Collections.Generic;

using Brimeto.Solvarix.Storage.Core.Model.Calibration;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public partial class PdnFileWorkerCalibration
    {
        /// <summary>
        /// The record count goes first so a reader knows how many records follow the session value.
        /// A null model is written as count 0 followed by the session of a freshly constructed
        /// model.
        /// </summary>
        public void WriteGnssCalibrationModel(PdnBinaryWriter writeStream, GnssCalibrationModel gnssCalibrationModel)
        {
            if (gnssCalibrationModel == null)
                gnssCalibrationModel = new GnssCalibrationModel();

            // Assigning the empty list changes the caller's model, so after this call its record
            // list is never null.
            if (gnssCalibrationModel.GnssCalibrationRecordModels == null)
                gnssCalibrationModel.GnssCalibrationRecordModels = new List<GnssCalibrationRecordModel>();

            writeStream.Write(gnssCalibrationModel.GnssCalibrationRecordModels.Count);
            writeStream.Write(gnssCalibrationModel.GnssCalibrationSession);

            foreach (var item in gnssCalibrationModel.GnssCalibrationRecordModels)
            {
                WriteGnssCalibrationRecordModel(writeStream, item);
            }
        }

        public GnssCalibrationRecordModel ReadGnssCalibrationRecordModel(PdnBinaryReader readStream)
        {
            // Object initializer members are evaluated in textual order, so the calculation record
            // is read before the observation list, matching the order
            // WriteGnssCalibrationRecordModel writes them.
            return new GnssCalibrationRecordModel
            {
                GnssCalculationRecord = ReadGnssCalculationRecordModel(readStream),
                CalibrationObsRecords = ReadCalibrationObsRecordModels(readStream)
            };
        }

        /// <summary>
        /// The calculation record is written before the observation list; swapping these two calls
        /// would make ReadGnssCalibrationRecordModel read observation data as calculation fields.
        /// </summary>
        public void WriteGnssCalibrationRecordModel(PdnBinaryWriter writeStream, GnssCalibrationRecordModel gnssCalibrationRecordModel)
        {
            WriteGnssCalculationRecordModel(writeStream, gnssCalibrationRecordModel.GnssCalculationRecord);
            WriteCalibrationObsRecordModel(writeStream, gnssCalibrationRecordModel.CalibrationObsRecords);
        }

        #region private methods

        /// <summary>
        /// The initializer order is the wire order and must match WriteGnssCalculationRecordModel
        /// field for field. CheckData, Parameters and SdParameters are read as runs of fixed length
        /// 5, 9 and 9.
        /// </summary>
        private GnssCalculationRecordModel ReadGnssCalculationRecordModel(PdnBinaryReader readStream)
        {
            return new GnssCalculationRecordModel
            {
                BaseCoordinate = readStream.ReadEarthCoordinateLla(),
                BaseLocal = readStream.ReadCoordinateXyz(),
                BasePosition = readStream.ReadInt32(),
                Calcht = readStream.ReadBoolean(),
                Centroid = readStream.ReadCoordinateXyz(),
                CheckData = readStream.ReadDoubleValueList(5),
                CalibrationType = (CalibrationType)readStream.ReadInt32(),
                CurrentSessionIndex = readStream.ReadInt32(),
                Exponent = readStream.ReadDouble(),
                GeoidHeightApprox = readStream.ReadDouble(),
                GeoidStatus = readStream.ReadInt32(),
                GnssCheckRecord = ReadGnssCheckRecordModel(readStream),
                Nachbar = readStream.ReadBoolean(),
                Name = readStream.ReadString(),
                Parameters = readStream.ReadDoubleValueList(9),
                S0 = readStream.ReadDouble(),
                SdParameters = readStream.ReadDoubleValueList(9),
                UserDefinedHeight = readStream.ReadBoolean(),
                ValidParameters = readStream.ReadBoolean()
            };
        }

        private void WriteGnssCalculationRecordModel(PdnBinaryWriter writeStream, GnssCalculationRecordModel gnssCalculationRecord)
        {
            // Padding runs before any field is written so the three double lists reach the lengths
            // the reader expects. It changes the caller's record in place.
            FixListCount(gnssCalculationRecord); //always count 5, 9, 9
            writeStream.Write(gnssCalculationRecord.BaseCoordinate);
            writeStream.WriteCoordinateXyz(gnssCalculationRecord.BaseLocal);
            writeStream.Write(gnssCalculationRecord.BasePosition);
            writeStream.Write(gnssCalculationRecord.Calcht);
            writeStream.WriteCoordinateXyz(gnssCalculationRecord.Centroid);
            // These double lists are written right after padding, so each holds at least its fixed
            // count of 5, 9 or 9 values.
            writeStream.Write(gnssCalculationRecord.CheckData, false, false);
            writeStream.Write((int)gnssCalculationRecord.CalibrationType);
            writeStream.Write(gnssCalculationRecord.CurrentSessionIndex);
            writeStream.Write(gnssCalculationRecord.Exponent);
            writeStream.Write(gnssCalculationRecord.GeoidHeightApprox);
            writeStream.Write(gnssCalculationRecord.GeoidStatus);
            // The nested check record is written at the same position where
            // ReadGnssCalculationRecordModel reads it.
            WriteGnssCheckRecordModel(writeStream, gnssCalculationRecord.GnssCheckRecord);
            writeStream.Write(gnssCalculationRecord.Nachbar);
            writeStream.Write(gnssCalculationRecord.Name);
            writeStream.Write(gnssCalculationRecord.Parameters, false, false);
            writeStream.Write(gnssCalculationRecord.S0);
            writeStream.Write(gnssCalculationRecord.SdParameters, false, false);
            writeStream.Write(gnssCalculationRecord.UserDefinedHeight);
            writeStream.Write(gnssCalculationRecord.ValidParameters);
        }

        /// <summary>
        /// Replaces a null list with an empty one, then appends 0.0 until the list reaches its
        /// minimum length. Lists that are already long enough are left unchanged. For example, a
        /// CheckData of 3 values gets two zeros appended and ends with 5.
        /// </summary>
        private static void FixListCount(GnssCalculationRecordModel gnssCalculationRecord)
        {
            if (gnssCalculationRecord.CheckData == null)
            {
                gnssCalculationRecord.CheckData = new List<double>();
            }
            while (gnssCalculationRecord.CheckData.Count < 5)
            {
                gnssCalculationRecord.CheckData.Add(0.0);
            }

            // When Parameters is null, the first pass creates the list and adds a zero in the same
            // iteration. A null list therefore ends as nine zeros.
            while (gnssCalculationRecord.Parameters == null || gnssCalculationRecord.Parameters.Count < 9)
            {
                if (gnssCalculationRecord.Parameters == null)
                {
                    gnssCalculationRecord.Parameters = new List<double>();
                }
                gnssCalculationRecord.Parameters.Add(0.0);
            }

            if (gnssCalculationRecord.SdParameters == null)
            {
                gnssCalculationRecord.SdParameters = new List<double>();
            }
            while (gnssCalculationRecord.SdParameters.Count < 9)
            {
                gnssCalculationRecord.SdParameters.Add(0.0);
            }
        }

        /// <summary>
        /// Reads the check record nested inside a calculation record. Its field order, starting
        /// with ActCoordinate and ending with StartSession, is the order the check record writer
        /// must follow.
        /// </summary>
        private GnssCheckRecordModel ReadGnssCheckRecordModel(PdnBinaryReader readStream)
        {
            return new GnssCheckRecordModel
            {
                ActCoordinate = readStream.ReadEarthCoordinateLla(),
                ActualCheck = readStream.ReadDouble(),
                AveBas = readStream.ReadBoolean(),
                AveOb = readStream.ReadBoolean(),
                ChkCoordinate = readStream.ReadEarthCoordinateLla(),
                HasActPos = readStream.ReadBoolean(),
                HasChkPos = readStream.ReadBoolean(),
                MaxCheck = readStream.ReadDouble(),
                StartSession = readStream.ReadInt32(),
            };
        }

        /// <summary>
        /// The list is written as a count followed by each item through the single-item overload. A
        /// null list is written as count 0 with no items.
        /// </summary>
        private void WriteCalibrationObsRecordModel(PdnBinaryWriter writeStream, List<CalibrationObsRecordModel> calibrationObsRecordModels)
        {
            if (calibrationObsRecordModels == null)
                calibrationObsRecordModels = new List<CalibrationObsRecordModel>();

            // The count must come before the items so a reader knows how many observation records
            // to consume.
            writeStream.Write(calibrationObsRecordModels.Count);
            foreach (var item in calibrationObsRecordModels)
            {
                WriteCalibrationObsRecordModel(writeStream, item);
            }
        }

        /// <summary>
        /// Reads one observation record field by field. The order must match the single-item
        /// writer. Wgs84Quality is a fixed run of 5 doubles, and MeasuredCoordinateIndex is the
        /// last field.
        /// </summary>
        private CalibrationObsRecordModel ReadCalibrationObsRecordModel(PdnBinaryReader readStream)
        {
            return new CalibrationObsRecordModel
            {
                AdjustCoordinate = readStream.ReadCoordinateXyz(),
                AdjustCoordinateCal = readStream.ReadCoordinateXyz(),
                AntennaHeight = readStream.ReadDouble(),
                CalibratoinType = (CalibrationType)readStream.ReadInt32(),
                E = readStream.ReadDouble(),
                IdType = readStream.ReadInt32(),
                LocalEll = readStream.ReadEarthCoordinateLla(),
                LocalGeo = readStream.ReadCoordinateXyz(),
                Name = readStream.ReadString(),
                PlaneCoordinate = readStream.ReadCoordinateXyz(),
                PlaneCoordinateCal = readStream.ReadCoordinateXyz(),
                PlaneCoordinateIndex = readStream.ReadInt32(),
                Residual = readStream.ReadCoordinateXyz(),
                Wgs84Ell = readStream.ReadEarthCoordinateLla(),
                Wgs84Geo = readStream.ReadCoordinateXyz(),
                Wgs84Quality = readStream.ReadDoubleValueList(5),
                Wt = readStream.ReadDouble(),
                MeasuredCoordinateIndex = readStream.ReadInt32()
            };
        }
        #endregion
    }
}
