/*
 * Holds the loaded project and template data and gives callers access to it, forwarding node,
 * graphic, construction and point-data work to a StoreWrapper that keeps a reference back to this
 * store. Most list properties read through ProjectDataContainer or TemplateDataContainer and give
 * null when that container is missing. The WMS settings fall back to fixed defaults when there is
 * no project container. When a container exists but has no WMS model, MapViewWmsModel creates one
 * on first read. Construction wires the services, builds the wrapper's node lists, calls Clear,
 * and then sets up the point system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Storage.Core.Base;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Pdt11;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model.Info;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.TypesAndEnums;
using Brimeto.Solvarix.SpatialIndex;
using Brimeto.Solvarix.Core.Model.Interfaces ;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.GisDisplay;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using Brimeto.Solvarix.Storage.Core.Model.Wms;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Model.Group;
using Brimeto.Solvarix.Storage.Core.Model.Node;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using RefToTemplateDataContainer = Brimeto.Solvarix.Storage.Core.Model.TemplateDataContainer;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    using IDiagnostics = Brimeto.Solvarix.IDiagnostics.IDiagnostics;
    using IFolderProvider = Brimeto.Solvarix.IFolderProvider.IFolderProvider;
    public partial class store : IStore
    {
        #region Private Fields
        bool wipcontext = true;
        private const string thisfilename = "store";
        private const string diagnosticsFileName = "diagnostics.txt";
        /// <summary>
        /// Injected services, set once by the constructor and never reassigned in this class.
        /// </summary>
        private readonly IDiagnostics diagnostics;
        private readonly IFolderProvider folderProvider;
        private readonly ICoordinateSystemManager csMgr;
        private readonly IGNSSSettingManager gnssSettingManager;
        /// <summary>
        /// Backing field for Itm_. TemplateDataContainer and every template-derived list read
        /// through it, so they are all null until a template worker is assigned.
        /// </summary>
        private TemplateWorkerBase templateController ;
        private ProjectInfoModel projectInfo;
        private ProjectDataContainer projectDataContainer;
        public Core.Model.Storage.SelectionStore GPN_TableSelectionStore = new Core.Model.Storage.SelectionStore();
        public string GPN_ColumnName = string.Empty;
        private readonly List<Many2OneResult> M21Result = new List<Many2OneResult>();
        public string FileName_HeXML = string.Empty;
        /// <summary>
        /// Each of the three focus objects starts as focus(0) when the store is created.
        /// </summary>
        public focus fokus = new focus(0);
        public focus graphicfokus = new focus(0);
        public focus constructfokus = new focus(0);
        private bool focusJustInitialized;
        /// <summary>
        /// Excluded from serialization. The constructor assigns it and points the wrapper's Store
        /// back at this instance.
        /// </summary>
        [NonSerialized]
        public StoreWrapper WRAP;
        private ISolvarix iface;
        private IGraphicsFactory graphicsFactory;
        private bool pointsdirty = true;
        private SpatialNodeIndex spatialNodeIndex = new SpatialNodeIndex();
        /// <summary>
        /// Starts at -1 and is exposed through the lastgfxrendered property.
        /// </summary>
        private int lastgfxrendered1 = -1;
        private string fileNameRTCMOnlineTransformation = string.Empty;
        private int? pointManagerSelectedNodeId ;
        private short CalculateExistGSofTypeMask = -1;
        /// <summary>
        /// A new Guid is generated for each store instance.
        /// </summary>
        private Guid surveyId = Guid.NewGuid();
        private string lastWmsCrs = "EPSG:4326";
        private dtmset dtmSet;
        /// <summary>
        /// Starts empty with room for four entries.
        /// </summary>
        private List<int> indexList = new List<int>(4);
        private messageid lastMessageId;
        private messageid previousMessageId;
        private int lastIndex = -1;
        private bool useRTCMOnlineTrafo;
        #endregion

        #region Public Properties
        public bool IsAndroidProject { get; set; }
        /// <summary>
        /// The null-conditional makes this null, not an exception, while no template worker is set.
        /// </summary>
        public TemplateDataContainer TemplateDataContainer => this.Itm_?.TemplateDataContainer;
        private TemplateWorkerBase Itm_
        {
            get => this.templateController;
            set => this.templateController = value;
        }
        /// <summary>
        /// Project-level lists like this one come from ProjectDataContainer, while the style draw,
        /// feature group and GIS definition/display lists come from the template container.
        /// </summary>
        public List<LayerModel> LayerModelList => this.ProjectDataContainer?.LayerModelList;
        public string FileNameRTCMOnlineTransformation { get => this.fileNameRTCMOnlineTransformation; set => this.fileNameRTCMOnlineTransformation = value; }
        public List<StyleModel> StyleModelList => this.ProjectDataContainer?.StyleModelList;
        public List<GroupModel> GroupModelList => this.ProjectDataContainer?.GroupModelList;
        public List<StylePointDrawModel> StylePointDrawModelList => this.TemplateDataContainer?.StylePointDrawModelList;
        public List<StyleLineDrawModel> StyleLineDrawModelList => this.TemplateDataContainer?.StyleLineDrawModelList;
        public List<BaseSymbolModel> SymbolModelList => this.ProjectDataContainer?.SymbolModelList;
        public List<FeatureGroupModel> FeatureGroupModelList => this.TemplateDataContainer?.FeatureGroupModelList;
        public List<GisDefinitionModel> GisDefinitionModelList => this.TemplateDataContainer?.GisDefinitionModelList;
        public List<GisDisplayModel> GisDisplayModelList => this.TemplateDataContainer?.GisDisplayModelList;
        public List<GisRecordModel> GisDataModelList => this.ProjectDataContainer?.GisDataModelList;
        public SurveyStaticPropertyModel SurveyStaticPropertyModel => this.ProjectDataContainer?.SurveyStaticProperty;
        /// <summary>
        /// Picks the first entry in StyleModelList order that is a StylePointModel, subclasses
        /// included. The result is null when the list is null or has no such entry. The text, line
        /// and area defaults below work the same way with their own types.
        /// </summary>
        public StylePointModel DefaultPointStyle => this.StyleModelList?.FirstOrDefault(r => r is StylePointModel) as StylePointModel;
        public StyleTextModel DefaultTextStyle => this.StyleModelList?.FirstOrDefault(r => r is StyleTextModel) as StyleTextModel;
        public StylePolyLineModel DefaultLineStyle => this.StyleModelList?.FirstOrDefault(r => r is StylePolyLineModel) as StylePolyLineModel;
        public StyleAreaModel DefaultAreaStyle => this.StyleModelList?.FirstOrDefault(r => r is StyleAreaModel) as StyleAreaModel;
        public int lastgfxrendered { get => this.lastgfxrendered1 ; set => this.lastgfxrendered1 = value ; }
        public ProjectInfoModel ProjectInfoModel { get => this.projectInfo ; set => this.projectInfo = value ; }
        public ProjectDataContainer ProjectDataContainer { get => this.projectDataContainer ; set => this.projectDataContainer = value ; }
        public ObservationExtraPropertyModel ObservationExtraPropertyModel 
        { 
            get => this.ProjectDataContainer?.ObservationExtraPropertyModel; 
            // Assigning while no project container exists is silently ignored.
            set { if (this.ProjectDataContainer == null) return ; this.ProjectDataContainer.ObservationExtraPropertyModel = value; } 
        }
        public List<ObservationExtraPropertyModel> ObservationExtraPropertyModelList => this.ProjectDataContainer?.ObservationExtraPropertyModelList;
        public List<BaseGraphicModel> GraphicModelList => this.ProjectDataContainer?.GraphicModelList ;
        public string WMSConfigSource 
        { 
            // MapViewWmsModel is null only when ProjectDataContainer is null, so each fallback
            // below applies only while no project is loaded.
            get => MapViewWmsModel==null ? "Google Maps":MapViewWmsModel. Source; 
            set { if(MapViewWmsModel==null) return ; MapViewWmsModel.Source = value;
                // Visibility follows the source string: the exact, case-sensitive value "None"
                // hides the WMS layer, and any other value, such as "Google Maps", shows it.
                MapViewWmsModel. Visible = value != "None";  } 
        }
        public string WMSConfigLayer 
        { 
            get => MapViewWmsModel==null ? string.Empty : MapViewWmsModel.Layer; 
            set { if(MapViewWmsModel==null) return ; MapViewWmsModel.Layer = value; } 
        }
        public string WMSConfigCRS 
        { 
            get => MapViewWmsModel==null ? "EPSG:4326" : MapViewWmsModel.Crs; 
            set { if(MapViewWmsModel==null) return ; MapViewWmsModel.Crs = value; } 
        }
        /// <summary>
        /// Format and Style are read-only here. The stored values can only change through the model
        /// itself.
        /// </summary>
        public string WMSConfigFormat 
        { 
            get => MapViewWmsModel==null ? "image/png" : MapViewWmsModel.Format; 
        }
        public string WMSConfigStyle 
        { 
            get => MapViewWmsModel==null ? string.Empty : MapViewWmsModel.Style; 
        }
        public string WMSConfigVersion 
        { 
            get => MapViewWmsModel==null ? "1.1.0" : MapViewWmsModel.Version; 
            set { if(MapViewWmsModel==null) return ; MapViewWmsModel.Version = value; } 
        }
        public WmsModel MapViewWmsModel
        {
            get {
                 // This loop acts as an if, because its body returns on the first pass.
                 while (this.ProjectDataContainer == null)
                {
                    return null;
                }
                // This loop runs at most once, because its body assigns a non-null model. A read
                // can therefore store a new default WmsModel in the project. The defaults match
                // the fallbacks used by the WMSConfig getters.
                while (this.ProjectDataContainer.Wms == null)
                {
                    this.ProjectDataContainer.Wms = new WmsModel()
                    {
                        Source = "Google Maps",
                        Layer = string.Empty,
                        Crs = "EPSG:4326",
                        Format = "image/png",
                        Style = string.Empty,
                        Version = "1.1.0"
                    };
                }
                return this.ProjectDataContainer.Wms;
            }
        }
        /// <summary>
        /// This reads the wrapper directly and relies on WRAP being set, which the constructor
        /// does.
        /// </summary>
        public int NodeCount { get => this.WRAP.NODE_FreenodeCount; }
        public int ConstructionCount { get => this.WRAP.CNST_ListCount; }
        public List<CoordinateModel> CoordinateModelList 
        { 
            get
            {
                if (this.ProjectDataContainer == null)
                {
                    return null ;
                }
                // A new list is built on every read, so adding to or removing from it does not
                // change NodeList. Only FreeNodeModel nodes count, in NodeList order. For example,
                // a NodeList of three nodes where two are FreeNodeModel yields those two
                // coordinates.
                return this.ProjectDataContainer.NodeList.Where(w => w is FreeNodeModel ).Cast<FreeNodeModel>().Select(s=>s.Coordinate).ToList();
            }
        }
        public int? PointManagerSelectedNodeId { get => this.pointManagerSelectedNodeId; set => this.pointManagerSelectedNodeId = value; }
        public IPointdata Pointsystem { get; set; }
        public IPointManagement  PointManagement { get ; }
        #endregion

        #region Constructor
        /// <summary>
        /// The convenience constructor creates a fresh wrapper, pointdata and PointManagement, each
        /// given the same iface, and resolves the remaining services from DependencyManager.
        /// </summary>
        public store(ISolvarix iface) 
            :this(iface,
                 new StoreWrapper(iface), 
                new pointdata(iface),
                 new PointManagement(iface), 
                 DependencyManager.Get<IDiagnostics>(),
                 DependencyManager.Get<IFolderProvider>(),
                 DependencyManager.Get<ICoordinateSystemManager>(),
                 DependencyManager.Get<IGNSSSettingManager>(),
                 DependencyManager.Get<IGraphicsFactory>())
        {

        }
        public store(ISolvarix iface, StoreWrapper storeWrapper, pointdata pointData, PointManagement pointManagement, 
            IDiagnostics diagnostics, IFolderProvider folderProvider, ICoordinateSystemManager coordinateSystemManager, IGNSSSettingManager gnssSettingManager, IGraphicsFactory graphicsFactory)
        {
            this.diagnostics = diagnostics;
            {
                this.folderProvider = folderProvider;
                this.csMgr = coordinateSystemManager;
                this.gnssSettingManager = gnssSettingManager;
                this.graphicsFactory = graphicsFactory;
                this.WRAP = storeWrapper;
                // The back reference is set before NODE_CreateAllLists and Clear run.
                this.WRAP.Store = this;
                // A null iface is only reported to diagnostics. Construction goes on and leaves
                // the iface field unset.
                if (iface == null)
                {
                    this.diagnostics.CommonDiagnostics("Store constuctor", "iface == null");
                }
                else
                {
                    this.iface = iface;
                }

                // The node lists are created before Clear is called.
                this.WRAP.NODE_CreateAllLists();
                this.Clear();
                // Pointsystem must be assigned before the next call, because that call reads
                // Currentformat from it and would fail on null.
                this.Pointsystem = pointData;
                this.WRAP.POINTSYSTEM_New(this.Pointsystem.Currentformat);
                // PointManagement has no setter, so the constructor is the only place it can be
                // assigned.
                this.PointManagement = pointManagement;
                return ;
            }

        }
        #endregion

        #region Public Methods
        public T GetBaseNode<T>(int index, PointType listType) where T : basenode
        {
            // The match is on common_index, not position in the list. The list is picked by
            // casting listType to int. For example, with nodes whose common_index values are 5 and
            // 7, index 7 returns the second node if it is a T. If no node matches, the result is
            // null.
            return this.WRAP.NODE_GetList((int)listType).Where(r => r is T).FirstOrDefault(r => r.common_index == index) as T;
        }
        public void POINTDATA_RecordChange(pointdatarec before, pointdatarec after, int pdrindex) 
        {
            this.WRAP.POINTDATA_RecordChange(before, after, pdrindex);
        }

        public void POINTDATA_RecordSwitch(pointdatarec before, pointdatarec after, int pdrindex)
        {
            this.WRAP.POINTDATA_RecordSwitch(before, after, pdrindex);
        }

        public basenode NODE_GetData(int index, PointType WhichList)
        {
            // Unlike GFX_GetData and CNST_GetData, this does no validity or bounds check before
            // delegating.
            return this.WRAP.NODE_GetData(index, (int)WhichList);
        }

        public graphics GFX_GetData(int index)
        {
            // A null result covers both an invalid graphic store and an out-of-range index.
            if (this.WRAP.GFX_StoreValid == false) return null;
            // Valid indexes run from 0 to count-1, so with three graphics, index 3 or -1 gives
            // null.
            if (index < 0 || index >= this.WRAP.GFX_ListCount) return null;
            return WRAP.GFX_GetData(index);
        }
        public object CNST_GetData(int index)
        {
            // Same checks as for graphics, applied to the construction list. The item is returned
            // untyped as object.
            if (this.WRAP.CNST_StoreValid == false) return null;
            if (index < 0 || index >= this.WRAP.CNST_ListCount) return null;
            return WRAP.CNST_GetData(index);
        }


        public void ChangeCoordinateSytem()
        {
            // If WRAP is null, this does nothing, as do the two Change methods below.
            this.WRAP?.SaveCoordinateSystemChanges();
        }

        public void ChangeProjectReductionType()
        {
            this.WRAP?.SaveProjectReductionTypes();
        }

        public void ChangeDisplaySettings(string MapIniPath, bool GNSSAutoScroll, int DisplaySnapMode, bool WMSConfigAvailable)
        {
            this.WRAP?.SaveDisplaySettingChanges(MapIniPath, GNSSAutoScroll, DisplaySnapMode, WMSConfigAvailable);
        }
        #endregion
    }
}
