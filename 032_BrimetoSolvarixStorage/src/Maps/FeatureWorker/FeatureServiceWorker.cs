/*
 * Turns features from a feature service into the project's graphic models and GIS records, and
 * prepares the default project data around them. One constructor takes every collaborator from the
 * caller; the other resolves most of them through DependencyManager. InitializeProjectData writes
 * projection choices into the project container and the GNSS settings, then restarts the
 * coordinate system. ReadFeature dispatches each feature on its geometry type name to a per-type
 * reader. The multipolygon reader appends a PolyMixGraphicModel to GraphicModelList and then
 * creates a GIS record that points at that model by its list position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

using Brimeto.Connect.Maps;
using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Projection;
using Brimeto.Solvarix.Storage.Core.Model.Wms;
using Brimeto.Solvarix.Storage.Core.Types;

using Feature = FenraLor.Features.API.Feature;
using ICoordinateSystem = Brimeto.Solvarix.Core.Model.Interfaces.ICoordinateSystem;
using MultiPolygon = FenraLor.Features.API.MultiPolygon;

namespace Brimeto.Solvarix.Storage.Maps.FeatureWorker
{
    public partial class FeatureServiceWorker: ProjectDataWorkerBase
    {
        private const string LogTag = "FeatureServiceWorker";
        private const double Tolerance = 0.001;
        private readonly IDiagnostics.IDiagnostics diagnostics;
        private readonly IFeatureService featureService;
        private readonly IConnectMaps localMaps;
        private readonly TemplateDataContainer templateDataContainer;
        private readonly IFolderProvider.IFolderProvider folderProvider;
        private readonly IGNSSSettingManager gnssSettingManager;
        private readonly ISolvarixThumbnailHandler thumbnailHandler;
        private IDictionary<Guid, string> guidLookup = new Dictionary<Guid, string>();
        private readonly TglProjectionPropertyModel projectionPropertyModel;
        private readonly ICoordinateSystem coordinateSystem;
        private readonly string deviceInfo;
        private readonly string geometryTypeKey = "geometry_type";
        private readonly string layerIdKey = "common_layerId";
        private readonly string locationKey = "common_location";
        private readonly string userInfoKey = "collection_userinfo";
        private readonly string workspaceIdKey = "collection_workspaceid";
        private readonly string utcKey = "collection_utc";
        private readonly string deviceInfoKey = "collection_deviceInfo";
        private readonly string templateIdKey = "collection_templateid";
        private readonly string templateSeriesIdKey = "collection_templateSeriesId";
        private readonly string collectedByKey = "collection_collectedBy";
        private readonly string updatedByKey = "collection_updatedBy";
        private readonly string geometryUtcKey = "collection_geometry_utc";
        private readonly string attributesUtcKey = "collection_attributes_utc";
        private readonly string isDeletedKey = "collection_isDeleted";
        private readonly string isNewKey = "collection_isNew";
        private readonly string applicationName = "Solvarix";
        private readonly string crsUrnPrefix = "urn:brimeto:def:crs:ID::";
        private readonly string projectId;
        private readonly SpatialIndex.SpatialNodeIndex spatialIndex = new SpatialIndex.SpatialNodeIndex();
        private string workspaceId;
        private string projectName;
        private CurrentUser currentUser;

        private string ProjectId => this.projectId;

        /// <summary>
        /// Takes every collaborator from the caller. The device description is built from
        /// diagnostics before the other fields are set, so diagnostics must not be null here.
        /// </summary>
        public FeatureServiceWorker(
            IDiagnostics.IDiagnostics diagnostics,
            Connect.Maps.IFeatureService featureService,
            IFolderProvider.IFolderProvider folderProvider,
            IGNSSSettingManager gnssSettingManager,
            ISolvarixThumbnailHandler solvarixThumbnailHandler,
            IConnectMaps localMaps,
            ICoordinateSystem coordinateSystem,
            string brimetoConnectProjectId,
            string workspaceId,
            string projectName,
            TemplateDataContainer templateDataContainer,
            TglProjectionPropertyModel projectionPropertyModel)
        {
            this.diagnostics = diagnostics;
            this.projectId = brimetoConnectProjectId;
            // Describes the device; it is serialized once into deviceInfo below. Newtonsoft's
            // default settings keep null values, so "uniqueid" appears in the JSON as null instead
            // of being left out.
            Dictionary<string, object> dictionary = new Dictionary<string, object>
            {
                { "platform", "Android" },
                { "vendor", this.diagnostics.DeviceManufacturer },
                { "model", this.diagnostics.DeviceName },
                { "variant", "" },
                { "osversion", this.diagnostics.OsReleaseVersion },
                { "uniqueid", null },
                { "appversion", this.diagnostics.AppVersion }
            };
            this.coordinateSystem = coordinateSystem;
            this.gnssSettingManager = gnssSettingManager;
            this.projectionPropertyModel = projectionPropertyModel;
            this.deviceInfo = JsonConvert.SerializeObject(dictionary);
            this.projectName = projectName;
            this.templateDataContainer = templateDataContainer;
            this.featureService = featureService;
            this.thumbnailHandler = solvarixThumbnailHandler;
            this.localMaps = localMaps;
            this.workspaceId = workspaceId;
            this.folderProvider = folderProvider;
        }

        /// <summary>
        /// Resolves diagnostics, the folder provider, the GNSS setting manager, the feature service
        /// and the thumbnail handler from DependencyManager, so these must be registered before
        /// this constructor runs. When projectionPropertyModel is left null, InitializeProjectData
        /// later falls back to its built-in default projection.
        /// </summary>
        public FeatureServiceWorker(
            IConnectMaps localMaps,
            string brimetoConnectProjectId,
            string workspaceId,
            string projectName,
            TemplateDataContainer templateDataContainer,
            ICoordinateSystem coordinateSystem,
            TglProjectionPropertyModel projectionPropertyModel = null)
        {
            // Resolved first because the device dictionary below reads its properties.
            this.diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            Dictionary<string, object> dictionary = new Dictionary<string, object>
            {
                { "platform", "Android" },
                { "vendor", this.diagnostics.DeviceManufacturer },
                { "model", this.diagnostics.DeviceName },
                { "variant", "" },
                { "osversion", this.diagnostics.OsReleaseVersion },
                { "uniqueid", null },
                { "appversion", this.diagnostics.AppVersion }
            };
            this.folderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
            this.gnssSettingManager = DependencyManager.Get<IGNSSSettingManager>();
            this.featureService = DependencyManager.Get<Connect.Maps.IFeatureService>();
            this.thumbnailHandler = DependencyManager.Get<ISolvarixThumbnailHandler>();
            this.localMaps = localMaps;
            this.workspaceId = workspaceId;
            this.projectId = brimetoConnectProjectId;
            this.templateDataContainer = templateDataContainer;
            this.coordinateSystem = coordinateSystem;
            this.projectName = projectName;
            this.projectionPropertyModel = projectionPropertyModel;
            this.deviceInfo = JsonConvert.SerializeObject(dictionary);
        }

        /// <summary>
        /// Rebuilds the project-level containers for a fresh import. The supplied projection is
        /// used if there is one; otherwise a metre-based default is used, with the system, zone,
        /// datum and geoid given as the fixed strings below. The four selections are copied into
        /// the GNSS setting manager. Map background, WMS, survey identification and RTCM
        /// transformation are each replaced with new instances, so any earlier values in the
        /// container are discarded.
        /// </summary>
        private void InitializeProjectData()
        {
            TglProjectionPropertyModel tglProjectionPropertyModel = this.projectionPropertyModel == null ? new TglProjectionPropertyModel()
            {
                TglDistanceUnitType = DistUnitType.METRES,
                SystemSelected = "2959,Germany/UTM",
                ZoneSelected = "1366,UTM Zone 32",
                DatumSelected = "2322,1,1,ETRF89",
                BaseDistanceUnitType = DistUnitType.METRES,
                GeoidSelected = "972,EGM96 (Global)"
            } : this.projectionPropertyModel;
            this.ProjectDataContainer.ProjectionProperty = tglProjectionPropertyModel;
            // The GNSS manager receives the same four selections as the container, so both
            // describe the same projection.
            this.gnssSettingManager.Survey_SystemSelected = tglProjectionPropertyModel.SystemSelected;
            this.gnssSettingManager.Survey_DatumSelected = tglProjectionPropertyModel.DatumSelected;
            this.gnssSettingManager.Survey_ZoneSelected = tglProjectionPropertyModel.ZoneSelected;
            this.gnssSettingManager.Survey_GeoidSelected = tglProjectionPropertyModel.GeoidSelected;
            // The restart comes after the selections are written. Without a coordinate system the
            // restart is skipped, and the settings are still stored.
            if (this.coordinateSystem != null)
                this.coordinateSystem.Restart(true, true);
            this.ProjectDataContainer.MapBackground = new MapBackgroundModel();
            // Both box corners start as fresh CoordinateModel instances. The WMS source is taken
            // from the global model's current map layer at the time of the call.
            this.ProjectDataContainer.Wms = new WmsModel()
            {
                Box = new RectangleBoxModel()
                {
                    MaximumCoordinateModel = new CoordinateModel(),
                    MinimumCoordinateModel = new CoordinateModel()
                },
                Source = Solvarix.Core.Model.Model.Instance.MapSettingModel.currentMapLayer
            };
            this.ProjectDataContainer.SurveyIdentification = new SurveyIdentificationModel();
            this.ProjectDataContainer.RtcmOnlineTransformation = new RtcmOnlineTransformationModel();
        }

        /// <summary>
        /// Never throws for bad input. A null feature or a null geometry is logged and skipped.
        /// Otherwise the type string must match one of the seven names exactly, including case; any
        /// other value is logged with that name and produces nothing. Logging uses
        /// default(DiagnosticsLevel), which is the enum's zero value.
        /// </summary>
        private void ReadFeature(Feature feature)
        {
            if (feature == null || feature.Geometry == null)
            {
                this.diagnostics.CommonDiagnostics("FeatureServiceWorker",
                                                   "ReadFeature: no feature or empty geometry!",
                                                   default(DiagnosticsLevel));
                return;
            }

            string type = feature.Geometry.Type;

            switch (type)
            {
                case "Point":
                    ReadPoint(feature);
                    return;
                case "MultiPoint":
                    ReadMultiPoint(feature);
                    return;
                case "LineString":
                    ReadLineString(feature);
                    return;
                case "MultiLineString":
                    ReadMultiLineString(feature);
                    return;
                case "Polygon":
                    ReadPolygon(feature);
                    return;
                case "MultiPolygon":
                    ReadMultiPolygon(feature);
                    return;
                case "GeometryCollection":
                    ReadGeometryCollection(feature);
                    return;
                default:
                    this.diagnostics.CommonDiagnostics("FeatureServiceWorker",
                                                       "ReadFeature: Type is not supported: " + feature.Geometry.Type,
                                                       default(DiagnosticsLevel));
                    return;
            }
        }

        /// <summary>
        /// A GeometryCollection is only logged, so such a feature produces no graphic model and no
        /// GIS record.
        /// </summary>
        private void ReadGeometryCollection(Feature feature)
        {
            this.diagnostics.CommonDiagnostics("FeatureServiceWorker",
                                               "ReadGeometryCollection not supported yet !",
                                               default(DiagnosticsLevel));
        }

        /// <summary>
        /// The geometry is read into node index lists before the graphic model is generated. If
        /// GenerateGraphicModel returns null, the method stops there and the feature gets neither a
        /// graphic model nor a GIS record.
        /// </summary>
        private void ReadMultiPolygon(Feature feature)
        {
            // The as-cast yields null when the geometry object is not a MultiPolygon.
            List<List<int>> list = this.ReadMultiPolygon(feature.Geometry as MultiPolygon);
            PolyMixGraphicModel graphicModel = this.GenerateGraphicModel<PolyMixGraphicModel>(feature);
            if (graphicModel == null)
                return;
            // Flattens the per-element lists in order. For example, [[0,1,2],[3,4,5]] becomes
            // [0,1,2,3,4,5]. Each PolyMixElementModel below references its own inner list, so it
            // keeps its own boundaries.
            graphicModel.NodeIndices = list.SelectMany(indices => indices).ToList();
            graphicModel.PolyMixElementList = new List<PolyMixElementModel>();
            foreach (List<int> current in list)
            {
                // One element per inner list, each given the enum's zero value as its PolyMix
                // type.
                graphicModel.PolyMixElementList.Add(new PolyMixElementModel()
                {
                    NodeIndexList = current,
                    PmePolyMixType = default(PolymixType)
                });
            }
            // Filled before the model is added to the list, so the stored model already carries
            // its box.
            this.FillBoxRectangle(graphicModel);
            this.ProjectDataContainer.GraphicModelList.Add(graphicModel);
            // The GIS record refers to the graphic by its index. Count - 1 is the index of the
            // model just added, because Add appends at the end. For example, if the list held 4
            // models before the Add, this passes index 3.
            this.CreateGisRecord(feature, new List<int>()
            {
                this.ProjectDataContainer.GraphicModelList.Count - 1
            });
        }

    }
}
