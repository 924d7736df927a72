/*
 * Keeps the document's GIS records in the store's shared record list and logs every add, edit and
 * removal to the store's recorder as a compact row or a before/after twin. Edits and removals
 * replace the list entry in place, and removal only marks the status. Record numbers come from the
 * records already in a table, and capsule file references are collected from the string values of
 * elements with a known GIS type. Adding or changing a record refills the generated values, which
 * live in the shared gisSolvarixGenerated object; it is reset before each refill, so only the last
 * call's data remains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Core.Base
{
    /// <summary>
    /// gis management logic
    /// </summary>
    public partial class GISmain : Brimeto.Solvarix.Core.Model.Interfaces.IGISmain
    {
        #region pre gis


        #region add/update/remove



        /// <summary>
        /// Saves an edited record for a graphic, appending it first if the list holds neither this
        /// instance nor one with the same guid. An unknown table name changes nothing.
        /// </summary>
        public void UpdateGisRecordModelForGraphic(string tableName, int graphicId, GisRecordModel gisRecordModel)
        {

            GisDefinitionModel gidx = GetGisDefinition(tableName);
            if (gidx == null) { return; }


            // The display edits a clone of the stored record (ReadGisRecordModelForGraphic with
            // cloneRecord), which is the stored one by its guid.
            var oldData = _solvarix.Store.GisDataModelList.FindIndex(x => x == gisRecordModel || x.SolvarixGuid == gisRecordModel.SolvarixGuid);
            // For a new record the gis_add entry carries graphicId, the generated values are
            // filled, and the index is pointed at the appended item so the rest of the method
            // treats it like a stored one.
            if (oldData < 0)
            {
                // add new item to table
                _solvarix.Store.GisDataModelList.Add(gisRecordModel);
                UpdateSolvarixGeneratedValues(gisRecordModel);
                _solvarix.Store.Recorder_Add(Storage.recorderitemtype.gis_add, _solvarix.Store.CreateRecorderGISrow(gidx, gisRecordModel, new List<int>() { graphicId }), graphicId);
                oldData = _solvarix.Store.GisDataModelList.Count - 1;
            }

            var oldgid = _solvarix.Store.GisDataModelList[oldData];
            // The "from" row is built before the status and information data change below. For a
            // just-appended record it is built from the incoming record itself.
            var recordergidfrom = oldgid == null ? null : _solvarix.Store.CreateRecorderGISrow(gidx, oldgid) as Storage.compact_GISrow;

            // The status moves to its changed form. Information data is then taken from graphicId,
            // or, when that is negative, from the first id in the record's own list. For example,
            // -1 with list [7] uses 7, while -1 with a null or empty list passes -1.
            gisRecordModel.SolvarixDeleted = GISstatusHelper.TryToChanged(gisRecordModel.SolvarixDeleted);
            // The form saves no information values (graphic, layer); the stored record takes them as Add GIS gives them,
            // from its own graphic when edited without one (the GIS manager).
            AddGisInformationData(graphicId < 0 && gisRecordModel.SolvarixGraphicIdList?.Count > 0 ? gisRecordModel.SolvarixGraphicIdList[0] : graphicId, gisRecordModel);

            // The incoming instance replaces the stored one at the same index, so later reference
            // lookups find it.
            _solvarix.Store.GisDataModelList[oldData] = gisRecordModel;
            // A null entry in the list has no earlier state, so the change is logged as an add
            // rather than a replace.
            if (recordergidfrom == null)
            {
                recordergidfrom = _solvarix.Store.CreateRecorderGISrow(gidx, gisRecordModel) as Storage.compact_GISrow;
                _solvarix.Store.Recorder_Add(Storage.recorderitemtype.gis_add, recordergidfrom, graphicId);
            }
            else
            {
                var recordegidto = _solvarix.Store.CreateRecorderGISrow(gidx, gisRecordModel) as Storage.compact_GISrow;
                // The twin pairs the row before the edit with the row after it under gis_replace.
                var rwin = new Storage.compact_GISrowTWIN(recordergidfrom, recordegidto);
                _solvarix.Store.Recorder_Add(Storage.recorderitemtype.gis_replace, rwin, graphicId);
            }
        }

        /// <summary>
        /// Removal is a soft delete: the record stays in the list with a deleted status, and a
        /// replace entry is logged with graphic id -1. A null or empty table name, an unknown
        /// table, a null record or a record that is not in the list leaves everything unchanged.
        /// </summary>
        public void RemoveGisRecord(string tableName, GisRecordModel gisRecordModel)
        {
            if (string.IsNullOrEmpty(tableName) || gisRecordModel == null) { return; }

            GisDefinitionModel gidx = GetGisDefinition(tableName);
            if (gidx == null) { return; }

            // Only the same instance matches here; unlike the update path, there is no fallback
            // lookup by guid.
            int oldData = _solvarix.Store.GisDataModelList.FindIndex(x => x == gisRecordModel);
            if (oldData < 0) { return; }
            GisRecordModel oldgid = _solvarix.Store.GisDataModelList[oldData];
            if (oldgid == null) { return; }

            // The before row must be captured before ToDeleted changes the status, or both sides
            // of the twin would show the deleted state.
            Storage.compact_GISrow recordergidfrom = _solvarix.Store.CreateRecorderGISrow(gidx, oldgid) as Storage.compact_GISrow;

            gisRecordModel.SolvarixDeleted = GISstatusHelper.ToDeleted(gisRecordModel.SolvarixDeleted);

            _solvarix.Store.GisDataModelList[oldData] = gisRecordModel;

            Storage.compact_GISrow recordegidto = _solvarix.Store.CreateRecorderGISrow(gidx, gisRecordModel) as Storage.compact_GISrow;
            Storage.compact_GISrowTWIN rwin = new Storage.compact_GISrowTWIN(recordergidfrom, recordegidto);
            _solvarix.Store.Recorder_Add(Storage.recorderitemtype.gis_replace, rwin, -1);
        }


        /// <summary>
        /// Returns false when the table is unknown or the record is null. Otherwise it appends the
        /// record without checking for an existing entry and logs a gis_add, then returns true.
        /// </summary>
        public bool GIS_AddGISforGraphicfromGISRecord(int gid, string tableName, GisRecordModel gisRecordModel)
        {
            GisDefinitionModel gidx = GetGisDefinition(tableName);

            if (gidx == null || gisRecordModel == null) { return false; }

            if (gisRecordModel.SolvarixGraphicIdList == null)
            {
                gisRecordModel.SolvarixGraphicIdList = new List<int>();
            }

            // Any earlier graphic links are dropped, so the record is tied to gid alone.
            gisRecordModel.SolvarixGraphicIdList.Clear();

            List<int> addto = null;

            gisRecordModel.SolvarixGraphicIdList.Add(gid); // keep only us in the list
            // store the raw record
            _solvarix.Store.GisDataModelList.Add(gisRecordModel);
            // if we are the first graphic display or store in the definition the
            // SolvarixGeneratedValue
            UpdateSolvarixGeneratedValues(new List<int>() { gid });
            // The same single-id list goes into the recorder row and is passed as the graphic id.
            addto = new List<int>() { gid };
            // add to item list
            _solvarix.Store.Recorder_Add(Storage.recorderitemtype.gis_add, _solvarix.Store.CreateRecorderGISrow(gidx, gisRecordModel, addto), gid);

            return true;
        }
        /// <summary>
        /// The next number is one more than the highest SolvarixId among records of this table,
        /// deleted ones included. Append(0) makes an empty table give 1, and ids 3 and 5 give 6.
        /// </summary>
        public int GIS_GetNextSolvarixID(GisDefinitionModel gisDefinitionModel)
        {

            return _solvarix.Store.GisDataModelList.Where(a => a.TableName == gisDefinitionModel.Name).Select(a => a.SolvarixId).Append(0).Max() + 1;
        }

        /// <summary>
        /// get the list of gis capsules of the document
        /// </summary>
        /// <returns></returns>
        public List<GIScapsuleInfo> GIS_GetGIScapsules()
        {
            List<GIScapsuleInfo> ret = new List<GIScapsuleInfo>();
            foreach (var gidefinition in _solvarix.Store.GisDefinitionModelList)
            {
                foreach (var definitionElementModel in gidefinition.DefinitionElementModelList)
                {
                    var gibase = definitionElementModel;
                    if (string.IsNullOrEmpty(gibase.GisType))
                    {
                        continue;
                    }

                    // The type is lowercased before matching, so "Photo" and "PHOTO" both map to
                    // Photo.
                    var gistype = gibase.GisType.ToLower();

                    CapsuleType capsuleType = CapsuleType.None;
                    switch (gistype)
                    {
                        case "photo":
                            capsuleType = CapsuleType.Photo;
                            break;
                        case "sketch":
                            capsuleType = CapsuleType.Sketch;
                            break;
                        case "fingerprint":
                            capsuleType = CapsuleType.Fingerprint;
                            break;
                        case "postproc":
                            capsuleType = CapsuleType.PostProcessing;
                            break;
                        case "xfile":
                            capsuleType = CapsuleType.XFile;
                            break;
                        case "signature":
                            capsuleType = CapsuleType.Signature;
                            break;
                        case "gnss_photo":
                            capsuleType = CapsuleType.GNSSPhoto;
                            break;
                        case "sticky_note":
                            capsuleType = CapsuleType.StickyNote;
                            break;
                    }
                    // Elements whose type is missing or not in the switch add no capsules.
                    if (capsuleType == CapsuleType.None) { continue; }

                    // Records belong to the definition by table name, and values belong to this
                    // element by name.
                    var rows = _solvarix.Store.GisDataModelList.Where(x => x.TableName == gidefinition.Name).ToList();
                    // The table's records are gathered again for each element, and only values
                    // whose name equals the element's name are read.
                    foreach (var valuemodel in rows.SelectMany(x => x.GisRecordValueList).Where(x=>x.Name == gibase.Name).ToList())
                    {
                        if (valuemodel is GisRecordValueStringModel recordValueStringModel)
                        {
                            if (recordValueStringModel.Value != null)
                            {
                                // A value holding '|' lists several references. "a.jpg|b.jpg"
                                // gives two capsules of the same type, and "a.jpg|" also gives one
                                // with an empty path.
                                if (recordValueStringModel.Value.Contains('|'))
                                {
                                    string[] path = recordValueStringModel.Value.Split('|');
                                    ret.AddRange(path.Select(x => new GIScapsuleInfo(capsuleType, x)));
                                }
                                else
                                {
                                    ret.Add(new GIScapsuleInfo(capsuleType, recordValueStringModel.Value));
                                }
                            }
                        }
                    }

                }
            }

            return ret;
        }

        #endregion


        #region solvarix generated

        /// <summary>
        /// Returns the record's existing guid, or a fresh one when the record or its guid is null
        /// or empty. The record is not changed here.
        /// </summary>
        private string GetNewSolvarixGuid(GisRecordModel gisRecordModel)
        {
            if (gisRecordModel == null)
            {
                return Guid.NewGuid().ToString();
            }

            if (string.IsNullOrEmpty(gisRecordModel.SolvarixGuid))
            {
                return Guid.NewGuid().ToString();
            }

            return gisRecordModel.SolvarixGuid;
        }

        /// <summary>
        /// Refills the generated values for the graphics in the list, giving the full list to each
        /// record reached. A null list does nothing, not even a reset.
        /// </summary>
        public void UpdateSolvarixGeneratedValues(List<int> graphicIdList)
        {
            if (graphicIdList == null)
            {
                return;
            }

            // The previous data is cleared first, so values from an earlier call do not carry
            // over.
            gisSolvarixGenerated.ResetData();

            // determine row to computer
            var graphicIdRows = from x in graphicIdList select _solvarix.Store.GisDataModelList.Find(y => y.SolvarixGraphicIdList.Contains(x));
            // Each id resolves to the first record whose graphic list contains it, and ids with no
            // record are skipped. A record reached by two ids is processed once for each of them.
            foreach (var row in graphicIdRows.Where(a => a != null).ToList())
            {
                // determine definition for this row

                var definition = GetGisDefinition(row.TableName);
                if (definition == null) { continue; }

                // The guid is passed along, not written back, so a record without a guid gets a
                // new one on each call.
                var solvarixGuid = GetNewSolvarixGuid(row);

                gisSolvarixGenerated.UpdateSolvarixGeneratedValue(graphicIdList, definition, row, solvarixGuid);
            }
        }

        /// <summary>
        /// Fills the values for one record using its own graphic list. This overload serves the
        /// update path, where the graphic id may be negative.
        /// </summary>
        private void UpdateSolvarixGeneratedValues(GisRecordModel gisRecordModel)
        {
            if (gisRecordModel == null)
            {
                return;
            }

            // The reset happens before the table check, so an unknown table still clears the
            // previous data.
            gisSolvarixGenerated.ResetData();

            var def = GetGisDefinition(gisRecordModel.TableName);
            if (def is null)
            {
                return;
            }

            var solvarixGuid = GetNewSolvarixGuid(gisRecordModel);

            gisSolvarixGenerated.UpdateSolvarixGeneratedValue(gisRecordModel.SolvarixGraphicIdList, def, gisRecordModel, solvarixGuid);
        }



        #endregion


        #endregion
    }
}
