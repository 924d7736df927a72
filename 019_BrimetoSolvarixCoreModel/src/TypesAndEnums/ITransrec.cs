//***************************
// 
// ITransrec: works with PGbuffer
// 
//***************************
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    /// <summary>
    /// Fixed-point rotation parameters; sinrot and cosrot are scaled by 2 to the power trigshifts,
    /// so results must be shifted right by trigshifts.
    /// </summary>
    public struct ITransrec
    {
        public int ht; // clippedheight;
        public int wd; // clippedwidth;
        /// <summary>
        /// Only quarter turns are listed for rotation.
        /// </summary>
        public int rot; // rotation (90,180,270)
        public int basex; // bitmapx + bitmapwidth
        public int basey; // bitmapy + bitmapheight
        public int xoff;
        public int yoff;
        public long sinrot;
        public long cosrot;
        public int trigshifts;
    }
}
