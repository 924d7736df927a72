using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Storage;

namespace Brimeto.Solvarix.Core.Base.GraphicWrapper
{
    public partial class GraphicsFactory : IGraphicsFactory
    {
        /// <summary>
        /// Picks the wrapper by element id, then attaches the element; a null element returns null.
        /// </summary>
        public IGraphicWrapper GetGraphicWrapper(graphics gfx)
        {
            IGraphicWrapper ret = null;
            if (gfx != null)
            {
                ret = GetGraphicWrapper(gfx.id);
                ret.GraphicElement = gfx;
            }

            return ret;
        }
    }
}
