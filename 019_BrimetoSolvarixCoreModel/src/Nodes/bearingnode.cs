using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Types;


namespace Brimeto.Solvarix.Core.Model.Nodes
{


    /// <summary>
    /// Bearing and distance point taken from a single earlier point base1.
    /// </summary>
    public class bearingnode : basenode
    {
        public int base1 = -1;
        public double dist1;
        public double azimuth1;
        /// <summary>
        /// Defaults to 90, so a node built without arguments has a vertical angle of 90.
        /// </summary>
        public double vang1 = 90;
        public double instrHt;

        public bearingnode()
        {
        }


        public bearingnode(int b, double d, double a, double v,double instht)
        {
            base1 = b;
            dist1 = d;
            azimuth1 = a;
            vang1 = v;
            instrHt = instht;
        }


        public override PointType CurrentPointType
        {
            get { return PointType.Bearing; }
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
            // Negative indices are rejected first, so an unset base1 of -1 matches nothing.
            if (index < 0)
            {
                return false;
            }
            return index == base1;
        }

        /// <summary>
        ///     returns squence of nodes required
        /// </summary>
        public override List<int> RequiredNodes
        {
            get
            {
                // An unset base gives an empty list rather than one holding -1.
                if (base1 < 0)
                {
                    return new List<int>(0);
                }
                return new List<int>(1) {base1};
            }
        }
    }
}
