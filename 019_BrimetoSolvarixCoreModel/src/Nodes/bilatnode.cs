using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;


namespace Brimeto.Solvarix.Core.Model.Nodes
{


    /// <summary>
    /// Point fixed by distances from two earlier points; base1 and base2 hold point indices, and -1
    /// means unset.
    /// </summary>
    public class bilatnode : basenode
    {
        public int base1 = -1;
        public double dist1;
        public int base2 = -1;
        public double dist2;
        public bool lefthandside;

        public bilatnode()
        {
        }


        /// <summary>
        /// Arguments arrive in pairs, each base index followed by its distance, so d1 belongs to b1
        /// and d2 to b2.
        /// </summary>
        public bilatnode(int b1, double d1, int b2, double d2, bool lhs)
        {
            lefthandside = lhs;
            dist1 = d1;
            base1 = b1;
            dist2 = d2;
            base2 = b2;
        }


        public override PointType CurrentPointType
        {
            get { return PointType.Distance; }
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
            // Negative indices never match, so an unset base of -1 is not reported as a parent of
            // a query for -1.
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
                List<int> required = new List<int>(2);
                // Unset bases are skipped, so the list holds zero to two indices in the order
                // base1, base2.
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
