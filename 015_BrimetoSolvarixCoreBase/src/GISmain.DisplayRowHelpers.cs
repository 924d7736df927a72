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
        private string f(GisDefinitionModel gisDefinitionModel)
        {
            return gisDefinitionModel.PageProperties;
        }

        /// <summary>
        /// Whether the field is kept out of view.
        /// </summary>
        private bool g(GisDefinitionElementModel element)
        {
            return element.Hidden || element.DoNotDisplay;
        }

        /// <summary>
        /// The display format of the field: the date/time format of a date field, otherwise its
        /// advanced type.
        /// </summary>
        private string h(GisDefinitionElementModel element)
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
        private int i(GisDefinitionElementModel element)
        {
            return element.Rank ?? -1;
        }

        /// <summary>
        /// The default shown for the field of the table (the previous value when the field takes
        /// it over).
        /// </summary>
        private string j(GisDefinitionModel gisDefinitionModel, GisDefinitionElementModel element, int index)
        {
            return GetStringDefaultValue(gisDefinitionModel.Name, element, string.Empty);
        }

        /// <summary>
        /// The stored value of the record at index, or null when the record has none there.
        /// </summary>
        private object z(GisRecordModel gisRecordModel, int index)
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
        private bool m(GisDefinitionDateTimeElementModel element)
        {
            return n(element) && (element.DateTimeFormat ?? string.Empty).IndexOfAny(new[] { 'd', 'M', 'y' }) >= 0;
        }

        /// <summary>
        /// The date/time format shows a time.
        /// </summary>
        private bool n(GisDefinitionDateTimeElementModel element)
        {
            return (element.DateTimeFormat ?? string.Empty).IndexOfAny(new[] { 'H', 'h', 'm', 's' }) >= 0;
        }

        private List<string> o(GisDefinitionLongListElementModel element)
        {
            return element.Selection;
        }

        private List<string> o(GisDefinitionDecimalListElementModel element)
        {
            return element.Selection;
        }

        private List<string> o(GisDefinitionStringListElementModel element)
        {
            return element.Selection;
        }

        /// <summary>
        /// The codes of an extended list (its descriptions are looked up separately).
        /// </summary>
        private List<string> o(GisDefinitionStringExtListElementModel element)
        {
            return new List<string>(element.Selection.Keys);
        }

        /// <summary>
        /// Finds the table element an entered value belongs to (by name).
        /// </summary>
        private sealed class afy
        {
            public GISstrobject aks;

            public bool a(GisDefinitionElementModel element)
            {
                return element != null && aks != null && element.Name == aks.name;
            }
        }
    }
}
