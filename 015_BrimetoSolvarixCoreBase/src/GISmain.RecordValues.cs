/*
 * Helpers on the GIS main class that turn stored GIS record values and definition elements into
 * display text and into starting values for new records. Lookups scan
 * _solvarix.Store.GisDataModelList, either by SolvarixGuid or by a named index value inside a set
 * of tables. Element helpers read the hidden flags, rank, page properties and date format. A new
 * field's value first tries auto-increment from the table's last record, then the element's typed
 * DefaultTo, where the tokens BLANK and PREVIOUS and boolean defaults become strings. Replacement
 * cards point a record at a new graphic id.
 */
#region using

using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.Storage.Core.Interfaces;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Vce.Geometry;
using static Brimeto.Solvarix.Core.Base.GraphicWrapper.GraphicsFactory;

#endregion

namespace Brimeto.Solvarix.Core.Base
{
    public partial class GISmain : IGISmain
    {
        #region Private

        /// <summary>
        /// Returns the text form of a string or long record value and "" for any other subtype. A
        /// string value may come back as null, while a long value with no number gives "".
        /// </summary>
        private string GetGisRecordValueStringValue(GisRecordValueModel gisRecordValue)
        {
            switch (gisRecordValue)
            {
                case GisRecordValueStringModel gisRecordValueStringModel:
                    return gisRecordValueStringModel.Value;
                case GisRecordValueLongModel gisRecordValueLongModel:
                    return gisRecordValueLongModel.Value.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Despite the name, returns the first matching record in store order, or null when nothing
        /// matches.
        /// </summary>
        private GisRecordModel GetLastGisRecordModelFromTableNameAndIndexValue(List<string> relationToTableNames, string relationIndexName, string value)
        {
            GisRecordModel gisRecordModel = null;

            // Special code to return right values for .gis.solvarixId linking
            if (string.Equals(relationIndexName, "SolvaRix_Guid", StringComparison.InvariantCultureIgnoreCase))
            {
                // Guid links match on SolvarixGuid alone with an exact, case-sensitive compare,
                // across every table and ignoring relationToTableNames.
                gisRecordModel = _solvarix.Store.GisDataModelList.FirstOrDefault(g => g.SolvarixGuid == value);
            }
            else
            {
                foreach (GisRecordModel gisRecordModelTemp in _solvarix.Store.GisDataModelList.Where(g => relationToTableNames.Contains(g.TableName)))
                {
                    // The check sits at the top of the loop, so the scan stops on the pass after
                    // the first match and later matches never replace it.
                    if (gisRecordModel != null)
                    {
                        break;
                    }

                    // Only the first value with this exact, case-sensitive name is tested. A
                    // record with no such value is skipped.
                    GisRecordValueModel gisRecordValue = gisRecordModelTemp.GisRecordValueList.FirstOrDefault(gr => gr.Name == relationIndexName);
                    if (gisRecordValue is GisRecordValueLongModel gisRecordValueLongModel)
                    {
                        // Longs are compared as text, so "42" matches 42 but "042" or " 42" do
                        // not.
                        if (gisRecordValueLongModel.Value.ToString().Equals(value))
                        {
                            gisRecordModel = gisRecordModelTemp;
                        }
                    }
                    else if (gisRecordValue is GisRecordValueStringModel gisRecordValueStringModel)
                    {
                        if (string.Equals(gisRecordValueStringModel.Value, value, StringComparison.InvariantCultureIgnoreCase))
                        {
                            gisRecordModel = gisRecordModelTemp;
                        }
                    }
                }
            }

            return gisRecordModel;
        }

        /// <summary>
        /// Joins the linked display values with "; ", so {"A":"North","B":"12"} gives "North; 12".
        /// When no linked values are found, the raw index value is returned so the caller still has
        /// something to show.
        /// </summary>
        public string GetLinkedGisTextAsString(List<string> relationToTableNames, string relationIndexName, string value, List<string> relationDisplayColumns)
        {
            Dictionary<string, string> returnValue = GetLinkedGisTextAsDictionary(relationToTableNames, relationIndexName, value, relationDisplayColumns);
            if (returnValue.Count > 0)
            {
                return string.Join("; ", returnValue.Values);
            }

            return value;
        }

        /// <summary>
        /// Returns true if at least one card found its record, and false for an empty list or when
        /// no card matched.
        /// </summary>
        public bool GIS_RefreshGFXIdAfterReplace(List<ReplacementCard> Replacements)
        {
            bool result = false;
            foreach (ReplacementCard carditem in Replacements)
            {
                GisRecordModel gisRecordData = GetCorrespondingGisRecord(carditem.originalindex);
                if (gisRecordData != null)
                {
                    // Clearing before adding leaves the record tied to exactly one graphic, the
                    // new index. The generated values are then refreshed for that one-item list.
                    gisRecordData.SolvarixGraphicIdList.Clear();
                    gisRecordData.SolvarixGraphicIdList.Add(carditem.newindex);
                    UpdateSolvarixGeneratedValues(gisRecordData.SolvarixGraphicIdList);
                    result = true;
                }
            }
            return result;
        }

        public string GetGisRecordStringExtListValue(GisDefinitionStringExtListElementModel gisDefinitionStringExtListElementModel, GisRecordValueStringModel gisRecordValueStringModel)
        {
            // A null value gives "". The multi-select path below gives null for an empty value.
            if (gisRecordValueStringModel.Value == null)
            {
                return string.Empty;
            }

            // An unset AllowMultiSelect is treated as single-select, so the whole value is looked
            // up as one key.
            if (!gisDefinitionStringExtListElementModel.AllowMultiSelect.HasValue || !gisDefinitionStringExtListElementModel.AllowMultiSelect.Value)
            {
                if (gisDefinitionStringExtListElementModel.Selection.ContainsKey(gisRecordValueStringModel.Value))
                {
                    return gisDefinitionStringExtListElementModel.Selection[gisRecordValueStringModel.Value];
                }
                else
                {
                    return gisRecordValueStringModel.Value;
                }
            }

            // Example: value "a|b" with Selection {"a":"Alpha"} gives "Alpha|b".
            string displayValue = null;
            if (!string.IsNullOrEmpty(gisRecordValueStringModel.Value))
            {
                // Multi-select values are stored pipe-separated. Each key is shown as its
                // selection text (or the raw key, as above) and then rejoined. An empty value
                // returns null here, while a null value returns "" above.
                List<string> stringList = gisRecordValueStringModel.Value.Split('|').Select(g => gisDefinitionStringExtListElementModel.Selection.TryGetValue(g, out string selectionText) ? selectionText : g).ToList();
                displayValue = string.Join('|', stringList);
            }

            return displayValue;
        }

        /// <summary>
        /// Builds taxonomy display text for one key. A null or empty key gives null.
        /// </summary>
        private string GetTaxonomyValueText(string value, Dictionary<string, string> TaxonomyDictionary, ListExtDisplayValueType listExtDisplayValueType)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            string displayValue = TaxonomyDictionary.GetValueOrDefault(value);
            if (string.IsNullOrEmpty(displayValue))
            {
                // An unknown key, or one mapped to an empty name, always switches to KeyAndName. A
                // Key-only request for "99" then shows "99 - " followed by the translated
                // unknownValue text, so the missing mapping stays visible.
                listExtDisplayValueType = ListExtDisplayValueType.KeyAndName;
                displayValue = _translationManager.GetTranslationFromId("unknownValue");
            }

            switch (listExtDisplayValueType)
            {
                case ListExtDisplayValueType.Key:
                    return value ?? "";
                case ListExtDisplayValueType.Name:
                    return displayValue ?? "";
                // KeyAndName and any other display type fall here. Example: key "12" with
                // {"12":"Oak"} gives "12 - Oak".
                default:
                    return $"{value} - {displayValue}";
            }
        }

        /// <summary>
        /// A null model and a null or empty PageProperties both give "".
        /// </summary>
        private string GetGisDefinitionPageProperties(GisDefinitionModel gisDefinitionModel)
        {
            if (gisDefinitionModel == null)
            {
                return "";
            }

            string returnValue = String.Empty;
            if (!string.IsNullOrEmpty(gisDefinitionModel.PageProperties))
            {
                returnValue = gisDefinitionModel.PageProperties;
            }

            return returnValue;
        }

        /// <summary>
        /// An element counts as hidden when either DoNotDisplay or Hidden is set.
        /// </summary>
        private bool GisDefinitionElementIsHidden(GisDefinitionElementModel gisDefinitionElementModel)
        {
            if (gisDefinitionElementModel.DoNotDisplay)
            {
                return true;
            }

            if (gisDefinitionElementModel.Hidden)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only date-time elements carry properties, namely their DateTimeFormat, which may be
        /// null. All other element types give "".
        /// </summary>
        private string GetGisDefinitionElementProperties(GisDefinitionElementModel gisDefinitionElementModel)
        {
            string returnValue = String.Empty;
            if (gisDefinitionElementModel is GisDefinitionDateTimeElementModel gisDefinitionDateTimeElementModel)
            {
                return gisDefinitionDateTimeElementModel.DateTimeFormat;
            }

            return returnValue;
        }

        private int GetGisDefinitionElementRank(GisDefinitionElementModel gisDefinitionElementModel)
        {
            // An unset rank becomes -1.
            return gisDefinitionElementModel.Rank.HasValue ? gisDefinitionElementModel.Rank.Value : -1;
        }

        /// <summary>
        /// Returns null when there is no default value at all, and "" for an explicit blank, so
        /// callers can tell the two cases apart.
        /// </summary>
        private string GetNewGisRecordSetDefaultValue(GisDefinitionModel gisDefinitionModel, GisDefinitionElementModel gisDefinitionElementModel, int index)
        {
            if (gisDefinitionElementModel == null)
            {
                return null;
            }

            String ReturnResult = GetNewGisRecordValue(gisDefinitionModel, gisDefinitionElementModel, index);

            // An auto-increment value takes priority over any DefaultTo setting.
            if (ReturnResult.Length > 0)
            {
                return ReturnResult;
            }

            // Special code to set default values
            bool hasDefaultValue = false;
            string defaultValue = string.Empty;
            switch (gisDefinitionElementModel)
            {
                case GisDefinitionBoolElementModel gisDefinitionBoolElementModel:

                    if (gisDefinitionBoolElementModel.DefaultTo.HasValue)
                    {
                        hasDefaultValue = true;
                        // Boolean defaults are encoded as the same tokens that the mapping below
                        // turns into "yes" and "no".
                        defaultValue = gisDefinitionBoolElementModel.DefaultTo.Value ? "DEFAULT TRUE" : "DEFAULT FALSE";
                    }

                    break;

                case GisDefinitionDateTimeElementModel gisDefinitionDateTimeElementModel:
                    hasDefaultValue = !string.IsNullOrEmpty(gisDefinitionDateTimeElementModel.DefaultTo);
                    defaultValue = gisDefinitionDateTimeElementModel.DefaultTo;
                    break;

                case GisDefinitionDecimalElementModel gisDefinitionDecimalElementModel:
                    hasDefaultValue = gisDefinitionDecimalElementModel.DefaultTo.HasValue;
                    // The invariant culture keeps 1.5 as "1.5" whatever the current culture is.
                    defaultValue = gisDefinitionDecimalElementModel.DefaultTo.HasValue ? gisDefinitionDecimalElementModel.DefaultTo.Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : string.Empty;
                    break;

                case GisDefinitionLongElementModel gisDefinitionLongElementModel:
                    hasDefaultValue = gisDefinitionLongElementModel.DefaultTo.HasValue;
                    defaultValue = gisDefinitionLongElementModel.DefaultTo.HasValue ? gisDefinitionLongElementModel.DefaultTo.Value.ToString() : string.Empty;
                    break;

                case GisDefinitionStringElementModel gisDefinitionStringElementModel:
                    hasDefaultValue = !string.IsNullOrEmpty(gisDefinitionStringElementModel.DefaultTo);
                    defaultValue = gisDefinitionStringElementModel.DefaultTo;
                    break;

                default:
                    hasDefaultValue = false;
                    defaultValue = string.Empty;
                    break;
            }

            if (!hasDefaultValue)
            {
                return null;
            }

            string returnvalue = string.Empty;
            // Token checks are case-insensitive, so "blank" and "Blank" both give "". A string
            // element whose DefaultTo reads "default true" likewise becomes "yes".
            if (defaultValue.Length > 0 && defaultValue.ToUpper() != "BLANK")
            {
                if (defaultValue.ToUpper() == "PREVIOUS")
                {
                    // PREVIOUS copies the value at the same field index from the table's last
                    // record. If the table has no records yet, the result is "".
                    GisRecordModel gisRecordModel = GetLastGisRecordModelFromTableName(gisDefinitionModel.Name);
                    if (gisRecordModel == null)
                    {
                        return returnvalue;
                    }

                    returnvalue = RecordValueAt(gisRecordModel, index)?.ToString() ?? string.Empty;
                }
                else if (defaultValue.ToUpper().Equals("DEFAULT TRUE"))
                {
                    returnvalue = "yes";
                }
                else if (defaultValue.ToUpper().Equals("DEFAULT FALSE"))
                {
                    returnvalue = "no";
                }
                else if (defaultValue.Length > 0)
                {
                    returnvalue = defaultValue;
                }
            }
            else
            {
                returnvalue = string.Empty;
            }

            return returnvalue;
        }

        /// <summary>
        /// Returns "" when the element is not auto-increment, which tells
        /// GetNewGisRecordSetDefaultValue to try DefaultTo instead.
        /// </summary>
        private string GetNewGisRecordValue(GisDefinitionModel gisDefinitionModel, GisDefinitionElementModel gisDefinitionElementModel, int index)
        {
            bool hasValue = gisDefinitionElementModel.AutoIncrement;
            if (!hasValue)
            {
                return "";
            }

            GisRecordModel gisRecordModel = GetLastGisRecordModelFromTableName(gisDefinitionModel.Name);

            long longValue = 1;
            string stringValue = string.Empty;

            // When the table already has a record with values, the next number comes from that
            // record's value at the field index. The seed is used only when there is no such
            // record.
            if (gisRecordModel != null && gisRecordModel.GisRecordValueList != null && gisRecordModel.GisRecordValueList.Count > 0)
            {
                if (gisRecordModel.GisRecordValueList[index] is GisRecordValueLongModel gisRecordValueLongModel)
                {
                    // long.MinValue stands for "no number", so a null last value falls through to
                    // "1".
                    long lastLongValue = gisRecordValueLongModel.Value != null ? gisRecordValueLongModel.Value.Value : long.MinValue;
                    if (lastLongValue > long.MinValue)
                    {
                        // Example: a last value of 41 gives "42".
                        longValue = lastLongValue + 1;
                        return longValue.ToString();
                    }
                }

                // A last value that is not a long, or that has no number, restarts the count at
                // "1" instead of using the seed.
                return "1";
            }

            // For the first record of a table, the seed itself is used. A seed of 100 gives "100".
            longValue = gisDefinitionElementModel.AutoIncrementSeed;
            stringValue = longValue.ToString();
            if (stringValue.Length == 0)
            {
                return "1";
            }

            return stringValue;
        }

        #endregion Private
    }
}
