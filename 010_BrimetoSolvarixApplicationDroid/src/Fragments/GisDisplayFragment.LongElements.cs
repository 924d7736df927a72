/*
 * Maps GIS record values to and from form elements. ToStringRecordValue turns a filled element
 * into a string record value, choosing the conversion by the element's runtime type.
 * CreateLongElement builds either a pick-list element or a numeric entry element from a long
 * record value and its definition, and falls back to the definition's default when there is no
 * usable value. ToLongRecordValue reads an edited list or entry element back into a long record
 * value, keeping the definition's default when the text does not parse.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Brimeto.Solvarix.Application.Droid.ViewHolder;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.OBVANEX.Elements;
using DictionaryElement = Brimeto.OBVANEX.Elements.DictionaryElement;
using Element = Brimeto.OBVANEX.Elements.Element;
using File = System.IO.File;
using Object = System.Object;

namespace Brimeto.Solvarix.Application.Droid.Fragments
{
    public partial class GisDisplayFragment : SolvarixFragment
    {
        private GisRecordValueStringModel ToStringRecordValue(Element element, GisDefinitionStringElementModel definition)
        {
            // Dictionary elements store their selected key, not a display text, as the record
            // value.
            if (element is DictionaryElement dictionaryElement)
            {
                return new GisRecordValueStringModel { Name = element.ColumnName, Value = dictionaryElement.Key };
            }

            if (element is SketchElement sketchElement)
            {
                string value = string.Empty;
                // A missing item or file name yields an empty string; otherwise only the file name
                // is kept and the directory part is dropped.
                if (sketchElement.Item?.FileName != null)
                {
                    value = Path.GetFileName(sketchElement.Item.FileName);
                }

                return new GisRecordValueStringModel { Name = element.ColumnName, Value = value };
            }

            if (element is SignatureElement signatureElement)
            {
                string value = string.Empty;
                if (signatureElement.Item?.FileName != null)
                {
                    value = Path.GetFileName(signatureElement.Item.FileName);
                }

                return new GisRecordValueStringModel { Name = element.ColumnName, Value = value };
            }

            if (element is ImageElement imageElement)
            {
                string value = string.Empty;
                // With no images the value stays empty.
                if (imageElement.Items.Count > 0)
                {
                    if (imageElement.AllowMultipleImages)
                    {
                        List<string> names = imageElement.Items.Select(i => Path.GetFileName(i.FileName)).ToList();
                        // Several image file names are joined with '|', e.g. "a.jpg|b.jpg", so
                        // callers must split on that character.
                        value = string.Join('|', names);
                    }
                    else
                    {
                        // In single-image mode only the first item's name is stored, even if more
                        // items exist.
                        value = Path.GetFileName(imageElement.Items[0].FileName);
                    }
                }

                return new GisRecordValueStringModel { Name = element.ColumnName, Value = value };
            }

            if (element is BarcodeElement barcodeElement)
            {
                string value = string.Empty;
                if (barcodeElement.Items.Count > 0)
                {
                    // Only the first scanned barcode is stored; any further items are dropped.
                    value = barcodeElement.Items[0];
                }

                return new GisRecordValueStringModel { Name = element.ColumnName, Value = value };
            }

            if (element is DateTimeElement dateTimeElement)
            {
                string dateTimeString = string.Empty;
                if (dateTimeElement.DateTimeValue != null)
                {
                    DateTime dateTime = dateTimeElement.DateTimeValue.Value;
                    // The time is converted to UTC first and then formatted with milliseconds and
                    // an offset suffix.
                    dateTime = dateTime.ToUniversalTime();
                    dateTimeString = dateTime.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'fffzzz");
                }

                return new GisRecordValueStringModel() { Name = element.ColumnName, Value = dateTimeString };
            }

            // Checked after the more specific types, so only elements matching none of them reach
            // this branch.
            if (element is StringElement stringElement)
            {
                return new GisRecordValueStringModel { Name = element.ColumnName, Value = stringElement.StringValue };
            }

            // Unhandled element types are logged at debug level and return null, so callers must
            // expect a null result.
            _idiagnostics.CommonDiagnostics(Tag, string.Format("Element of type {0} not handled", element.GetType()), DiagnosticsLevel.Debug);
            return null;
        }

        private Element CreateLongElement(GisRecordValueLongModel recordValue, GisDefinitionLongElementModel definition, string entryName)
        {
            string value = null;

            long? val = recordValue.Value;
            if (val != null)
            {
                // The declared column type is matched by its full type name, and any other name
                // leaves the value null so the default path below applies.
                string systemType = definition.SystemType.ToString();
                switch (systemType)
                {
                    case "System.Byte":
                        // Convert narrows the long to the declared type and throws
                        // OverflowException when it does not fit, e.g. 300 for System.Byte. It is
                        // then written through double in invariant culture, so 42 becomes "42".
                        value = Convert.ToDouble(Convert.ToByte(recordValue.Value)).ToString(CultureInfo.InvariantCulture);
                        break;
                    case "System.Int16":
                        value = Convert.ToDouble(Convert.ToInt16(recordValue.Value)).ToString(CultureInfo.InvariantCulture);
                        break;
                    case "System.Int32":
                        value = Convert.ToDouble(Convert.ToInt32(recordValue.Value)).ToString(CultureInfo.InvariantCulture);
                        break;
                    case "System.Int64":
                        value = Convert.ToDouble(Convert.ToInt64(recordValue.Value)).ToString(CultureInfo.InvariantCulture);
                        break;
                }
            }

            if (string.IsNullOrEmpty(value))
            {
                // The default is used only when no value came from the record. It is formatted the
                // same way and then resolved through GisMain for this table and definition.
                if (definition.DefaultTo != null)
                {
                    double number = Convert.ToDouble(definition.DefaultTo.Value);
                    string defaultTo = number.ToString(CultureInfo.InvariantCulture);
                    value = _solvarix.GisMain.GetStringDefaultValue(GisRecordModel.TableName, definition, defaultTo);
                }
            }

            if (string.IsNullOrEmpty(value))
            {
                // Turns a null result into an empty string so the element never receives null.
                value = string.Empty;
            }

            string label = GetDisplayName(definition);
            // A list element is built only when the definition is a list model with at least one
            // selection entry. Otherwise the field becomes a numeric entry.
            if (definition is GisDefinitionLongListElementModel listElement && listElement.Selection != null && listElement.Selection.Any())
            {
                var fullSortedSelection = SortSelection(listElement.Selection, listElement.SortList);
                // Missing page numbers become -1 and missing ranks become 0, the same fallbacks as
                // the entry branch.
                ListElement element = new ListElement(label, value, fullSortedSelection) {
                    ColumnName = listElement.Name,
                    Visible = !IsHidden(listElement),
                    ReadOnly = listElement.ReadOnly,
                    Required = listElement.Compulsory,
                    SourceIndex = listElement.SourceIndex,
                    PageNumber = listElement.PageNumber == null ? -1 : listElement.PageNumber.Value,
                    Rank = listElement.Rank == null ? 0 : listElement.Rank.Value,
                    IsGisInformation = recordValue.IsGisInformation
                };
                return element;
            }


            // The entry accepts integers only. When no range is defined, the bounds fall back to
            // the int limits rather than the long limits.
            EntryElement entryElement = new EntryElement(entryName, label)
            {
                ColumnName = definition.Name,
                EntryType = EntryElement.Type.Numeric,
                NumberType = EntryElement.NumericFormat.Integer,
                NumberFormat = string.Empty,
                Visible = !IsHidden(definition),
                ReadOnly = definition.ReadOnly,
                Required = definition.Compulsory,
                SourceIndex = definition.SourceIndex,
                PageNumber = definition.PageNumber == null ? -1 : definition.PageNumber.Value,
                Rank = definition.Rank == null ? 0 : definition.Rank.Value,
                RangeFrom = definition.RangeFrom == null ? int.MinValue : (double)definition.RangeFrom.Value,
                RangeTo = definition.RangeTo == null ? int.MaxValue : (double)definition.RangeTo.Value,
                AllowDecimalNumbers = false,
                Value = value,
                MaxLength = 0,
                IsGisInformation = recordValue.IsGisInformation
            };
            return entryElement;
        }


        private GisRecordValueLongModel ToLongRecordValue(Element element, GisDefinitionLongElementModel definition)
        {
            // Starts from the definition's default, so an unparsable text or an unsupported
            // element type still yields DefaultTo, which may be null.
            long? value = definition.DefaultTo;

            switch (element)
            {
                case ListElement listElement:
                    // TryParse rejects text with a decimal point or blanks, e.g. "12.5" or "", and
                    // in that case the default is kept.
                    if (long.TryParse(listElement.StringValue, out long longVal))
                    {
                        value = longVal;
                    }
                    break;
                case EntryElement entryElement:
                    if (long.TryParse(entryElement.StringValue, out long longValue))
                    {
                        value = longValue;
                    }
                    break;
            }

            // The record's name comes from the element's column name, which CreateLongElement set
            // from the definition name.
            return new GisRecordValueLongModel() { Name = element.ColumnName, Value = value };
        }
    }
}
