/*
 * Holds a GNSS observation reported as a static point; its copy constructor takes both grec and
 * common_index from the source gpsnode.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;


namespace Brimeto.Solvarix.Core.Model.Nodes
{
    public class verifygpsnode : gpsnode {

        public verifygpsnode() { }

        /// <summary>Copy ctor</summary>
        public verifygpsnode(gpsnode g) {
            common_index = g.common_index;
            grec.CopyFrom(g.grec);
        }

        /// <summary>Type of node</summary>
        public override PointType CurrentPointType => PointType.gpsstaticpoint;
    }
}
