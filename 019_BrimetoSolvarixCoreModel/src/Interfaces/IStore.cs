/*
 * Declares how the rest of the program reaches one survey's stored state: nodes, graphics,
 * constructions, resections, GPS calibrations, layers, styles, symbols, feature groups and GIS
 * records, plus project creation, loading, saving and recalculation. Most members take a node or
 * graphic by int index, so the index a caller holds is what it passes back to the query, alter and
 * delete members. Many lookups use a try shape: they return bool and write the answer into a ref
 * or out argument, so callers should check the result before using that argument. Project creation
 * and loading return tasks, while saving and combining return synchronously.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.Storage.Results;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Model.GisDisplay;
using Brimeto.Solvarix.Storage.Core.Model.Graphic;
using Brimeto.Solvarix.Storage.Core.Model.Info;
using Brimeto.Solvarix.Storage.Core.Model.Layer;
using ProjectInfoModel = Brimeto.Solvarix.Storage.Core.Model.Info.ProjectInfoModel;
using Brimeto.Solvarix.Storage.Core.Model.Styles;
using Brimeto.Solvarix.Storage.Core.Model.Symbol;
using Brimeto.Solvarix.Storage.Core.Model.Wms;
using Brimeto.Solvarix.Storage.Core.Result;
using Brimeto.Solvarix.Storage.Core.Types;
using Kolor = System.Drawing.Color;

namespace Brimeto.Solvarix.Core.Model.Interfaces
{
    public interface IStore
    {
        #region GFX
        int GFX_ListCount { get; }
        #endregion
        
        #region NODE
        int NODE_FreenodeCount { get; }

        #endregion

        #region PointData
        /// <summary>
        /// Point data and point management are exposed as get-only references, so callers use the
        /// objects the store provides and cannot swap them through this member.
        /// </summary>
        IPointdata Pointsystem { get; }
        #endregion

        #region PointManagement

        IPointManagement PointManagement { get; }

        #endregion

        #region Variables

        short TectonicPlate { get; set; }

        bool UseRTCMOnlineTrafo { get; set; }

        string FileNameRTCMOnlineTransformation { get; set; }

        int lastgfxrendered { get; set; }

        int LastNodeRendered { get; set; }

        EscodeDefinitionBank CodeBank { get; }
        

        bool TransformationEnabled { get; set; }

        /// <summary>
        /// Both this and GetCurrentGPScalibration return a single gpscalibrec with no index;
        /// GetGPSCalibration is the member for a particular stored calibration.
        /// </summary>
        gpscalibrec GetTransformation();

        double Staffht { get; }

        dtmset DtmSet { get; set; }

        string WMSConfigSource { get; set; }
        string WMSConfigLayer { get; set; }
        string WMSConfigCRS { get; set; }
        /// <summary>
        /// Format and style are get-only, unlike source, layer, CRS and version, so callers here
        /// can change which service, layer, CRS and version are used but not these two values.
        /// </summary>
        string WMSConfigFormat { get; }
        string WMSConfigStyle { get; }
        string WMSConfigVersion { get; set; }

        /// <summary>
        /// Each list property is get-only, so a caller cannot replace the list through this member,
        /// but the List type itself still allows its contents to be added to, removed or reordered.
        /// </summary>
        List<LayerModel> LayerModelList { get; }
        List<StyleModel> StyleModelList { get; }
        List<StylePointDrawModel> StylePointDrawModelList { get; }
        List<BaseSymbolModel> SymbolModelList { get; }
        List<FeatureGroupModel> FeatureGroupModelList { get; }
        List<GisDefinitionModel> GisDefinitionModelList { get; }
        List<GisDisplayModel> GisDisplayModelList { get; }
        List<GisRecordModel> GisDataModelList { get; }
        ProjectInfoModel ProjectInfoModel { get; }
        ObservationExtraPropertyModel ObservationExtraPropertyModel { get; }
        List<ObservationExtraPropertyModel> ObservationExtraPropertyModelList { get; }
        List<BaseGraphicModel> GraphicModelList { get; }
        SurveyStaticPropertyModel SurveyStaticPropertyModel { get; }
        ProjectDataContainer ProjectDataContainer { get; }
        TemplateDataContainer TemplateDataContainer { get; }
        WmsModel MapViewWmsModel { get; }

        #endregion Variables

        #region Functions

        void AddExtra(ObservationExtraPropertyModel observationExtraPropertyModel);

        /// <summary>
        /// GetExtra and ReplaceExtra both take the model by ref together with an index and return
        /// bool, so a caller should test the result before relying on the ref argument.
        /// </summary>
        bool GetExtra(ref ObservationExtraPropertyModel observationExtraPropertyModel, int index);

        bool ReplaceExtra(ref ObservationExtraPropertyModel observationExtraPropertyModel, int index);

        /// <summary>
        /// Returns a plain Task with no result value, so a caller awaits it only to know the work
        /// has finished.
        /// </summary>
        Task CreateEmptyProject(string projectName, string templateName, string comments, string tags);
        
        /// <summary>
        /// The token lets a caller abandon a long load; the outcome comes back in the returned
        /// DeserializeDataResult.
        /// </summary>
        Task<DeserializeDataResult> LoadSurvey(SolvarixProjectModel solvarixProjectModel, string recordingName, bool repair,
            global::System.Threading.CancellationToken token);

        /// <summary>
        /// SaveAndCombine and Combine take the same delete and reset flags in different positions,
        /// and Combine puts the caller last, so check the argument order when switching between
        /// them.
        /// </summary>
        SerializeDataResult SaveAndCombine(string projectName, SaveSurveyCaller caller, bool deleteoriginals, bool resetRecording);

        bool Combine(string fullfilename, bool deleteoriginals, bool ResetRecording, SaveSurveyCaller caller);

        void CleanupOldFiles();

        void SetFilterIndices(List<int> filters);

        void Request_Node_in_Circle(bool auto);
        void Request_Node_in_Circle(bool auto, string s);
        void Request_Backsight_in_Circle(string s);
        void Request_Node_in_Circle_MoveNode(string s);
        void Request_Null();
        void cancelallselections();

        void endsearchmode(object MBp);
        void endsearchmode();

        /// <summary>
        /// The click is given as easting and northing together with a search radius and a messageid
        /// value.
        /// </summary>
        void coresearchfunctions(messageid messageID, double searchRadius, double clickEasting, double clickNorthing);

        List<int> Request_PolyGraphics_ContainingStartEndNodes(ReplaceSectionType startend,
            bool areasonly, bool includecurves);

        /// <summary>
        /// the pluginGIS instance is sent back from the GIS plugin for record and delete a gis row
        /// </summary>
        /// <param name="dt">gis definitions for this gis file</param>
        /// <param name="dr">gis data row model - (the gis data model row that contains the point/line/area and the related data)</param>
        /// <param name="GFXindices">Gfx index list that links to the screen for displaying</param>
        object CreateRecorderGISrow(GisDefinitionModel dt, GisRecordModel dr, List<int> GFXindices);

        /// <summary>
        /// the pluginGIS instance is sent back from the GIS plugin for record and delete a gis row, but with the Gfx index list is sent to the core in the svrec
        /// </summary>
        /// <param name="dr">gis data row model - (the gis data model row that contains the point/line/area and the related data)</param>
        /// <param name="dt">gis definitions for this gis file</param>
        object CreateRecorderGISrow(GisDefinitionModel dt, GisRecordModel dr);

        /// <summary>
        /// Recorder_Add and Recorder_FeatAdd take their item type and data as object, so the
        /// compiler does not check what is passed and the caller must supply what the
        /// implementation expects.
        /// </summary>
        void Recorder_Add(object recitemtype, object gisrow, int gid);

        void Recorder_FeatAdd(object recitemtype, object thedata, int index);

        void Clear();

        bool IsNodeValid(int nodeindex);

        /// <summary>
        /// coordAtIndex comes in three shapes: a try form with a ref coord and bool result, a form
        /// returning the coord directly, and one that also takes a PointType. The OnlyIfValid and
        /// IncludingDeleted variants keep the try shape, so a false result tells the caller not to
        /// use koord.
        /// </summary>
        bool coordAtIndex(ref coord koord, int index);

        coord coordAtIndex(int index);

        coord coordAtIndex(int index, PointType forcetype);
        
        bool coordAtIndexOnlyIfValid(ref coord koord, int index);

        bool coordAtIndexIncludingDeleted(ref coord koord, int index);

        int SendIndexForNewNode(int newindex);

        int EnsureNodeExistsAndSendIndex(coord c, bool checkOnlyXY = false);

        bool IsValidNodeIndex(int index);

        bool NodeExistsRegardlessOfStatus(int nodeindex);
        
        freenode GetExactCoordThatsValid(coord c);
        /// <summary>
        /// T must derive from basenode, and listType defaults to PointType.FreeNode, so a call that
        /// omits it passes that value.
        /// </summary>
        T GetBaseNode<T>(int index, PointType listType = PointType.FreeNode) where T : basenode;

        string GetPointCodeFromFreenode(freenode free);

        string GetPointNoteFromFreenode(int noteindex, freenode free);
        
        /// <summary>
        /// Each Alter member takes a node index plus the new value and returns bool, so a caller
        /// can tell whether the change was accepted.
        /// </summary>
        bool AlterPointIndexOfNode(int index, int pn_index);

        bool AlterCoordOfNode(int index, coord c);

        bool Alter2DflagOfNode(int index, bool is2D);

        bool AlterVerifyGPSantennaHeight(int index, double newantht);
        
        bool AlterGPSantennaHeight(int index, double newantht);

        bool AlterTSstaffHeight(int index, double newstaff);

        bool AlterVerifyTSstaffHeight(int index, double newstaff);

        /// <summary>
        /// Results come back through the caller's ref list; recursive chooses whether dependencies
        /// of dependencies are included.
        /// </summary>
        void ListAllDependencies(int index, ref List<int> list, bool recursive);

        bool IndexInCalibration(int index);

        /// <summary>
        /// Writes into the ref rboxrec and returns bool, so callers should check the result before
        /// using r.
        /// </summary>
        bool getsurveylimits(ref rboxrec r);
        
        int GetLastIndex();

        /// <summary>
        /// NodeCount, GraphicCount and ConstructionCount are get-only and cannot be set by callers.
        /// </summary>
        int NodeCount { get; }

        int GraphicCount { get; }

        List<graphics> GraphicList { get; }
        
        int ConstructionCount { get; }

        /// <summary>
        /// Nullable, so null is available to mean that no node is selected.
        /// </summary>
        int? PointManagerSelectedNodeId { get; set; }

        /// <summary>
        /// Both record members take the point data before and after a change plus the record index,
        /// so a caller must capture the before value prior to altering the record.
        /// </summary>
        void POINTDATA_RecordChange(pointdatarec before, pointdatarec after, int pdrindex);

        void POINTDATA_RecordSwitch(pointdatarec before, pointdatarec after, int pdrindex);

        basenode NODE_GetData(int index, PointType WhichList);
        
        basenode MoreDataAtPointNumberOK(freenode free);

        /// <summary>
        /// Returns two values through ref: the verify collection and a pin flag. Read them after
        /// checking the bool result.
        /// </summary>
        bool VERI_GetVerifyCollection(int target, ref List<verifycheckrec> vercol, ref bool incpin);

        void VERI_FillStakedAndVerifiedNodes();

        string GetPointNumberFromFreenode(freenode free);

        string GetFormattedPointIDfromFreenode(freenode free);

        graphics GFX_GetData(int index);

        /// <summary>
        /// Answers through three out bools, one per list type, instead of a return value, so a
        /// caller must supply all three.
        /// </summary>
        void FindListTypeOfCurrentGraphic(int gfxindex, out bool list_point, out bool list_line, out bool list_area);

        /// <summary>
        /// Returns an int, as do the other Add members below; suppressPN is the last argument of
        /// every Add member that has one.
        /// </summary>
        int AddGPSnode(coord c, gpsnode gps, bool useoffset, bool addoffset, bool sensoruseref, double sensorreflevel,
            double sensoroffset, bool suppressPN);

        /// <summary>
        /// AddChain and AddBilateration take the same node, distance and side arguments in the same
        /// order; the only difference is AddChain's extra meas before suppressPN.
        /// </summary>
        int AddChain(coord c, int b1, double d1, int b2, double d2, bool lhs, double meas, bool suppressPN);

        int AddExtend(coord c, int b1, int b2, double extnd, bool slope, bool suppressPN);

        int AddBilateration(coord c, int b1, double d1, int b2, double d2, bool lhs, bool suppressPN);

        int Addconstruct(coord c, consdata con1, consdata con2, bool suppressPN);

        int EnsureNodeExists(coord c);

        int EnsureNodeExistsNoGraphics(coord c);

        /// <summary>
        /// Two overloads with different results: one returns an int, the other a bool with the node
        /// written to an out freenode.
        /// </summary>
        int NodeExists(int nodeindex);

        bool NodeExists(int nodeindex, out freenode Free);

        PointType NodeTypeAtIndex(int index);

        int Addfreenode(coord c);

        int Addfreenode(coord c, bool allowpn);

        int AddFreeNodeForced(coord c);

        int Addtotstn(coord c, totstnnode totstn, bool suppressPN);

        /// <summary>
        /// Both verify adders take the set-out node index first, then the measured coord and
        /// instrument data, a VerifyType and a VerifyAcceptMode.
        /// </summary>
        int AddverifyGPSnode(int setoutnode, coord c, gpsnode gps, VerifyType flagtype,
            VerifyAcceptMode acceptmode);

        int AddverifyTSnode(int setoutnode, coord c, totstnnode tsnode, VerifyType flagtype,
            VerifyAcceptMode acceptmode);

        bool IncludePinCoord(int nodeindex);

        freenode GetAnyFreenode(int nodeindex);

        string GetPointDataFromNodeIndexOrResectionFixed(int nodeindex, bool getnumber = true, bool formatted = false);

        /**********
                                        calculations
                                **********/
        void RecalculateSurvey(RecalculationMode mode, int start);

        void RecalculateRenderCoordinates();

        void RecalculatePlusUpdateGFXBounds(int startnodeindex);

        coord RecalculateGNSSPosition(basenode node);

        List<int> NodesRQ(int common_index);

        void MoveNodeMakeFree(bool moveNodeDuplicate, int orignodeindex, coord replacementpos, bool isGNSSPoint);
        
        gpscalibrec GetCurrentGPScalibration();

        /// <summary>
        /// Calibrations are held by int index: Add returns nothing, while Get, Replace and Remove
        /// take an index, and Replace and Remove report success as bool.
        /// </summary>
        void AddGPSCalibration(gpscalibrec g);

        gpscalibrec GetGPSCalibration(int index);

        bool ReplaceGPSCalibration(gpscalibrec g, int index);

        bool RemoveGPSCalibration(int index);

        int GetMaxGPSCalibrationSessionIndex();

        bool SerializeCalibration(string name, int calibIndex);

        void SetupDistributionOfResiduals(bool initGNSS, bool initTotalstation);

        #endregion

        #region Maps and Layers

        bool GetLayerFrozen(int layindex);

        /// <summary>
        /// Name lookups return int, the same type the index-taking getters accept, for example
        /// GetLayerIndex alongside GetLayer.
        /// </summary>
        int GetLayerIndex(string layername);

        LayerModel GetLayer(int layerindex);

        /// <summary>
        /// Color here and Kolor in the Focus members are the same System.Drawing.Color, through the
        /// using directives at the top.
        /// </summary>
        Color GetStyleColor(int lineStyleIndex);

        TextSpecification GetStyleTextSpecification(int textStyleindex);
        
        StylePointModel GetPointStyleModel(int index);
        StylePolyLineModel GetLineStyleModel(int index);
        StyleAreaModel GetAreaStyleModel(int index);
        StyleTextModel GetTextStyleModel(int index);

        /// <summary>
        /// String lookups exist for point, line and area styles; text styles are reached only by
        /// index through GetTextStyleModel.
        /// </summary>
        int GetPointStyleModelFromString(string styleName);
        int GetLineStyleModelFromString(string styleName);
        int GetAreaStyleModelFromString(string styleName);

        BaseSymbolModel GetSymbol(string name);

        #endregion

        #region Querying of point data and graphics

        /// <summary>
        /// Each nearest-search returns an int and fills a caller-supplied ref list within radius;
        /// the ForAnyNonGIS variants also take a list of graphic indices to leave out.
        /// </summary>
        int GetNearestCoords(coord target, ref List<coord> coordlist, ref List<int> indices, double radius,
            bool includeVerify);

        int GetNearestGraphicsForAnyNonGIS(coord worldmouse, ref List<int> foundgraphiclist, double radius,
            List<int> excludedgfxindices);

        int GetNearestPointGraphicsForAnyNonGIS(coord worldmouse, ref List<int> foundgraphiclist, double radius,
            List<int> excludedgfxindices);

        int GetNearestLinearGraphicsForAnyNonGIS(coord worldmouse, ref List<int> foundgraphiclist, double radius,
            List<int> excludedgfxindices);

        int GetNearestAreaGraphicsForAnyNonGIS(coord worldmouse, ref List<int> foundgraphiclist, double radius,
            List<int> excludedgfxindices);

        int GetNearestGraphics(coord worldmouse, ref List<int> graphiclist, double radius, bool oncurrentlayeronly,
            bool featureextendonly);

        /// <summary>
        /// Unlike the searches above, returns its list directly instead of through a ref argument.
        /// </summary>
        List<int> GetGraphics(coord worldmouse, double radius);

        bool CheckForNode(coord coord, double radScreenPoint);

        #endregion

        #region Focus

        void newfocus(int ftype);
        void addtofocus(coord c);
        void addtofocus(coord c, Kolor color);
        void addtofocus(coord c, Kolor color, string lbl);
        void addtofocus(coord c, bool hilit, string lbl);
        void addCircRadtofocus(double radvalue);
        void addtofocus(List<coord> coords, Kolor color, bool bold = false);
        void killfocus();

        #endregion

        #region Add/Delete/Validate/Invalidate Graphics

        int REA_AddGraphicWithoutGIS(graphics gr);

        int REA_AddGraphicWithOrWithoutGIS(graphics gr, string tablename);

        int REA_AddGraphicWithOrWithoutGIS(graphics gr, escode esc, bool closeEscodeAutomatic);

        lastgood REA_ManagedUndelete(undeleteobject undel);

        void REA_DeleteGraphics_Entry(List<int> gfxindices);

        /// <summary>
        /// RemoveNodes reports through a RemoveNodeResult, whereas REA_DeleteNodes_Entry returns
        /// nothing, so only the former lets a caller check the outcome.
        /// </summary>
        RemoveNodeResult RemoveNodes(List<int> indexList);

        void REA_DeleteNodes_Entry(List<int> nodeindices);

        bool DeleteGraphic(graphics gr, int index);

        bool ReplaceGraphic(graphics gr, int index);

        void InvalidateGraphic(int index);

        void ValidateGraphic(int index);

        List<int> FindAllGraphicDependenies(List<int> nodeindices, bool usefixedNodeCount);

        bool RefreshGISwithReplacedGFXId(List<ReplacementCard> Replacements);
        
        #endregion

        #region Feature Groups

        int GetIndexOfStylePointDrawModelList(string symbolname);

        void LoadNamedESDEFS(string leafname, string pathname);

        void ClearESDEFS();

        void AddFeatureModel(string groupName, FeatureModel newFeatureModel);

        void AddFeatureGroupModel(string groupName);

        void RemoveFeatureModel(string groupName, FeatureModel featureModel);

        /// <summary>
        /// Original and updated group names are passed separately, so the signature lets the
        /// updated feature sit in a different group from the original.
        /// </summary>
        void UpdateFeatureModel(string originalGroupName, FeatureModel originalFeatureModel, string updatedGroupName,
            FeatureModel updatedFeatureModel);

        void RestoreFeatureGroupModelList();

        /// <summary>
        /// newName defaults to null; the outcome comes back as a ProcessFeatureSaveResult.
        /// </summary>
        ProcessFeatureSaveResult SaveFeatureGroupModelList(string newName = null);

        #endregion

        #region diagnostics and testing helpers

        void diagnostic(string comment);

        #endregion

        #region Resections

        resnode GetLastResection();

        int GetLastResectionIndex();

        void ErasestakelineObjects();

        resnode FindResectionAtNodeIndex(int nodeindex);

        #endregion

        #region Constructions and Join etc

        /// <summary>
        /// Every member here that passes a construction types it as object, so the compiler does
        /// not check what is stored or returned.
        /// </summary>
        object CNST_GetData(int index);

        void CNST_ClearList();

        bool CNST_HasSome();

        void RemoveConstruct(object conrem);

        void fokusClear();

        object GetNearestConstruct(coord c);

        int AddconstructionObject(object conobject);

        List<object> CNST_GetIntersectionsWithCurrent(int index);

        #endregion

        #region Function that will be removed with further refactoring

        void ChangeCoordinateSytem();

        void ChangeProjectReductionType();

        void ChangeDisplaySettings(string MapIniPath, bool GNSSAutoScroll, int DisplaySnapMode,
            bool WMSConfigAvailable);

        void ChangeHorizontalUnits();

        void ChangeVerticalUnits();

        #endregion Function that will be removed with further refactoring

        #region Rea Summary

        List<int> REA_FindCommonLineGraphics(int startNodeIndex, int endNodeIndex, int testGfxIndex);

        NormalNode CalculateNormal(int index, int nodeStart, int nodeEnd);

        bilatnode CalculateDistances(int index, int nodeStart, int nodeEnd);

        #endregion
    }
}
