/*
 * Turns one stored GIS record value into display text, using the matching definition element to
 * decide the format. The constructor takes the element and value models and resolves ISolvarix and
 * ITranslationManager from DependencyManager. Value picks a format from the runtime subtype of the
 * value model. For relationship elements it then replaces that text with either a linked-text
 * lookup or an item count. Contains filters on the same computed text, so each call recomputes
 * Value, including any service lookups it makes.
 */
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using System;
using System.Linq;

namespace Brimeto.Solvarix.Application.ViewModels.GisManager
{
    public class GisRecordValueViewModel : NotificationBase
    {
        private readonly GisDefinitionElementModel _gisDefinitionElementModel;
        private readonly GisRecordValueModel _gisRecordValueModel;

        private readonly ISolvarix _solvarix;
        private readonly ITranslationManager _translationManager;

        public GisRecordValueViewModel(GisDefinitionElementModel gisDefinitionElementModel,
            GisRecordValueModel gisRecordValueModel)
        {
            _solvarix = DependencyManager.Get<ISolvarix>();
            _gisDefinitionElementModel = gisDefinitionElementModel;
            _gisRecordValueModel = gisRecordValueModel;
            _translationManager = DependencyManager.Get<ITranslationManager>();
        }

        public bool Hidden => _gisDefinitionElementModel.Hidden;

        public string Name => _gisRecordValueModel.Name;

        /// <summary>
        /// Computed on every read and never cached, so repeated reads repeat the conversions and
        /// lookups.
        /// </summary>
        public string Value
        {
            get
            {
                if (_gisRecordValueModel is null) return "";

                string recordAsString;
                // Bool, double and long values use default string interpolation, which formats the
                // double in the current culture. Any other subtype gives null and ends as an empty
                // string.
                switch (_gisRecordValueModel)
                {
                    case GisRecordValueBoolModel boolModel:
                        recordAsString = $"{boolModel.Value}";
                        break;
                    case GisRecordValueDoubleModel doubleModel:
                        recordAsString = $"{doubleModel.Value}";
                        break;
                    case GisRecordValueLongModel longModel:
                        recordAsString = $"{longModel.Value}";
                        break;
                    case GisRecordValueStringModel stringModel:

                        // Strings are parsed as dates only when the element's SystemType is
                        // DateTime. Convert.ToDateTime parses in the current culture, ToLocalTime
                        // shifts the result to local time, and only the short date is shown, so
                        // the time of day is dropped.
                        if (_gisDefinitionElementModel.SystemType == typeof(DateTime))
                        {
                            DateTime date;
                            try
                            {
                                date = Convert.ToDateTime(stringModel.Value).ToLocalTime();
                            }
                            catch
                            {
                                // A value that cannot be parsed as a date shows its stored text
                                // instead of failing.
                                recordAsString = stringModel.Value;
                                break;
                            }

                            recordAsString = $"{date.ToShortDateString()}";
                        }
                        else
                        {
                            // Strings of an external-list element are resolved through GisMain to
                            // their display text; all other strings are shown as stored.
                            if (_gisDefinitionElementModel is GisDefinitionStringExtListElementModel stringExtList)
                            {
                                recordAsString = _solvarix.GisMain.GetGisRecordStringExtListValue(stringExtList, stringModel);
                            }
                            else
                            {
                                recordAsString = stringModel.Value;
                            }
                        }

                        break;
                    default:
                        recordAsString = null;
                        break;
                }

                // Null and empty text both become string.Empty before the relationship step, so
                // GetRelationshipDescription only ever receives non-empty text.
                if (string.IsNullOrEmpty(recordAsString)) return string.Empty;

                return _gisDefinitionElementModel is GisDefinitionRelationshipElementModel relationshipElementModel
                    ? GetRelationshipDescription(relationshipElementModel, recordAsString)
                    : recordAsString;
            }
        }

        /// <summary>
        /// Case-insensitive, culture-invariant substring match against the formatted display text,
        /// not the raw stored value.
        /// </summary>
        public bool Contains(string filterText)
        {
            return Value.Contains(filterText, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Without display columns, the value is read as a pipe-separated list and only its entry
        /// count is shown: "a|b|c" gives 3 with the plural header key, while "a" gives 1 with the
        /// singular key. With display columns, GisMain builds the text from the related table, the
        /// index name and those columns instead.
        /// </summary>
        private string GetRelationshipDescription(GisDefinitionRelationshipElementModel gisDefinitionRelationshipElementModel, string value)
        {
            string headerTitle;
            int numberOfItems = 0;

            if (gisDefinitionRelationshipElementModel.RelationDisplayColumns == null ||
                gisDefinitionRelationshipElementModel.RelationDisplayColumns.Count <= 0)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    numberOfItems = value.Split('|').Length;
                }

                // A count of zero also takes the plural header.
                headerTitle = numberOfItems == 1
                    ? _translationManager.GetTranslationFromId("CRS_Item_Header")
                    : _translationManager.GetTranslationFromId("CRS_Items_Header");
            }
            else
            {
                return _solvarix.GisMain.GetLinkedGisTextAsString(gisDefinitionRelationshipElementModel.RelationsTo,
                    gisDefinitionRelationshipElementModel.RelationIndexName,
                    value, gisDefinitionRelationshipElementModel.RelationDisplayColumns);
            }

            return $"{numberOfItems} {headerTitle}";
        }
    }
}
