/*
 * Builds the numeric fields of a GIS record form and reads them back. CreateDecimalElement turns a
 * stored value and its decimal definition into either a pick list or a numeric entry field, and
 * falls back to the definition's default when no text results. CreateDecimalValue reverses this by
 * parsing the field's text into a new record value. The other members are small helpers used by
 * the fragment: sorting a selection, sending the edit result, matching column names and records,
 * and fetching graphics data.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.StringExtension;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using OBVANEX = Brimeto.OBVANEX;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    public partial class GisDisplayFragment : SolvarixFragment
    {
        /// <summary>
        /// Numbers are written with the invariant culture, so the decimal separator is always a dot
        /// whatever the device locale. The entryText argument goes to the entry constructor, while
        /// the formatted number goes into Value.
        /// </summary>
        private OBVANEX.Elements.Element CreateDecimalElement(GisRecordValueDoubleModel recordValue, GisDefinitionDecimalElementModel definition, string entryText)
        {
            var format = string.Empty;
            string value = null;
            if (recordValue.Value != null)
            {
                // DecimalPlaces 2 gives "F2", so 3.14159 is shown as "3.14". A negative count
                // leaves format empty and the number keeps its default formatting.
                if (definition.DecimalPlaces >= 0)
                    format = string.Format("F{0}", definition.DecimalPlaces);
                var systemType = definition.SystemType.ToString();
                double number = 0;

                var converted = false;
                // The branch is picked by the definition's SystemType name, not by the runtime
                // type of the value. The converted flag stops later branches from running once one
                // has matched. An unmatched name leaves value null, so the default path below
                // applies.
                if (systemType.Equals("System.Decimal"))
                {
                    number = Convert.ToDouble(Convert.ToDecimal(recordValue.Value));
                    converted = true;
                }

                if (!converted && systemType.Equals("System.Double"))
                {
                    number = Convert.ToDouble((double)recordValue.Value);
                    converted = true;
                }

                if (!converted && (systemType.Equals("System.Float") || systemType.Equals("System.Single")))
                {
                    // The value passes through single precision, so 0.1 comes back as about
                    // 0.100000001 unless a format rounds it.
                    number = Convert.ToDouble(Convert.ToSingle(recordValue.Value));
                    converted = true;
                }

                if (converted)
                {
                    value = !string.IsNullOrEmpty(format)
                        ? number.ToString(format, CultureInfo.InvariantCulture)
                        : number.ToString(CultureInfo.InvariantCulture);
                }
            }


            // Reached when the stored value was null or its type name matched no branch. DefaultTo
            // is turned into invariant text and handed to GetStringDefaultValue together with the
            // record table name.
            if (string.IsNullOrEmpty(value))
            {
                if (definition.DefaultTo != null)
                {
                    var defaultNumber = Convert.ToDouble(definition.DefaultTo.Value);
                    var defaultText = defaultNumber.ToString(CultureInfo.InvariantCulture);
                    value = _solvarix.GisMain.GetStringDefaultValue(GisRecordModel.TableName, definition, defaultText);
                }
            }

            // Turns null into an empty string, so neither element type is given a null value.
            if (string.IsNullOrEmpty(value)) value = string.Empty;

            var caption = GetDisplayName(definition);


            // A list is used only when the definition is the list subtype and has at least one
            // selection entry. Any other definition, including a list definition with an empty
            // selection, falls through to a numeric entry field.
            if (definition is GisDefinitionDecimalListElementModel listDefinition && listDefinition.Selection != null && listDefinition.Selection.Any())
            {
                var items = SortSelection(listDefinition.Selection, listDefinition.SortList);
                // An unset PageNumber becomes -1 and an unset Rank becomes 0, the same as for the
                // entry element below.
                var listElement = new OBVANEX.Elements.ListElement(caption, value, items)
                {
                    ColumnName = listDefinition.Name,
                    Visible = !IsHidden(listDefinition),
                    ReadOnly = listDefinition.ReadOnly,
                    Required = listDefinition.Compulsory,
                    SourceIndex = listDefinition.SourceIndex,
                    PageNumber = listDefinition.PageNumber ?? -1,
                    Rank = listDefinition.Rank ?? 0,
                    IsGisInformation = recordValue.IsGisInformation
                };
                return listElement;
            }


            // A missing RangeFrom or RangeTo widens to the full double range, so no bound applies.
            // A null NumberType becomes enum value 0.
            var entryElement = new OBVANEX.Elements.EntryElement(entryText, caption)
            {
                ColumnName = definition.Name,
                EntryType = OBVANEX.Elements.EntryElement.Type.Numeric,
                NumberType = (OBVANEX.Elements.EntryElement.NumericFormat)(definition.NumberType ?? 0),
                NumberFormat = format,
                RangeFrom = definition.RangeFrom ?? double.MinValue,
                RangeTo = definition.RangeTo ?? double.MaxValue,
                Visible = !IsHidden(definition),
                ReadOnly = definition.ReadOnly,
                Required = definition.Compulsory,
                SourceIndex = definition.SourceIndex,
                PageNumber = definition.PageNumber ?? -1,
                Rank = definition.Rank ?? 0,
                Value = value,
                Hint = definition.Units,
                MaxLength = 0,
                IsGisInformation = recordValue.IsGisInformation
            };
            return entryElement;
        }

        /// <summary>
        /// Starts from DefaultTo. Text that ConvertToDouble rejects, or an element of neither type,
        /// therefore yields the default instead of null.
        /// </summary>
        private GisRecordValueDoubleModel CreateDecimalValue(OBVANEX.Elements.Element element, GisDefinitionDecimalElementModel definition)
        {
            double? value = definition.DefaultTo;
            if (element is OBVANEX.Elements.ListElement listElement)
            {
                if (listElement.StringValue.ConvertToDouble(out var parsed))
                {
                    value = parsed;
                }
            }

            if (element is OBVANEX.Elements.EntryElement entryElement)
            {
                if (entryElement.StringValue.ConvertToDouble(out var parsed))
                {
                    value = parsed;
                }
            }

            var gisRecordValueDoubleModel = new GisRecordValueDoubleModel
            {
                Name = element.ColumnName,
                Value = value
            };
            return gisRecordValueDoubleModel;
        }

        /// <summary>
        /// Returns the same list instance when no sort is needed, so only the sorted path copies.
        /// The default string order puts "10" before "9".
        /// </summary>
        private List<string> SortSelection(List<string> items, bool sort)
        {

            if (!sort || items == null || items.Count <= 1) return items;

            var sorted = new List<string>(items);
            sorted.Sort();
            return sorted;
        }

        /// <summary>
        /// Sends the edit result through the view model first, then clears GisDataChanged.
        /// </summary>
        public void OnFinish()
        {
            gisEditViewModel.SendGisRecordEditResult();
            GisDataChanged = false;
        }

        /// <summary>
        /// string.Equals is ordinal, and it also returns true when both names are null.
        /// </summary>
        private bool IsFocusedColumn1(OBVANEX.Elements.Element element)
        {
            return string.Equals(SelectedRelationshipColumnName, element.ColumnName);
        }

        private bool IsFocusedColumn2(OBVANEX.Elements.Element element)
        {
            return string.Equals(SelectedRelationshipColumnName, element.ColumnName);
        }

        private bool IsFocusedColumn3(OBVANEX.Elements.Element element)
        {
            return string.Equals(SelectedRelationshipColumnName, element.ColumnName);
        }

        private bool IsFocusedColumn4(OBVANEX.Elements.Element element)
        {
            return string.Equals(SelectedRelationshipColumnName, element.ColumnName);
        }

        private bool IsFocusedColumn5(OBVANEX.Elements.Element element)
        {
            return string.Equals(SelectedRelationshipColumnName, element.ColumnName);
        }

        private bool IsFocusedColumn6(OBVANEX.Elements.Element element)
        {
            return string.Equals(SelectedRelationshipColumnName, element.ColumnName);
        }

        private bool IsFocusedColumn7(OBVANEX.Elements.Element element)
        {
            return string.Equals(SelectedRelationshipColumnName, element.ColumnName);
        }

        private bool IsFocusedColumn8(OBVANEX.Elements.Element element)
        {
            return string.Equals(SelectedRelationshipColumnName, element.ColumnName);
        }

        /// <summary>
        /// Passes the id straight to the store.
        /// </summary>
        private graphics GetGraphics(int graphicsId)
        {
            return _solvarix.Store.GFX_GetData(graphicsId);
        }

        /// <summary>
        /// Ordinal comparison of the record's SolvarixGuid with the view model's SourceGisId.
        /// </summary>
        private bool IsSourceRecord(GisRecordModel record)
        {
            return string.Equals(record.SolvarixGuid, gisEditViewModel.SourceGisId);
        }
    }
}
