/*
 * Records, saves and replays the addition of a GIS attribute record for a solvarix index. A new
 * entry holds the caller's data, and an entry read from a surveyreader holds a compact_GISrow.
 * SaveItem writes fields in the same order that the reading constructor reads them back. On
 * replay, the row's record is copied into the store's GisDataModelList, either replacing a
 * matching entry in place or being appended.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Mathematics;
using Constants = Brimeto.Solvarix.Core.Model.Constants;


namespace Brimeto.Solvarix.Core.Base.Storage
{
    /// <summary>
    /// Log entry for adding a GIS attribute record. indexval holds the solvarix index. thedata holds
    /// a compact_GISrow once read from the file and when saved or replayed.
    /// </summary>
    public class recorder_add_gis : recorderitem
    {
        /// <summary>
        /// data is a list of strings (field name - value ) gis value.
        /// indexVal is solvarix index value.
        /// </summary>
        /// <param name="theData"></param>
        /// <param name="indexVal"></param>
        public recorder_add_gis(object theData, int indexVal)
        {
            itemtype = recorderitemtype.gis_add;
            indexval = indexVal; thedata = theData;
            description = "Add gis:" + indexval;
        }

        /// <summary>
        /// Reads a recorder_add_gis from a surveyreader.
        /// </summary>
        /// <param name="sr"></param>
        public recorder_add_gis(surveyreader sr) : base(sr)
        {
            itemtype = recorderitemtype.gis_add;
            // Read order (index, then row) must match the write order in SaveItem, or every later
            // field in the stream would be misaligned.
            indexval = sr.ReadInteger();
            thedata = new compact_GISrow(sr);
        }

        public override string Description
        {
            get
            {
                // With no data there is nothing to list, so the generic base description is used.
                if (thedata == null)
                {
                    return base.Description;
                }

                try
                {
                    var desc = "Add gis to ";
                    // Only a List<object> can be described here; any other data, such as a
                    // compact_GISrow, makes this cast throw and the catch falls back to the base
                    // description.
                    var layers = (List<object>) thedata;
                    var first = true;
                    foreach (var layer in layers)
                    {
                        if (layer == null) continue;
                        // The first non-null element is treated as the layer name and followed by
                        // the index; e.g. {"Pipes","A","B"} with index 7 gives "Add gis to Pipes:
                        // [7] A, B, ".
                        if (first)
                        {
                            desc = desc + (string)layer + ": ";
                            first = false;
                            desc = desc + " [" + indexval + "] ";
                        }
                        else
                        {
                            desc = desc + layer + ", ";
                        }
                    }

                    return desc;
                }
                catch
                {
                }
                return base.Description;
            }
        }
        /// <summary>
        /// Saves a recorder_add_gis to a surveywriter.
        /// The index value is written first, followed by the gis row.
        /// </summary>
        /// <param name="sw"></param>
        public override void SaveItem(surveywriter sw)
        {
            // The base fields go first so the stream keeps the layout that the base reader expects
            // ahead of this item's own fields.
            base.SaveItem(sw);
            sw.Write(indexval);
            ((compact_GISrow)thedata).Write(sw);
        }

        /// <summary>
        /// Replays a recorem_add_gis
        /// </summary>
        public override bool Replay(ISolvarix pm, store st)
        {
            bool diag = Constants.ReplayDiag;
            if (diag == true)
            {
                var k = "**recorder_add_gis --HANDLED--";
                tempdiag(k);
            }
            var gisDataCr = (compact_GISrow)thedata;
            // An empty table name makes the entry unreplayable, so it falls through to false.
            if (gisDataCr.tablename != "")
            {
                var graphicsDataModel = gisDataCr.CorrectedGFXindices(st);
                // A record is applied only if it has corrected graphic ids or its table is defined
                // as non spatial, since non-spatial records have no graphics to attach.
                if (graphicsDataModel.Count > 0 || WasNonSpatial(st, gisDataCr.tablename))
                {
                    if (gisDataCr.recordModel == null) { return false; } 
                    if (st.GisDataModelList == null || pm.GisMain == null) { return false; }
                    // The stored graphic id list is replaced by the corrected ids only when the
                    // row list has more than one element; otherwise the ids kept in the record are
                    // used.
                    if (gisDataCr.list.Count > 1)
                    {
                    gisDataCr.recordModel.SolvarixGraphicIdList.Clear();
                        gisDataCr.recordModel.SolvarixGraphicIdList.AddRange(graphicsDataModel);
                    }
                    // New lists are built so the record placed in the store does not share its id
                    // or value lists with this log entry; the value objects themselves are still
                    // shared.
                    var recordModel = new GisRecordModel()
                    {
                        TableName = gisDataCr.recordModel.TableName,
                        SolvarixId = gisDataCr.recordModel.SolvarixId,
                        SolvarixGraphicIdList = new List<int>(gisDataCr.recordModel.SolvarixGraphicIdList), // may have added graphic id
                        SolvarixGuid = gisDataCr.recordModel.SolvarixGuid,
                        SolvarixETag = gisDataCr.recordModel.SolvarixETag,
                        SolvarixDeleted = gisDataCr.recordModel.SolvarixDeleted,
                        GisRecordValueList = new List<GisRecordValueModel>(gisDataCr.recordModel.GisRecordValueList)
                    };

                    var index = FindGisRecordModel(st, recordModel.SolvarixGuid, gisDataCr.recordModel.SolvarixGraphicIdList);
                    // Replacing at the found position keeps the record's place in the list; an
                    // unmatched record is appended at the end.
                    if (index >= 0)
                    {
                        st.GisDataModelList.RemoveAt(index);
                        st.GisDataModelList.Insert(index, recordModel);
                    }
                    else
                    {
                        st.GisDataModelList.Add(recordModel);
                    }
                    return true;
                }
            }
            return false;
        }

        private bool WasNonSpatial(IStore store, string tableName)
        {
            // The table name match is case-sensitive, while the geometry type test below ignores
            // case.
            var gisDefinition = store.GisDefinitionModelList.FirstOrDefault(pm => pm.Name.Equals(tableName));
            return gisDefinition != null && gisDefinition.GeometryType.Equals("non spatial", StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
