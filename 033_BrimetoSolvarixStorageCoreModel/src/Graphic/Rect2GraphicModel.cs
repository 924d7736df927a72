/*
 * Rectangle graphic record that adds a height to the base fields and is tagged GraphRect2 by its
 * constructor.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class Rect2GraphicModel : BaseGraphicModel
    {
        #region Fields
        /// <summary>
        /// Stored beside the base box and nodes; it starts at zero and is not checked for sign.
        /// </summary>
        private double fRectangleHeight;
        #endregion

        #region Properties
        public double RectangleHeight
        {
            get
            {
                return fRectangleHeight;
            }
            set
            {
                fRectangleHeight = value;
            }
        }

        #endregion

        #region Ctor

        public Rect2GraphicModel()
        {
            Id = GraphicType.GraphRect2;
        }

        #endregion
    }
}
