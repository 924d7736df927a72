using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Tools
{
    /// <summary>
    /// A node placed at an intersection of two constructions (con1, con2); it depends on the
    /// nodes the constructions are made from and follows them when they move.
    /// </summary>
    public class constructnode : basenode
    {
        public ConstructRec.ConstructRec con1;
        public ConstructRec.ConstructRec con2;

        public constructnode()
        {
        }

        public constructnode(ConstructRec.ConstructRec c1, ConstructRec.ConstructRec c2)
        {
            con1 = c1;
            con2 = c2;
        }

        public override PointType CurrentPointType
        {
            get { return PointType.Construct; }
        }

        public override List<int> RequiredNodes
        {
            get
            {
                var required = new List<int>();
                if (con1 != null) required.AddRange(con1.RequiredNodes);
                if (con2 != null)
                {
                    foreach (int i in con2.RequiredNodes)
                        if (!required.Contains(i)) required.Add(i);
                }
                return required;
            }
        }

        public override bool childof(int index)
        {
            if (index < 0) return false;
            return RequiredNodes.Contains(index);
        }

        /// <summary>
        /// The intersection of the two constructions (made again from the current node
        /// coordinates) nearest to where the node stands; the stored coordinate when they no longer
        /// meet.
        /// </summary>
        public override coord recalculate(IStore st)
        {
            coord current = st.coordAtIndex(common_index);
            if (con1 == null || con2 == null)
                return current;
            con1.Refresh(st);
            con2.Refresh(st);
            List<coord> cuts = con1.Intersections(con2);
            if (cuts.Count == 0)
                return current;
            coord best = cuts[0];
            double bestd = double.MaxValue;
            foreach (coord c in cuts)
            {
                double dx = c.x - current.x, dy = c.y - current.y;
                double d = dx * dx + dy * dy;
                if (d < bestd)
                {
                    bestd = d;
                    best = c;
                }
            }
            best.z = current.z;
            best.type = current.type;
            return best;
        }
    }
}
