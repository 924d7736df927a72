/*
 * Bundles the double leftsortvalue with the int fields partindex and startcoordindex.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Tools
{
    public class leftsortobject
    {
        /// <summary>
        /// These -1 defaults never survive construction, because the only constructor assigns all
        /// three fields.
        /// </summary>
        public double leftsortvalue = -1.0;
        public int partindex = -1;
        public int startcoordindex = -1;
        public leftsortobject(double leftsortvalue, int partindex, int startcoordindex)
        {
            this.leftsortvalue = leftsortvalue;
            this.partindex = partindex;
            this.startcoordindex = startcoordindex;
        }
    }
}
