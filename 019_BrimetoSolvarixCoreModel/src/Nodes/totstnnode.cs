/*
 * Models a total-station node as a set of numeric observation fields plus an index of the one node
 * it depends on. A verify variant carries the same data and differs only in the point type it
 * reports.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Nodes
{
    public class totstnnode : basenode
    {
        public double staffht;

        public double v = 90.0;

        public double h;

        public double d;

        public double lr;

        public double fb;

        /// <summary>
        /// -1 means unset; childof and RequiredNodes both treat any negative value as having no
        /// parent.
        /// </summary>
        public int inst_nodeindex = -1;

        public int obex_ind;

        public totstnnode()
        {
        }

        /// <summary>
        /// Copies all eight fields from the given node.
        /// </summary>
        public totstnnode(totstnnode clone)
        {
            inst_nodeindex = clone.inst_nodeindex;
            obex_ind = clone.obex_ind;
            staffht = clone.staffht;
            v = clone.v;
            h = clone.h;
            d = clone.d;
            lr = clone.lr;
            fb = clone.fb;
        }

        public override PointType CurrentPointType => PointType.TotalStation;

        public override bool childof(int index)
        {
            if (index < 0)
            {
                return false;
            }
            // A negative index is rejected first so that an unset inst_nodeindex of -1 never
            // matches -1.
            return index == inst_nodeindex;
        }

        public override List<int> RequiredNodes
        {
            get
            {
                if (inst_nodeindex < 0)
                {
                    return new List<int>(0);
                }
                // Returns a one-element list when a parent index is set, otherwise an empty list.
                return new List<int>(1) { inst_nodeindex };
            }
        }
    }

    public class verifytotstnnode : totstnnode
    {
        public verifytotstnnode()
        {
        }

        /// <summary>
        /// Copies the same eight fields as the totstnnode copy constructor, so a new field must be
        /// added in both places.
        /// </summary>
        public verifytotstnnode(totstnnode tsnode)
        {
            inst_nodeindex = tsnode.inst_nodeindex;
            staffht = tsnode.staffht;
            obex_ind = tsnode.obex_ind;
            v = tsnode.v;
            h = tsnode.h;
            d = tsnode.d;
            lr = tsnode.lr;
            fb = tsnode.fb;
        }

        public override PointType CurrentPointType => PointType.VerifyTotalStaion;
    }
}
