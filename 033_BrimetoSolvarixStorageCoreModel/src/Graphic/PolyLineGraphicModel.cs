/*
 * Poly-polyline graphic record that adds a fill flag to the base fields and is tagged
 * GraphPolyPolyline by its constructor.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class PolyLineGraphicModel : BaseGraphicModel
    {
        #region Fields

        /// <summary>
        /// Starts false, and the class does nothing with it beyond storing it.
        /// </summary>
        private bool fFillMe;

        #endregion

        #region Properties

        public bool FillMe
        {
            get
            {
                return fFillMe;
            }
            set
            {
                fFillMe = value;
            }
        }
        #endregion

        #region Ctor

        public PolyLineGraphicModel()
        {
            Id = GraphicType.GraphPolyPolyline;
        }

        #endregion
    }
}
