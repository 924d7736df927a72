using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;


namespace Brimeto.Solvarix.Core.Model.Nodes
{


    /// <summary>
    /// Point placed on the line through two earlier points, offset along it by extend; unset bases
    /// stay -1.
    /// </summary>
    public class extendnode : basenode
    {
        public int base1 = -1;
        public int base2 = -1;
        public double extend;
        public bool slope;

        public extendnode()
        {
        }


        public extendnode(int b1, int b2, double Extend, bool Slope)
        {
            base1 = b1;
            base2 = b2;
            extend = Extend;
            slope = Slope;
        }


        public override PointType CurrentPointType
        {
            // Reported as Horizontal, not as a separate extension kind.
            get { return PointType.Horizontal; }
        }


        /// <summary>
        ///     will be called for all nodes until false returned, for nodes which return true
        ///     graph will also call listing for all children
        /// </summary>
        /// <returns>
        ///     true if the index is a required node
        /// </returns>
        public override bool childof(int index)
        {
            // Guards against an unset base of -1 matching a query for -1.
            if (index >= 0)
            {
                if (index == base1)
                {
                    return true;
                }
                if (index == base2)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        ///     returns squence of nodes required
        /// </summary>
        public override List<int> RequiredNodes
        {
            get
            {
                // Capacity 2 covers both bases; negative bases are left out, so the list may be
                // shorter or empty.
                List<int> required = new List<int>(2);
                if (base1 >= 0)
                {
                    required.Add(base1);
                }
                if (base2 >= 0)
                {
                    required.Add(base2);
                }
                return required;
            }
        }
    }
}
