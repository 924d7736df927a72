/*
 * Reads the template behind each layer in m_data.LayerModelList and merges them all into a single
 * feature group named "default". That group is appended to m_data.FeatureGroupModelList only once
 * every layer has been handled. Templates are fetched from connectMapsService one at a time, in
 * list order. Failures are reported through m_diagnostics.
 */
namespace Brimeto.Solvarix.Storage.Maps.TemplateWorker
{
    using System;
    using Newtonsoft.Json;
    using Brimeto.Connect.Maps.Model;
    using Brimeto.Solvarix.IDiagnostics.Types;
    using Brimeto.Solvarix.Storage.Base;
    using Brimeto.Solvarix.Storage.Core.Helper;
    using Brimeto.Solvarix.Storage.Core.Model.Feature;
    using Brimeto.Solvarix.Storage.Core.Model.Layer;
    using Brimeto.Solvarix.Storage.Core.Model.Styles;
    using System.Threading.Tasks;

    /// <summary>
    /// Maps Template worker
    /// </summary>
    public partial class TemplateMapsWorkerGIS : GisFileWorkerBase
    {
        /// <summary>
        /// Returns true when the loop finishes, even if some templates were missing. It returns
        /// false if a layer has the wrong type or an exception is thrown, and in both cases nothing
        /// is added to m_data.
        /// </summary>
        public async Task<bool> ReadTemplateOverLayers(string projectId)
        {
            try
            {
                FeatureGroupModel fGroup;

                // add default 
                {
                    // This single group is shared by every template read in the loop below.
                    var featureGroupSettingModel = new FeatureGroupModel();
                    featureGroupSettingModel.Name = "default";
                    fGroup = featureGroupSettingModel;
                }

                foreach (var layerModel1 in m_data.LayerModelList)
                {
                    var template = layerModel1;

                    // A single layer of another type aborts the whole pass. Data already read into
                    // fGroup for earlier layers is then discarded.
                    if (template is not LayerMapsExtensionModel lyrMapsLayer)
                    {
                        m_diagnostics.CommonDiagnostics(
                            "[TemplateMapsWorkerGIS]",
                            $"ReadTemplateOverLayers: LayerModel is not LayerMapsExtensionModel",
                            DiagnosticsLevel.Critical);

                        return false;
                    }

                    var t = lyrMapsLayer.ExternalId;

                    // get the template 
                    var tItem = await connectMapsService.GetTemplate(projectId,
                        lyrMapsLayer.TemplateId);

                    // A missing template is logged and skipped, and the remaining layers are still
                    // processed.
                    if (tItem == null)
                    {
                        m_diagnostics.CommonDiagnostics(
                            "[TemplateMapsWorkerGIS]",
                            $"ReadTemplateOverLayers: template from projectId:\"{projectId}\" with Id:\"{lyrMapsLayer.TemplateId}\" mit found",
                            DiagnosticsLevel.Critical);
                        continue;
                    }

                    {
                        // The layer's name is passed along with the shared group for each
                        // template.
                        this.ReadTemplateData(tItem, fGroup, template.Name);
                    }

                    lyrMapsLayer = null;
                    template = null;
                }

                // The group is appended at most once per call, after all layers are done.
                if (fGroup.FeatureModelList != null)
                {
                    m_data.FeatureGroupModelList.Add(fGroup);
                }

                return true;
            }
            catch (Exception ex)
            {
                // Exceptions, including those from awaiting GetTemplate, are logged with their
                // stack trace, and the method falls through to return false.
                m_diagnostics.CommonDiagnostics(
                    "[TemplateMapsWorkerGIS]",
                    $"ReadTemplateOverLayers: {ex.Message} StackTrace:{ex.StackTrace}", DiagnosticsLevel.Critical);
            }

            return false;
        }
    }
}
