/*
 * Carries a chain, offset and vertical offset with a validity flag; the boolean constructor zeroes
 * all three values, and the three-value constructor always sets IsValid.
 */
using System;

namespace Brimeto.Solvarix.Mathematics.Model
{
    public class ChainOffset
    {
        public Double Chain { get; set; }
        public Double Offset { get; set; }
        public Double VerticalOffset { get; set; }
        public Boolean HasVerticalOffset { get; set; }

        public Boolean IsValid { get; set; } = false;

        public ChainOffset(Boolean valid)
        { Chain = 0; Offset = 0; VerticalOffset = 0; IsValid = valid; }

        /// <summary>
        /// HasVerticalOffset stays false here even when voffset is nonzero.
        /// </summary>
        public ChainOffset(Double chain, Double offset, Double voffset)
        { Chain = chain; Offset = offset; VerticalOffset = voffset; IsValid = true; }
    }
}
