/*
 * Construction record holding a second node index and a radius on top of the base members. Radius
 * is a plain double with no sign or range check, and it reads 0 until set.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Construction
{
    public class Circle1ConstructionModel : BaseConstructionModel
    {
        private int nodeIndex2;

        private double radius;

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

        public double Radius
        {
            get
            {
                return this.radius;
            }
            set
            {
                this.radius = value;
            }
        }
    }
}
