/*
 * Writes lists of verification objects to a binary stream and reads them back. Each object holds a
 * pin flag, a nested list of check records and a node index. Every list is written as an Int32
 * count followed by its items. Each read method takes fields in exactly the order its matching
 * write method emits them, so changing one side alone misaligns every later field. Null lists and
 * items are written as empty lists and default models.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model.Verify;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
    public class PdnFileWorkerVerifyObject
    {
        public void WriteVerifyObjectList(PdnBinaryWriter writeStream, List<VerifyObjectModel> verifyObjectList)
        {
            if (verifyObjectList == null)
                verifyObjectList = new List<VerifyObjectModel>();

            // The count prefix tells the reader how many objects follow; a null list writes 0.
            writeStream.Write(verifyObjectList.Count);

            foreach (var item in verifyObjectList)
                WriteVerifyObject(writeStream, item);
        }

        public List<VerifyObjectModel> ReadVerifyObjectList(PdnBinaryReader readStream)
        {
            var verifyObjectList = new List<VerifyObjectModel>();
            // Each iteration consumes one whole object, including its nested record list.
            var listCount = readStream.ReadInt32();

            for (var count = 0; count < listCount; count++)
                verifyObjectList.Add(ReadVerifyObject(readStream));

            return verifyObjectList;
        }

        private VerifyObjectModel ReadVerifyObject(PdnBinaryReader reader)
        {
            // The initializer order is the read order (pin flag, record list, node index),
            // matching WriteVerifyObject.
            return new VerifyObjectModel
            {
                IncludePin = reader.ReadBoolean(),
                VerifyCheckRecordModels = ReadVerifyRecordList(reader),
                NodeIndex = reader.ReadInt32()
            };
        }

        private void WriteVerifyObject(PdnBinaryWriter writer, VerifyObjectModel verifyObject)
        {
            // A null item still fills a slot counted in the header, so a default model is written
            // to keep the data aligned.
            if (verifyObject == null)
                verifyObject = new VerifyObjectModel();

            writer.Write(verifyObject.IncludePin);

            WriteVerifyRecordList(writer, verifyObject.VerifyCheckRecordModels);

            writer.Write(verifyObject.NodeIndex);
        }

        private List<VerifyCheckRecordModel> ReadVerifyRecordList(PdnBinaryReader reader)
        {
            var list = new List<VerifyCheckRecordModel>();
            var listCount = reader.ReadInt32();

            for (var count = 0; count < listCount; count++)
            {
                var verifyCheckRecord = ReadVerifyRecord(reader);
                list.Add(verifyCheckRecord);
            }

            return list;
        }

        private void WriteVerifyRecordList(PdnBinaryWriter writer, List<VerifyCheckRecordModel> records)
        {
            if (records == null)
                records = new List<VerifyCheckRecordModel>();

            writer.Write(records.Count);

            foreach (var item in records)
                WriteVerifyRecord(writer, item);
        }

        private VerifyCheckRecordModel ReadVerifyRecord(PdnBinaryReader reader)
        {
            var verifyCheckRecord = new VerifyCheckRecordModel();
            var mode = (byte)0;
            verifyCheckRecord.A1 = reader.ReadInt32();
            verifyCheckRecord.C = reader.ReadInt32();
            verifyCheckRecord.A2 = reader.ReadInt32();
            verifyCheckRecord.B = reader.ReadInt32();
            verifyCheckRecord.FlagType = (VerifyType)reader.ReadInt32();
            // One byte encodes both mode and include flag. Values below 4 mean MeasurementNeed,
            // with the byte as the flag: 0 gives false, 2 gives true. Values of 4 and up are the
            // VerifyAcceptMode itself, and Include is true only for ManuallyAccepted or
            // TemporalAccepted.
            mode = reader.ReadByte();

            if (mode < 4)
            {
                verifyCheckRecord.Mode = VerifyAcceptMode.MeasurementNeed;
                verifyCheckRecord.Include = System.Convert.ToBoolean(mode);
            }
            else
            {
                verifyCheckRecord.Mode = (VerifyAcceptMode)mode;
                verifyCheckRecord.Include = verifyCheckRecord.Mode == VerifyAcceptMode.ManuallyAccepted ||
                                            verifyCheckRecord.Mode == VerifyAcceptMode.TemporalAccepted;
            }

            verifyCheckRecord.NodeIndex = reader.ReadInt32();
            return verifyCheckRecord;
        }

        private void WriteVerifyRecord(PdnBinaryWriter writer, VerifyCheckRecordModel record)
        {
            if (record == null)
                record = new VerifyCheckRecordModel();

            // Fields are written in the A1, C, A2, B order that ReadVerifyRecord expects.
            writer.Write(record.A1);
            writer.Write(record.C);
            writer.Write(record.A2);
            writer.Write(record.B);
            writer.Write((int)record.FlagType);
            // This mirrors the read rule: MeasurementNeed stores Include as 0 or 1, and any other
            // mode stores its enum value, so Include has no field of its own.
            var value = record.Mode == VerifyAcceptMode.MeasurementNeed
                ? System.Convert.ToByte(record.Include)
                : System.Convert.ToByte(record.Mode);
            var modeByte = value;
            writer.Write(modeByte);
            writer.Write(record.NodeIndex);
        }
    }
}
