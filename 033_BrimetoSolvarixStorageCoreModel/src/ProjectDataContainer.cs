/*
 * Holds the complete in-memory content of one project: single models such as project info,
 * projection, calibration, point data, map background and WMS settings, plus lists of layers,
 * groups, styles, symbols, nodes, graphics, blocks, dimensions, media files and GIS records. Apart
 * from AddTemplateData it does no work; every property simply reads or writes its backing field,
 * so callers fill and read the container directly. Most lists are created once and exposed by
 * reference without a setter, so callers change their contents but cannot swap them, while the
 * symbol and GIS lists can be replaced. AddTemplateData merges a template's layers, groups, styles
 * and symbols into the lists, skipping names already present.
 */
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Storage.Core.Model.Block;
using Brimeto.Solvarix.Storage.Core.Model.Calibration;
using Brimeto.Solvarix.Storage.Core.Model.Construction;
using Brimeto.Solvarix.Storage.Core.Model.Dimension;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Group;
using Brimeto.Solvarix.Storage.Core.Model.Info;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Model.PointData;
using Brimeto.Solvarix.Storage.Core.Model.Projection;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Model.Verify;
using Brimeto.Solvarix.Storage.Core.Model.Wms;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Model
{
    public class ProjectDataContainer
    {
        /// <summary>
        /// Reference-typed single models start as null and stay null until a caller sets them;
        /// nothing here creates defaults for them.
        /// </summary>
        private         ProjectInfoModel                         mProjectInfo;
        private         byte[]                                   mProjectImageByteData;
        private         ProjectionPropertyModel                  mProjectionProperty;
        private         SurveyStaticPropertyModel                mSurveyStaticProperty;
        private         ObservationExtraPropertyModel            mObservationExtraProperty;
        private         GnssCalibrationModel                     mGnssCalibrationModel;
        private         PointDataModel                           mPointDataModel;
        private         MapBackgroundModel                       mMapBackgroundModel;
        private         WmsModel                                 mWmsModel;
        /// <summary>
        /// Stored as a short rather than a bool and exposed through RtxSettings, so any value a
        /// caller writes is kept as it is; it defaults to 0.
        /// </summary>
        private         short                                    mIsRtxOn;
        private         SurveyIdentificationModel                mSurveyIdentification;
        private         RtcmOnlineTransformationModel            mRtcmOnlineTransformationModel;
        private         string                                   mHeXmlFile;

        /// <summary>
        /// Value-typed, so it starts at the enum's zero value rather than null.
        /// </summary>
        private         ResidualDistributionType                 mResidualDistributionType;

        /// <summary>
        /// Readonly lists are created here and never reassigned, so a reference a caller gets from
        /// the matching property stays tied to this container for its whole life.
        /// </summary>
        private readonly List<ObservationExtraPropertyModel>     mObservationExtraPropertyModelList = new();
        /// <summary>
        /// Not readonly: SymbolModelList has a setter, so this list can be replaced wholesale,
        /// after which AddTemplateData merges symbols into the new list.
        /// </summary>
        private          List<BaseSymbolModel>                   mSymbolModelList                   = new();
        private readonly List<GroupModel>                        mGroupModeList                     = new();
        private readonly List<LayerModel>                        mLayerModelList                    = new();
        private readonly List<StyleModel>                        mStyleModelList                    = new();
        private readonly List<LayerModel10>                      mLayerModel10List                  = new();
        private readonly List<BaseNodeModel>                     mNodeModelList                     = new();
        private readonly List<VerifyObjectModel>                 mVerifyObjectModelList             = new();
        private readonly List<BaseGraphicModel>                  mGraphicGraphicList                = new();
        private readonly List<BaseConstructionModel>             mBaseConstructionModelList         = new();
        private readonly List<string>                            mGlobalList                        = new();
        private readonly List<MediaFileModel>                    mMediaFileList                     = new();
        private readonly List<BaseBlockModel>                    mBlockModelList                    = new();
        private readonly List<DimensionModel>                    mDimensionModelList                = new();

        /// <summary>
        /// Replaceable through the GisDataModelList setter; AddTemplateData does not touch it.
        /// </summary>
        private         List<GisRecordModel>                     mGisRecordModelList                = new();


        public ProjectInfoModel ProjectInfoModel
        {
            get => mProjectInfo;
            set => mProjectInfo = value;
        }

        /// <summary>
        /// It is byte array about project image
        /// </summary>
        public byte[] ProjectImageData
        {
            get => mProjectImageByteData;
            set => mProjectImageByteData = value;
        }

        /// <summary>
        /// It is projection property data
        /// </summary>
        public ProjectionPropertyModel ProjectionProperty
        {
            get => mProjectionProperty;
            set => mProjectionProperty = value;
        }

        public SurveyStaticPropertyModel SurveyStaticProperty
        {
            get => mSurveyStaticProperty;
            set => mSurveyStaticProperty = value;
        }

        public ObservationExtraPropertyModel ObservationExtraPropertyModel
        {
            get => mObservationExtraProperty;
            set => mObservationExtraProperty = value;
        }

        /// <summary>
        /// Separate from the single ObservationExtraPropertyModel property above; the two are
        /// stored independently and nothing here keeps them in step.
        /// </summary>
        public List<ObservationExtraPropertyModel> ObservationExtraPropertyModelList => mObservationExtraPropertyModelList;

        public List<BaseSymbolModel> SymbolModelList
        {
            get => mSymbolModelList;
            set => mSymbolModelList = value;
        }

        public List<GroupModel> GroupModelList => mGroupModeList;
        public List<LayerModel> LayerModelList => mLayerModelList;
        public List<StyleModel> StyleModelList => mStyleModelList;
        public List<LayerModel10> LayerModel10List => mLayerModel10List;
        public List<BaseNodeModel> NodeList => mNodeModelList;
        public List<VerifyObjectModel> VerifyObjectList => mVerifyObjectModelList;
        public List<BaseGraphicModel> GraphicModelList => mGraphicGraphicList;

        public List<BaseConstructionModel> BaseConstructionModelList => mBaseConstructionModelList;

        public GnssCalibrationModel GnssCalibrationModel
        {
            get => mGnssCalibrationModel;
            set => mGnssCalibrationModel = value;
        }

        public PointDataModel PointData
        {
            get => mPointDataModel;
            set => mPointDataModel = value;
        }

        public List<string> GlobalList => mGlobalList;
        public List<MediaFileModel> MediaFileList => mMediaFileList;

        public MapBackgroundModel MapBackground
        {
            get => mMapBackgroundModel;
            set => mMapBackgroundModel = value;
        }

        public List<BaseBlockModel> BlockModelList => mBlockModelList;

        public WmsModel Wms
        {
            get => mWmsModel;
            set => mWmsModel = value;
        }

        public short RtxSettings
        {
            get => mIsRtxOn;
            set => mIsRtxOn = value;
        }

        public SurveyIdentificationModel SurveyIdentification
        {
            get => mSurveyIdentification;
            set => mSurveyIdentification = value;
        }

        public RtcmOnlineTransformationModel RtcmOnlineTransformation
        {
            get => mRtcmOnlineTransformationModel;
            set => mRtcmOnlineTransformationModel = value;
        }

        public string HeXmlFileName
        {
            get => mHeXmlFile;
            set => mHeXmlFile = value;
        }

        public ResidualDistributionType ResidualDistributionType
        {
            get => mResidualDistributionType;
            set => mResidualDistributionType = value;
        }
        public List<DimensionModel> DimensionModelList => mDimensionModelList;

        public List<GisRecordModel> GisDataModelList
        {
            get => mGisRecordModelList;
            set => mGisRecordModelList = value;
        }

        /// <summary>
        /// Merges by name: for each of layers, groups, styles and symbols, a template item is
        /// appended only when no item already in this container's list has an equal Name. Existing
        /// items are never replaced or updated, and the four kinds are handled independently, in
        /// that order. A null argument throws NullReferenceException on the first list access. Each
        /// check is a linear scan, so the cost grows with the product of the two list sizes.
        /// </summary>
        public void AddTemplateData(TemplateDataContainer templateDataContainer)
        {
            // Where is evaluated lazily, so each template item is tested against the list as it
            // stands after earlier additions; with project layers A and template layers A, B, B, A
            // is skipped and only the first B is added.
            foreach (var item in templateDataContainer.LayerModelList.Where(
                         d => LayerModelList.FirstOrDefault(h => h.Name == d.Name) == null))
                LayerModelList.Add(item);
            foreach (var item in templateDataContainer.GroupModelList.Where(e =>
                         GroupModelList.FirstOrDefault(i => i.Name == e.Name) == null))
                GroupModelList.Add(item);
            foreach (var item in templateDataContainer.StyleModelList.Where(f =>
                         StyleModelList.FirstOrDefault(j => j.Name == f.Name) == null))
                StyleModelList.Add(item);
            // Uses SymbolModelList, so if the setter has replaced the symbol list, names are
            // checked against and added to the current list.
            foreach (var item in templateDataContainer.SymbolModelList.Where(g =>
                         SymbolModelList.FirstOrDefault(k => k.Name == g.Name) == null))
                SymbolModelList.Add(item);
        }
    }
}
