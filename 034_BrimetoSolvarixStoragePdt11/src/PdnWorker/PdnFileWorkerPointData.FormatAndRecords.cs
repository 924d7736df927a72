using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model.PointData;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.PdnWorker
{
	public partial class PdnFileWorkerPointData
	{
		/// <summary>
		/// Only the format value is stored (see WritePointDataFormat); the original format is the
		/// one read.
		/// </summary>
		private PointDataFormatModel ReadPointDataFormat(PdnBinaryReader stream)
		{
			PointDataFormatModel pointDataFormat = new PointDataFormatModel();
			pointDataFormat.Format = (PtnoFormat)stream.ReadInt32();
			pointDataFormat.OriginalFormat = pointDataFormat.Format;
			pointDataFormat.PointDataRecordModelList = new List<PointDataRecordModel>();
			return pointDataFormat;
		}

		/// <summary>
		/// Reads the records WritePointDataRecordModelList writes. The three notes are present only
		/// in the original format.
		/// </summary>
		private List<PointDataRecordModel> ReadPointDataRecordModelList(PdnBinaryReader stream, bool originalFormat, bool updateP7ToP8, bool updateFromLegacy)
		{
			List<PointDataRecordModel> list = new List<PointDataRecordModel>();
			int count = stream.ReadInt32();
			for (int i = 0; i < count; i++)
			{
				PointDataRecordModel pointDataRecordModel = new PointDataRecordModel();
				long id = stream.ReadInt64();
				pointDataRecordModel.Id = id == -999 ? (long?)null : id;
				pointDataRecordModel.NodeIndex = stream.ReadInt32();
				pointDataRecordModel.PointCode = stream.ReadString();
				pointDataRecordModel.PointKey = stream.ReadString();
				if (originalFormat)
				{
					pointDataRecordModel.Note1 = stream.ReadString();
					pointDataRecordModel.Note2 = stream.ReadString();
					pointDataRecordModel.Note3 = stream.ReadString();
				}
				pointDataRecordModel.Strings = stream.ReadStringValueList();
				pointDataRecordModel.IdString = stream.ReadString();
				list.Add(pointDataRecordModel);
			}
			return list;
		}

		private void WriteObsoleteData(PdnBinaryWriter stream, List<Tuple<long, long, string, string>> obsoleteData)
		{
			// Layout of ReadObsoleteData: the count, then two longs and two strings per entry.
			if (obsoleteData == null)
			{
				obsoleteData = new List<Tuple<long, long, string, string>>();
			}
			stream.Write(obsoleteData.Count);
			foreach (Tuple<long, long, string, string> item in obsoleteData)
			{
				stream.Write(item.Item1);
				stream.Write(item.Item2);
				stream.Write(item.Item3);
				stream.Write(item.Item4);
			}
		}
	}
}
