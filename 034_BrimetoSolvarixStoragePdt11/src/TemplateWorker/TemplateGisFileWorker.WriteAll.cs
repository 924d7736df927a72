/*
 * Stores GIS feature definitions as an XML schema built through a DataSet. Each definition becomes
 * a DataTable named after it, with its settings stored as table extended properties. Each of its
 * fields becomes a DataColumn whose data type and extended properties carry the field's settings.
 * WriteAll builds the whole DataSet in memory and writes only the schema, without rows, to the
 * template path. String pick-list fields are read back from column properties, and their display
 * mode is found by matching the stored text against each enum value's display string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Pdt11.TemplateWorker
{
    public partial class TemplateGisFileWorker
    {
        /// <summary>
        /// Writes the definitions as the schema ReadAllGisModelList reads: one table per
        /// definition with its settings as extended properties, the language under "DBFlocale".
        /// </summary>
        public void WriteAll(List<GisDefinitionModel> gisDefinitionModelList)
        {
            var ds = new DataSet();
            // The locale property is added only when a language is set; otherwise the schema has
            // no entry for it.
            if (!string.IsNullOrEmpty(LanguageLocal))
                ds.ExtendedProperties.Add(_dBFLanguageTag, LanguageLocal);

            // A null list writes a schema with no tables.
            foreach (var gisDefinitionModel in gisDefinitionModelList ?? new List<GisDefinitionModel>())
            {
                var table = new DataTable(gisDefinitionModel.Name);
                BWriteExtendedProperty(table, "Label", gisDefinitionModel.Label);
                BWriteExtendedProperty(table, "ShapeParameters", gisDefinitionModel.ShapeParameters);
                BWriteExtendedProperty(table, "SymbolLink", gisDefinitionModel.SymbolLink);
                BWriteExtendedProperty(table, "Origin", gisDefinitionModel.Origin);
                BWriteExtendedProperty(table, "Page Properties", gisDefinitionModel.PageProperties);
                BWriteExtendedProperty(table, "FilePath", gisDefinitionModel.FilePath);
                BWriteExtendedProperty(table, "CharID", gisDefinitionModel.CharID);
                BWriteExtendedProperty(table, "Changed", gisDefinitionModel.Changed);
                BWriteExtendedProperty(table, "DBFHeaderVersion", gisDefinitionModel.DBFHeaderVersion);
                BWriteExtendedProperty(table, "Type", gisDefinitionModel.GeometryType);
                BWriteExtendedProperty(table, "Group", gisDefinitionModel.Group);
                BWriteExtendedProperty(table, "TextLink", gisDefinitionModel.TextLink);
                BWriteExtendedProperty(table, "ExtType", gisDefinitionModel.ExtendedType);
                BWriteExtendedProperty(table, "externalId", gisDefinitionModel.ExternalId);
                BWriteExtendedProperty(table, "externalSeriesId", gisDefinitionModel.ExternalSeriesId);
                // A null element list gives a table with no columns.
                SetColumnCollectionFromDefinitionElementModelList(table.Columns,
                    gisDefinitionModel.DefinitionElementModelList ?? new List<GisDefinitionElementModel>());
                // DataSet rejects a second table with the same name, so two definitions sharing a
                // name make this throw DuplicateNameException.
                ds.Tables.Add(table);
            }

            // WriteXmlSchema writes the table and column structure only; no row data is stored.
            ds.WriteXmlSchema(_templateGisFilePath);
        }

        /// <summary>
        /// A column of the field's type carrying the settings GetGisDefinitionElementModel reads.
        /// </summary>
        private DataColumn GetColumnFromGisElementModel(GisDefinitionElementModel gisDefinitionElementModel)
        {
            // A field without a system type becomes a string column.
            var column = new DataColumn
            {
                ColumnName = gisDefinitionElementModel.Name,
                DataType = gisDefinitionElementModel.SystemType ?? typeof(string)
            };

            BWriteDataColumnExtendedProperty(column, "READONLY", gisDefinitionElementModel.ReadOnly);
            // The key is stored upper-cased, as "AUTOINCREMENT", and the reader must look it up
            // under that spelling.
            BWriteDataColumnExtendedProperty(column, "AutoIncrement".ToUpper(), gisDefinitionElementModel.AutoIncrement);
            // The seed is written only when it is nonzero, so a seed of 0 leaves no property at
            // all.
            if (gisDefinitionElementModel.AutoIncrementSeed != 0)
                BWriteDataColumnExtendedProperty(column, "AutoIncrementSeed".ToUpper(), (long?)gisDefinitionElementModel.AutoIncrementSeed);
            BWriteDataColumnExtendedProperty(column, "Type", gisDefinitionElementModel.GisType);
            BWriteDataColumnExtendedProperty(column, "ExtType", gisDefinitionElementModel.ExtendedType);
            BWriteDataColumnExtendedProperty(column, "ADVANCED TYPE", gisDefinitionElementModel.AdvancedType);
            BWriteDataColumnExtendedProperty(column, "Dont Display", gisDefinitionElementModel.DoNotDisplay);
            BWriteDataColumnExtendedProperty(column, "HIDDEN", gisDefinitionElementModel.Hidden);
            BWriteDataColumnExtendedProperty(column, "PAGE NO", gisDefinitionElementModel.PageNumber);
            BWriteDataColumnExtendedProperty(column, "RANK", gisDefinitionElementModel.Rank);
            BWriteDataColumnExtendedProperty(column, "COMPULSORY", gisDefinitionElementModel.Compulsory);
            BWriteDataColumnExtendedProperty(column, "COLLECTION METHOD", gisDefinitionElementModel.CollectionMethod);
            BWriteDataColumnExtendedProperty(column, "LabelKey", gisDefinitionElementModel.LabelName);
            BWriteDataColumnExtendedProperty(column, "fieldattribs", gisDefinitionElementModel.FieldAttributes);

            return column;
        }

        /// <summary>
        /// A pick list of code and description pairs, stored under "ExtListBox" as code,
        /// description, code, description.
        /// </summary>
        private GisDefinitionStringExtListElementModel GetGisDefinitionStringExtListElementModel(DataColumn column)
        {
            var gisDefinitionStringExtListElementModel = GetGisDefinitionElementModel<GisDefinitionStringExtListElementModel>(column);

            gisDefinitionStringExtListElementModel.DefaultTo = getExtendedProperty(column, "DEFAULT TO");
            gisDefinitionStringExtListElementModel.MaxLength = getIntExtended(column, "maxLength");
            gisDefinitionStringExtListElementModel.Selection = getPairDicFromArrExtended(column, "ExtListBox");
            // Missing LimitToList and SortList values read as false, while allowMultiSelect stays
            // null when absent.
            gisDefinitionStringExtListElementModel.LimitToList = getBoolExtended(column, "LimitToList") ?? false;
            gisDefinitionStringExtListElementModel.Sort = getBoolExtended(column, "SortList") ?? false;
            gisDefinitionStringExtListElementModel.AllowMultiSelect = getBoolExtended(column, "allowMultiSelect");

            var display = getExtendedProperty(column, "ShowValueAndDescription");
            // The first enum value whose display string equals the stored text, ignoring case, is
            // chosen. If none matches, ShowValueAndDescription keeps the value the model was
            // created with.
            foreach (ListExtDisplayValueType displayType in Enum.GetValues(typeof(ListExtDisplayValueType)))
            {
                string displayString = null;
                try
                {
                    // A value with no display string throws KeyNotFoundException; it is skipped
                    // and the loop moves on.
                    displayString = ListDisplayTypeFinder.GetListExtDisplayString(displayType);
                }
                catch (KeyNotFoundException)
                {
                }
                if (displayString != null && string.Equals(displayString, display, StringComparison.InvariantCultureIgnoreCase))
                {
                    gisDefinitionStringExtListElementModel.ShowValueAndDescription = displayType;
                    break;
                }
            }

            return gisDefinitionStringExtListElementModel;
        }

        private void SetGisDefinitionStringExtListElementModel(DataColumn column, GisDefinitionStringExtListElementModel gisDefinitionStringExtListElementModel)
        {
            // The shared string field settings are written first, then the list-specific
            // properties.
            SetGisDefinitionStringElementModel(column, gisDefinitionStringExtListElementModel);

            BWriteDataColumnExtendedProperty(column, "ExtListBox", gisDefinitionStringExtListElementModel.Selection);
            BWriteDataColumnExtendedProperty(column, "LimitToList", gisDefinitionStringExtListElementModel.LimitToList);
            BWriteDataColumnExtendedProperty(column, "SortList", gisDefinitionStringExtListElementModel.Sort);
            BWriteDataColumnExtendedProperty(column, "allowMultiSelect", gisDefinitionStringExtListElementModel.AllowMultiSelect);
            // If the display mode has no display string, the property is not written, and reading
            // it back leaves the model's initial value.
            try
            {
                BWriteDataColumnExtendedProperty(column, "ShowValueAndDescription",
                    ListDisplayTypeFinder.GetListExtDisplayString(gisDefinitionStringExtListElementModel.ShowValueAndDescription));
            }
            catch (KeyNotFoundException)
            {
            }
        }
    }
}
