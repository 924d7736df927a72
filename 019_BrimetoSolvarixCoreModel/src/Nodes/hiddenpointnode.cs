using Brimeto.Solvarix.Storage.Core.Types;
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.Nodes {
    /// <summary>
    /// A point derived from up to four base points given by node index. An index of -1 means that
    /// slot is unused.
    /// </summary>
    public class hiddenpointnode : basenode {
        /// How far to extend the line if necessary.
        public double Extend;
        /// Distance from A to B.
        public double Dist12;
        /// Distance from B to C.
        public double Dist23;
        /// Distance from C to D.
        public double Dist34;


        public int inst_nodeindex = -1;


        /// Which type of hidden point:
        public int Mode = -1;

        /// Index of Base point 1
        public int Base1 = -1;

        /// Index of Base point 2
        public int Base2 = -1;

        /// Index of Base point 3
        public int Base3 = -1;

        /// Index of Base point 4
        public int Base4 = -1;

        public hiddenpointnode() { }

        public hiddenpointnode(int inst_nodeindex, int mode, int b1, int b2, int b3, int b4, double extend, double d12,
            double d23, double d34) {
            this.inst_nodeindex = inst_nodeindex;
            Mode = mode;
            Base1 = b1;
            Base2 = b2;
            Base3 = b3;
            Base4 = b4;
            Extend = extend;
            Dist12 = d12;
            Dist23 = d23;
            Dist34 = d34;
        }

        /// <summary>Type of node</summary>
        public override PointType CurrentPointType => PointType.HiddenPoint;

        ///<summary>Does this node directly reference the indexed node?</summary>
        public override bool childof(int index) {
            // Negative indexes mark empty slots, so they must never match an unused Base value of
            // -1.
            if (index < 0) {
                return false;
            }

            return
                (index == Base1) ||
                (index == Base2) ||
                (index == Base3) ||
                (index == Base4);
        }

        /// <summary>A list of indexes of nodes 'above' this one</summary>
        public override List<int> RequiredNodes {
            get {
                // Max 4
                List<int> retlist = new List<int>(4);

                if (Base1 >= 0) {
                    retlist.Add(Base1);
                }

                if (Base2 >= 0) {
                    retlist.Add(Base2);
                }

                if (Base3 >= 0) {
                    retlist.Add(Base3);
                }

                if (Base4 >= 0) {
                    retlist.Add(Base4);
                }

                return retlist;
            }
        }
    }
}
