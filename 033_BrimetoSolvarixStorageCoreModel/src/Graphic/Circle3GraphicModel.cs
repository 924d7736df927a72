/*
 * Graphic record with no fields beyond the shared base, set apart only by the GraphCircle3 type
 * tag that its constructor assigns.
 */
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model.Graphic
{
    public class Circle3GraphicModel : BaseGraphicModel
    {
        #region Ctor

        public Circle3GraphicModel()
        {
            Id = GraphicType.GraphCircle3;
        }

        #endregion
    }
}
