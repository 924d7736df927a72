/*
 * Bearing construction record that adds an angle and a third node index to the base members, with
 * no second node index. Its values are stored unchecked as set and default to 0.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Construction
{
    public class BearingConstructionModel : BaseConstructionModel
    {
        private double angle;

        private int nodeIndex3;

        public double Angle
        {
            get
            {
                return this.angle;
            }
            set
            {
                this.angle = value;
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
