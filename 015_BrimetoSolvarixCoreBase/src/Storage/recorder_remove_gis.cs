/*
 * Records the removal of a GIS row so that it can be written to a survey stream, read back and
 * replayed against a store. The reading constructor and SaveItem must stay in step: after the base
 * fields they read or write an integer index, then a compact_GISrow. Replay rebuilds the row's
 * graphic id list from the store, finds the matching record model by guid and ids, and deletes it
 * from the store's GIS data model list.
 */
using System;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class recorder_remove_gis : recorderitem
    {
        /// <summary>
        /// Builds an item from in-memory data. The index also goes into the fixed description text,
        /// so an index of 3 gives "Remove gis:3".
        /// </summary>
        public recorder_remove_gis(object theData, int indexVal)
        {
            itemtype = recorderitemtype.gis_remove;
            thedata = theData;
            indexval = indexVal;
            description = "Remove gis:" + indexval.ToString();

        }


        /// <summary>
        /// Reads in the same order that SaveItem writes: base fields, then the index, then the row.
        /// </summary>
        public recorder_remove_gis(surveyreader sr) : base(sr)
        {
            itemtype = recorderitemtype.gis_remove;
            indexval = sr.ReadInteger();
            thedata = new compact_GISrow(sr);

        }



        public override string Description
        {
            get
            {
                // Treats thedata as a list of values and falls back to base.Description if a cast
                // throws. For example, values "Pipes", 12, null, "A" with index 5 give "REmove GIS
                // Pipes:  [5] 12, A, ".
                if (thedata != null)
                    try
                    {
                        string returnstring = "REmove GIS ";
                        List<object> values = (List<object>)thedata;
                        bool first = true;
                        foreach (object o in values)
                            if (o != null)
                            {
                                if (first)
                                    returnstring = returnstring + (string)o + ": " + " [" + indexval.ToString() + "] ";
                                else
                                    returnstring = returnstring + o.ToString() + ", ";
                                first = false;

                            }

                        return returnstring;
                    }
                    catch { }

                return base.Description;

            }

        }

        public override void SaveItem(surveywriter sw)
        {
            // Base data must come first so the reading constructor can consume it before the index
            // and the row.
            base.SaveItem(sw);

            sw.Write(indexval);
            ((compact_GISrow)thedata).Write(sw);

        }

        public override bool Replay(Core.Model.Interfaces.ISolvarix pm, store st)
        {

            bool doDiag = Constants.ReplayDiag;

            // A value of -1 means no matching record has been found yet.
            int nFound = -1;


            if (doDiag)
            {
                string st2 = "**recorder_remove_gis --HANDLED--";
                tempdiag(st2);
            }

            // Every nested check must pass for a removal. Otherwise Replay returns false and
            // leaves the store unchanged.
            object theData = thedata;
            if (theData != null)
            {

                compact_GISrow gisRow = (compact_GISrow)thedata;

                if (gisRow.tablename != "")
                {

                    // A row with no corrected graphic indices is still handled when its table is
                    // reported as non-spatial.
                    List<int> gfxIndices = gisRow.CorrectedGFXindices(st);

                    if ((gfxIndices.Count > 0) || IsNonSpatialTable(st, gisRow.tablename))
                    {


                        if (gisRow.list.Count > 1)
                        {
                            if (gisRow.recordModel != null)
                            {
                                if ((st.GisDataModelList != null) && (pm.GisMain != null))
                                {
                                    // Overwrites the record model's ids in place with the
                                    // corrected ones before the lookup, so the search uses the
                                    // store's current numbering.
                                    gisRow.recordModel.SolvarixGraphicIdList.Clear();
                                    gisRow.recordModel.SolvarixGraphicIdList.AddRange(gfxIndices);

                                    nFound = FindGisRecordModel(st, gisRow.SolvarixGuid, gisRow.recordModel.SolvarixGraphicIdList);
                                    if (nFound >= 0)
                                    {
                                        // Removing by position shifts later entries of
                                        // GisDataModelList down by one.
                                        st.GisDataModelList.RemoveAt(nFound);

                                        return true;

                                    }
                                }
                            }
                        }
                    }
                }
            }

            return false;

        }
        /// <summary>
        /// Returns the position of the first row whose column count equals list.Count, whose column
        /// 1 text equals gfxindexstring, and whose columns from 3 onward match list. Columns 0 and
        /// 2 are not compared, and the result is -1 when no row matches.
        /// </summary>
        protected int FindDataRowIndex(System.Data.DataTable dt, List<object> list, string gfxindexstring)
        {

            int ret = -1;
            int index = 0;
            foreach (System.Data.DataRow rw in dt.Rows)
            {

                // Once ret is set, later rows are skipped, but index keeps counting.
                if (rw.ItemArray.Length == (list.Count))
                    if (ret < 0)
                        if (rw.ItemArray[1].ToString().CompareTo(gfxindexstring) == 0)
                        {
                            bool isEqual = true;
                            for (int c = 3; c < rw.ItemArray.Length; c++)
                            {
                                try
                                {
                                    if (isEqual)
                                    {
                                        // Null and DBNull both count as no value. Two values match
                                        // when both lack a value or when their ToString texts are
                                        // equal, so 3 and "3" match.
                                        bool itemHasValue = (rw.ItemArray[c] != null) && (rw.ItemArray[c] != System.DBNull.Value);
                                        bool listHasValue = (list[c] != null) && (list[c] != System.DBNull.Value);

                                        if (itemHasValue != listHasValue)
                                            isEqual = false;

                                        if (isEqual)
                                        {
                                            if ((rw.ItemArray[c] != null) && (list[c] != null))
                                            {
                                                string st1 = rw.ItemArray[c].ToString();
                                                string st2 = list[c].ToString();

                                                if (st1.CompareTo(st2) != 0)
                                                    isEqual = false;


                                            }
                                        }

                                    }


                                }
                                catch (Exception)
                                {
                                    // Any exception during a comparison marks the row as unequal
                                    // instead of ending the search.
                                    isEqual = false;
                                }




                            }

                            if (isEqual)
                            {

                                ret = index;

                            }


                        }



                index++;
            }
            return ret;
        }
    }
}
