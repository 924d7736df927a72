using System;

namespace Brimeto.Solvarix.Core.Model
{
    public class GFXselEventArgs : EventArgs
    {
        public GFXselfunc FunctionID;
        /// <summary>
        /// Stays -1 only if the constructor is bypassed; it always overwrites this value.
        /// </summary>
        public int GFXindex = -1;
        /// <summary>
        /// For DELETE: also remove the graphic from the store, not only from the map.
        /// </summary>
        public bool DeleteCompletely;

        public GFXselEventArgs(GFXselfunc functID, int gfxID)
        {
            FunctionID = functID;
            GFXindex = gfxID;
        }
    }
}
