/*
 * Graphic record with no fields beyond the shared base, set apart only by the GraphCircle2 type
 * tag that its constructor assigns.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class Circle2GraphicModel : BaseGraphicModel
    {
        #region Ctor

        public Circle2GraphicModel()
        {
            Id = GraphicType.GraphCircle2;
        }

        #endregion
    }
}
