/*
 * Sets the contract for linking graphics to GIS records. It covers listing tables and graphics
 * that carry GIS data, and reading, creating, updating and removing a GisRecordModel by graphic id
 * or GIS id. It also covers table definitions, display strings and relations between tables. Most
 * calls key on an int graphic id and a string table name.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IGISmain
    {
        List<int> GIS_GraphicsWithGIS();

        /// <summary>
        /// With the defaults, types is null and all three include flags are true, so a call with no
        /// arguments asks for point, line and area tables alike.
        /// </summary>
        List<string> GIS_GetTableNames(List<string> types = null, bool include_point = true, bool include_line = true, bool include_area = true);

        int GIS_GetTableAddType(string tablename);

        List<GISdatainfo> GIS_GISforGraphicfromGisRecord(int graphicId);

        /// <summary>
        /// This overload also hands back a table name through the out parameter.
        /// </summary>
        List<GISdatainfo> GIS_GISforGraphicfromGisRecord(int graphicId, out string tableName);

        void UpdateGisRecordModelForGraphic(string tableName, int graphicId, GisRecordModel gisRecordModel);

        void RemoveGisRecord(string tableName, GisRecordModel gisRecordModel);

        bool GIS_UpdateGISRecordListForGraphic(bool isEdit, string tableName, int graphicId, List<GISstrobject> gisObjectList);

        bool GIS_AddGISforGraphicfromGISRecord(int gid, string tableName, GisRecordModel gisRecordModel);

        List<GIScapsuleInfo> GIS_GetGIScapsules();

        /// <summary>
        /// The result is typed as object, so callers must cast it themselves.
        /// </summary>
        object GIS_GetAsGISRecord(string tableName, List<GISstrobject> gisObjectList);

        GisRecordModel GIS_GetInfoData(int gid);

        List<int> GIS_GraphicsIndicesFrom_GisRecord(GisRecordModel gisRecordModel);

        void UpdateSolvarixGeneratedValues(List<int> graphicIdList);

        List<int> GetCorrespondingGraphicIdList(int graphicId);

        bool HasGisDefinition(string tableName);

        GisDefinitionModel GetGisDefinition(string tableName);

        /// <summary>
        /// Records can be read by int graphic id or by string GIS id; both overloads take the same
        /// refresh and clone flags.
        /// </summary>
        GisRecordModel ReadGisRecordModelForGraphic(int graphicId, bool refreshAutofields, bool cloneRecord);

        GisRecordModel ReadGisRecordModelForGraphic(string gisId, bool refreshAutoFields, bool cloneRecord);

        GisRecordModel CreateGisRecordModelForGraphic(int graphicId, string tableName, bool addToDatabase, bool cloneRecord);

        string GisDisplayForGraphic(int graphicId);

        string GisDisplayValueFromGisRecord(GisRecordValueModel gisRecordValueModel);

        string GetStringDefaultValue(string tableName, GisDefinitionElementModel gisDefinitionModel, string defaultVal);

        List<GISpageinfo> DecodePages(string pageProperties);

        /// <summary>
        /// Takes the same from-table, to-tables and index arguments as GetRelatedGisRecordList,
        /// plus a from-side GUID.
        /// </summary>
        void RemoveRelatedGisRecordList(string relationFromTableName, List<string> relationToTableNames, string relationToIndex, string relationFromGuid);

        List<GisRecordModel> GetRelatedGisRecordList(string relationFromTableName, List<string> relationToTableNames, string relationToIndex);

        /// <summary>
        /// The two linked-text lookups share their parameters and differ only in returning a
        /// dictionary or a single string.
        /// </summary>
        Dictionary<string, string> GetLinkedGisTextAsDictionary(List<string> relationToTableNames, string relationIndexName, string value,
                                                                                            List<string> relationDisplayColumns);

        string GetLinkedGisTextAsString(List<string> relationToTableNames, string relationIndexName, string value,
            List<string> relationDisplayColumns);

        bool GIS_RefreshGFXIdAfterReplace(List<ReplacementCard> Replacements);

        string GetGisRecordStringExtListValue(GisDefinitionStringExtListElementModel stringExtListModel,
                                                                                                GisRecordValueStringModel gisRecordValueStringModel);
    }
}
