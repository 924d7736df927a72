/*
 * Reads a workspace's features from a feature service into the project data container, turns GIS
 * record values into feature property dictionaries, and derives a global CRS id from GNSS survey
 * selections. ReadAll initialises project data, queries features tagged with the workspace id,
 * stores the returned ETags in guidLookup, passes each feature to ReadFeature, then sets the CRS
 * id and appends the template's styles and layers. Update stores the given container on the
 * instance before writing features into a new UpdateContainer. GetFeatureProperties depends on
 * templateDataContainer being filled, and SetupGlobalCrsId expects ProjectInfoModel to already
 * exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Storage.Core.Base;

using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Info;
using FenraLor.Features.API;
using FenraLor.Features.SDK;

namespace Brimeto.Solvarix.Storage.Maps.FeatureWorker
{
    public partial class FeatureServiceWorker : ProjectDataWorkerBase
    {
        public async Task<UpdateContainer> Update(ProjectDataContainer projectDataContainer)
        {
            // The container is stored on the instance first, because WriteFeaturesAsync receives
            // only the update container.
            this.ProjectDataContainer = projectDataContainer;

            var updateContainer = new UpdateContainer();
            await this.WriteFeaturesAsync(updateContainer);

            return updateContainer;
        }

        /// <summary>
        /// Returns null when no template definition has the record's table name, and in that case
        /// leaves the feature's metadata untouched; otherwise the template ids are added to the
        /// metadata before any values are converted.
        /// </summary>
        private async Task<IDictionary<string, object>> GetFeatureProperties(Feature feature, GisRecordModel gisRecordModel)
        {
            var gisDefinitionModel = this.templateDataContainer.GisDefinitionModelList.FirstOrDefault(m => m.Name == gisRecordModel.TableName);
            if (gisDefinitionModel == null)
            {
                return null;
            }

            feature.Metadata.Add(this.templateIdKey, gisDefinitionModel.ExternalId);
            feature.Metadata.Add(this.templateSeriesIdKey, gisDefinitionModel.ExternalSeriesId);

            var featureProperties = new Dictionary<string, object>();
            foreach (var gisRecordValueModel in gisRecordModel.GisRecordValueList)
            {
                // Record values whose name has no matching definition element are dropped without
                // a diagnostic.
                var gisDefinitionElementModel = gisDefinitionModel.DefinitionElementModelList.FirstOrDefault(m => m.Name == gisRecordValueModel.Name);
                if (gisDefinitionElementModel == null)
                {
                    continue;
                }

                // The type is lowercased, so "Photo" and "photo" are handled alike; a null GisType
                // falls through to the default branch.
                switch (gisDefinitionElementModel.GisType?.ToLower())
                {
                    case "photo":
                    case "sketch":
                    case "signature":
                        // Media values are handed to GetGisModelValue along with the property
                        // dictionary, and the flag is true only for signatures.
                        await this.GetGisModelValue(gisRecordValueModel, gisDefinitionElementModel.GisType?.ToLower() == "signature", featureProperties);
                        break;

                    default:
                        // Plain values are added by their concrete subtype; Dictionary.Add throws
                        // if two record values share a name.
                        if (gisRecordValueModel is GisRecordValueBoolModel boolModel)
                        {
                            featureProperties.Add(boolModel.Name, boolModel.Value);
                        }
                        else if (gisRecordValueModel is GisRecordValueDoubleModel doubleModel)
                        {
                            featureProperties.Add(doubleModel.Name, doubleModel.Value);
                        }
                        else if (gisRecordValueModel is GisRecordValueLongModel longModel)
                        {
                            featureProperties.Add(longModel.Name, longModel.Value);
                        }
                        else if (gisRecordValueModel is GisRecordValueStringModel stringModel)
                        {
                            featureProperties.Add(stringModel.Name, stringModel.Value);
                        }
                        else
                        {
                            // Unknown subtypes are only logged, so the property is missing from
                            // the result.
                            this.diagnostics.CommonDiagnostics(nameof(FeatureServiceWorker.GetFeatureProperties), $"unhandled type \"{gisRecordValueModel}\"");
                        }

                        break;
                }
            }

            return featureProperties;
        }

        public override async Task ReadAll(bool compatibilityMode = false, System.Threading.CancellationToken token = default(System.Threading.CancellationToken))
        {
            this.InitializeProjectData();

            // Matches features whose metadata.workspaceId or metadata.collection_workspaceid
            // equals this.workspaceId.
            var workspaceQuery = new Query
            {
                Filter = new[]
                {
                    new OrClause{ Or = new Clause[]{ new FilterCondition{ Field = "metadata.workspaceId", Operator = FilterConditionOperator.EQ, Operand = this.workspaceId },  new FilterCondition{ Field = "metadata.collection_workspaceid", Operator = FilterConditionOperator.EQ, Operand = this.workspaceId } } }
                }
            };

            var featureCollectionResponse = await this.featureService.GetAllFeatures(this.projectId, workspaceQuery, 1000, CoordinateType.Local);

            var listFeatureCollection = featureCollectionResponse?.FeatureCollection?.Features;
            // A null response, collection or feature list logs and returns before guidLookup,
            // ProjectInfoModel, styles or layers are touched; an empty list does the same just
            // below.
            if (listFeatureCollection == null)
            {
                this.diagnostics.CommonDiagnostics(nameof(FeatureServiceWorker), $"{nameof(this.ReadAll)}: no feature collection available from feature service");
                return;
            }

            if (!featureCollectionResponse.FeatureCollection.Features.Any())
            {
                this.diagnostics.CommonDiagnostics(nameof(FeatureServiceWorker), $"{nameof(this.ReadAll)}: no features available from feature service");
                return;
            }

            // The ETags are kept before any feature is read.
            this.guidLookup = featureCollectionResponse.FeatureCollection.ETags;

            foreach (var feature in featureCollectionResponse.FeatureCollection.Features)
            {
                this.ReadFeature(feature);
            }

            // Created when missing so the CRS id below has somewhere to go.
            if (this.ProjectDataContainer.ProjectInfoModel == null)
            {
                this.ProjectDataContainer.ProjectInfoModel = new ProjectInfoModel();
            }

            // A collection-level CRS wins; otherwise the first feature's CRS is used; with
            // neither, GlobalCrsId keeps whatever value it had.
            if (featureCollectionResponse.FeatureCollection.Crs != null)
            {
                this.ProjectDataContainer.ProjectInfoModel.GlobalCrsId = featureCollectionResponse.FeatureCollection.Crs.Properties.Name;
            }
            else if (featureCollectionResponse.FeatureCollection.Features.Count > 0)
            {
                if (featureCollectionResponse.FeatureCollection.Features[0].Crs != null)
                {
                    this.ProjectDataContainer.ProjectInfoModel.GlobalCrsId = featureCollectionResponse.FeatureCollection.Features[0].Crs.Properties.Name;
                }
            }

            // Template styles and layers are appended to whatever the lists already hold, after
            // all features have been read.
            this.ProjectDataContainer.StyleModelList.AddRange(this.templateDataContainer.StyleModelList);
            this.ProjectDataContainer.LayerModelList.AddRange(this.templateDataContainer.LayerModelList);
        }

        /// <summary>
        /// Returns true only when zone, datum and geoid are all selected and the coordinate system
        /// service returns a system for them; every false result is logged.
        /// </summary>
        private async Task<bool> SetupGlobalCrsId()
        {
            ZoneIdentity csmZone = null;
            DatumIdentity csmDatum = null;
            GeoidIdentity csmGeoid = null;

            // A selection containing a comma is treated like an empty one, so its identity stays
            // null and the method returns false.
            if (!string.IsNullOrEmpty(this.gnssSettingManager.Survey_ZoneSelected) && !this.gnssSettingManager.Survey_ZoneSelected.Contains(","))
            {
                csmZone = new ZoneIdentity(this.gnssSettingManager.Survey_ZoneSelected);
            }
            if (!string.IsNullOrEmpty(this.gnssSettingManager.Survey_DatumSelected) && !this.gnssSettingManager.Survey_DatumSelected.Contains(","))
            {
                csmDatum = new DatumIdentity(this.gnssSettingManager.Survey_DatumSelected);
            }
            if (!string.IsNullOrEmpty(this.gnssSettingManager.Survey_GeoidSelected) && !this.gnssSettingManager.Survey_GeoidSelected.Contains(","))
            {
                csmGeoid = new GeoidIdentity(this.gnssSettingManager.Survey_GeoidSelected);
            }

            // All three identities are required because their SystemId values together select the
            // coordinate system.
            if (csmZone == null || csmDatum == null || csmGeoid == null)
            {
                this.diagnostics.LaunchpadDiagnostics($"SetupGlobalCrsId: issue in coordinate system: zone:{csmZone != null} datum:{csmDatum != null} geoid:{csmGeoid != null}");
                return false;
            }

            var csm = await CoordinateSystemService.Instance(false, true).GetCoordinateSystem(csmZone.SystemId, csmDatum.SystemId, csmGeoid.SystemId);

            if (csm != null)
            {
                // The stored id is crsUrnPrefix followed directly by the returned system's id.
                this.ProjectDataContainer.ProjectInfoModel.GlobalCrsId = $"{this.crsUrnPrefix}{csm.id}";
                return true;
            }

            this.diagnostics.LaunchpadDiagnostics($"Not able to retrieve the CrsId from crs-service for: {csmZone.Identity},{csmDatum.Identity},{csmGeoid.Identity}");
            return false;
        }
    }
}
