/*
 * Converts a point-data model to and from the PDN binary stream, with ReadPointData and
 * WritePointData handling the same fields in the same order. Both read or write the header fields,
 * the numeric and text id, and the obsolete-data block. They then stop when the format equals the
 * default PtnoFormat value, or go on to a count-prefixed list of point records. Any change to one
 * side's field order must be made on the other side too, or later fields are read at the wrong
 * offsets.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model.PointData;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.StringExtension;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
	public partial class PdnFileWorkerPointData
	{
		public PointDataModel ReadPointData(PdnBinaryReader readStream)
		{
			long id = 0L;
			string idString = null;
			PointDataModel pointDataModel = new PointDataModel();
			pointDataModel.Version = readStream.ReadInt32();
			pointDataModel.PointDataFormat = ReadPointDataFormat(readStream);
			pointDataModel.TextHeight = readStream.ReadDouble();
			pointDataModel.TextWidth = readStream.ReadDouble();
			pointDataModel.TextRotation = readStream.ReadDouble();
			pointDataModel.AnnotationData = readStream.ReadBytes(256);
			pointDataModel.TextSpecification = readStream.ReadTextSpecification();
			pointDataModel.Hide = readStream.ReadBoolean();
			pointDataModel.Explode = readStream.ReadBoolean();
			pointDataModel.Spacer = readStream.ReadBoolean();
			pointDataModel.WinHide = readStream.ReadBoolean();
			// The numeric id and its text form are both stored, and the text form takes precedence
			// when it is non-empty.
			id = readStream.ReadInt64();
			idString = readStream.ReadString();
			if (string.IsNullOrEmpty(idString))
			{
				// A stored -1, which WritePointData writes for a null Id, is read back as 0 with
				// IdString "0".
				if (id == -1)
				{
					id = 0L;
				}
				idString = id.ToString();
			}
			else
			{
				string value = idString;
				// Except when the format value is 220, the text is passed through RemoveNonNumeric
				// before parsing. If long.TryParse fails, id becomes 0 and the stored numeric id
				// is discarded.
				if ((int)pointDataModel.PointDataFormat.Format != 220)
				{
					value = idString.RemoveNonNumeric();
				}
				long.TryParse(value, out id);
			}
			pointDataModel.IdString = idString;
			pointDataModel.Id = id;
			pointDataModel.ObsoleteData = ReadObsoleteData(readStream);
			// Must match the same check in WritePointData, since no record list is present for the
			// default format.
			if (pointDataModel.PointDataFormat.Format == default(PtnoFormat))
			{
				return pointDataModel;
			}
			// The legacy path and the normal path pass different flags to the list reader. The
			// writer, by contrast, always writes records with originalFormat true.
			if (pointDataModel.PointDataFormat.UpdateFromLegacy)
			{
				pointDataModel.PointDataFormat.PointDataRecordModelList = ReadPointDataRecordModelList(readStream, false, false, pointDataModel.PointDataFormat.UpdateFromLegacy);
			}
			else
			{
				pointDataModel.PointDataFormat.PointDataRecordModelList = ReadPointDataRecordModelList(readStream, true, pointDataModel.PointDataFormat.UpdateP7ToP8, false);
			}
			return pointDataModel;
		}

		public void WritePointData(PdnBinaryWriter writeStream, PointDataModel pointData)
		{
			long id = 0L;
			long? nullableId = null;
			// A null model is replaced with defaults so the full fixed layout, including 256 zero
			// annotation bytes, is still written.
			if (pointData == null)
			{
				pointData = new PointDataModel
				{
					PointDataFormat = new PointDataFormatModel(),
					TextSpecification = new TextSpecification(),
					AnnotationData = new byte[256]
				};
			}
			writeStream.Write(pointData.Version);
			WritePointDataFormat(writeStream, pointData.PointDataFormat);
			writeStream.Write(pointData.TextHeight);
			writeStream.Write(pointData.TextWidth);
			writeStream.Write(pointData.TextRotation);
			writeStream.Write(pointData.AnnotationData);
			writeStream.Write(pointData.TextSpecification);
			writeStream.Write(pointData.Hide);
			writeStream.Write(pointData.Explode);
			writeStream.Write(pointData.Spacer);
			writeStream.Write(pointData.WinHide);
			nullableId = pointData.Id;
			// A null Id is written as -1, which ReadPointData turns back into 0.
			id = -1L;
			if (nullableId.HasValue)
			{
				id = nullableId.Value;
			}
			writeStream.Write(id);
			writeStream.Write(pointData.IdString);
			WriteObsoleteData(writeStream, pointData.ObsoleteData);
			if (pointData.PointDataFormat.Format == default(PtnoFormat))
			{
				return;
			}
			// With originalFormat true, Note1 to Note3 are written for every record.
			WritePointDataRecordModelList(writeStream, pointData.PointDataFormat.PointDataRecordModelList, true);
		}

		private void WritePointDataRecordModelList(PdnBinaryWriter stream, List<PointDataRecordModel> pointDataRecordModelList, bool originalFormat)
		{
			// A null list is written as a count of 0, which reads back as an empty list.
			if (pointDataRecordModelList == null)
			{
				pointDataRecordModelList = new List<PointDataRecordModel>();
			}
			stream.Write(pointDataRecordModelList.Count);
			foreach (PointDataRecordModel pointDataRecordModel in pointDataRecordModelList)
			{
				WritePointDataRecordModel(stream, pointDataRecordModel, originalFormat);
			}
		}

		private void WritePointDataRecordModel(PdnBinaryWriter stream, PointDataRecordModel pointDataRecordModel, bool originalFormat)
		{
			long? id = null;
			id = pointDataRecordModel.Id;
			// A null record Id is written as -999.
			long value = ((!id.HasValue) ? (-999) : id.Value);
			stream.Write(value);
			stream.Write(pointDataRecordModel.NodeIndex);
			stream.Write(pointDataRecordModel.PointCode);
			stream.Write(pointDataRecordModel.PointKey);
			if (originalFormat)
			{
				stream.Write(pointDataRecordModel.Note1);
				stream.Write(pointDataRecordModel.Note2);
				stream.Write(pointDataRecordModel.Note3);
			}
			stream.Write(pointDataRecordModel.Strings, false);
			// This normalisation changes the caller's record object, not just the bytes written.
			if (string.IsNullOrEmpty(pointDataRecordModel.IdString))
			{
				pointDataRecordModel.IdString = string.Empty;
			}
			stream.Write(pointDataRecordModel.IdString);
		}

		private void WritePointDataFormat(PdnBinaryWriter stream, PointDataFormatModel pointDataFormat)
		{
			stream.Write((int)pointDataFormat.Format);
		}

		/// <summary>
		/// Reads an Int32 count followed by that many entries of two Int64 values and two strings.
		/// A count of zero or less yields an empty list.
		/// </summary>
		private List<Tuple<long, long, string, string>> ReadObsoleteData(PdnBinaryReader stream)
		{
			int count = 0;
			long first = 0L;
			long second = 0L;
			string third = null;
			string fourth = null;
			List<Tuple<long, long, string, string>> list = new List<Tuple<long, long, string, string>>();
			count = stream.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				first = stream.ReadInt64();
				second = stream.ReadInt64();
				third = stream.ReadString();
				fourth = stream.ReadString();
				list.Add(new Tuple<long, long, string, string>(first, second, third, fourth));
			}
			return list;
		}
	}
}
