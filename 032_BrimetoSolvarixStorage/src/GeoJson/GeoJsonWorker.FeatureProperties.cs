#nullable enable
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Feature = FenraLor.Features.API.Feature;

namespace Brimeto.Solvarix.Storage.GeoJson
{
    public partial class GeoJsonWorker
    {
        /// <summary>
        /// The record's values keyed by field name. The record's table names its definition in the
        /// template; photo, sketch and signature fields list their media files, which are copied
        /// beside the JSON file. Without a definition the record has no properties (and is left
        /// out of the collection).
        /// </summary>
        private IDictionary<string, object>? GetFeatureProperties(TemplateDataContainer targetTemplate,
            GisRecordModel gisModel, Feature feature)
        {
            var gisDefinitionModel = targetTemplate?.GisDefinitionModelList.FirstOrDefault(m => m.Name == gisModel.TableName);
            if (gisDefinitionModel == null)
            {
                _diagnostics.CommonDiagnostics(nameof(GetFeatureProperties), $"no definition for {gisModel.TableName}");
                return null;
            }

            var attributes = new Dictionary<string, object>();
            foreach (var recordValue in gisModel.GisRecordValueList)
            {
                var element = gisDefinitionModel.DefinitionElementModelList.FirstOrDefault(m => m.Name == recordValue.Name);
                switch (element?.GisType?.ToLower())
                {
                    case "photo":
                    case "sketch":
                    case "signature":
                        ProcessAttributesAssumingImageAndCopy(recordValue, false, attributes);
                        break;
                    default:
                        if (recordValue is GisRecordValueBoolModel boolModel)
                            attributes.Add(boolModel.Name, boolModel.Value);
                        else if (recordValue is GisRecordValueDoubleModel doubleModel)
                            attributes.Add(doubleModel.Name, doubleModel.Value);
                        else if (recordValue is GisRecordValueLongModel longModel)
                            attributes.Add(longModel.Name, longModel.Value);
                        else if (recordValue is GisRecordValueStringModel stringModel)
                            attributes.Add(stringModel.Name, stringModel.Value);
                        break;
                }
            }

            return attributes;
        }
    }
}
