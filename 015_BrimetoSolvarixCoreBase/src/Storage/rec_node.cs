/*
 * Base record for a survey node: it holds the common index, coordinate, status flags and point
 * data, and serializes them in a fixed order. On replay it adds the node to a store and reattaches
 * its point number record. Derived reader constructors call base(sr) first, so the common fields
 * lead the stream. EnsureBaseNode and RecreatePointData map recorded base indexes onto the current
 * store and restore point data for new nodes.
 */
using System;
using System.Linq;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.StringExtension;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public class rec_node
    {
        public int commonindex = -1;

        public compact_coord c;
        public uint flags;
        public compact_pointdata pointData;

        public rec_node(int cindex, coord cc, uint statusflags, pointdatarec pd)
        {
            commonindex = cindex;
            c = new compact_coord(cc);
            flags = statusflags;
            pointData = new compact_pointdata(pd);
        }

        public rec_node(surveyreader sr)
        {
            ReadCommonData(sr);
        }

        // Type of point - used to discriminate on record replay
        public virtual PointType MyType
        {
            get { return PointType.FreeNode; }
        }

        /// <summary>
        /// The order here must match ReadCommonData: index, coordinate, flags, then point data.
        /// </summary>
        private void WriteCommonData(surveywriter pr)
        {
            pr.Write(commonindex);

            pr.WriteCompactCoord(c);

            pr.Write(flags);

            pointData.Write(pr);
        }

        protected void ReadCommonData(surveyreader sr)
        {
            commonindex = sr.ReadInteger();

            c = sr.ReadCompactCoord();

            flags = sr.ReadUInt32();

            pointData = new compact_pointdata(sr);
        }

        /// <summary>
        /// Returns the recorded index if the store still holds the recorded coordinate there.
        /// Otherwise it returns an existing node found by coordinate, or else a newly added free
        /// node. For example, if index 5 now holds another coordinate, the search runs by
        /// coordinate instead.
        /// </summary>
        public int EnsureBaseNode(int base_index,
            coord base_coord,
            store st)
        {
            var noderesidx = base_index;

            var basecoord = st.coordAtIndex(noderesidx);

            if (basecoord.IdenticalCoord(base_coord))
            {
                return noderesidx;
            }

            noderesidx = st.NodeExistsReverse(base_coord);

            if (noderesidx < 0)
            {
                noderesidx = st.Addfreenode(base_coord, false);
            }

            return noderesidx;
        }

        /// <summary>
        /// Returns the new point record's index, or -1 when the node index is negative, point data
        /// is missing, the number string is "-1", there is no point system or point numbering is
        /// inactive. A failed AddRecord returns its negative index.
        /// </summary>
        protected int RecreatePointData(int newnodeindex, store st)
        {
            var pnridx = -1;

            if (newnodeindex < 0)
            {
                return pnridx;
            }

            if (pointData == null)
            {
                return pnridx;
            }

            if (pointData.point_number_string.Equals("-1"))
            {
                return pnridx;
            }

            if (st.Pointsystem == null)
            {
                return pnridx;
            }

            if (st.Pointsystem.Currentformat == default(PtnoFormat))
            {
                st.Pointsystem = null;

                // This will destroy any existing point store!!!!
                Model.Model.Instance.ApplicationManager.pnformat = 220;
                st.Pointsystem = new pointdata();
            }

            if (!Model.Model.Instance.ApplicationManager.pointnumberactive)
            {
                return pnridx;
            }

            var pdr = new pointdatarec();

            var sugnum = st.Pointsystem.is_alphanumeric
                ? pointData.point_number_string
                : pointData.point_number.ToString();
            var numerical = pointData.point_number;

            // A number already in use is replaced by the next free one. For numeric systems only
            // its digits are parsed, and a failed parse leaves numerical at 0.
            if (!st.Pointsystem.NumberAvailable(sugnum,st.Pointsystem.is_alphanumeric))
            {
                sugnum = st.Pointsystem.getnextfreenumber(false);
                if (!st.Pointsystem.is_alphanumeric)
                {
                    long.TryParse(sugnum.RemoveNonNumeric(), out numerical);
                }
            }

            pdr.point_number_string = sugnum;

            pdr.point_number = numerical;
            pdr.putcode(pointData.point_code);
            pdr.putnote(1, pointData.note1);
            pdr.putnote(2, pointData.note2);
            pdr.putnote(3, pointData.note3);
            pdr.strings.Clear();
            foreach (var s in pointData.strings)
            {
                pdr.strings.Add(s);
            }

            var idx = st.Pointsystem.AddRecord(pdr);
            if (idx < 0)
            {
                return idx;
            }

            st.Pointsystem.AddToRange(sugnum,st.Pointsystem.is_alphanumeric);

            // associate freenode to pointdatarec
            var nods = st.WRAP.NODE_GetList(PointType.FreeNode);

            freenode fn = null;
            // The node index is used directly as a position in the FreeNode list. When it is out
            // of range, no node is linked and the record index is still returned.
            if (newnodeindex < nods.Count)
            {
                fn = (freenode)nods[newnodeindex];
            }

            if (fn == null)
            {
                return idx;
            }

            fn.pnr_index = idx;
            fn.pnr_id = (byte)Model.Model.Instance.ApplicationManager.pnformat;

            return idx;
        }

        /// <summary>
        /// Override in derived: base calls write common data
        /// </summary>
        public virtual void WriteAllData(surveywriter sw)
        {
            this.WriteCommonData(sw);
        }

        /// <summary>
        /// Adds a free node at the recorded coordinate and reattaches its point data. The result of
        /// that is not checked, so true is returned.
        /// </summary>
        public virtual bool ReplayCreate(store st)
        {
            var newnodeindex = st.Addfreenode(c.AsCoord, false);

            RecreatePointData(newnodeindex, st);

            return true;
        }
    }
}
