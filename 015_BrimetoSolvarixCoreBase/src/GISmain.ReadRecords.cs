/*
 * Reads GIS records from `_solvarix.Store.GisDataModelList` and derives values from column
 * definitions: whether a column is a numeric auto-increment or a coordinate format, its list
 * choices, its default and its next auto-increment number. Record lookups by graphic id or guid
 * take the first match. When cloning is asked for, the record is copied by a JSON round trip
 * before generated values are refreshed. The last record stored for a table name feeds the
 * auto-increment calculation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Newtonsoft.Json;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class GISmain : IGISmain
    {
        #region --- Private Methods

        /// <summary>
        /// Returns true only for auto-increment columns whose type is one of the four integer types
        /// listed. For example, an auto-increment System.Int32 column returns true, while an
        /// auto-increment System.Decimal column or any non-auto-increment column returns false.
        /// </summary>
        private bool IsGisDataNumeric(GisDefinitionElementModel gisDefinitionModel)
        {
            if (!gisDefinitionModel.AutoIncrement)
                return false;

            // The match is on the type's full name text, so it must equal a case label exactly,
            // such as "System.Int32".
            string dataIntendedClassString = gisDefinitionModel.SystemType.ToString();
            switch (dataIntendedClassString)
            {
                case "System.Byte":
                case "System.Int16":
                case "System.Int32":
                case "System.Int64":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// AdvancedType is compared in lower case and must contain both "hh" and "dd". For example,
        /// "HHDD" passes, while "HH" alone fails here but passes the DMS check below.
        /// </summary>
        private bool IsGisDataLatitudeOrLongitude(GisDefinitionElementModel gisDefinitionModel)
        {
            var clmTransferCode = gisDefinitionModel.AdvancedType;

            if (string.IsNullOrEmpty(clmTransferCode))
                return false;
            return clmTransferCode.ToLower().Contains("hh") && clmTransferCode.ToLower().Contains("dd");
        }

        /// <summary>
        /// Only "hh" is required, so every code accepted by IsGisDataLatitudeOrLongitude also
        /// passes here. Code that has to tell the two apart must test the stricter check first.
        /// </summary>
        private bool IsGisDataLatitudeOrLongitudeDms(GisDefinitionElementModel gisDefinitionModel)
        {
            var clmTransferCode = gisDefinitionModel.AdvancedType;

            if (string.IsNullOrEmpty(clmTransferCode))
                return false;
            return clmTransferCode.ToLower().Contains("hh");
        }

        /// <summary>
        /// Turns the selection of the four list definition kinds into strings. A null selection, or
        /// any other definition type, gives an empty list.
        /// </summary>
        private List<string> GetDataList(GisDefinitionElementModel gisDefinitionModel)
        {
            List<string> gisValueList = new();

            if (gisDefinitionModel is GisDefinitionLongListElementModel longListModel)
            {
                if (longListModel.Selection is null)
                    return gisValueList;
                gisValueList.AddRange(longListModel.Selection);
                // Sort compares the entries as text, so in a numeric list "10" comes before "9".
                if (longListModel.SortList && gisValueList.Count > 0)
                    gisValueList.Sort();
            }
            else if (gisDefinitionModel is GisDefinitionDecimalListElementModel doubleListModel)
            {
                if (doubleListModel.Selection is null)
                    return gisValueList;
                gisValueList.AddRange(doubleListModel.Selection);
                if (doubleListModel.SortList && gisValueList.Count > 0)
                    gisValueList.Sort();
            }
            else if (gisDefinitionModel is GisDefinitionStringListElementModel stringListModel)
            {
                if (stringListModel.Selection is null)
                    return gisValueList;
                gisValueList.AddRange(stringListModel.Selection);
                if (stringListModel.SortList && gisValueList.Count > 0)
                    gisValueList.Sort();
            }
            else if (gisDefinitionModel is GisDefinitionStringExtListElementModel stringExtListModel)
            {
                if (stringExtListModel.Selection is null)
                    return gisValueList;
                // Only the values of the key/value pairs are returned, kept in selection order;
                // this kind of list is never sorted.
                gisValueList.AddRange(stringExtListModel.Selection.Select(kvp => kvp.Value));
            }

            return gisValueList;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Splits the text on ';', skips empty segments such as the middle of "a;;b", and keeps
        /// only pages whose constructor marked them IsValid.
        /// </summary>
        public List<GISpageinfo> DecodePages(string definitionText)
        {
            //Will return empty list, if nothing valid was found
            List<GISpageinfo> gisPageInfo = new();
            if (string.IsNullOrEmpty(definitionText))
                return [];

            var result = definitionText.Split(';').ToList();
            foreach (string pageInfo in result)
            {
                if (string.IsNullOrEmpty(pageInfo))
                    continue;

                GISpageinfo gisPageInfoNew = new(pageInfo);
                if (gisPageInfoNew.IsValid)
                    gisPageInfo.Add(gisPageInfoNew);
            }

            return gisPageInfo;
        }

        /// <summary>
        /// With DefaultToPrevious off, the given default is returned unchanged. Otherwise the
        /// latest stored value is returned as text, and a null result becomes an empty string
        /// rather than defaultVal.
        /// </summary>
        public string GetStringDefaultValue(string tableName, GisDefinitionElementModel gisDefinitionModel,
            string defaultVal)
        {
            if (!gisDefinitionModel.DefaultToPrevious)
                return defaultVal;

            object recentValue = GetLatestDataValue(tableName, gisDefinitionModel, defaultVal);

            if (recentValue != null)
                return recentValue.ToString();

            return string.Empty;
        }

        /// <summary>
        /// Returns -1 when the column is not auto-increment or its stored value is not a long value
        /// model. It returns the seed when the table has no record, the record has no value list,
        /// the column is missing, or the value is null. Otherwise it returns the last value plus
        /// one, e.g. 41 gives 42; only the table's last record is read.
        /// </summary>
        private long GetAutoIncrementFromGisData(string tableName, GisDefinitionElementModel gisDefinitionModel)
        {
            if (!gisDefinitionModel.AutoIncrement)
                return -1;

            GisRecordModel lastGisRecord = GetLastGisRecordModelFromTableName(tableName);
            // This pattern matches both a missing record and a record with a null value list.
            if (lastGisRecord is not { GisRecordValueList: not null })
                return gisDefinitionModel.AutoIncrementSeed;

            int recordIndex = lastGisRecord.GisRecordValueList.FindIndex(x => x.Name == gisDefinitionModel.Name);
            if (recordIndex < 0)
                return gisDefinitionModel.AutoIncrementSeed;

            if (lastGisRecord.GisRecordValueList[recordIndex] is not GisRecordValueLongModel gisAutoIncrement)
                return -1;

            var recordIdValue = gisAutoIncrement.Value;
            if (!recordIdValue.HasValue)
                return gisDefinitionModel.AutoIncrementSeed;

            return (recordIdValue.Value + 1);
        }

        public List<int> GetCorrespondingGraphicIdList(int graphicId)
        {
            var correspondingGisRecord = GetCorrespondingGisRecord(graphicId);
            if (correspondingGisRecord == null)
                return null;
            return correspondingGisRecord.SolvarixGraphicIdList;
        }

        private GisRecordModel GetCorrespondingGisRecord(int graphicId)
        {
            // Returns the first record whose graphic id list contains the id, or null when none
            // does.
            return _solvarix.Store.GisDataModelList.FirstOrDefault(x => x.SolvarixGraphicIdList.Contains(graphicId));
        }

        public GisRecordModel ReadGisRecordModelForGraphic(int graphicId, bool refreshAutoFields, bool cloneRecord)
        {
            var sourceLinkedGisRecord = GetCorrespondingGisRecord(graphicId);

            GisRecordModel correspondingRecord = sourceLinkedGisRecord;

            // The order matters: clone first, so that the refresh and the added graphic
            // information change the copy and not the stored record. If no record is found, null
            // is passed on to both calls.
            if (cloneRecord)
                correspondingRecord = CloneGisRecordModel(correspondingRecord);

            if (refreshAutoFields)
                UpdateSolvarixGeneratedValues(correspondingRecord);

            AddGisInformationData(graphicId, correspondingRecord);

            return correspondingRecord;
        }

        public GisRecordModel ReadGisRecordModelForGraphic(string gisId, bool refreshAutoFields, bool cloneRecord)
        {
            // This overload matches on the record's guid and adds no graphic information.
            GisRecordModel correspondingRecord = _solvarix.Store.GisDataModelList.FirstOrDefault(x => x.SolvarixGuid == gisId);

            if (cloneRecord)
                correspondingRecord = CloneGisRecordModel(correspondingRecord);

            if (refreshAutoFields)
                UpdateSolvarixGeneratedValues(correspondingRecord);

            return correspondingRecord;
        }

        private GisRecordModel CloneGisRecordModel(GisRecordModel gisRecord)
        {
            // A null record is logged at Information level and returned as null; no exception is
            // raised.
            if (gisRecord == null)
            {
                _diagnostics.CommonDiagnostics("CloneGisRecordModel", "gisRecord == null", DiagnosticsLevel.Information);
                return null;
            }
            try
            {
                // TypeNameHandling.All writes $type names into the JSON, so nested value models
                // come back as their derived classes.
                string gisRecordSerialized =
                    JsonConvert.SerializeObject(gisRecord, Formatting.Indented, new JsonSerializerSettings
                    {
                        TypeNameHandling = TypeNameHandling.All
                    });
                // Deserialising to gisRecord.GetType() keeps the record's own derived type. A
                // failure is logged and gives null, the same result as a missing record.
                return (GisRecordModel)JsonConvert.DeserializeObject(gisRecordSerialized, gisRecord.GetType(), new JsonSerializerSettings()
                {
                    TypeNameHandling = TypeNameHandling.Auto,
                });
            }
            catch (Exception exc)
            {
                _diagnostics.CommonDiagnostics(exc, "CloneGisRecordModel failed", DiagnosticsLevel.Information);
                return null;
            }
        }

        public GisRecordModel GetLastGisRecordModelFromTableName(string tableName)
        {
            // FindLast returns the most recently added record with exactly this table name, or
            // null when there is none.
            GisRecordModel gisRecord = _solvarix.Store.GisDataModelList.FindLast(x => x.TableName == tableName);
            
            return gisRecord;
        }

        public List<GISdatainfo> GIS_GISforGraphicfromGisRecord(int graphicId)
        {
            // The out text is discarded, and only the list is returned.
            return GIS_GISforGraphicfromGisRecord(graphicId, out string _);
        }

        #endregion
    }
}
