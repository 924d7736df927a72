using System.Collections.Generic;
using System.Globalization;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model.Gis;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class GISmain : IGISmain
    {
        /// <summary>
        /// The GIS record of the graphic gid as stored (no refresh, no copy).
        /// </summary>
        public GisRecordModel GIS_GetInfoData(int gid)
        {
            return ReadGisRecordModelForGraphic(gid, false, false);
        }

        /// <summary>
        /// Stores the entered values as the graphic's record of tableName: an edit keeps the
        /// identity of the existing record, otherwise a new record is attached to the graphic.
        /// </summary>
        public bool GIS_UpdateGISRecordListForGraphic(bool isEdit, string tableName, int graphicId, List<GISstrobject> gisObjectList)
        {
            if (gisObjectList == null)
            {
                return false;
            }
            GisRecordModel gisRecordModel = GIS_GetAsGISRecord(tableName, gisObjectList) as GisRecordModel;
            if (gisRecordModel == null)
            {
                return false;
            }
            if (isEdit)
            {
                GisRecordModel existing = ReadGisRecordModelForGraphic(graphicId, false, false);
                if (existing == null)
                {
                    return false;
                }
                gisRecordModel.SolvarixId = existing.SolvarixId;
                gisRecordModel.SolvarixGuid = existing.SolvarixGuid;
                gisRecordModel.SolvarixETag = existing.SolvarixETag;
                gisRecordModel.SolvarixGraphicIdList = existing.SolvarixGraphicIdList;
                UpdateGisRecordModelForGraphic(tableName, graphicId, gisRecordModel);
                return true;
            }
            return GIS_AddGISforGraphicfromGISRecord(graphicId, tableName, gisRecordModel);
        }

        /// <summary>
        /// The text shown for a graphic's GIS record: the value of the table's text-link field,
        /// else the table label (or name); empty when the graphic has no record.
        /// </summary>
        public string GisDisplayForGraphic(int graphicId)
        {
            GisRecordModel gisRecordModel = ReadGisRecordModelForGraphic(graphicId, false, false);
            if (gisRecordModel == null)
            {
                return string.Empty;
            }
            GisDefinitionModel gisDefinitionModel = GetGisDefinition(gisRecordModel.TableName);
            if (gisDefinitionModel == null)
            {
                return gisRecordModel.TableName ?? string.Empty;
            }
            if (!string.IsNullOrEmpty(gisDefinitionModel.TextLink) && gisRecordModel.GisRecordValueList != null)
            {
                foreach (GisRecordValueModel value in gisRecordModel.GisRecordValueList)
                {
                    if (value != null && value.Name == gisDefinitionModel.TextLink)
                    {
                        return GisDisplayValueFromGisRecord(value);
                    }
                }
            }
            return string.IsNullOrEmpty(gisDefinitionModel.Label) ? gisDefinitionModel.Name : gisDefinitionModel.Label;
        }

        /// <summary>
        /// A record value as text; an unset value gives an empty string.
        /// </summary>
        public string GisDisplayValueFromGisRecord(GisRecordValueModel gisRecordValueModel)
        {
            switch (gisRecordValueModel)
            {
                case GisRecordValueStringModel s:
                    return s.Value ?? string.Empty;
                case GisRecordValueLongModel l:
                    return l.Value.HasValue ? l.Value.Value.ToString(CultureInfo.CurrentCulture) : string.Empty;
                case GisRecordValueDoubleModel d:
                    return d.Value.HasValue ? d.Value.Value.ToString(CultureInfo.CurrentCulture) : string.Empty;
                case GisRecordValueBoolModel b:
                    return b.Value.HasValue ? b.Value.Value.ToString() : string.Empty;
            }
            return string.Empty;
        }
    }
}
