/*
 * Exposes a node for display: its graphic and point names, a bitmap type, the node model behind it
 * and the earth coordinate used for rendering.
 */
using Brimeto.Solvarix.MapView.Rendering;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Node;

namespace Brimeto.Solvarix.Application.ViewModels.ProjectPage.Node
{
    public interface INodeViewModel
    {
        string GraphicName { get; }

        string PointName { get; }

        BitmapType Type { get; }

        BaseNodeModel This { get; }

        EarthCoordinateModel RenderEarthCoordinate { get; }
    }
}
