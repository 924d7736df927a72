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

        public GFXselEventArgs(GFXselfunc functID, int gfxID)
        {
            FunctionID = functID;
            GFXindex = gfxID;
        }
    }
}
