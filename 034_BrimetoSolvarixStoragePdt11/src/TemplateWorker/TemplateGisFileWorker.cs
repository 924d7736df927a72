/*
 * Converts a GIS template stored as DataSet XML into GisDefinitionModel objects and back again.
 * ReadAllGisModelList loads the file into a DataSet and builds one definition model per DataTable
 * from its table-level extended properties. It turns each column into a typed element model,
 * chosen by the column's .NET type and by marker keys such as "ListBox", "ExtListBox" or a "Type"
 * of tree or relationship. The Set... methods run the other way: they add five internal SolvaRix
 * columns and then write each model's settings back as column extended properties, under the same
 * keys the Get... methods read. UpgradeGisTemplate chains a full read with WriteAll.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Data;
using System.Xml;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model.Gis;

namespace Brimeto.Solvarix.Storage.Pdt11.TemplateWorker
{
    public partial class TemplateGisFileWorker
    {
        /// <summary>
        /// Fixed at construction. The file is opened again on every ReadAllGisModelList call, so
        /// changes made to it between calls are picked up.
        /// </summary>
        private readonly string _templateGisFilePath;
        private const char _qChar = '"';
        /// <summary>
        /// Joined list items, dictionary keys and dictionary values that contain this comma are
        /// wrapped in double quotes. This keeps such a comma apart from the commas that separate
        /// the items.
        /// </summary>
        private const char _cChar = ',';
        /// <summary>
        /// Source name passed with every diagnostics message logged by this class.
        /// </summary>
        private const string _className = "TemplateGisFileWorker";
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        /// <summary>
        /// Starts as the current UI culture name, for example "en-US". ReadAllGisModelList replaces
        /// it when the file carries a non-empty DBFlocale value. A file without one leaves whatever
        /// value was there before, which may come from an earlier read. Callers therefore see the
        /// locale of the last file read that had one.
        /// </summary>
        public string LanguageLocal = CultureInfo.CurrentUICulture.Name;
        /// <summary>
        /// Looked up in the DataSet-level ExtendedProperties, not in those of a single table.
        /// </summary>
        private readonly string _dBFLanguageTag = "DBFlocale";
        /// <summary>
        /// Only stores its arguments. Nothing is validated and the path is not touched until a
        /// read.
        /// </summary>
        public TemplateGisFileWorker(IDiagnostics.IDiagnostics diagnostics, string gisFilePath)
        {
            this._templateGisFilePath = gisFilePath;
            this._diagnostics = diagnostics;
        }

        /// <summary>
        /// Returns one model per DataTable, in the DataSet's table order. A table whose columns are
        /// all skipped still yields a model with an empty element list. Nothing is caught here: a
        /// missing file or malformed XML surfaces as the exception thrown by File.OpenRead or
        /// ReadXml. As a side effect, the call may change LanguageLocal.
        /// </summary>
        public List<GisDefinitionModel> ReadAllGisModelList()
        {
            var ds = new DataSet();

            using (var xmlReader = new XmlTextReader((Stream)File.OpenRead(_templateGisFilePath)))
            {
                // With no resolver, the reader does not fetch external resources, such as a DTD or
                // external entities, that the file refers to.
                xmlReader.XmlResolver = null;
                // ReadXml fills the tables, their columns and any extended properties the file
                // carries. Keys the file lacks are not an error; the readers below return null or
                // a default for them.
                ds.ReadXml(xmlReader);

            }

            // The key must be present and its value non-empty before LanguageLocal is overwritten.
            // An empty string leaves the earlier value in place.
            if (ds.ExtendedProperties.ContainsKey(_dBFLanguageTag))
            {
                var language = (string)ds.ExtendedProperties[_dBFLanguageTag];
                if (!string.IsNullOrEmpty(language))
                    LanguageLocal = language;
            }

            var gisDefinitionModelList = new List<GisDefinitionModel>();
            foreach (DataTable table in ds.Tables)
            {
                // Table keys are matched case-sensitively and must stand exactly as written,
                // including "Page Properties" with its space. "Type" fills GeometryType and
                // "ExtType" fills ExtendedType. A missing key reads as null. Changed uses the
                // table overload of getBoolExtended, so it is false when the key is missing or
                // cannot be parsed as a boolean.
                var gisDefinitionModel =
                    new GisDefinitionModel()
                    {
                        Name = table.TableName,
                        Label = getExtendedProperty(table, "Label"),
                        ShapeParameters = getExtendedProperty(table, "ShapeParameters"),
                        SymbolLink = getExtendedProperty(table, "SymbolLink"),
                        Origin = getExtendedProperty(table, "Origin"),
                        PageProperties = getExtendedProperty(table, "Page Properties"),
                        FilePath = getExtendedProperty(table, "FilePath"),
                        CharID = getExtendedProperty(table, "CharID"),
                        Changed = getBoolExtended(table, "Changed"),
                        DBFHeaderVersion = getExtendedProperty(table, "DBFHeaderVersion"),
                        GeometryType = getExtendedProperty(table, "Type"),
                        Group = getExtendedProperty(table, "Group"),
                        TextLink = getExtendedProperty(table, "TextLink"),
                        ExtendedType = getExtendedProperty(table, "ExtType"),
                        ExternalId = getExtendedProperty(table, "externalId"),
                        ExternalSeriesId = getExtendedProperty(table, "externalSeriesId"),
                        DefinitionElementModelList = GetElementModelListFromColumnCollection(table.Columns)
                    };

                gisDefinitionModelList.Add(gisDefinitionModel);
            }

            return gisDefinitionModelList;
        }

        #region Extended Properties

        /// <summary>
        /// Writes only non-empty strings. The column-level string overload differs: it also writes
        /// "". PropertyCollection.Add throws an ArgumentException if the key is already present, so
        /// each key can be written once per table.
        /// </summary>
        private void BWriteExtendedProperty(DataTable table, string propName, string value)
        {
            if (!string.IsNullOrEmpty(value))
                table.ExtendedProperties.Add(propName, value);
        }

        /// <summary>
        /// Writes false as well as true, unlike the column-level plain bool overload.
        /// </summary>
        private void BWriteExtendedProperty(DataTable table, string propName, bool value)
        {
            table.ExtendedProperties.Add(propName, value);
        }

        #endregion //Extended Properties

        /// <summary>
        /// Builds element models in column order. The five internal columns are skipped first. Each
        /// remaining column is dispatched on its DataType's full name to a type-specific reader.
        /// Some of those readers return a more specific list, ext-list or relationship model,
        /// depending on the column's extended properties.
        /// </summary>
        private List<GisDefinitionElementModel> GetElementModelListFromColumnCollection(DataColumnCollection columnCollection)
        {
            var elementModelList = new List<GisDefinitionElementModel>();
            foreach (DataColumn column in columnCollection)
            {
                // These exact, case-sensitive names are the internal columns that
                // SetColumnCollectionFromDefinitionElementModelList adds before the user fields.
                // If they were kept, a read followed by a write would bring them back as
                // duplicates, which would then be logged.
                if (string.Equals(column.ColumnName, "SolvaRix_Id"))
                    continue;
                if (string.Equals(column.ColumnName, "SolvaRix_Graphics_Id"))
                    continue;
                if (string.Equals(column.ColumnName, "SolvaRix_Deleted"))
                    continue;
                if (string.Equals(column.ColumnName, "SolvaRix_ETag"))
                    continue;
                if (string.Equals(column.ColumnName, "SolvaRix_Guid"))
                    continue;

                GisDefinitionElementModel gisDefinitionElementModel = null;
                // Byte, Int16, Int32 and Int64 all map to the long model, and Single, Double and
                // Decimal to the decimal model. Any other column type, for example System.Guid,
                // leaves the model null.
                switch (column.DataType.FullName)
                {
                    case "System.Boolean":
                        gisDefinitionElementModel = GetGisDefinitionBoolElementModel(column);
                        break;
                    case "System.Int16":
                    case "System.Byte":
                    case "System.Int32":
                    case "System.Int64":
                        gisDefinitionElementModel = GetGisDefinitionLongElementModel(column);
                        break;
                    case "System.Single":
                    case "System.Double":
                    case "System.Decimal":
                    case "System.Float":
                        gisDefinitionElementModel = GetGisDefinitionDecimalElementModel(column);
                        break;
                    case "System.String":
                        gisDefinitionElementModel = GetGisDefinitionStringElementModel(column);
                        break;
                    case "System.DateTime":
                        gisDefinitionElementModel = GetGisDefinitionDateTimeElementModel(column);
                        break;
                }

                // A column with an unsupported type is dropped without a diagnostic. It also does
                // not use up a SourceIndex, so the later fields keep consecutive indexes.
                if (gisDefinitionElementModel == null)
                {
                    continue;
                }

                // SourceIndex counts only kept fields, so it is the position in the returned list
                // and not in the table's column collection. For example, after the five SolvaRix
                // columns are skipped, the first user column gets 0.
                gisDefinitionElementModel.SourceIndex = elementModelList.Count;
                elementModelList.Add(gisDefinitionElementModel);
            }

            return elementModelList;
        }

        /// <summary>
        /// Adds the five internal columns first and then one column per model, in list order.
        /// DataColumnCollection.Add throws a DuplicateNameException for a name already present, so
        /// the collection must not hold any of the five internal names beforehand.
        /// </summary>
        private void SetColumnCollectionFromDefinitionElementModelList(DataColumnCollection columnCollection, List<GisDefinitionElementModel> definitionElementModelList)
        {
            // An int counter that starts at 1 and is read-only. Like the other internal columns,
            // it carries "Dont Display" = true, the key that GetGisDefinitionElementModel reads
            // into DoNotDisplay.
            columnCollection.Add(new DataColumn
            {
                ColumnName = "SolvaRix_Id",
                ReadOnly = true,
                AutoIncrement = true,
                AutoIncrementSeed = 1,
                DataType = typeof(int),
                ExtendedProperties = { { "Dont Display", true } }
            });

            // The remaining four internal columns are read-only strings with no auto-increment.
            columnCollection.Add(new DataColumn
            {
                ColumnName = "SolvaRix_Graphics_Id",
                ReadOnly = true,
                DataType = typeof(string),
                ExtendedProperties = { { "Dont Display", true } }
            });
            columnCollection.Add(new DataColumn
            {
                ColumnName = "SolvaRix_Deleted",
                ReadOnly = true,
                DataType = typeof(string),
                ExtendedProperties = { { "Dont Display", true } }
            });
            columnCollection.Add(new DataColumn
            {
                ColumnName = "SolvaRix_ETag",
                ReadOnly = true,
                DataType = typeof(string),
                ExtendedProperties = { { "Dont Display", true } }
            });
            columnCollection.Add(new DataColumn
            {
                ColumnName = "SolvaRix_Guid",
                ReadOnly = true,
                DataType = typeof(string),
                ExtendedProperties = { { "Dont Display", true } }
            });

            foreach (GisDefinitionElementModel gisDefinitionElementModel in definitionElementModelList)
            {
                // The column is first built from the model; its extended properties are then added
                // by the type-specific setter chosen below.
                DataColumn column = GetColumnFromGisElementModel(gisDefinitionElementModel);

                // The checks run from top to bottom and the first match wins. The relationship
                // model is passed to SetGisDefinitionStringElementModel, so it is a string model
                // and must be tested before the plain string case. Any other derived model must
                // likewise stay above its base. An unmatched model is only logged at level NONE;
                // its column is still added below.
                if (gisDefinitionElementModel is GisDefinitionBoolElementModel boolGisDefinitionElementModel)
                    SetGisDefinitionBoolElementModel(column, boolGisDefinitionElementModel);
                else if (gisDefinitionElementModel is GisDefinitionLongListElementModel longListGisDefinitionElementModel)
                    SetGisDefinitionLongListElementModel(column, longListGisDefinitionElementModel);
                else if (gisDefinitionElementModel is GisDefinitionLongElementModel longGisDefinitionElementModel)
                    SetGisDefinitionLongElementModel(column, longGisDefinitionElementModel);
                else if (gisDefinitionElementModel is GisDefinitionDecimalListElementModel decimalListGisDefinitionElementModel)
                    SetGisDefinitionDecimalListElementModel(column, decimalListGisDefinitionElementModel);
                else if (gisDefinitionElementModel is GisDefinitionDecimalElementModel decimalGisDefinitionElementModel)
                    SetGisDefinitionDecimalElementModel(column, decimalGisDefinitionElementModel);
                else if (gisDefinitionElementModel is GisDefinitionStringListElementModel stringListGisDefinitionElementModel)
                    SetGisDefinitionStringListElementModel(column, stringListGisDefinitionElementModel);
                else if (gisDefinitionElementModel is GisDefinitionStringExtListElementModel stringExtListGisDefinitionElementModel)
                    SetGisDefinitionStringExtListElementModel(column, stringExtListGisDefinitionElementModel);
                else if (gisDefinitionElementModel is GisDefinitionDateTimeElementModel dateTimeGisDefinitionElementModel)
                    SetGisDefinitionDateTimeElementModel(column, dateTimeGisDefinitionElementModel);
                else if (gisDefinitionElementModel is GisDefinitionRelationshipElementModel relGisDefinitionElementModel)
                    SetGisDefinitionRelationshipElementModel(column, relGisDefinitionElementModel);
                else if (gisDefinitionElementModel is GisDefinitionStringElementModel stringGisDefinitionElementModel)
                    SetGisDefinitionStringElementModel(column, stringGisDefinitionElementModel);
                else
                    _diagnostics.CommonDiagnostics(_className, $"gisDefinitionElementModel: styleModel is unknown {gisDefinitionElementModel}", DiagnosticsLevel.NONE);


                // On a duplicate name, the first column added is kept and the later one is logged
                // and discarded. A user field named like one of the five internal columns also
                // counts as a duplicate.
                if (columnCollection.Contains(column.ColumnName))
                {
                    _diagnostics.CommonDiagnostics(_className, "WriteGisDefinitionElementModel: doubled field: " + column.ColumnName, DiagnosticsLevel.NONE);

                }
                else
                {
                    columnCollection.Add(column);
                }
            }
        }

        /// <summary>
        /// Fills the properties shared by every element model. Missing boolean flags become false,
        /// AutoIncrementSeed becomes 0, and PageNumber and Rank stay null. Keys are case-sensitive,
        /// so "AutoIncrement".ToUpper() looks up "AUTOINCREMENT". DefaultToPrevious is true only
        /// when "DEFAULT TO" is exactly "PREVIOUS".
        /// </summary>
        private T GetGisDefinitionElementModel<T>(DataColumn column) where T : GisDefinitionElementModel, new()
        {
            var gisDefinitionElementModel = new T()
            {
                Name = column.ColumnName,
                SystemType = column.DataType,
                ReadOnly = getBoolExtended(column, "READONLY") ?? false,
                AutoIncrement = getBoolExtended(column, "AutoIncrement".ToUpper()) ?? false,
                AutoIncrementSeed = getIntExtended(column, "AutoIncrementSeed".ToUpper()) ?? 0,
                GisType = getExtendedProperty(column, "Type"),
                ExtendedType = getExtendedProperty(column, "ExtType"),
                AdvancedType = getExtendedProperty(column, "ADVANCED TYPE"),
                DoNotDisplay = getBoolExtended(column, "Dont Display") ?? false,
                Hidden = getBoolExtended(column, "HIDDEN") ?? false,
                PageNumber = getIntExtended(column, "PAGE NO"),
                Rank = getIntExtended(column, "RANK"),
                Compulsory = getBoolExtended(column, "COMPULSORY") ?? false,
                CollectionMethod = getExtendedProperty(column, "COLLECTION METHOD"),
                LabelName = getExtendedProperty(column, "LabelKey"),
                FieldAttributes = getExtendedProperty(column, "fieldattribs"),
                DefaultToPrevious = hasDefaultToPrevious(column, "DEFAULT TO")
            };

            return gisDefinitionElementModel;
        }

        #region BDataColumn Extended Properties

        /// <summary>
        /// Writes any non-null string, including "". Because Add throws on an existing key, each
        /// setter must write each key at most once per column.
        /// </summary>
        private void BWriteDataColumnExtendedProperty(DataColumn column, string propName, string value)
        {
            if (value != null)
                column.ExtendedProperties.Add(propName, value);
        }

        /// <summary>
        /// Writes only true, so false leaves the key absent. The readers turn an absent key back
        /// into false through "?? false", so the value survives a round trip.
        /// </summary>
        private void BWriteDataColumnExtendedProperty(DataColumn column, string propName, bool value)
        {
            if (value != false)
                column.ExtendedProperties.Add(propName, value);
        }

        /// <summary>
        /// Stores the value as UTC text in invariant culture, without fractional seconds. For
        /// example, a local time of 14:30:15.7 at UTC+2 becomes "12:30:15Z" in the time part. When
        /// getDateExtended reads this back, DateTime.TryParse converts the "Z" value to local time.
        /// </summary>
        private void BWriteDataColumnExtendedProperty(DataColumn column, string propName, DateTime? value)
        {
            if (value != null)
                BWriteDataColumnExtendedProperty(column, propName, value.Value.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Unlike the plain bool overload, this writes false as well as true. The key is absent
        /// only for null.
        /// </summary>
        private void BWriteDataColumnExtendedProperty(DataColumn column, string propName, bool? value)
        {
            if (value != null)
                column.ExtendedProperties.Add(propName,value);
        }

        /// <summary>
        /// This and the double and long overloads store the boxed number rather than text. The
        /// readers call ToString on it and then parse the result.
        /// </summary>
        private void BWriteDataColumnExtendedProperty(DataColumn column, string propName, int? value)
        {
            if (value != null)
                column.ExtendedProperties.Add(propName, value);
        }

        private void BWriteDataColumnExtendedProperty(DataColumn column, string propName, double? value)
        {
            if (value != null)
                column.ExtendedProperties.Add(propName, value);
        }

        private void BWriteDataColumnExtendedProperty(DataColumn column, string propName, long? value)
        {
            if (value != null)
                column.ExtendedProperties.Add(propName, value);
        }

        /// <summary>
        /// Joins the items with commas. Items that contain a comma are quoted, and no trailing
        /// comma is added. For example, ["a", "b,c", "d"] becomes a,"b,c",d. An empty list writes
        /// nothing.
        /// </summary>
        private void BWriteDataColumnExtendedProperty(DataColumn column, string propName, List<string> values)
        {
            if (!values.Any())
                return;

            var aIndex = -1;
            string groupString = string.Empty;

            foreach (var value in values)
            {
                aIndex++;
                groupString +=
                    (value.Contains(_cChar)) ?
                        '"' + value + '"'
                        : value;

                // aIndex counts the items written so far; the last item, at Count - 1, gets no
                // comma after it.
                if (aIndex < values.Count - 1)
                    groupString += ",";
            }


            column.ExtendedProperties.Add(propName, groupString);
        }

        /// <summary>
        /// Flattens the pairs into key,value,key,value. For example, {A:"1", "B,C":"2"} becomes
        /// A,1,"B,C",2. A null or empty dictionary writes nothing. The layout matches what
        /// getPairDicFromArrExtended splits back into pairs.
        /// </summary>
        private void BWriteDataColumnExtendedProperty(DataColumn column, string propName, Dictionary<string, string> dictionary)
        {
            if(dictionary is null)
                return;

            if (!dictionary.Any())
                return;

            string groupString = string.Empty;

            var dInd = -1;
            foreach (var item in dictionary)
            {
                dInd++;
                var beforeColon = (item.Key.Contains(_cChar)) ?
                                        '"'+ item.Key + '"'
                                        : item.Key;
                var afterColon = (item.Value.Contains(_cChar)) ?
                                    '"' + item.Value + '"'
                                    : item.Value;
                groupString += beforeColon + "," + afterColon ;
                if (dInd < dictionary.Count - 1)
                    groupString += "," ;
            }

            column.ExtendedProperties.Add(propName, groupString);
        }

        #endregion //BDataColumn Extended Properties

        /// <summary>
        /// DefaultTo uses the lenient column boolean parser, so it stays null only when the key is
        /// missing or empty.
        /// </summary>
        private GisDefinitionBoolElementModel GetGisDefinitionBoolElementModel(DataColumn column)
        {
            var gisDefinitionBoolElementModel = GetGisDefinitionElementModel<GisDefinitionBoolElementModel>(column);

            gisDefinitionBoolElementModel.DefaultTo = getBoolExtended(column, "DEFAULT TO");

            return gisDefinitionBoolElementModel;
        }

        /// <summary>
        /// Writes only "DEFAULT TO"; DefaultToPrevious is not consulted here. A null DefaultTo
        /// leaves the key absent.
        /// </summary>
        private void SetGisDefinitionBoolElementModel(DataColumn column, GisDefinitionBoolElementModel gisDefinitionBoolElementModel)
        {
            BWriteDataColumnExtendedProperty(column, "DEFAULT TO", gisDefinitionBoolElementModel.DefaultTo);
        }

        /// <summary>
        /// True only when the key exists and its text is non-empty. Because the value goes through
        /// getExtendedProperty, "DEFAULT TO" set to "BLANK" counts as empty.
        /// </summary>
        private bool hasNonEmptyExtendedProperty(DataColumn column, string propName)
        {
            if (!column.ExtendedProperties.ContainsKey(propName))
                return false;

            return !string.IsNullOrEmpty(getExtendedProperty(column, propName));
        }


        /// <summary>
        /// "ListBox" is checked before "ExtListBox", so a column carrying both becomes a long list
        /// model. A column with only "ExtListBox" gets the string ext-list model even though its
        /// data type is an integer.
        /// </summary>
        private GisDefinitionElementModel GetGisDefinitionLongElementModel(DataColumn column)
        {
            if (hasNonEmptyExtendedProperty(column, "ListBox"))
            {
                return GetGisDefinitionLongListElementModel(column);
            }

            if (hasNonEmptyExtendedProperty(column, "ExtListBox"))
            {
                return GetGisDefinitionStringExtListElementModel(column);
            }

            var gisDefinitionIntElementModel = GetGisDefinitionElementModel<GisDefinitionLongElementModel>(column);

            // Parsed as an int, so a default of "PREVIOUS" reads as null here.
            // GetGisDefinitionElementModel has already recorded it in DefaultToPrevious.
            gisDefinitionIntElementModel.DefaultTo = getIntExtended(column, "DEFAULT TO");
            // RangeFrom is read from the "rangeTo" key and RangeTo from "rangeForm".
            // SetGisDefinitionLongElementModel writes each value back under the key it was read
            // from, so a round trip keeps them in place.
            gisDefinitionIntElementModel.RangeFrom = getIntExtended(column, "rangeTo");
            gisDefinitionIntElementModel.RangeTo = getIntExtended(column, "rangeForm");

            return gisDefinitionIntElementModel;
        }

        /// <summary>
        /// Selection holds the "ListBox" text split at commas. SortList is false when the key is
        /// missing.
        /// </summary>
        private GisDefinitionLongListElementModel GetGisDefinitionLongListElementModel(DataColumn column)
        {
            var gisDefinitionIntListElementModel = GetGisDefinitionElementModel<GisDefinitionLongListElementModel>(column);

            gisDefinitionIntListElementModel.DefaultTo = getIntExtended(column, "DEFAULT TO");
            gisDefinitionIntListElementModel.Selection = getArrStringExtended(column, "ListBox");
            gisDefinitionIntListElementModel.RadioButtonList = getExtendedProperty(column, "RADIO BUTTON LIST");
            gisDefinitionIntListElementModel.SortList = getBoolExtended(column, "SortList") ?? false;

            return gisDefinitionIntListElementModel;

        }

        /// <summary>
        /// When DefaultToPrevious is set, only "PREVIOUS" is written and the method returns.
        /// Neither DefaultTo nor the two range keys are written in that case.
        /// </summary>
        private void SetGisDefinitionLongElementModel(DataColumn column, GisDefinitionLongElementModel gisDefinitionLongElementModel)
        {
            if (gisDefinitionLongElementModel.DefaultToPrevious)
            {
                BWriteDataColumnExtendedProperty(column, "DEFAULT TO", "PREVIOUS");
                return;
            }

            BWriteDataColumnExtendedProperty(column, "DEFAULT TO", gisDefinitionLongElementModel.DefaultTo);

            BWriteDataColumnExtendedProperty(column, "rangeForm", gisDefinitionLongElementModel.RangeTo);
            BWriteDataColumnExtendedProperty(column, "rangeTo", gisDefinitionLongElementModel.RangeFrom);
        }

        /// <summary>
        /// Unlike the plain long setter, the list keys are written whether or not "PREVIOUS" was
        /// used. A null RadioButtonList and a false SortList leave their keys absent.
        /// </summary>
        private void SetGisDefinitionLongListElementModel(DataColumn column, GisDefinitionLongListElementModel gisDefinitionLongListElementModel)
        {
            if (gisDefinitionLongListElementModel.DefaultToPrevious)
                BWriteDataColumnExtendedProperty(column, "DEFAULT TO", "PREVIOUS");
            else
                BWriteDataColumnExtendedProperty(column, "DEFAULT TO", gisDefinitionLongListElementModel.DefaultTo);

            BWriteDataColumnExtendedProperty(column, "ListBox", gisDefinitionLongListElementModel.Selection);
            BWriteDataColumnExtendedProperty(column, "RADIO BUTTON LIST", gisDefinitionLongListElementModel.RadioButtonList);
            BWriteDataColumnExtendedProperty(column, "SortList", gisDefinitionLongListElementModel.SortList);
        }

        /// <summary>
        /// Only "ListBox" switches to a list model here; unlike integer columns, there is no
        /// "ExtListBox" branch.
        /// </summary>
        private GisDefinitionElementModel GetGisDefinitionDecimalElementModel(DataColumn column)
        {
            if (hasNonEmptyExtendedProperty(column, "ListBox"))
            {
                return GetGisDefinitionDecimalListElementModel(column);
            }

            var gisDefinitionDecimalElementModel = GetGisDefinitionElementModel<GisDefinitionDecimalElementModel>(column);

            // DefaultTo and the ranges are parsed as doubles. NumberType and DecimalPlaces are
            // parsed as ints. Units is kept as raw text.
            gisDefinitionDecimalElementModel.DefaultTo = getDoubleExtended(column, "DEFAULT TO");
            gisDefinitionDecimalElementModel.NumberType = getIntExtended(column, "numberType");
            // Uses the same crossed key pairing as the long reader, "rangeTo" for RangeFrom and
            // "rangeForm" for RangeTo, and the decimal setter mirrors it.
            gisDefinitionDecimalElementModel.RangeFrom = getDoubleExtended(column, "rangeTo");
            gisDefinitionDecimalElementModel.RangeTo = getDoubleExtended(column, "rangeForm");
            gisDefinitionDecimalElementModel.Units = getExtendedProperty(column, "units");
            gisDefinitionDecimalElementModel.DecimalPlaces = getIntExtended(column, "decimalPlacesKey");

            return gisDefinitionDecimalElementModel;
        }


        private GisDefinitionDecimalListElementModel GetGisDefinitionDecimalListElementModel(DataColumn column)
        {
            var gisDefinitionDecimalListElementModel = GetGisDefinitionElementModel<GisDefinitionDecimalListElementModel>(column);

            gisDefinitionDecimalListElementModel.DefaultTo = getIntExtended(column, "DEFAULT TO");
            gisDefinitionDecimalListElementModel.Selection = getArrStringExtended(column, "ListBox");
            gisDefinitionDecimalListElementModel.RadioButtonList = getExtendedProperty(column, "RADIO BUTTON LIST");
            gisDefinitionDecimalListElementModel.SortList = getBoolExtended(column, "SortList") ?? false;

            return gisDefinitionDecimalListElementModel;
        }

        /// <summary>
        /// As with long fields, "PREVIOUS" takes over and none of the other decimal keys are
        /// written.
        /// </summary>
        private void SetGisDefinitionDecimalElementModel(DataColumn column, GisDefinitionDecimalElementModel gisDefinitionDecimalElementModel)
        {
            if (gisDefinitionDecimalElementModel.DefaultToPrevious)
            {
                BWriteDataColumnExtendedProperty(column, "DEFAULT TO", "PREVIOUS");
                return;
            }

            BWriteDataColumnExtendedProperty(column, "DEFAULT TO", gisDefinitionDecimalElementModel.DefaultTo);

            BWriteDataColumnExtendedProperty(column, "decimalPlacesKey", gisDefinitionDecimalElementModel.DecimalPlaces);
            BWriteDataColumnExtendedProperty(column, "numberType", gisDefinitionDecimalElementModel.NumberType);
            BWriteDataColumnExtendedProperty(column, "rangeForm", gisDefinitionDecimalElementModel.RangeTo);
            BWriteDataColumnExtendedProperty(column, "rangeTo", gisDefinitionDecimalElementModel.RangeFrom);
            BWriteDataColumnExtendedProperty(column, "units", gisDefinitionDecimalElementModel.Units);
        }

        /// <summary>
        /// Writes the default or "PREVIOUS", then the list keys in every case.
        /// </summary>
        private void SetGisDefinitionDecimalListElementModel(DataColumn column, GisDefinitionDecimalListElementModel gisDefinitionDecimalListElementModel)
        {
            if (gisDefinitionDecimalListElementModel.DefaultToPrevious)
                BWriteDataColumnExtendedProperty(column, "DEFAULT TO", "PREVIOUS");
            else
                BWriteDataColumnExtendedProperty(column, "DEFAULT TO", gisDefinitionDecimalListElementModel.DefaultTo);

            BWriteDataColumnExtendedProperty(column, "ListBox", gisDefinitionDecimalListElementModel.Selection);
            BWriteDataColumnExtendedProperty(column, "RADIO BUTTON LIST", gisDefinitionDecimalListElementModel.RadioButtonList);
            BWriteDataColumnExtendedProperty(column, "SortList", gisDefinitionDecimalListElementModel.SortList);
        }


        /// <summary>
        /// The checks run in order. A "Type" of tree, in any letter case such as "Tree", gives a
        /// string list model even without a "ListBox". "relationship" gives the relationship model.
        /// A non-empty "ListBox" or "RADIO BUTTON LIST" gives a string list, and "ExtListBox" gives
        /// the ext-list model. Only a column with none of these becomes a plain string model.
        /// </summary>
        private GisDefinitionElementModel GetGisDefinitionStringElementModel(DataColumn column)
        {
            var gisType = getExtendedProperty(column, "Type");

            if (!string.IsNullOrEmpty(gisType)
                && gisType.Equals("tree", StringComparison.InvariantCultureIgnoreCase))
            {
                return GetGisDefinitionStringListElementModel(column);
            }

            if (!string.IsNullOrEmpty(gisType)
                && gisType.Equals("relationship", StringComparison.InvariantCultureIgnoreCase))
            {
                return GetGisDefinitionRelationshipElementModel(column);
            }

            if (hasNonEmptyExtendedProperty(column, "ListBox")
                || hasNonEmptyExtendedProperty(column, "RADIO BUTTON LIST"))
            {
                return GetGisDefinitionStringListElementModel(column);
            }

            if (hasNonEmptyExtendedProperty(column, "ExtListBox"))
            {
                return GetGisDefinitionStringExtListElementModel(column);
            }

            var gisDefinitionStringElementModel = GetGisDefinitionElementModel<GisDefinitionStringElementModel>(column);

            // DefaultTo is raw text, so "PREVIOUS" is kept here as well as in DefaultToPrevious. A
            // value of "BLANK" arrives as null.
            gisDefinitionStringElementModel.DefaultTo = getExtendedProperty(column, "DEFAULT TO");
            gisDefinitionStringElementModel.MaxLength = getIntExtended(column, "maxLength");
            gisDefinitionStringElementModel.AllowMultipleImages = getBoolExtended(column, "allowMultiImageselect") ?? false;


            return gisDefinitionStringElementModel;
        }

        /// <summary>
        /// Writes "PREVIOUS" when DefaultToPrevious is set, otherwise DefaultTo. A null default
        /// leaves the key absent, while "" is written. AllowMultipleImages is written only when
        /// true.
        /// </summary>
        private void SetGisDefinitionStringElementModel(DataColumn column, GisDefinitionStringElementModel gisDefinitionStringElementModel)
        {
            BWriteDataColumnExtendedProperty(column, "DEFAULT TO", (gisDefinitionStringElementModel.DefaultToPrevious) ? "PREVIOUS" : gisDefinitionStringElementModel.DefaultTo); 
            BWriteDataColumnExtendedProperty(column, "maxLength", gisDefinitionStringElementModel.MaxLength);
            BWriteDataColumnExtendedProperty(column, "allowMultiImageselect", gisDefinitionStringElementModel.AllowMultipleImages);
        }

        /// <summary>
        /// Relation targets are split at ';' with empty entries kept; display columns drop empty
        /// entries. For example, "A;;B" gives RelationsTo ["A", "", "B"] and RelationDisplayColumns
        /// ["A", "B"]. A missing key gives an empty list.
        /// </summary>
        private GisDefinitionRelationshipElementModel GetGisDefinitionRelationshipElementModel(DataColumn column)
        {
            var gisDefinitionRelationshipElementModel = GetGisDefinitionElementModel<GisDefinitionRelationshipElementModel>(column);

            var relationsTo = getExtendedProperty(column, "RelationTo");
            gisDefinitionRelationshipElementModel.DefaultTo = getExtendedProperty(column, "DEFAULT TO");
            gisDefinitionRelationshipElementModel.MaxLength = getIntExtended(column, "maxLength");
            gisDefinitionRelationshipElementModel.RelationsTo = relationsTo != null
                ? relationsTo.Split(';').ToList()
                : new List<string>();
            // The stored text is converted to a relation type by RelationFinder, and
            // RelationFinder.GetRelationString converts it back in the setter.
            gisDefinitionRelationshipElementModel.RelationType =
                RelationFinder.GetRelationshipType(getExtendedProperty(column, "RelationType"));

            var relationDisplayColumns = getExtendedProperty(column, "RelationDisplayColumns");
            gisDefinitionRelationshipElementModel.RelationIndexName = getExtendedProperty(column, "RelationIndexName");
            gisDefinitionRelationshipElementModel.RelationDisplayColumns = relationDisplayColumns != null
                ? relationDisplayColumns.Split(';').Where(s => !string.IsNullOrEmpty(s)).ToList()
                : new List<string>();

            gisDefinitionRelationshipElementModel.IsQuery = getBoolExtended(column, "RelationIsQuery") ?? false;

            return gisDefinitionRelationshipElementModel;
        }

        /// <summary>
        /// Writes the string keys first ("DEFAULT TO", "maxLength", "allowMultiImageselect"), then
        /// the relation keys. The two sets of keys must differ, because each write uses Add.
        /// </summary>
        private void SetGisDefinitionRelationshipElementModel(DataColumn column, GisDefinitionRelationshipElementModel gisDefinitionRelationshipElementModel)
        {
            SetGisDefinitionStringElementModel(column, gisDefinitionRelationshipElementModel);

            // An empty list joins to "", which is non-null and so is still written. Reading ""
            // back gives RelationsTo a single empty entry, while RelationDisplayColumns filters
            // its empty entry out.
            BWriteDataColumnExtendedProperty(column, "RelationTo", string.Join(";", gisDefinitionRelationshipElementModel.RelationsTo));
            BWriteDataColumnExtendedProperty(column, "RelationType",
                RelationFinder.GetRelationString(gisDefinitionRelationshipElementModel.RelationType));
            BWriteDataColumnExtendedProperty(column, "RelationDisplayColumns", string.Join(";", gisDefinitionRelationshipElementModel.RelationDisplayColumns));
            BWriteDataColumnExtendedProperty(column, "RelationIndexName", gisDefinitionRelationshipElementModel.RelationIndexName);

            // IsQuery goes through the plain bool overload, so it is written only when true.
            BWriteDataColumnExtendedProperty(column, "RelationIsQuery", gisDefinitionRelationshipElementModel.IsQuery);
        }


        /// <summary>
        /// DefaultTo and DateTimeFormat are raw text. UseCurrentDate stays null when the key is
        /// missing. The ranges use the same crossed key pairing as the numeric models and are
        /// parsed by DateTime.TryParse.
        /// </summary>
        private GisDefinitionDateTimeElementModel GetGisDefinitionDateTimeElementModel(DataColumn column)
        {
            var gisDefinitionDateTimeElementModel = GetGisDefinitionElementModel<GisDefinitionDateTimeElementModel>(column);

            gisDefinitionDateTimeElementModel.DefaultTo = getExtendedProperty(column, "DEFAULT TO");
            gisDefinitionDateTimeElementModel.DateTimeFormat = getExtendedProperty(column, "DATE TIME FORMAT");
            gisDefinitionDateTimeElementModel.UseCurrentDate = getBoolExtended(column, "datetimeUseCurrent");
            gisDefinitionDateTimeElementModel.RangeFrom = getDateExtended(column, "rangeTo");
            gisDefinitionDateTimeElementModel.RangeTo = getDateExtended(column, "rangeForm");


            return gisDefinitionDateTimeElementModel;
        }

        /// <summary>
        /// DefaultToPrevious is not consulted; the DefaultTo text, which may itself be "PREVIOUS",
        /// is written as is. UseCurrentDate is written even when false, and the ranges are written
        /// in the UTC format of the DateTime? overload.
        /// </summary>
        private void SetGisDefinitionDateTimeElementModel(DataColumn column, GisDefinitionDateTimeElementModel gisDefinitionDateTimeElementModel)
        {
            BWriteDataColumnExtendedProperty(column, "DEFAULT TO", gisDefinitionDateTimeElementModel.DefaultTo);
            BWriteDataColumnExtendedProperty(column, "DATE TIME FORMAT", gisDefinitionDateTimeElementModel.DateTimeFormat);
            BWriteDataColumnExtendedProperty(column, "datetimeUseCurrent", gisDefinitionDateTimeElementModel.UseCurrentDate);
            BWriteDataColumnExtendedProperty(column, "rangeTo", gisDefinitionDateTimeElementModel.RangeFrom);
            BWriteDataColumnExtendedProperty(column, "rangeForm", gisDefinitionDateTimeElementModel.RangeTo);
        }

        /// <summary>
        /// Serves tree fields as well as "ListBox" and "RADIO BUTTON LIST" fields. For a tree field
        /// without a "ListBox" key, Selection is an empty list.
        /// </summary>
        private GisDefinitionStringListElementModel GetGisDefinitionStringListElementModel(DataColumn column)
        {
            var gisDefinitionStringListElementModel = GetGisDefinitionElementModel<GisDefinitionStringListElementModel>(column);

            gisDefinitionStringListElementModel.DefaultTo = getExtendedProperty(column, "DEFAULT TO");
            gisDefinitionStringListElementModel.Selection = getArrStringExtended(column, "ListBox");
            gisDefinitionStringListElementModel.RadioButtonList = getExtendedProperty(column, "RADIO BUTTON LIST");
            gisDefinitionStringListElementModel.SortList = getBoolExtended(column, "SortList") ?? false;

            return gisDefinitionStringListElementModel;
        }

        /// <summary>
        /// Writes "PREVIOUS" or the DefaultTo text first. For a tree-typed model it stops there, so
        /// "ListBox", "RADIO BUTTON LIST" and "SortList" are written only for ordinary list fields.
        /// </summary>
        private void SetGisDefinitionStringListElementModel(DataColumn column, GisDefinitionStringListElementModel gisDefinitionStringListElementModel)
        {
            BWriteDataColumnExtendedProperty(column, "DEFAULT TO", (gisDefinitionStringListElementModel.DefaultToPrevious) ? "PREVIOUS" : gisDefinitionStringListElementModel.DefaultTo);

            var gisType = gisDefinitionStringListElementModel.GisType;
            if (!string.IsNullOrEmpty(gisType)
                && gisType.Equals("tree", StringComparison.InvariantCultureIgnoreCase))
                return;

            BWriteDataColumnExtendedProperty(column, "ListBox", gisDefinitionStringListElementModel.Selection);
            BWriteDataColumnExtendedProperty(column, "RADIO BUTTON LIST", gisDefinitionStringListElementModel.RadioButtonList);
            BWriteDataColumnExtendedProperty(column, "SortList", gisDefinitionStringListElementModel.SortList);
        }

        /// <summary>
        /// A missing key gives int.TryParse a null string, which fails and returns null. Text such
        /// as "12.5", "abc" or a number outside the int range also returns null. Parsing uses the
        /// current culture.
        /// </summary>
        private int? getIntExtended(DataColumn column, string propName)
        {
            int outValue;
            if (!int.TryParse(getExtendedProperty(column, propName), out outValue))
                return null;

            return outValue;
        }

        /// <summary>
        /// Returns null for a missing or empty value, and also when
        /// SolvarixStringExtension.ConvertToDouble reports failure.
        /// </summary>
        private double? getDoubleExtended(DataColumn column, string propName)
        {
            var strValue = getExtendedProperty(column, propName);
            if (string.IsNullOrEmpty(strValue))
                return null;

            double outValue;
            if (!SolvarixStringExtension.ConvertToDouble(strValue, out outValue))
                return null;

            return outValue;
        }

        /// <summary>
        /// Returns null when the key is missing or its value is null; otherwise returns the value's
        /// ToString, whatever type was stored.
        /// </summary>
        private string getExtendedProperty(DataTable table, string propName)
        {
            if (!table.ExtendedProperties.ContainsKey(propName))
                return null;

            var ext = table.ExtendedProperties[propName];
            if (ext == null)
                return null;

            return ext.ToString();
        }

        /// <summary>
        /// Column counterpart of the table reader, with one special case. Only for the exact key
        /// "DEFAULT TO", an exact value of "BLANK" is returned as null, so "BLANK" means no
        /// default. Under any other key, "BLANK" comes back unchanged.
        /// </summary>
        private string getExtendedProperty(DataColumn column, string propName)
        {
            if (!column.ExtendedProperties.ContainsKey(propName))
                return null;

            var getDef = column.ExtendedProperties[propName];
            string res = null;
            if (getDef != null)
                res = getDef.ToString();

            if (string.Equals(propName, "DEFAULT TO"))
            {
                if (string.Equals(res, "BLANK"))
                    return null;
            }

            return res;
        }

        /// <summary>
        /// A missing, empty or unparsable value gives null. Text is parsed with DateTime.TryParse
        /// in the current culture, so a string ending in "Z" is returned converted to local time.
        /// </summary>
        private DateTime? getDateExtended(DataColumn column, string propName)
        {
            var strValue = getExtendedProperty(column, propName);
            if (string.IsNullOrEmpty(strValue))
                return null;
            DateTime outValue;
            if (!DateTime.TryParse(strValue, out outValue))
                return null;

            return outValue;
        }

        /// <summary>
        /// Strict table variant. Anything except text that bool.TryParse accepts, such as "True" or
        /// "false", yields false, and there is no null result.
        /// </summary>
        private bool getBoolExtended(DataTable table, string propName)
        {
            var strValue = getExtendedProperty(table, propName);
            if (string.IsNullOrEmpty(strValue))
                return false;

            bool outValue;
            if (!bool.TryParse(strValue, out outValue))
                return false;

            return outValue;
        }

        /// <summary>
        /// Returns null only for a missing or empty value. When bool.TryParse fails, the
        /// upper-cased text is checked for a "FALSE" suffix first and then for "TRUE". For example,
        /// "X_TRUE" gives true, "not false" gives false, and "yes" gives false.
        /// </summary>
        private bool? getBoolExtended(DataColumn column, string propName)
        {
            var strValue = getExtendedProperty(column, propName);
            if (string.IsNullOrEmpty(strValue))
                return null;
            bool outValue;
            if (!bool.TryParse(strValue, out outValue))
                return strValue.ToUpper().EndsWith("FALSE") ? false : strValue.ToUpper().EndsWith("TRUE");

            return outValue;
        }

        /// <summary>
        /// Case-sensitive and tied to the "DEFAULT TO" key: "PREVIOUS" returns true, while
        /// "previous" or any other key returns false.
        /// </summary>
        private bool hasDefaultToPrevious(DataColumn column, string propName)
        {
            var strValue = getExtendedProperty(column, propName);
            if (string.IsNullOrEmpty(strValue))
                return false;
            if (string.Equals(propName, "DEFAULT TO") && string.Equals(strValue, "PREVIOUS"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// A missing or empty value yields a new empty list, never null. Splitting at commas is
        /// left to SolvarixStringExtension.SplitLineTextAtChar.
        /// </summary>
        private List<string> getArrStringExtended(DataColumn column, string propName)
        {
            var strValue = getExtendedProperty(column, propName);
            if (string.IsNullOrEmpty(strValue))
                return new List<string>();

            var retList = new List<string>();
            SolvarixStringExtension.SplitLineTextAtChar(strValue, ref retList, ',');

            return retList;
        }

        /// <summary>
        /// Reads the flat key,value list that the dictionary writer produces. Even positions become
        /// keys and odd positions become values.
        /// </summary>
        private Dictionary<string, string> getPairDicFromArrExtended(DataColumn column, string propName)
        {
            //Value "Groups" 
            //A, 1, B, 2
            var strValue = getExtendedProperty(column, propName);
            if (string.IsNullOrEmpty(strValue))
                return new Dictionary<string, string>();

            var retList = new List<string>();
            var sToSplit = strValue;
            SolvarixStringExtension.SplitLineTextAtChar(sToSplit, ref retList, ',');
            // An odd count gets an empty string appended, so the last key maps to "". For example,
            // "A,1,B" gives {A:"1", B:""}.
            if (retList.Count % 2 != 0)
                retList.Add("");

            var keysList = retList
                            .Where((s, i) => i % 2 == 0);
            var valuesList = retList
                            .Where((s, i) => i % 2 == 1);

            var keyPairList = keysList.Zip(valuesList
                                            , (k, v) => new KeyValuePair<string, string>(k, v)
                                                );

            // ToDictionary throws an ArgumentException if the same key appears twice in the text.
            return keyPairList.ToDictionary(k => k.Key, v => v.Value); ;

        }

        /// <summary>
        /// Reads the whole template, which also updates LanguageLocal from the file, and passes
        /// every model unchanged to WriteAll.
        /// </summary>
        public void UpgradeGisTemplate()
        {
            var gisDefinitionModelList = ReadAllGisModelList();
            WriteAll(gisDefinitionModelList);
        }


    }
}
