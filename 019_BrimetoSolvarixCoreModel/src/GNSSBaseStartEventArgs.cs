/*
 * Event data for starting a GNSS base, carrying its position, index, reference antenna height and
 * correction mode.
 */
using System;

using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    public class GNSSBaseStartEventArgs : EventArgs // base start
    {
        public bool valid = false;
        public int baseindex = -1;
        public earthcoord baseEC = new earthcoord();
        public coord baseC = new coord();
        public double refantht = 0.0;
        public streamtype correctionMode = streamtype.eInternalRTK_UHF;
        /// <summary>
        /// Leaves valid false and every field at its default, which marks the args as empty.
        /// </summary>
        public GNSSBaseStartEventArgs()  
        {}
        public GNSSBaseStartEventArgs(earthcoord ec, coord c, int index, double ref_antht, streamtype corr_mode) 
        {
            valid = true;
            // Fills its own baseC and baseEC through copyfrom instead of keeping the caller's
            // references.
            baseC.copyfrom(c);
            refantht = ref_antht;
            correctionMode = corr_mode;
            baseindex = index;
            baseEC.copyfrom(ec);
        }
    }
}
