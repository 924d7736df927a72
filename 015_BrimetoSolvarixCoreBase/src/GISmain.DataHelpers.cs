using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Storage.Core.Model.Gis;

namespace Brimeto.Solvarix.Core.Base
{
    /// <summary>
    /// Record helpers of GISmain: relation columns, previous values, defaults of new records and
    /// values entered as text.
    /// </summary>
    public partial class GISmain
    {
        /// <summary>
        /// Position, in the records of the first related table with a definition, of the
        /// relationship column that points back to relationFromTableName; -1 when there is none.
        /// </summary>
        private int GetIndexColumn(string relationFromTableName, List<string> relationToTableNames)
        {
            foreach (string tableName in relationToTableNames)
            {
                GisDefinitionModel gisDefinitionModel = GetGisDefinition(tableName);
                if (gisDefinitionModel == null)
                    continue;
                return gisDefinitionModel.DefinitionElementModelList.FindIndex(e =>
                    e is GisDefinitionRelationshipElementModel relation && relation.RelationsTo != null && relation.RelationsTo.Contains(relationFromTableName));
            }
            return -1;
        }

        /// <summary>
        /// The value of the field in the table's last record; defaultVal when the table has no
        /// record or the record no such field.
        /// </summary>
        private object GetLatestDataValue(string tableName, GisDefinitionElementModel gisDefinitionModel, object defaultVal)
        {
            GisRecordModel lastGisRecord = GetLastGisRecordModelFromTableName(tableName);
            if (lastGisRecord?.GisRecordValueList == null)
                return defaultVal;
            int index = lastGisRecord.GisRecordValueList.FindIndex(x => x.Name == gisDefinitionModel.Name);
            if (index < 0)
                return defaultVal;
            return RecordValueAt(lastGisRecord, index);
        }

        /// <summary>
        /// The starting value of a field of a new record: the next number of an auto-increment
        /// field, the previous record's value where the field takes it over, else the definition's
        /// default.
        /// </summary>
        private object ConvertDbNullTo(string tableName, GisDefinitionElementModel gisDefinitionModel, object defaultTo)
        {
            if (gisDefinitionModel.AutoIncrement)
            {
                long next = GetAutoIncrementFromGisData(tableName, gisDefinitionModel);
                if (next >= 0)
                    return gisDefinitionModel is GisDefinitionLongElementModel ? next : next.ToString(CultureInfo.InvariantCulture);
            }
            if (gisDefinitionModel.DefaultToPrevious)
                return GetLatestDataValue(tableName, gisDefinitionModel, defaultTo);
            return defaultTo;
        }

        /// <summary>
        /// Adds the information on the graphic the record belongs to (its kind and layer) as
        /// information values, in place of earlier ones. Nothing is added without a graphic.
        /// </summary>
        private void AddGisInformationData(int graphicId, GisRecordModel gisRecordModel)
        {
            if (gisRecordModel?.GisRecordValueList == null)
                return;
            gisRecordModel.GisRecordValueList.RemoveAll(v => v.IsGisInformation);
            if (graphicId < 0)
                return;
            graphics graphic = _solvarix.Store.GFX_GetData(graphicId);
            if (graphic == null)
                return;
            gisRecordModel.GisRecordValueList.Add(new GisRecordValueStringModel
            {
                Name = "Graphic",
                Value = Brimeto.Solvarix.Tools.SolvarixString.getgfxname(graphic.id),
                IsGisInformation = true
            });
            gisRecordModel.GisRecordValueList.Add(new GisRecordValueStringModel
            {
                Name = "Layer",
                Value = _solvarix.Store.GetLayer(graphic.LayerIndex)?.Name,
                IsGisInformation = true
            });
        }

        /// <summary>
        /// Puts the entered value, read as text, into the record as the field at index of the definition:
        /// typed by the field's kind and replacing a value of the same name.
        /// </summary>
        private void UpdateGisRecordModel(GisRecordModel gisRecordModel, GisDefinitionModel gisDefinitionModel, int index, object enteredValue, string gisType)
        {
            string value = enteredValue?.ToString();
            GisDefinitionElementModel element = gisDefinitionModel.DefinitionElementModelList[index];
            GisRecordValueModel valueModel;
            switch (element)
            {
                case GisDefinitionBoolElementModel _:
                    bool? boolValue = null;
                    if (!string.IsNullOrEmpty(value))
                        boolValue = value.Equals("yes", StringComparison.InvariantCultureIgnoreCase) || value.Equals("true", StringComparison.InvariantCultureIgnoreCase) || value == "1";
                    valueModel = new GisRecordValueBoolModel { Value = boolValue };
                    break;
                case GisDefinitionLongElementModel _:
                    valueModel = new GisRecordValueLongModel { Value = long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out long longValue) ? longValue : (long?)null };
                    break;
                case GisDefinitionDecimalElementModel _:
                    valueModel = new GisRecordValueDoubleModel { Value = double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out double doubleValue) ? doubleValue : (double?)null };
                    break;
                default:
                    valueModel = new GisRecordValueStringModel { Value = value };
                    break;
            }
            valueModel.Name = element.Name;
            int existing = gisRecordModel.GisRecordValueList.FindIndex(v => v.Name == element.Name);
            if (existing >= 0)
                gisRecordModel.GisRecordValueList[existing] = valueModel;
            else
                gisRecordModel.GisRecordValueList.Add(valueModel);
        }
    }
}
