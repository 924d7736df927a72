using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model.Gis;

namespace Brimeto.Solvarix.Core.Base
{
    /// <summary>
    /// Helpers of GIS_GISforGraphicfromGisRecord that turn a table definition element and a
    /// record into the parts of a display row (GISdatainfo).
    /// </summary>
    public partial class GISmain
    {
        /// <summary>
        /// The page layout text of a table (decoded by DecodePages).
        /// </summary>
        private string PageLayoutText(GisDefinitionModel gisDefinitionModel)
        {
            return gisDefinitionModel.PageProperties;
        }

        /// <summary>
        /// Whether the field is kept out of view.
        /// </summary>
        private bool IsElementHidden(GisDefinitionElementModel element)
        {
            return element.Hidden || element.DoNotDisplay;
        }

        /// <summary>
        /// The display format of the field: the date/time format of a date field, otherwise its
        /// advanced type.
        /// </summary>
        private string ElementDisplayFormat(GisDefinitionElementModel element)
        {
            if (element is GisDefinitionDateTimeElementModel dateTimeElement)
            {
                return dateTimeElement.DateTimeFormat ?? string.Empty;
            }
            return element.AdvancedType ?? string.Empty;
        }

        /// <summary>
        /// The rank of the field on its page; -1 when it has none.
        /// </summary>
        private int ElementRank(GisDefinitionElementModel element)
        {
            return element.Rank ?? -1;
        }

        /// <summary>
        /// The default shown for the field of the table (the previous value when the field takes
        /// it over).
        /// </summary>
        private string ElementDefaultText(GisDefinitionModel gisDefinitionModel, GisDefinitionElementModel element, int index)
        {
            return GetStringDefaultValue(gisDefinitionModel.Name, element, string.Empty);
        }

        /// <summary>
        /// The stored value of the record at index, or null when the record has none there.
        /// </summary>
        private object RecordValueAt(GisRecordModel gisRecordModel, int index)
        {
            if (gisRecordModel?.GisRecordValueList == null || index < 0 || index >= gisRecordModel.GisRecordValueList.Count)
            {
                return null;
            }
            switch (gisRecordModel.GisRecordValueList[index])
            {
                case GisRecordValueStringModel s:
                    return s.Value;
                case GisRecordValueLongModel l:
                    return l.Value;
                case GisRecordValueDoubleModel d:
                    return d.Value;
                case GisRecordValueBoolModel b:
                    return b.Value;
            }
            return null;
        }

        /// <summary>
        /// The date/time format shows both a date and a time.
        /// </summary>
        private bool ShowsDateAndTime(GisDefinitionDateTimeElementModel element)
        {
            return ShowsTime(element) && (element.DateTimeFormat ?? string.Empty).IndexOfAny(new[] { 'd', 'M', 'y' }) >= 0;
        }

        /// <summary>
        /// The date/time format shows a time.
        /// </summary>
        private bool ShowsTime(GisDefinitionDateTimeElementModel element)
        {
            return (element.DateTimeFormat ?? string.Empty).IndexOfAny(new[] { 'H', 'h', 'm', 's' }) >= 0;
        }

        private List<string> SelectionList(GisDefinitionLongListElementModel element)
        {
            return element.Selection;
        }

        private List<string> SelectionList(GisDefinitionDecimalListElementModel element)
        {
            return element.Selection;
        }

        private List<string> SelectionList(GisDefinitionStringListElementModel element)
        {
            return element.Selection;
        }

        /// <summary>
        /// The codes of an extended list (its descriptions are looked up separately).
        /// </summary>
        private List<string> SelectionList(GisDefinitionStringExtListElementModel element)
        {
            return new List<string>(element.Selection.Keys);
        }

        /// <summary>
        /// Finds the table element an entered value belongs to (by name).
        /// </summary>
        private sealed class ElementNameMatch
        {
            public GISstrobject enteredValue;

            public bool Matches(GisDefinitionElementModel element)
            {
                return element != null && enteredValue != null && element.Name == enteredValue.name;
            }
        }
    }
}
