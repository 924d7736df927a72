/*
 * Holds seven coord values: a start coordinate, the start and end of a stakeout line, and start
 * and end points for a left and a right tolerance line, each behind a plain get/set property with
 * no validation. Nothing here derives the tolerance points from the line or checks that they
 * agree, so callers set all of them.
 */
namespace Brimeto.Solvarix.Core.Model.TypesAndEnums
{
    public class StakeoutLineDefinition
    {
        /// <summary>
        /// Kept apart from StakeoutLineStart; the class does not require the two to be equal.
        /// </summary>
        private coord startCoordinate;
        private coord stakeoutLineStart;
        private coord stakeoutLineEnd;
        private coord stakeoutLineToleranceLeftStart;
        private coord stakeoutLineToleranceLeftEnd;
        private coord stakeoutLineToleranceRightStart;
        private coord stakeoutLineToleranceRightEnd;



        public coord StartCoordinate
        {
            get => startCoordinate;
            set => startCoordinate = value;
        }

        public coord StakeoutLineStart
        {
            get => stakeoutLineStart;
            set => stakeoutLineStart = value;
        }

        public coord StakeoutLineEnd
        {
            get => stakeoutLineEnd;
            set => stakeoutLineEnd = value;
        }

        /// <summary>
        /// Each tolerance line is given as a start/end pair, in the same way as StakeoutLineStart
        /// and StakeoutLineEnd.
        /// </summary>
        public coord StakeoutLineToleranceLeftStart
        {
            get => stakeoutLineToleranceLeftStart;
            set => stakeoutLineToleranceLeftStart = value;
        }

        public coord StakeoutLineToleranceLeftEnd
        {
            get => stakeoutLineToleranceLeftEnd;
            set => stakeoutLineToleranceLeftEnd = value;
        }

        public coord StakeoutLineToleranceRightStart
        {
            get => stakeoutLineToleranceRightStart;
            set => stakeoutLineToleranceRightStart = value;
        }

        public coord StakeoutLineToleranceRightEnd
        {
            get => stakeoutLineToleranceRightEnd;
            set => stakeoutLineToleranceRightEnd = value;
        }
    }
}
