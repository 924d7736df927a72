/*
 * Construction record with two extra node indices, an offset, a sense count and a mid-point flag
 * on top of the base members. ObliqueConstructionModel derives from it, so any change here also
 * changes that type. Each property stores exactly what is set, with no checks.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Construction
{
    public class NormalConstructionModel : BaseConstructionModel
    {
        private int nodeIndex2;

        private int nodeIndex3;
        private double offset;

        private int senseCount;

        /// <summary>
        /// False by default; nothing in this class relates it to the node indices or the offset.
        /// </summary>
        private bool midPoint;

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

        public bool MidPoint
        {
            get
            {
                return this.midPoint;
            }
            set
            {
                this.midPoint = value;
            }
        }
    }
}
