/*
 * Carries a navigation result: a graphics value, a perpendicular coord, a chain, horizontal and
 * vertical offsets, and a list of chain waypoints. Every member is a plain get/set pair with no
 * checks, so numbers never set read 0 and flags read false.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Core.Model.Storage;

namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class NavigateLineReturnResult
    {
        private graphics graphics;
        private coord perpendicular;
        private bool hasChain;
        private double chain;
        private double horizontalOffset;
        private bool hasVerticalOffset;
        private double verticalOffset;
        private List<coord> chainWaypoints;



        public graphics Graphics
        {
            get => graphics;
            set => graphics = value;
        }

        public coord Perpendicular
        {
            get => perpendicular;
            set => perpendicular = value;
        }

        /// <summary>
        /// HasChain is a separate flag, and nothing here ties it to Chain, so Chain reads 0 both
        /// when it is truly zero and when it was never set; test HasChain to tell them apart.
        /// </summary>
        public bool HasChain
        {
            get => hasChain;
            set => hasChain = value;
        }

        public double Chain
        {
            get => chain;
            set => chain = value;
        }

        public double HorizontalOffset
        {
            get => horizontalOffset;
            set => horizontalOffset = value;
        }

        /// <summary>
        /// Paired with VerticalOffset the same way HasChain is paired with Chain; setting one does
        /// not change the other.
        /// </summary>
        public bool HasVerticalOffset
        {
            get => hasVerticalOffset;
            set => hasVerticalOffset = value;
        }

        public double VerticalOffset
        {
            get => verticalOffset;
            set => verticalOffset = value;
        }

        /// <summary>
        /// Starts null, and the setter keeps the caller's list reference rather than a copy.
        /// </summary>
        public List<coord> ChainWaypoints
        {
            get => chainWaypoints;
            set => chainWaypoints = value;
        }
    }
}
