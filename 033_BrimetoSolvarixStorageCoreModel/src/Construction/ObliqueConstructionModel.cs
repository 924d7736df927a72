/*
 * Adds an angle to every member of NormalConstructionModel; it is a plain double, 0 until set and
 * never checked.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Construction
{
    public class ObliqueConstructionModel : NormalConstructionModel
    {
        private double angle;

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
    }
}
