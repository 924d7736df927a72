/*
 * Construction record with second and third node indices besides the base first index, and no
 * numeric measurement of its own. Both indices are unchecked ints that read 0 until set.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Construction
{
    public class Circle3ConstructionModel : BaseConstructionModel
    {
        private int nodeIndex2;

        private int nodeIndex3;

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
    }
}
