/*
 * Point graphic record that adds an index to the base fields and is tagged GraphPoint by its
 * constructor.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class PointGraphicModel : BaseGraphicModel
    {
        #region Fields

        /// <summary>
        /// Starts at -1, which no non-negative index can equal, and stays there until a point index
        /// is assigned.
        /// </summary>
        private int fPointIndex = -1;

        #endregion

        #region Properties

        public int PointIndex
        {
            get
            {
                return fPointIndex;
            }
            set
            {
                fPointIndex = value;
            }
        }

        #endregion

        #region Ctor

        public PointGraphicModel()
        {
            Id = GraphicType.GraphPoint;
        }

        #endregion
    }
}
