/*
 * Answers queries about GIS tables and records kept in the store reached through the ISolvarix
 * passed to the constructor: GisDefinitionModelList describes each table and its geometry type,
 * while GisDataModelList holds the records and their graphic ids. Table lookups match names
 * exactly and take the first definition found. Relations between records are kept as text columns
 * holding ids joined with '|'. The relation methods find that column's position through
 * GetIndexColumn and collect records whose column contains an id. They then either remove one id
 * from such a list or turn a list into readable labels built from the linked records' display
 * columns.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Base
{
    using IDiagnostics = Brimeto.Solvarix.IDiagnostics.IDiagnostics;

    public partial class GISmain : IGISmain
    {

        /// <summary>
        /// Generated-field helper built in the constructor from the same ISolvarix; it is public so
        /// other code can reach it through this object.
        /// </summary>
        public GISSolvarixGeneratedFields gisSolvarixGenerated;
        private readonly ISolvarix _solvarix;
        private readonly ITranslationManager _translationManager;
        private readonly IDiagnostics _diagnostics;
        private const string ClassName = "GISmain";

        private string _relationFromGlobalID = "";
        private string _relationToGlobalID = "";

        /// <summary>
        /// The store comes from the argument, but the translation manager and diagnostics are taken
        /// from DependencyManager at the moment of construction.
        /// </summary>
        public GISmain(ISolvarix solvarix)
        {
            _translationManager = DependencyManager.Get<ITranslationManager>();
            _solvarix = solvarix;
            gisSolvarixGenerated = new GISSolvarixGeneratedFields(solvarix);
            _diagnostics = DependencyManager.Get<IDiagnostics>();
        }

        /// <summary>
        /// Uses case-sensitive string equality, so 'Pipes' and 'pipes' count as different tables.
        /// </summary>
        public bool HasGisDefinition(string tableName)
        {
            return _solvarix.Store.GisDefinitionModelList.Any(aa => aa.Name == tableName);
        }


        /// <summary>
        /// Returns a new list, so callers may change it without altering the record; a null record
        /// or one with no graphic ids gives an empty list.
        /// </summary>
        public List<int> GIS_GraphicsIndicesFrom_GisRecord(GisRecordModel gisRecordModel)
        {
            List<int> result = new List<int>();
            if (gisRecordModel != null)
            {
                if (gisRecordModel.SolvarixGraphicIdList.Count > 0)
                {
                    result.AddRange(gisRecordModel.SolvarixGraphicIdList);
                }
            }
            return result;
        }

        /// <summary>
        /// Flattens the graphic ids of every record that has any, in store order; an id held by two
        /// records appears twice.
        /// </summary>
        public List<int> GIS_GraphicsWithGIS()
        {
            return _solvarix.Store.GisDataModelList
                    .Where(record => record.SolvarixGraphicIdList != null && record.SolvarixGraphicIdList.Count > 0)
                    .SelectMany(record => record.SolvarixGraphicIdList)
                    .ToList();
        }

        /// <summary>
        /// The types list gives label text by position: 0 for symbol tables, 1 for linear groups, 2
        /// for area groups and 3 for non spatial or unknown types. With null or fewer than four
        /// labels, the plain names of all tables come back and the include flags are ignored.
        /// Example: a table 'Pipes' of type 'Linear Group' with types ['P','L','A','N'] becomes
        /// 'Pipes (L)'.
        /// </summary>
        public List<string> GIS_GetTableNames(List<string> types = null, bool include_point = true, bool include_line = true, bool include_area = true)
        {
            if (types == null || types.Count < 4)
            {
                return _solvarix.Store.GisDefinitionModelList
                    .Select(aa => aa.Name)
                    .ToList();
            }
            else
            {
                var labels = new List<string>();
                foreach (var aa in _solvarix.Store.GisDefinitionModelList)
                {
                    var type = "";
                    // The geometry type is compared lower-cased, so 'Area Group' and 'area group'
                    // land in the same case; a continue inside the switch skips the whole
                    // definition, not just the switch.
                    switch (aa.GeometryType.ToLower())
                    {
                        case "rastersymbol":
                        case "symbol":
                            {
                                if (!include_point)
                                    continue;
                                type = types[0];
                                break;
                            }
                        case "linear group":
                            {
                                if (!include_line)
                                    continue;
                                type = types[1];
                                break;
                            }
                        case "area group":
                            {
                                if (!include_area)
                                    continue;
                                type = types[2];
                                break;
                            }
                        // Non spatial and unrecognised types have no include flag, so they are
                        // always listed.
                        case "non spatial":
                            {
                                type = types[3];
                                break;
                            }
                        default:
                            {
                                type = types[3];
                                break;
                            }
                    }
                    labels.Add(aa.Name + " (" + type + ")");
                }
                return labels;
            }
        }

        public GisDefinitionModel GetGisDefinition(string tableName)
        {
            return _solvarix.Store.GisDefinitionModelList.FirstOrDefault(aa => aa.Name == tableName);
        }

        /// <summary>
        /// Maps the table's geometry type to a number: 3 for symbols, 4 for linear groups, 5 for
        /// area groups, 6 for non spatial and any other type, and 0 when no table has that name.
        /// </summary>
        public int GIS_GetTableAddType(string tablename)
        {
            GisDefinitionModel geo = _solvarix.Store.GisDefinitionModelList.FirstOrDefault(aa => aa.Name == tablename);
            if (geo == null)
                return 0;

            var type = geo.GeometryType.ToLower();
            switch (type)
            {
                case "rastersymbol":
                case "symbol":
                    return 3;
                case "linear group":
                    return 4;
                case "area group":
                    return 5;
                case "non spatial":
                    return 6;
                default:
                    return 6;
            }
        }

        /// <summary>
        /// Finds a record in the target tables whose relation column holds relationToIndex and
        /// whose first value, read as a Guid and turned to text, equals relationFromGuid, then
        /// drops that id from its list. Nothing changes when the column position is negative, the
        /// id is empty, no record matches, or the column is not a string value.
        /// </summary>
        public void RemoveRelatedGisRecordList(string relationFromTableName, List<string> relationToTableNames, string relationToIndex, string relationFromGuid)
        {
            var indexIndex = GetIndexColumn(relationFromTableName, relationToTableNames);
            if (indexIndex < 0)
                return;
            if (string.IsNullOrEmpty(relationToIndex))
                return;

            // Only the first matching record is edited, even if several candidates carry the same
            // first value.
            var toRecord = GetPotentialGisRecordsBasedOnRelation(relationToTableNames, indexIndex, relationToIndex)
                .FirstOrDefault(i => i.GisRecordValueList[0].GetValueAsGuid().ToString() == relationFromGuid);
            if (toRecord == null)
                return;
            var toValue = toRecord.GisRecordValueList[indexIndex] as GisRecordValueStringModel;
            if (toValue == null)
                return;

            // Removes only the first exact entry, so 'a|b|c' without 'b' becomes 'a|c'. If the id
            // was found only as part of a longer entry, nothing is removed and the same text is
            // written back.
            List<string> strIdList = toValue.Value.Split('|').ToList();
            strIdList.Remove(relationToIndex);
            toValue.Value = string.Join("|", strIdList);
        }

        /// <summary>
        /// Returns every candidate record rather than one; an empty list comes back when no column
        /// position is found or the id is empty.
        /// </summary>
        public List<GisRecordModel> GetRelatedGisRecordList(string relationFromTableName, List<string> relationToTableNames, string relationToIndex)
        {
            var indexIndex = GetIndexColumn(relationFromTableName, relationToTableNames);
            if (indexIndex < 0)
                return new List<GisRecordModel>();
            if (string.IsNullOrEmpty(relationToIndex))
                return new List<GisRecordModel>();

            return GetPotentialGisRecordsBasedOnRelation(relationToTableNames, indexIndex, relationToIndex);
        }

        /// <summary>
        /// Skips null records, records of other tables, and records whose value at indexIndex is
        /// not a non-empty string. The id test is a substring match, so '12' also picks a record
        /// holding '112|5'. Each record of the listed tables needs a value at indexIndex, or the
        /// index access fails.
        /// </summary>
        private List<GisRecordModel> GetPotentialGisRecordsBasedOnRelation(List<string> relationToTableNames, int indexIndex, string relationToIndex)
        {
            var potential = new List<GisRecordModel>();
            foreach (var t in _solvarix.Store.GisDataModelList)
            {
                if (t == null)
                    continue;
                if (!relationToTableNames.Contains(t.TableName))
                    continue;
                if (!(t.GisRecordValueList[indexIndex] is GisRecordValueStringModel value))
                    continue;
                if (string.IsNullOrEmpty(value.Value))
                    continue;
                if (!value.Value.Contains(relationToIndex))
                    continue;
                potential.Add(t);
            }

            return potential;
        }

        /// <summary>
        /// Turns a '|'-joined id list into a map from each distinct id to a label, keeping
        /// first-seen order. With display columns, each label is prefixed by the texts of those
        /// columns in the linked record, as in 'Smith, 3 - Open (abc..fgh)'.
        /// </summary>
        public Dictionary<string, string> GetLinkedGisTextAsDictionary(List<string> relationToTableNames, string relationIndexName, string value, List<string> relationDisplayColumns)
        {
            if (string.IsNullOrEmpty(value))
                return new Dictionary<string, string>();
            var idAsArray = new Dictionary<string, string>();
            string[] valueAsArray = value.Split('|');
            string[] temp = valueAsArray;
            for (int i = 0; i < temp.Length; i++)
            {
                string item = temp[i];
                if (!idAsArray.ContainsKey(item))
                    idAsArray.Add(item, string.Empty);
            }

            List<string> andMany = idAsArray.Keys.ToList();
            // Ids under seven characters are shown whole; longer ones become the first three,
            // '..', and the last three, so '12345' gives '(12345)' and 'abcdefgh' gives
            // '(abc..fgh)'.
            for (int i = 0; i < andMany.Count; i++)
            {
                var item = andMany[i];
                if (item.Length < 7)
                {
                    idAsArray[item] = "(" + item + ")";
                    continue;
                }
                idAsArray[item] = "(" + item.Substring(0, 3) + ".." + item.Substring(item.Length - 3, 3) + ")";
            }
            // Without display columns only the short tags are returned.
            if (relationDisplayColumns == null)
                return idAsArray;
            if (relationDisplayColumns.Count == 0)
                return idAsArray;

            foreach (var and in andMany)
            {
                // If any id has no linked record the method returns at once, so that id and all
                // later ones keep only their short tags.
                var relatedGisDataModel = GetLastGisRecordModelFromTableNameAndIndexValue(relationToTableNames, relationIndexName, and);
                if (relatedGisDataModel == null)
                    return idAsArray;
                List<string> re = new List<string>();
                var gisDefinitionModel = GetGisDefinition(relatedGisDataModel.TableName);
                foreach (var relationDisplayColumn in relationDisplayColumns)
                {
                    // Display columns missing from the record are skipped. A null text from
                    // GetGisRecordValueStringValue is not added, which is why re2 != null ensures
                    // the last entry of re belongs to this column.
                    var to = relatedGisDataModel.GisRecordValueList.FirstOrDefault(ab => ab.Name == relationDisplayColumn);
                    if (to != null)
                    {
                        string re2 = GetGisRecordValueStringValue(to);
                        if (re2 != null) re.Add(re2);

                        var gisDefinitionElementModel = gisDefinitionModel?.DefinitionElementModelList.FirstOrDefault(ac => ac.Name == relationDisplayColumn);
                        // For a choice-list column the stored key is extended with its selection
                        // text, so '3' may become '3 - Open'; keys not found in Selection stay as
                        // they are.
                        if (re2 != null && gisDefinitionElementModel is GisDefinitionStringExtListElementModel tochoice)
                        {
                            var and2 = re[re.Count - 1];
                            if ((!string.IsNullOrEmpty(and2)))
                            {
                                if ((tochoice.Selection.TryGetValue(and2, out string selectionText)))
                                {
                                    re[re.Count - 1] = and2 + " - " + selectionText;
                                }
                            }

                        }

                        // For a relationship column the text just taken is itself an id, so it is
                        // replaced by the display columns of the record it points to, joined with
                        // ", "; an id that points to no record stays as it is.
                        if (re2 != null && gisDefinitionElementModel is GisDefinitionRelationshipElementModel relations)
                        {
                            var to2 = re[re.Count - 1];
                            var relatedRecord = GetLastGisRecordModelFromTableNameAndIndexValue(relations.RelationsTo, relations.RelationIndexName, to2);
                            if (relatedRecord == null)
                                continue;
                            List<string> relatedTexts = new List<string>();
                            foreach (var relationDisplayColumn2 in relations.RelationDisplayColumns)
                            {
                                var to2item = relatedRecord.GisRecordValueList.FirstOrDefault(ab => ab.Name == relationDisplayColumn2);
                                string re3 = GetGisRecordValueStringValue(to2item);
                                if (re3 != null) relatedTexts.Add(re3);
                            }

                            // The join is empty when the target record has none of its own display
                            // columns.
                            re[re.Count - 1] = string.Join(", ", relatedTexts);
                        }
                    }
                }
                // A label is prefixed only when at least one text was collected; the short tag
                // stays at the end.
                if (re.Count > 0)
                    idAsArray[and] = string.Join(", ", re) + " " + idAsArray[and];
            }
            return idAsArray;
        }
    }
}
