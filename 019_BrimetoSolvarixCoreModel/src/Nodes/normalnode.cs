using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Nodes
{

    /// <summary>
    /// Perpendicular foot point defined by a line through base1 and base2 and a reference point
    /// refrnce; each is an index, and -1 means unset.
    /// </summary>
    public class normalnode : basenode
    {
        public int base1 = -1;
        public int base2 = -1;
        public int refrnce = -1;

        public normalnode()
        {
        }


        public normalnode(int b1, int b2, int refr)
        {
            base1 = b1;
            base2 = b2;
            refrnce = refr;
        }


        public override PointType CurrentPointType
        {
            get { return PointType.Normal; }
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
            if (index >= 0)
            {
                // Any of the three indices makes this node depend on the queried one.
                if ((index == base1) || (index == base2) || (index == refrnce))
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
                // Order is base1, base2, refrnce, with unset entries dropped, so positions in the
                // list do not identify the role of each index.
                List<int> required = new List<int>(3);
                if (base1 >= 0)
                {
                    required.Add(base1);
                }
                if (base2 >= 0)
                {
                    required.Add(base2);
                }
                if (refrnce >= 0)
                {
                    required.Add(refrnce);
                }
                return required;
            }
        }
    }


    /// <summary>
    ///     temporary class used during evaluation of a normalnode
    /// </summary>
    public class NormalNode
    {
        public normalnode normal;
        public int index;
        public coord cOld, cNew;


        #region Constructors

        /// <summary>
        /// The node and both coordinates are copied, so later edits to the passed objects do not
        /// reach this record.
        /// </summary>
        public NormalNode(normalnode node, coord ccOld, coord ccNew)
        {
            normal = new normalnode(node.base1, node.base2, node.refrnce);
            cOld = new coord(ccOld);
            cNew = new coord(ccNew);
            // -1 marks that no index has been assigned yet.
            index = -1;
        }

        #endregion
    }
}
