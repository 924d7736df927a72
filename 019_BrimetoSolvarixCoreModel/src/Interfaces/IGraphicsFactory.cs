/*
 * Hands out an IGraphicWrapper, either for a GraphicType id or for an existing graphics object.
 */
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IGraphicsFactory
    {
        IGraphicWrapper GetGraphicWrapper(GraphicType id);
        IGraphicWrapper GetGraphicWrapper(graphics gfx);
    }
}
