/*
 * Extends a layer model with one style model per geometry kind, a layer style, and the id of the
 * template it is built from.
 */
namespace Brimeto.Solvarix.Storage.Maps.TemplateWorker
{
    using Brimeto.Connect.Maps.Model;
    using Brimeto.Solvarix.Storage.Core.Model.Layer;
    using Brimeto.Solvarix.Storage.Core.Model.Styles;

    public class LayerMapsExtensionModel : LayerModel
    {
        public StylePointModel StylePointModel { get; set; }

        public StyleTextModel StyleTextModel { get; set; }

        public StylePolyLineModel StylePolyLineModel { get; set; }

        public StyleAreaModel StyleAreaModel { get; set; }

        public LayerStyle LayerStyle { get; set; }

        /// <summary>
        /// ReadTemplateOverLayers passes this to GetTemplate together with the project id.
        /// </summary>
        public string TemplateId { get; set; }
    };
}
