using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model
{
    /// <summary>
    /// Result of placing a point. Fields left unset keep their defaults: no graphic, no escode, no
    /// post-adjust and an index of -1.
    /// </summary>
    public class placepointresult
    {
        //the index into the gfx list of the newly created gfx point or -1 if none
        public int GFXindex { get => index; set => index = value; }
        public graphics GFXitem { get; set; } = null;
        public bool PostAdjust { get; set; } = false;
        public escode Escode { get; set; } = null;
        /// <summary>
        /// Backing field for GFXindex. It starts at -1, so a result where no gfx point was created
        /// reads as -1 without any assignment.
        /// </summary>
        private int index = -1;

    }
}
