/*
 * Graphic record with no fields beyond the shared base, set apart only by the GraphLine type tag
 * that its constructor assigns.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class LineGraphicModel : BaseGraphicModel
    {
        #region Ctor

        public LineGraphicModel()
        {
            Id = GraphicType.GraphLine;
        }

        #endregion
    }
}
