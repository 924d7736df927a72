/*
 * Circle graphic record that adds a single radius to the shared base fields and is tagged
 * GraphCircle by its constructor.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class CircleGraphicModel : BaseGraphicModel
    {
        #region Fields
        private double fRadius;
        #endregion

        #region Properties
        /// <summary>
        /// Plain stored value with no range check, so a zero or negative radius is kept as given.
        /// </summary>
        public double Radius
        {
            get
            {
                return fRadius;
            }
            set
            {
                fRadius = value;
            }
        }

        #endregion

        #region Ctor

        public CircleGraphicModel()
        {
            Id = GraphicType.GraphCircle;
        }

        #endregion
    }
}
