/*
 * Graphic record with no fields beyond the shared base, set apart only by the GraphRect3 type tag
 * that its constructor assigns.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class Rect3GraphicModel : BaseGraphicModel
    {
        #region Ctor

        public Rect3GraphicModel()
        {
            Id = GraphicType.GraphRect3;
        }

        #endregion
    }
}
