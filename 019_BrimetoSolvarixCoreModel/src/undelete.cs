/*
 * Keeps a bounded stack of deleted-item bundles so the most recent deletion can be restored.
 * AddMixedBag copies lists of node records, graphic indices and GIS row records into an
 * undeleteobject and pushes it, dropping the oldest entries to stay within listlimit.
 * UndeleteLastItem pops the newest bundle and passes it to the store's REA_ManagedUndelete. It
 * then uses the returned lastgood indices to rewind the store's render counters and asks the
 * interface to redraw. The list is static, so every caller shares one history.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;



namespace Brimeto.Solvarix.Core.Model
{
    public class undeleteobject
    {
        public List<undeleteNoderecord> Nodes = new List<undeleteNoderecord>();
        public List<int> GfxIndices = new List<int>();
        public List<undeleteGISrecord> GISrecords = new List<undeleteGISrecord>();

        /// <summary>
        /// Copies the items into its own lists, so later changes to the caller's lists do not
        /// affect the bundle; the records themselves are shared. A null argument throws when
        /// foreach runs.
        /// </summary>
        public undeleteobject(List<undeleteNoderecord> nodes, List<int> GFX, List<undeleteGISrecord> GIS)
        {
            foreach (undeleteNoderecord n in nodes)
                Nodes.Add(n);
            foreach (int i in GFX)
                GfxIndices.Add(i);
            foreach (undeleteGISrecord g in GIS)
                GISrecords.Add(g);
        }

        /// <summary>
        /// A linear scan for the smallest NodeIndex, returning -1 when there are no nodes; for
        /// example, indices 7, 3, 9 give 3.
        /// </summary>
        public int getearliestnode // get lowest numbered node index from undeleteobject
        {
            get
            {
                if (Nodes.Count > 0)
                {
                    int result = Nodes[0].NodeIndex;

                    foreach (undeleteNoderecord n in this.Nodes)
                        if (n.NodeIndex < result) result = n.NodeIndex;
                    return result;
                }
                else return -1;
            }
        }

        public int getearliestgfx // get lowest numbered GFX index from undeleteobject
        {
            get
            {
                if (GfxIndices.Count > 0)
                {
                    int result = GfxIndices[0];
                    foreach (int i in this.GfxIndices)
                        if (i < result) result = i;
                    return result;
                }
                else return -1;
            }
        }


    }

    public class undeleteNoderecord : IComparable
    {
        public int NodeIndex = -1;
        public int PDRindex = -1;
        public pointdatarec PDR = new pointdatarec();

        public undeleteNoderecord(int nodeindex)
        {
            this.NodeIndex = nodeindex;
            this.PDRindex = -1;
        }

        /// <summary>
        /// When pdr is null, PDR stays a fresh pointdatarec and PDRindex stays -1.
        /// </summary>
        public undeleteNoderecord(int nodeindex, int pdrindex, pointdatarec pdr)
        {
            this.NodeIndex = nodeindex;
            if (pdr != null)
            {
                this.PDR.copyfrom(pdr);
                this.PDRindex = pdrindex;
            }
        }

        // used when sorting lists of nodes
        public int CompareTo(object obj)
        {
            // Orders by NodeIndex alone, ascending; any other object, null included, throws
            // ArgumentException.
            if (!(obj is undeleteNoderecord))
            {
                throw new ArgumentException("object is not a verifyobject!!!");
            }
            undeleteNoderecord node = (undeleteNoderecord)obj;
            return this.NodeIndex.CompareTo(node.NodeIndex);
        }

    }

    public class undeleteGISrecord
    {
        public bool UseRow = false;
        public string TableName = "";
        public int RowIndex = -1;
        public List<object> RowContent = new List<object>();
        public string GfxIDs = "";
        public List<int> GfxIndices = new List<int>();

        /// <summary>
        /// Sets UseRow and copies the row values, while GfxIDs and GfxIndices keep their empty
        /// defaults.
        /// </summary>
        public undeleteGISrecord(string tablename, int rowindex, List<object> rowcontent)
        {
            this.UseRow = true;
            this.TableName = tablename;
            this.RowIndex = rowindex;
            foreach (object o in rowcontent)
                this.RowContent.Add(o);
        }
    }

    public class undelete
    {
        private static List<undeleteobject> undeleteList = new List<undeleteobject>(100);

        public static int listlimit = 100;

        public static void clear()
        {
            undeleteList.Clear();
        }

        public static int Count { get { return undeleteList.Count; } }

        private static void trimToLimit()
        {
            // Removes the oldest entries from the front until there is room for one more, so the
            // count is at most listlimit after an Add; with a limit of 100 and 100 entries, one is
            // removed. A listlimit of 0 or less empties the list, and the Add that follows still
            // leaves one entry.
            while (undeleteList.Count > 0 && undeleteList.Count >= listlimit)
                undeleteList.RemoveAt(0);
        }

        public static void AddMixedBag(List<undeleteNoderecord> nodes, List<int> gfxIndices, List<undeleteGISrecord> gis)
        {
            undeleteobject deleteitem = new undeleteobject(nodes, gfxIndices, gis);
            // Trimming before adding means the new bundle itself is never dropped.
            trimToLimit();
            undeleteList.Add(deleteitem);
        }

        public static undeleteobject RetrieveItem()
        {
            // Returns null when the list is empty; otherwise pops the newest bundle, last in first
            // out.
            if ((undeleteList.Count == 0) ? true : false) return null;
            undeleteobject u = (undeleteobject)undeleteList[undeleteList.Count - 1];
            undeleteList.RemoveAt(undeleteList.Count - 1);
            return u;
        }

        public static void UndeleteLastItem(ISolvarix intface, IStore store)
        {
            // Returning early here keeps RetrieveItem's null from being passed to the store.
            if (undeleteList.Count == 0) return;
            lastgood last = store.REA_ManagedUndelete(undelete.RetrieveItem());
            // Sets the counter one below the returned index, so gfxindex 12 gives 11. A negative
            // index, meaning none came back, uses the current count minus one instead.
            store.lastgfxrendered = (last.gfxindex >= 0) ? last.gfxindex - 1 : store.GraphicCount - 1;
            store.LastNodeRendered = (last.nodeindex >= 0) ? last.nodeindex - 1 : store.NodeCount - 1;
            intface.RedrawMap((RedrawMapMode)0);
        }
    }

    /// <summary>
    /// Reports the result of a managed undelete; the -1 defaults mean no index was returned.
    /// </summary>
    public class lastgood
    {
        public bool haderror = false;
        public int nodeindex = -1;
        public int gfxindex = -1;
        public lastgood() { }
        public lastgood(int n, int g) { this.nodeindex = n; this.gfxindex = g; }
    }
}
