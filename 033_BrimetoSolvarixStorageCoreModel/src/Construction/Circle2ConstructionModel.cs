/*
 * Extends Circle1ConstructionModel with a sense count, so it carries both node indices, the radius
 * and this count.
 */
namespace Brimeto.Solvarix.Storage.Core.Model.Construction
{
    public class Circle2ConstructionModel : Circle1ConstructionModel
    {
        private int senseCount;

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
