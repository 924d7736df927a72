/*
 * Records the replacement of one GIS row by another as an old and new row pair, written to and
 * read from a survey stream and replayed against a store. The reading constructor and SaveItem use
 * the same order: base fields, an integer index, then a compact_GISrowTWIN. Replay finds the store
 * record that matches the old row, builds a fresh GisRecordModel from the new row, and puts it at
 * the same position in the store's GIS data model list.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Gis;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class recorder_replace_gis : recorderitem
    {
        /// <summary>
        /// Builds an item from in-memory data. The index also goes into the fixed description text,
        /// so an index of 2 gives "Replace gis:2".
        /// </summary>
        public recorder_replace_gis(object theData, int indexVal)
        {
            itemtype = recorderitemtype.gis_replace;
            thedata = theData;
            indexval = indexVal;
            description = "Replace gis:" + indexval.ToString();

        }


        /// <summary>
        /// Must read in the order SaveItem writes, because the base fields come before the index
        /// and the row pair.
        /// </summary>
        public recorder_replace_gis(surveyreader sr) : base(sr)
        {
            itemtype = recorderitemtype.gis_replace;
            indexval = sr.ReadInteger();
            thedata = new compact_GISrowTWIN(sr);
        }



        public override string Description
        {
            get
            {
                // Treats thedata as a list of rows and describes rows 0 and 1 joined by " WITH ",
                // repeating the index after the first non-null value of each. For example, rows
                // ("Pipes", 1) and ("Pipes", 2) with index 4 give "Replace GIS Pipes:  [4] 1,
                // WITH Pipes:  [4] 2, ". With fewer than two rows only the prefix is returned, and
                // any cast failure falls back to base.Description.
                if (thedata != null)

                    try
                    {


                        string returnstring = "Replace GIS ";

                        List<List<object>> rows = (List<List<object>>)thedata;
                        if (rows.Count > 1)
                        {
                            List<object> o = (List<object>)rows[0];

                            bool first = true;
                            foreach (object v in o)
                                if (v != null)
                                {
                                    if (first)
                                        returnstring =
                                             returnstring + (string)v + ": " + " [" + indexval.ToString() + "] ";
                                    else

                                        returnstring = returnstring + v.ToString() + ", ";
                                    first = false;
                                }
                            returnstring += " WITH ";

                            o = (List<object>)rows[1];

                            first = true;
                            foreach (object v in o)

                                if (v != null)
                                {
                                    if (first)
                                        returnstring =
                                             returnstring + (string)v + ": " + " [" + indexval.ToString() + "] ";
                                    else

                                        returnstring = returnstring + v.ToString() + ", ";
                                    first = false;
                                }
                        }
                        return returnstring;
                    }
                    catch { }

                return base.Description;

            }

        }

        public override void SaveItem(surveywriter sw)
        {
            // Base data is written first so the reading constructor can consume it before the
            // index and the row pair.
            base.SaveItem(sw);

            sw.Write(indexval);
            ((compact_GISrowTWIN)thedata).Write(sw);
        }

        public override bool Replay(Core.Model.Interfaces.ISolvarix pm, store st)
        {

            bool doDiag = Constants.ReplayDiag;

            int nFound = -1;


            if (doDiag)
            {
                string st2 = "**recorder_replace_gis --HANDLED--";
                tempdiag(st2);
            }

            // Each nested guard must hold for a replacement. If any fails, Replay returns false
            // and the store is left untouched.
            object theData = thedata;
            if (theData != null)
            {

                compact_GISrowTWIN gisRowTWIN = (compact_GISrowTWIN)thedata;


                if (gisRowTWIN != null)
                {

                    if (st != null)
                    {
                        if (pm.GisMain != null)
                        {
                            if (gisRowTWIN.newGISrow.recordModel != null)
                            {
                                if (gisRowTWIN.oldGISrow.recordModel != null)
                                {
                                    if (st.GisDataModelList != null)
                                    {

                                        // Copies the old row's graphic ids as stored, before
                                        // correction, for use in the fallback lookup below.
                                        List<int> gfxindices = new List<int>(gisRowTWIN.oldGISrow.recordModel.SolvarixGraphicIdList);
                                        List<int> oldgfxIndices = gisRowTWIN.oldGISrow.CorrectedGFXindices(st);
                                        List<int> newgfxIndices = gisRowTWIN.newGISrow.CorrectedGFXindices(st);

                                        // The first lookup uses the old row's guid together with
                                        // its corrected ids.
                                        nFound = FindGisRecordModel(st, gisRowTWIN.oldGISrow.SolvarixGuid, oldgfxIndices);

                                        string gfxString = string.Join(',', gfxindices);

                                        // If the old row is not found and correction changed its
                                        // ids, the lookup is retried with the new row's guid and
                                        // the uncorrected ids. For example, stored "4,7" and
                                        // corrected "5,7" differ, so the retry runs; when the two
                                        // strings are equal the retry is skipped.
                                        if (nFound < 0)
                                        {
                                            string gfxString_Corrected = string.Join(',', oldgfxIndices);



                                            if (gfxString_Corrected.CompareTo(gfxString) != 0)
                                                nFound = FindGisRecordModel(st, gisRowTWIN.newGISrow.SolvarixGuid, gfxindices);
                                        }

                                        if (nFound >= 0)
                                        {

                                            // Overwrites the new row's ids in place with the
                                            // corrected ones before they are copied into the new
                                            // record.
                                            gisRowTWIN.newGISrow.recordModel.SolvarixGraphicIdList.Clear();
                                            gisRowTWIN.newGISrow.recordModel.SolvarixGraphicIdList.AddRange(newgfxIndices);

                                            // The new record gets its own id and value lists, so
                                            // later adds to or clears of the row's lists do not
                                            // change the lists held by the store.
                                            var newrec = new GisRecordModel()
                                            {
                                                TableName = gisRowTWIN.newGISrow.recordModel.TableName,
                                                SolvarixId = gisRowTWIN.newGISrow.recordModel.SolvarixId,
                                                SolvarixGraphicIdList = new List<int>(gisRowTWIN.newGISrow.recordModel.SolvarixGraphicIdList),
                                                SolvarixGuid = gisRowTWIN.newGISrow.recordModel.SolvarixGuid,
                                                SolvarixETag = gisRowTWIN.newGISrow.recordModel.SolvarixETag,
                                                SolvarixDeleted = gisRowTWIN.newGISrow.recordModel.SolvarixDeleted,
                                                GisRecordValueList = new List<GisRecordValueModel>(gisRowTWIN.newGISrow.recordModel.GisRecordValueList),
                                            };

                                            // Removing and then inserting at nFound keeps the
                                            // replacement at the same position in
                                            // GisDataModelList, so other entries do not move.
                                            st.GisDataModelList.RemoveAt(nFound);
                                            st.GisDataModelList.Insert(nFound, newrec);




                                            return true;


                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Reached when a guard fails or neither lookup finds a match.
            return false;

        }
    }
}
