using System.Collections.Generic;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Styles;

namespace Brimeto.Solvarix.Storage.Core.Model
{
    /// <summary>
    /// The template data a feature worker reads: the layers and the styles.
    /// </summary>
    public interface ITemplateDataContainer
    {
        List<LayerModel> LayerModelList { get; }

        List<StyleModel> StyleModelList { get; }
    }
}
