using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;


namespace Brimeto.Solvarix.Core.Model.Nodes
{


    /// <summary>
    /// Chainage and offset point; base1 and base2 are the only indices it depends on, and measure
    /// adds no dependency.
    /// </summary>
    public class chainnode : basenode
    {
        public int base1 = -1;
        public int base2 = -1;
        public double dist1;
        public double dist2;
        public bool lefthandside;
        public double measure;

        public chainnode()
        {
        }


        /// <summary>
        /// Parameter order pairs each base with its distance, and the chainage measure comes last.
        /// </summary>
        public chainnode(int b1, double d1, int b2, double d2, bool lhs, double meas)
        {
            lefthandside = lhs;
            dist1 = d1;
            base1 = b1;
            dist2 = d2;
            base2 = b2;
            measure = meas;
        }


        public override PointType CurrentPointType
        {
            get { return PointType.Chainage; }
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
            // A query for -1 returns false even when a base is unset.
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
                // At most two entries, base1 before base2, and any negative base is omitted.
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
