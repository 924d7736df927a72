/*
 * A symbol element with an added Radius. The radius starts at 0.0 and is not checked, so negative
 * values are accepted.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Symbol
{
    public class SymbolCircleElementModel : SymbolElementModel
    {
        private double RadiusField;

        public double Radius
        {
            get
            {
                return this.RadiusField;
            }
            set
            {
                this.RadiusField = value;
            }
        }
    }
}
