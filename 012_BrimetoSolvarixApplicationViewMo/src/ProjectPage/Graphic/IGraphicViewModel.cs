/*
 * Describes a graphic for the project page. It offers read-only layer and style indexes and a
 * status mode. Its node list, group and style can be read and replaced.
 */
using System.Collections.Generic;
using Brimeto.Solvarix.Application.ViewModels.ProjectPage.Node;
using Brimeto.Solvarix.Storage.Core.Model.Group;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Application.ViewModels.ProjectPage.Graphic
{
    public interface IGraphicViewModel
	{
		int LayerIndex { get; }

		int StyleIndex { get;  }

		GraphicsStatusModes GraphicsStatusModes { get; }

		List<INodeViewModel> Nodes { get; set; }

		GroupModel Group { get; set; }

		StyleModel Style { get; set; }
    }
}
