/*
 * Pairs a perpendicular coord with a chainoffset through plain get/set properties; the chainoffset
 * is null until set, and its isvalid field reports validity.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class NavigateStakeoutLineReturnResult
    {
        private coord perpendicular;
        private chainoffset chainoffset;



        public coord Perpendicular
        {
            get => perpendicular;
            set => perpendicular = value;
        }

        public chainoffset Chainoffset
        {
            get => chainoffset;
            set => chainoffset = value;
        }
    }
}
