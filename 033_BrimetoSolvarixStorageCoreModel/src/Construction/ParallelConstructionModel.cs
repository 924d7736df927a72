/*
 * Construction record with the same node indices, offset and sense count as
 * NormalConstructionModel but no mid-point flag. It derives straight from the base class, not from
 * NormalConstructionModel, so code testing for that type does not match it.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Construction
{
    public class ParallelConstructionModel : BaseConstructionModel
    {
        private int nodeIndex2;

        private int nodeIndex3;
        /// <summary>
        /// The offset has no sign check, so a negative value is stored as is.
        /// </summary>
        private double offset;

        private int senseCount;
        public int NodeIndex2
        {
            get
            {
                return this.nodeIndex2;
            }
            set
            {
                this.nodeIndex2 = value;
            }
        }

        public int NodeIndex3
        {
            get
            {
                return this.nodeIndex3;
            }
            set
            {
                this.nodeIndex3 = value;
            }
        }

        public double Offset
        {
            get
            {
                return this.offset;
            }
            set
            {
                this.offset = value;
            }
        }

        public int SenseCount
        {
            get
            {
                return this.senseCount;
            }
            set
            {
                this.senseCount = value;
            }
        }
    }
}
