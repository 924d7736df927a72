/*
 * Bundles a ringstatus with two ints, ring1 and ring2, all set by the constructor.
 */
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Tools
{
    public class geometrylogicalobject
    {
        public ringstatus status;
        /// <summary>
        /// The -1 defaults never survive construction.
        /// </summary>
        public int ring1 = -1, ring2 = -1;

        public geometrylogicalobject(ringstatus status, int ring1, int ring2)
        {
            this.status = status;
            this.ring1 = ring1;
            this.ring2 = ring2;
        }
    }
}
