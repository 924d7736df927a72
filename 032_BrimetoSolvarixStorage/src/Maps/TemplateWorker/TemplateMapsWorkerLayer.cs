/*
 * Reads the layers of a workspace from the maps connection and fills the shared template data
 * container with one empty group, one layer model per layer and the style models that those
 * layers' templates need. ReadAll drives the work: for each layer it derives a color, builds the
 * layer model and, when the layer has a template, calls GenerateStyleGeometriesFromLayerTemplates
 * before adding the layer. Styles are first looked up by name in the container, so layers with the
 * same style name reuse one style model rather than adding duplicates. The container is shared
 * state, and ReadAll appends to its lists without clearing them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Connect.Maps;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Group;
using Brimeto.Solvarix.Storage.Core.Model.Styles;

namespace Brimeto.Solvarix.Storage.Maps.TemplateWorker
{
    public class TemplateMapsWorkerLayer
    {
        private readonly IDiagnostics.IDiagnostics _diagnostics;
        private readonly IConnectMaps _connectMaps;
        private readonly TemplateDataContainer _templateDataContainer;

        public TemplateMapsWorkerLayer(IDiagnostics.IDiagnostics diagnostics, IConnectMaps connectMaps, TemplateDataContainer templateDataContainer)
        {
            _connectMaps = connectMaps;
            _diagnostics = diagnostics;
            _templateDataContainer = templateDataContainer;
        }

        public async Task<bool> ReadAll(string brimetoConnectProjectId, string workspaceId)
        {
            var layers = await _connectMaps.GetLayers(brimetoConnectProjectId, workspaceId);

            // A null result ends the read with false before anything is added to the container; an
            // empty Items list still adds the empty group and returns true.
            if (layers == null)
            {
                _diagnostics.CommonDiagnostics(nameof(ReadAll), "no layers to read!", DiagnosticsLevel.Info);
                return false;
            }

            var convert = new ColorConverter(); 

            // The group with an empty ExternalId and Name matches the empty GroupId and GroupName
            // given to every layer below.
            _templateDataContainer.GroupModelList.Add(new GroupModel()
            {
                ExternalId = string.Empty,
                Name = string.Empty,
                Visible = true
            });

            foreach (var item in layers.Items)
            {
                var colorLong = item.Style.FillColor ?? -1;

                // A null or non-positive fill color falls back to black; otherwise the value
                // becomes uppercase hex padded to six digits, so 16711680 gives #FF0000 and 255
                // gives #0000FF.
                var stringColor = colorLong > 0 ? "#" + colorLong.ToString("X6") : "#000000";

                var layerModel = new LayerMapsExtensionModel()
                {
                    ExternalId = item.Id,
                    Name = item.LayerName,
                    LayerColor = (Color) convert.ConvertFromString(stringColor),
                    Visibility = true,
                    Locked = false,
                    Priority = -1,
                    GroupId = string.Empty,
                    GroupName = string.Empty,
                    TemplateId = item.Template?.Id,
                    LayerStyle = item.Style
                };

                if (item.Template != null)
                {
                    GenerateStyleGeometriesFromLayerTemplates(layerModel, item.Template.GeometryType);
                }

                _templateDataContainer.LayerModelList.Add(layerModel);
            }

            return true;
        }

        private void GenerateStyleGeometriesFromLayerTemplates(LayerMapsExtensionModel layerExtension, string layerGeometry)
        {
            StyleModel styleModel = null;
            StyleModel styleAreaModel = null;
            var maps = new TemplateMapsStyleWorker(_diagnostics, layerExtension);

            if (layerGeometry == "Point")
            {
                styleModel = _templateDataContainer.StyleModelList.FirstOrDefault(style =>
                    style.Name == maps.GetPointStyleName()) ?? maps.GenerateStylePointModel();
            }
            else if (layerGeometry == "Line")
            {
                styleModel = _templateDataContainer.StyleModelList.FirstOrDefault(style =>
                    style.Name == maps.GetLineStyleName()) ?? maps.GenerateStyleLineModel();
            }
            else if (layerGeometry == "Area")
            {
                // Area layers need a line style and also an area style, and each is reused by name
                // when the container already holds one.
                styleModel = _templateDataContainer.StyleModelList.FirstOrDefault(style =>
                    style.Name == maps.GetLineStyleName()) ?? maps.GenerateStyleLineModel();

                styleAreaModel = _templateDataContainer.StyleModelList.FirstOrDefault(style =>
                    style.Name == maps.GetAreaStyleName()) ?? maps.GenerateStyleAreaModel();
            }

            // A reused style is already in the list, so only a newly generated one is appended;
            // geometry types other than Point, Line and Area leave both models null and add
            // nothing.
            if (styleModel != null && _templateDataContainer.StyleModelList.IndexOf(styleModel) <= -1)
            {
                _templateDataContainer.StyleModelList.Add(styleModel);
            }

            if (styleAreaModel == null || _templateDataContainer.StyleModelList.IndexOf(styleAreaModel) > -1)
            {
                return;
            }

            _templateDataContainer.StyleModelList.Add(styleAreaModel);
        }
    }
}
