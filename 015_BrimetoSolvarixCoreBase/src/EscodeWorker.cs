/*
 * Keeps the list of open feature-coding sessions (escode objects) and the index of the current
 * one, and passes user actions such as node picks, undo and redo, graphic-type changes, extend and
 * end/close to that session. Before acting, handlers check the CodingActive, CodingGUIActive,
 * CodingSuspend and ConstructionActive flags, then report results through Solvarix events and
 * recorder entries. For a section replacement, FillReplaceGraphicIFeature moves the sessions aside
 * and getConvertedRebuiltGraphic rebuilds the target graphic and other graphics sharing the
 * section; ResetReplaceSectionDataAndFixedEscode restores them. For a line split,
 * AddSplitLineGraphicIFeature and PerformSplitLineAtNode insert z-interpolated nodes into the
 * stored line and then reset the split state. Dialog callbacks complete pending circles,
 * rectangles and text with the value the user typed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.Core.Base.GraphicWrapper;
using Brimeto.Solvarix.Core.Base.Storage;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Escode;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IDiagnostics.Types;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Mathematics;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Helper;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class EscodeWorker : IEscodeWorker
    {
        /// <summary>
        /// Services are resolved once in the constructor. Store is read from the ISolvarix passed
        /// in, and this readonly field keeps that reference, while some methods below go through
        /// Solvarix.Store instead.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics Diagnostics;
        private readonly IFolderProvider.IFolderProvider FolderProvider;
        private readonly ITranslationManager TranslationManager;
        private readonly INotificationManager NotificationManager;
        private readonly ISolvarix Solvarix;
        private readonly IStore Store;

        /// <summary>
        /// Open coding sessions; _escodeindex points into this list and is -1 when no session is
        /// current.
        /// </summary>
        protected List<escode> _escodes = new List<escode>();
        /// <summary>
        /// Starts true, so NodeIndexEventHandler ignores every node until something sets
        /// CodingSuspend to false.
        /// </summary>
        protected bool _codingsuspend = true;
        protected bool _extendrequested;
        protected bool _codingactive;
        protected bool _codingdisabled;
        protected bool _codingGUIactive;
        protected bool _constructionactive;
        protected string _nonfeaturePointCode = string.Empty;
        /// <summary>
        /// Position of the current session in _escodes. ESCODE_Add moves it to the new last entry,
        /// and ESCODE_RemoveCurrent wraps it to 0 or sets it to -1.
        /// </summary>
        protected int _escodeindex = -1;
        /// <summary>
        /// Cap checked by ESCODE_Add: once _escodes holds this many sessions, adding returns -1 and
        /// creates nothing.
        /// </summary>
        private int _escodemaximumallowedtobeactive = 5;
        /// <summary>
        /// Next id handed out by ESCODE_ProvideUniqueID, which first raises it above the highest
        /// UniqueID in the list.
        /// </summary>
        private int _uniqueidcounter;
        /// <summary>
        /// Rebuilt from scratch by ESCODE_Close_AllOpenTypes: maps each closed session's
        /// PreviousGFXindex to that session when it has GIS data.
        /// </summary>
        private Dictionary<int, escode> _graphicGISList = new Dictionary<int, escode>();
        /// <summary>
        /// (-1, -1) is the "no section selected" value; ResetReplaceSectionDataAndFixedEscode sets
        /// it back.
        /// </summary>
        private ReplaceSectionType _replaceSectionData = new ReplaceSectionType(-1, -1);
        private LineSplitType _lineSplitData = new LineSplitType();
        /// <summary>
        /// Holds the sessions moved out of _escodes while a replace-section session is the only
        /// entry; RestoreOriginalGraphics moves them back.
        /// </summary>
        private List<escode> _escodeTempStore = new List<escode>(0);

        /// <summary>
        /// getConvertedRebuiltGraphic compares this with default(FeatureEditMode). At the enum's
        /// default value, replacements are added as new graphics, GIS is remapped and the old
        /// graphics are deleted. Any other value overwrites the old graphics at their own indices.
        /// </summary>
        public FeatureEditMode FeatureEditMode = FeatureEditMode.EditExistingOnly;
        /// <summary>
        /// Circle or rectangle waiting for the keypad value. It is set by ESCODE_ProcessCircle1 or
        /// ESCODE_ProcessRect2 and cleared by DialogAllocationFinished on every answer.
        /// </summary>
        private graphics _tempextendreplacementgraphic;
        private bool _replaceSectionPending;
        private bool _splitlinePending;

        /// <summary>
        /// These end-of-feature fields are only read and written through their properties in this
        /// code.
        /// </summary>
        private IFeatureEndCallback _featureEndCallback;
        private int _featureEndedGraphicID = -1;

        private bool _featureEndedCollectedGIS;
        /// <summary>
        /// Current index saved by FillReplaceGraphicIFeature; RestoreOriginalGraphics puts it back
        /// into EscodeIndex and then sets this to -1.
        /// </summary>
        private int _beforemoveescodeindex;
        /// <summary>
        /// Holds the UniqueID of the split-line session, not a position in Escodes;
        /// RemoveSplitLineGraphicIFeature searches for it by UniqueID.
        /// </summary>
        private int _splitLineEscodeIndex;

        /// <summary>
        /// Needs the DependencyManager registrations for diagnostics, folders, translation and
        /// notifications to exist before construction.
        /// </summary>
        public EscodeWorker(ISolvarix intaface)
        {
            Diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
            FolderProvider = DependencyManager.Get<IFolderProvider.IFolderProvider>();
            TranslationManager = DependencyManager.Get<ITranslationManager>();
            NotificationManager = DependencyManager.Get<INotificationManager>();
            Solvarix = intaface;
            Store = intaface.Store;
        }

        public ReplaceSectionType ReplaceSectionData
        {
            get => _replaceSectionData;
            set => _replaceSectionData = value;
        }

        public LineSplitType LineSplitData
        {
            get => _lineSplitData;
            set => _lineSplitData = value;
        }

        public List<escode> EscodeTempStore
        {
            get => _escodeTempStore;
            set => _escodeTempStore = value;
        }

        #region properties

        public bool ReplaceSectionPending
        {
            get => _replaceSectionPending;
            set => _replaceSectionPending = value;
        }

        public bool SplitPending
        {
            get => _splitlinePending;
            set => _splitlinePending = value;
        }

        /// <summary>
        /// Exposes the live list, so callers that add or remove through this property change the
        /// worker's own sessions.
        /// </summary>
        public List<escode> Escodes => _escodes;

        /// <summary>
        /// True as soon as any session has at least one point placed; an empty list gives false.
        /// The loop does not stop early, but the result is the same.
        /// </summary>
        public bool CodingHasUnfinished
        {
            get
            {
                //Check if there are any points placed...
                var result = false;
                foreach (var escode in _escodes)
                    if (escode.PointsPlaced > 0)
                        result = true;
                return result;
            }
        }

        public bool CodingSuspend
        {
            get => _codingsuspend;
            set => _codingsuspend = value;
        }

        /// <summary>
        ///     True when coding is active and _codingdisabled is false
        /// </summary>
        public bool CodingActive
        {
            // The setter writes only _codingactive, so while CodingDisabled is true, assigning
            // true still reads back false. Most handlers below return early on that.
            get
            {
                if (_codingactive == false) return false;
                return _codingdisabled == false;
            }
            set => _codingactive = value;
        }

        /// <summary>
        ///     Indicates not to respond to frame events, one off to disable while scrolling en masse..
        /// </summary>
        public bool CodingDisabled
        {
            get => _codingdisabled;
            set => _codingdisabled = value;
        }

        /// <summary>
        ///     Should be changed on a Coding GUI Beign/End events
        /// </summary>
        public bool CodingGUIActive
        {
            get => _codingGUIactive;
            set => _codingGUIactive = value;
        }

        /// <summary>
        ///     Should be changed on a construction start/end
        /// </summary>
        public bool ConstructionActive
        {
            get => _constructionactive;
            set => _constructionactive = value;
        }

        public string nonfeaturePointCode
        {
            get => _nonfeaturePointCode;
            set => _nonfeaturePointCode = value;
        }

        public int EscodeIndex
        {
            get => _escodeindex;
            set => _escodeindex = value;
        }

        public bool ExtendRequested
        {
            get => _extendrequested;
            set => _extendrequested = value;
        }

        public IFeatureEndCallback FeatureEndCallback
        {
            get => _featureEndCallback;
            set => _featureEndCallback = value;
        }

        public int FeatureEndGraphicID
        {
            get => _featureEndedGraphicID;
            set => _featureEndedGraphicID = value;
        }

        public bool FeatureEndCollecedGIS
        {
            get => _featureEndedCollectedGIS;
            set => _featureEndedCollectedGIS = value;
        }

        #endregion

        /// <summary>
        /// Writes the edited feature-definition lines, either into a new template (intonew) or over
        /// the current template's code file. In the second case it reloads the definitions. A null
        /// template info or list returns ApplicationError, and any exception returns
        /// ErrorsaveLibrary.
        /// </summary>
        public ProcessFeatureSaveResult ProcessFeatureSave(List<string> newfeats, bool intonew, string templateleafname)
        {
            if (Solvarix.Templateinfo is null) return ProcessFeatureSaveResult.ApplicationError;
            if (newfeats == null) return ProcessFeatureSaveResult.ApplicationError;

            try
            {
                if (intonew)
                {
                    // The new template is built from the current one, with only its name and code
                    // filename changed before saving.
                    ITemplateInfo templateinfo = new TemplateInfo(Solvarix.Templateinfo);
                    templateinfo.Name = templateleafname;
                    templateinfo.CodeFilename = "codes_" + templateleafname;

                    // CodeFilename takes suffixes in turn: codes_roads, then codes_roads1,
                    // codes_roads2 and so on, until FullCodeFilename names no existing file.
                    var i = 1;
                    while (System.IO.File.Exists(templateinfo.FullCodeFilename))
                    {
                        templateinfo.CodeFilename = "codes_" + templateleafname + i;
                        i++;
                    }

                    // If FullCodeFilename is null, nothing is written or saved and the method
                    // still returns Successful.
                    var textpath = templateinfo.FullCodeFilename;
                    if (textpath != null)
                    {
                        //Now do a check to see if the new file exists..
                        if (System.IO.File.Exists(templateinfo.FullFilename))
                            return ProcessFeatureSaveResult.errorcannotfinddb;

                        SolvarixString.WriteTextListToFile(textpath, ref newfeats, true);
                        templateinfo.Save();
                    }

                    return ProcessFeatureSaveResult.Successful;
                }

                // Overwrites the current template's code file. It clears the loaded definitions
                // before loading CodeFilename + ".txt" from MySolvarixDir, so old definitions are
                // not kept beside the new ones.
                SolvarixString.WriteTextListToFile(Solvarix.Templateinfo.FullCodeFilename, ref newfeats, true);
                Store.ClearESDEFS();
                Store.LoadNamedESDEFS(Solvarix.Templateinfo.CodeFilename + ".txt", FolderProvider.MySolvarixDir);
                return ProcessFeatureSaveResult.Successful;
            }
            catch
            {
                return ProcessFeatureSaveResult.ErrorsaveLibrary;
            }
        }

        /// <summary>
        /// Each read hands out a new id: it finds the highest UniqueID, starting from 0, lifts the
        /// counter to one past it if needed, and returns the counter before incrementing it. With
        /// ids 3 and 7 and counter 2, it returns 8 and leaves 9. On an empty list with counter 0,
        /// the first read returns 1.
        /// </summary>
        public int ESCODE_ProvideUniqueID
        {
            get
            {
                var id = 0;
                foreach (var escode in Escodes)
                    if (id <= escode.UniqueID)
                        id = escode.UniqueID;

                // Lifting only when the counter is at or below the highest id keeps new ids unique
                // even after sessions with higher ids were added from elsewhere.
                if (_uniqueidcounter <= id)
                    _uniqueidcounter = id + 1;

                return _uniqueidcounter++;
            }
        }

        public int ESCODE_maximumallowed
        {
            get => _escodemaximumallowedtobeactive;
            set => _escodemaximumallowedtobeactive = value;
        }

        public Dictionary<int, escode> GraphicGISList => _graphicGISList;
        #region Split MemmberVariables

        public int BeforeMoveEscodeIndex
        {
            get => _beforemoveescodeindex;
            set => _beforemoveescodeindex = value;
        }

        public int SplitLineEscodeIndex
        {
            get => _splitLineEscodeIndex;
            set => _splitLineEscodeIndex = value;
        }
        #endregion


        #region Add elements for Split line 
        /// <summary>
        ///     Add the split code to Escodes and remember its id.
        /// </summary>
        public void AddSplitLineGraphicIFeature(escode fixedEscode)
        {
            // Null is ignored. The split session is appended without changing EscodeIndex, and its
            // UniqueID is remembered so it can be found and removed later.
            if (fixedEscode == null) return;
            Escodes.Add(fixedEscode);
            SplitLineEscodeIndex = fixedEscode.UniqueID;
        }

        /// <summary>
        ///     Remove the SaveTempGraphic of the code and remove the code from Escodes list.
        /// </summary>
        private void RemoveSplitLineGraphicIFeature()
        {
            // Does nothing unless a split is pending, and in that case SplitLineEscodeIndex is
            // left as it was. Otherwise the split session's saved temporary graphic is removed
            // before the session leaves the list.
            if (SplitPending == false) return;
            if (SplitLineEscodeIndex > -1)
            {
                var escode = Escodes.Find(p => p.UniqueID == SplitLineEscodeIndex);
                if (escode != null)
                {
                    escode.RemoveSavedTempGraphic(escode.UniqueID);
                    var index = Escodes.IndexOf(escode);
                    if (index > -1)
                        Escodes.RemoveAt(index);
                }
            }

            // Reset whenever a split was pending, even if no session with that id was found.
            SplitLineEscodeIndex = -1;     
        }
        #endregion

        #region Add elements for Replace section 
        /// <summary>
        ///     Move the current codes to the temp store then make the fixed code the only one in Escodes.
        /// </summary>
        public void FillReplaceGraphicIFeature(escode fixedEscode)
        {
            // Replace-section setup: every current session goes to EscodeTempStore, and the fixed
            // session becomes the only entry. The old index is kept for RestoreOriginalGraphics.
            // Null is ignored and nothing is moved.
            if (fixedEscode == null) return;
            EscodeTempStore.Clear();
            foreach (var escode in Escodes) EscodeTempStore.Add(escode);
            Escodes.Clear();
            Escodes.Add(fixedEscode);
            BeforeMoveEscodeIndex = EscodeIndex;
            // The count is read through Solvarix.EscodeWorker. When that is this worker, the list
            // holds only the fixed session and the index becomes 0.
            EscodeIndex = Solvarix.EscodeWorker.Escodes.Count - 1;
        }
        /// <summary>
        ///     Copy the old code back into Escodes and clear the temp store.
        /// </summary>
        private void RestoreOriginalGraphics()
        {
            // An empty temp store means nothing was moved aside, so the current list and index are
            // left alone.
            if (EscodeTempStore.Count == 0) return;
            Escodes.Clear();
            foreach (var escode in EscodeTempStore)
                Escodes.Add(escode);
            EscodeTempStore.Clear();
            EscodeIndex = BeforeMoveEscodeIndex;
            BeforeMoveEscodeIndex = -1;
        }
        #endregion

        /// <summary>
        /// Records whether the coding GUI is open, refreshes the undo/redo state for the current
        /// session if there is one, and then reports whether undo controls should be present.
        /// </summary>
        public void ESCODE_CodingGUIshowing(bool showing)
        {
            CodingGUIActive = showing;
            var escode = ESCODE_GetCurrentCode();
            if (escode != null)
                Solvarix.Send_ESUndoRedoChange_Event(escode.CanUndo, escode.CanRedo);

            Solvarix.Send_ESUndoPresent_Event(showing);
        }

        /// <summary>
        /// Runs only when coding is active and its GUI is showing. It redraws map items and then
        /// refreshes undo/redo availability; exceptions go to diagnostics.
        /// </summary>
        public void ESCODE_ChangeState()
        {
            if (CodingActive == false) return;
            if (CodingGUIActive == false) return;
            try
            {
                Solvarix.RedrawMap(RedrawMapMode.ItemsOnly);
                var escode = ESCODE_GetCurrentCode();
                if (escode != null) Solvarix.Send_ESUndoRedoChange_Event(escode.CanUndo, escode.CanRedo);
            }
            catch (Exception e)
            {
                Diagnostics.CommonDiagnostics(e);
            }
        }

        public void ESCODE_RequestExtend()
        {
            _extendrequested = true;
        }

        public void ESCODE_ClearExtendFlag()
        {
            _extendrequested = false;
        }


        /// <summary>
        /// Events fire only when the current session reports that the poly/arc toggle actually
        /// changed something.
        /// </summary>
        public void ESCODE_RequestPolyArcToggle()
        {
            try
            {
                if (CodingActive == false) return;
                var escode = ESCODE_GetCurrentCode();
                if (escode == null) return;
                if (escode.processRequest_PolyArcToggle() == false) return;
                Solvarix.Send_ESChange_Event();
                Solvarix.Send_ESUpdateIcons_Event();
            }
            catch (Exception e)
            {
                Diagnostics.CommonDiagnostics(e);
            }
        }

        /// <summary>
        /// Same pattern as the toggle: change events are sent only when the session accepts the new
        /// graphic type.
        /// </summary>
        public void ESCODE_GraphicChanged(EscodeType newgraphic)
        {
            try
            {
                if (CodingActive == false) return;
                var escode = ESCODE_GetCurrentCode();
                if (escode == null) return;
                if (escode.processRequest_ChangeGraphic(newgraphic) == false) return;
                Solvarix.Send_ESChange_Event();
            }
            catch (Exception e)
            {
                Diagnostics.CommonDiagnostics(e);
            }
        }


        /// <summary>
        /// Extend handling for Area features. Only open areas and polymix graphics qualify: a
        /// graphic with more than one node whose first node equals its last is closed and is left
        /// alone. Any other graphic type is ignored.
        /// </summary>
        private void extend_checklineend(int gfxindex, int nodeindex, escode escode, bool isendnode)
        {
            var fred = Store.GFX_GetData(gfxindex);
            if (fred == null) return;
            switch (fred.id)
            {
                case GraphicType.area:
                case GraphicType.GraphPolyMix:
                    // For example, nodes [4, 9, 12, 4] form a closed ring and return here, while
                    // [4, 9, 12] can be extended.
                    if (fred.nodes.Count > 1 && fred.nodes[0] == fred.nodes[fred.nodes.Count - 1]) return;
                    break;
                default: return;
            }

            switch (fred.id)
            {
                case GraphicType.GraphPolyMix:
                    ESCODE_GraphicChanged(EscodeType.Line);
                    break;
                case GraphicType.area:
                    ESCODE_GraphicChanged(EscodeType.Area);
                    break;
                default:
                    return;
            }

            // The session's graphic type is switched before the node is handed on, so node_handler
            // runs under the new type. The extend target is then stored on the session.
            NodeIndexEventHandler(nodeindex);

            escode.extend_gfx = gfxindex;
            escode.extend_node = nodeindex;
            escode.extend_isend = isendnode;
            Solvarix.CurrentGraphicID = int.MaxValue;
            Solvarix.IsNodeIndex = true;
            Solvarix.RedrawMap(default(RedrawMapMode));
        }
        
        
        /// <summary>
        /// Extend handling for Line features. Unlike the area variant there is no closed-ring
        /// check. An area switches the session to Area; a polymix keeps a line, arc or
        /// unknown-enclosed-area type and switches anything else to Line.
        /// </summary>
        private void extend_checkpolylineend(int gfxindex, int nodeindex, escode escode, bool isendnode)
        {           
            var fred = Store.GFX_GetData(gfxindex);

            if (fred == null) return;

            switch (fred.id)
            {
                case GraphicType.area:
                    ESCODE_GraphicChanged(EscodeType.Area);
                    break;
                case GraphicType.GraphPolyMix:

                    // These types are already compatible with extending a polymix, so only other
                    // types are forced to Line.
                    switch (escode.CurrentGraphic)
                    {
                        case EscodeType.Line:
                        case EscodeType.CircularArc:
                        case EscodeType.CircularArcSpecial:
                        case EscodeType.UnknownEnclosedArea:
                            break;
                        default:
                            ESCODE_GraphicChanged(EscodeType.Line);
                            break;
                    }

                    break;
                default:
                    return;
            }

            NodeIndexEventHandler(nodeindex);

            escode.extend_gfx = gfxindex;
            escode.extend_node = nodeindex;
            escode.extend_isend = isendnode;
            Solvarix.CurrentGraphicID = int.MaxValue;
            Solvarix.IsNodeIndex = true;
            Solvarix.RedrawMap(default(RedrawMapMode));
        }

        /// <summary>
        ///     Set the extend stuff
        /// </summary>
        public void ESCODE_StartExtend(int gfxindex, int nodeindex, bool isendnode)
        {
            // Both indices are bounds-checked against the store; out-of-range values, no current
            // session, or feature types other than Line and Area do nothing.
            if (gfxindex < 0) return;
            if (gfxindex >= Store.GraphicCount) return;
            if (nodeindex < 0) return;
            if (nodeindex >= Store.NodeCount) return;

            var escode = ESCODE_GetCurrentCode();
            if (escode == null) return;
            var featuretype = escode.FeatureType;
            // Line features go to the polyline check and Area features to the open-line check,
            // which refuses closed rings.
            switch (featuretype)
            {
                case EscodeFeature.Line:
                    extend_checkpolylineend(gfxindex, nodeindex, escode, isendnode);
                    break;
                case EscodeFeature.Area:
                    extend_checklineend(gfxindex, nodeindex, escode, isendnode);
                    break;
            }
        }

        /// <summary>
        /// Ends every session that has points placed, making each one current in turn. It returns
        /// the graphic indices they produced and rebuilds GraphicGISList for those with GIS.
        /// EscodeIndex is left on the last session closed.
        /// </summary>
        public List<int> ESCODE_Close_AllOpenTypes()
        {
            var result = new List<int>();
            // A new dictionary, so a reference fetched earlier through GraphicGISList no longer
            // sees the entries added here.
            _graphicGISList = new Dictionary<int, escode>();

            var index = 0;

            foreach (var escode in Solvarix.EscodeWorker.Escodes)
            {
                if (escode.PointsPlaced > 0)
                {
                    EscodeIndex = index;
                    CodingActive = true;
                    // CodingActive is forced on because ESCODE_EndClose returns at once without
                    // it; while CodingDisabled is set, the session is still not closed.
                    ESCODE_EndClose(true);

                    // PreviousGFXindex is read after the end/close, so it reflects any graphic the
                    // commit just produced; -1 means none.
                    if (escode.PreviousGFXindex > -1)
                    {
                        if (escode.HasGIS)
                            _graphicGISList.Add(escode.PreviousGFXindex, escode);

                        result.Add(escode.PreviousGFXindex);
                    }
                }

                index++;
            }

            return result;
        }

        /// <summary>
        /// Undoes a replace-section setup: notifies that the code is removed, puts the original
        /// sessions back and clears the section data and pending flag.
        /// </summary>
        public void ResetReplaceSectionDataAndFixedEscode()
        {
            Solvarix.Send_ESRemoveCode_Event();
            RestoreOriginalGraphics();
            ReplaceSectionData = new ReplaceSectionType(-1, -1);
            ReplaceSectionPending = false;
        }

        /// <summary>
        /// RemoveSplitLineGraphicIFeature only acts while SplitPending is true, so it must run
        /// before the flag is cleared here or the split session stays in Escodes.
        /// </summary>
        private void ResetSplitLineGraphicIFeature()
        {
            RemoveSplitLineGraphicIFeature();
            LineSplitData = new LineSplitType();
            SplitPending = false;
        }

        /// <summary>
        ///     Return false if the start and end nodes can not be found.
        ///     Insert a node into the line at the nodeCoord and redraw the map.
        /// </summary>
        public bool PerformSplitLineAtNode(coord nodeCoord, bool insertInLine)
        {
            // Splits the stored line between LineSplitData's start and end nodes at nodeCoord. An
            // invalid coordinate, missing data, unreadable nodes or no coordinate-system manager
            // reset the split and return false.
            var iCoordinateSystemManager = DependencyManager.Get<ICoordinateSystemManager>();

            // Every failure path resets the split state, so a failed split leaves no pending split
            // session behind.
            if (nodeCoord.IsValid() == false || LineSplitData == null)
            {
                ResetSplitLineGraphicIFeature();
                return false;
            }

            // A node that is not a freenode makes the cast throw; that case is logged and handled
            // like a missing node.
            freenode startNode, endNode;
            try
            {
                startNode = (freenode) Solvarix.Store.NODE_GetData(LineSplitData.StartNodeIndex, PointType.FreeNode);
                endNode = (freenode) Solvarix.Store.NODE_GetData(LineSplitData.EndNodeIndex, PointType.FreeNode);
            }
            catch (Exception e)
            {
                Diagnostics.CommonDiagnostics(e, "PerformSplitLineAtNode: getting nodes");
                ResetSplitLineGraphicIFeature();
                return false;
            }

            // A missing node or coordinate-system manager ends the split here after the reset.
            if (startNode == null || endNode == null || iCoordinateSystemManager is null)
            {
                ResetSplitLineGraphicIFeature();
                return false;
            }

            var end = true;
            var coordinates = new List<coord>();

            // insertInLine snaps the coordinate onto the segment first. getmindist runs twice on
            // the two end nodes with the same projection settings, differing only in its boolean
            // argument, and gives lineCoordinateModel and tempLinenodeCoordinateModel.
            if (insertInLine)
            {
                var nodeCoordinateModels = new List<CoordinateModel>(2) {Parser.Parse(startNode.c), Parser.Parse(endNode.c) };

                var lineCoordinateModel =
                    new CoordinateModel();

                SolvarixCogo.getmindist(nodeCoordinateModels,
                    Parser.Parse(nodeCoord),
                    ref lineCoordinateModel, true,
                    iCoordinateSystemManager.projectionreductionType,
                    iCoordinateSystemManager.coordinateSystem.FalseEasting,
                    iCoordinateSystemManager.coordinateSystem.ZoneOriginScale);

                var tempLinenodeCoordinateModel =
                    new CoordinateModel();

                SolvarixCogo.getmindist(nodeCoordinateModels,
                    Parser.Parse(nodeCoord),
                    ref tempLinenodeCoordinateModel, false,
                    iCoordinateSystemManager.projectionreductionType,
                    iCoordinateSystemManager.coordinateSystem.FalseEasting,
                    iCoordinateSystemManager.coordinateSystem.ZoneOriginScale);

                var tempLinenodecoord =
                    Parser.Parse(tempLinenodeCoordinateModel);
                var insertNodecoord = Parser.Parse(lineCoordinateModel);

                if (tempLinenodecoord.IsValid() && insertNodecoord.IsValid())
                {
                    var inLine = false;

                    // When the two results differ and the second lands on either end node, the
                    // point is taken as outside the segment. The user gets the _err027 failure
                    // toast.
                    if (false == SolvarixMath.VirtuallyIdenticalXYCoord(tempLinenodeCoordinateModel, lineCoordinateModel))
                    {
                        if (SolvarixMath.VirtuallyIdenticalXYCoord(tempLinenodeCoordinateModel, Parser.Parse(startNode.c)))
                            inLine = true;
                        else if (SolvarixMath.VirtuallyIdenticalXYCoord(tempLinenodeCoordinateModel, Parser.Parse(endNode.c)))
                            inLine = true;
                    }

                    // This path returns true without resetting, so the split stays pending and the
                    // user can try another point.
                    if (inLine)
                    {
                        NotificationManager.SendSolvarixNotification(TranslationManager.GetTranslationFromId("_err027"), ToastType.Failure);
                        return true;
                    }

                    // Only the second getmindist result is inserted. If either result is invalid,
                    // nothing is inserted and end stays true.
                    coordinates.Add(Parser.Parse(tempLinenodeCoordinateModel));

                    end = InserInLine(coordinates, LineSplitData);
                }
            }
            else
            {
                // Without snapping, the given coordinate is inserted as it is.
                coordinates.Add(nodeCoord);

                end = InserInLine(coordinates, LineSplitData);
            }

            // Reached after any insert attempt, successful or not, so the split session and data
            // are always cleared here.
            ResetSplitLineGraphicIFeature();
            return end;
        }

        /// <summary>
        /// Creates or reuses a node for each coordinate, with z interpolated linearly by horizontal
        /// distance from the start node. It then inserts those nodes into the first split graphic,
        /// or, with migratepolys, into every graphic REA_FindCommonLineGraphics returns. Returns
        /// false on missing data or unreadable nodes.
        /// </summary>
        private bool InserInLine(List<coord> coordinates, LineSplitType lineSplitData, bool migratepolys = false)
        {
            if (lineSplitData == null) return false;
            if (null == Store) return false;
            if (coordinates.Count < 1) return false;
            if (lineSplitData.GFXindices.Count < 1) return false;

            var startcoord = new coord();
            var endcoord = new coord();

            try
            {
                // Both end nodes are read before any node is created, so a bad index fails without
                // touching the store.
                var startFeeNode = (freenode) Store.NODE_GetData(lineSplitData.StartNodeIndex, PointType.FreeNode);
                startcoord.copyfrom(startFeeNode.c);
                var endfreenode = (freenode) Store.NODE_GetData(lineSplitData.EndNodeIndex, PointType.FreeNode);
                endcoord.copyfrom(endfreenode.c);
            }
            catch (Exception e)
            {
                Diagnostics.CommonDiagnostics(e);
                return false;
            }

            var nodeIndexes = new List<int>();
            // For example, start z 10, end z 20 and a horizontal length of 50: a point 20 from the
            // start gets fraction 0.4 and z 14.
            var dz = endcoord.z - startcoord.z;
            var dx = SolvarixCogo.Distancexy(Parser.Parse(endcoord), Parser.Parse(startcoord));

            foreach (var coordinate in coordinates)
            {
                // Only the horizontal distance from the start is used, so the inserted node's own
                // z is replaced by the interpolated value.
                var fred = SolvarixCogo.Distancexy(Parser.Parse(coordinate), Parser.Parse(startcoord)) / dx;
                var zdist = startcoord.z + dz * fred;
                // EnsureNodeExistsAndSendIndex returns the index of the node at this position, and
                // those indices are passed on in the same order as the coordinates.
                var endpoint = new coord(coordinate.x, coordinate.y, zdist, 1);
                var endpointnumber = Store.EnsureNodeExistsAndSendIndex(endpoint, true);
                nodeIndexes.Add(endpointnumber);
            }

            var graphicsToBeUpdated =
                new List<int>();

            // With the default migratepolys false, only GFXindices[0] is updated, even if other
            // graphics share the same two nodes.
            if (migratepolys)
                graphicsToBeUpdated = Store.REA_FindCommonLineGraphics(lineSplitData.StartNodeIndex,
                    lineSplitData.EndNodeIndex,
                    lineSplitData.GFXindices[0]);
            else
                graphicsToBeUpdated.Add(lineSplitData.GFXindices[0]);

            IGraphicsFactory graphicsFactory =
                DependencyManager.Get<IGraphicsFactory>();

            // Indices with no graphic data are skipped; each remaining graphic does its own
            // insertion through its wrapper.
            foreach (var gfxindex in graphicsToBeUpdated)
            {
                var targetGraphic = Solvarix.Store.GFX_GetData(gfxindex);

                if (targetGraphic != null)
                {
                    var graphicWrapper = graphicsFactory.GetGraphicWrapper(targetGraphic);

                    graphicWrapper.InsertNodeInPolygon(Solvarix.Store,
                        gfxindex,
                        lineSplitData,
                        nodeIndexes);
                }
            }

            Solvarix.RedrawMap(RedrawMapMode.Production);

            return true;
        }


        /// <summary>
        ///     Commit the current code on end/close.
        /// </summary>
        public void ESCODE_EndClose(bool closeEscodeAutomatic)
        {
            // Commits the current session. Events are sent only when commitOnEndClose reports
            // success, ending with the code-ending event.
            if (!CodingActive) return;

            try
            {
                var escode = ESCODE_GetCurrentCode();

                if (escode == null) return;
                // closeEscodeAutomatic is passed straight through; ESCODE_Close_AllOpenTypes
                // passes true.
                if (escode.commitOnEndClose(closeEscodeAutomatic) == false) return;
                Solvarix.Send_ESChange_Event();
                Solvarix.Send_ESUndoRedoChange_Event(escode.CanUndo, escode.CanRedo);
                Solvarix.Send_ESCodeEnding_Event();
            }
            catch (Exception e)
            {
                Diagnostics.CommonDiagnostics(e);
            }
        }


        /// <summary>
        /// Finishes a replace section. It commits the current session's new section, splices it
        /// into the graphic at ReplaceSectionData.GFXindex and applies the same change to every
        /// other visible, unlocked line or polymix that shares the section. Returns true when the
        /// commit went through. graphicinserted is reset to false, and replacedindex gets the
        /// rebuilt graphic's index or -1.
        /// </summary>
        private bool
            getConvertedRebuiltGraphic(ref bool graphicinserted, ref int replacedindex)
        {
            graphicinserted = false;
            replacedindex = -1;
            if (CodingActive == false) return false;
            IGraphicsFactory graphicsFactory =
                DependencyManager.Get<IGraphicsFactory>();

            var sectionel = new List<polymixelement>();
            var sectionreversedel = new List<polymixelement>();
            var newel = new List<polymixelement>();
            var newreversedel = new List<polymixelement>();
            var rcl = new List<ReplacementCard>();
            try
            {
                var escode_ = ESCODE_GetCurrentCode();
                if (escode_ == null) return false;
                // The session decides whether the section can end; when it says no, nothing is
                // committed.
                if (escode_.OKtoEndSectionReplace == false) return false;

                // A null result undoes the session's last step before returning false, so the user
                // is back to the state before that step.
                var newgraphic = escode_.commitOnReplaceSection();
                if (newgraphic == null)
                {
                    ESCODE_UndoRequested();
                    return false;
                }

                var oldgraphic = Solvarix.Store.GFX_GetData(ReplaceSectionData.GFXindex);
                if (oldgraphic == null) return false;
                var p1index = -1;
                var p2index = -1;

                // Only area and polymix results are spliced; any other type leaves replacedindex
                // at -1, skips the propagation below and still returns true.
                switch (newgraphic.id)
                {
                    case GraphicType.area:
                    {
                        var newareagraphic = (graphicspolyobject) newgraphic;
                        var oldareagraphic = (graphicspolyobject) oldgraphic;

                        p1index = newareagraphic.nodes[0];
                        p2index = newareagraphic.nodes[newareagraphic.nodes.Count - 1];

                        // closedoption 1 tells createrevisedarea to skip the repeated closing node
                        // of a closed old area.
                        var closedoption = 0;
                        if (oldareagraphic.nodes[0] == oldareagraphic.nodes[oldareagraphic.nodes.Count - 1])
                            closedoption = 1;

                        // Builds both candidate rings. With old [1,2,3,4,5,1] and new section
                        // [2,8,4], the first keeps old 2-3-4 and returns along the new section,
                        // giving [2,3,4,8,2]. The second keeps 4-5-1-2 and follows the new section
                        // forward, giving [4,5,1,2,8,4].
                        createrevisedarea(oldareagraphic, newareagraphic, p1index, p2index, closedoption,
                            false, out var startendelements, out var startendnodes);
                        createrevisedarea(oldareagraphic, newareagraphic, p2index, p1index, closedoption,
                            true, out var endstartelements, out var endstartnodes);

                        var graphicWrapper = graphicsFactory.GetGraphicWrapper(GraphicType.GFX_POLYOBJECT);

                        // reversewind picks the ring that keeps the old start-to-end path;
                        // otherwise the ring keeping the end-to-start path is used. Nodes and
                        // elements always come from the same candidate.
                        var revisednodes = ReplaceSectionData.reversewind ? startendnodes : endstartnodes;
                        var revisedelements = ReplaceSectionData.reversewind ? startendelements : endstartelements;

                        var revisedgraphic = new graphicspolyobject(graphicWrapper, revisednodes, revisedelements,
                            oldareagraphic.LayerIndex, oldareagraphic.LineStyleIndex, oldareagraphic.AreaStyleIndex,
                            oldareagraphic.pelrec, oldareagraphic.spec);

                        // The revised area keeps the old area's turning sense. Its nodes are
                        // reversed when the replacement flipped clockwise to anticlockwise or
                        // back. The element list is reversed with the node list.
                        if (oldareagraphic.IsClosedArea(Solvarix.Store) &&
                            IsTurnedRightWay(oldareagraphic.nodes) != IsTurnedRightWay(revisedgraphic.nodes))
                        {
                            revisedgraphic.nodes.Reverse();
                            revisedgraphic.blends.Reverse();
                        }

                        Solvarix.Store.ReplaceGraphic(revisedgraphic, ReplaceSectionData.GFXindex);
                        replacedindex = ReplaceSectionData.GFXindex;
                        break;
                    }
                    case GraphicType.GraphPolyMix:
                    {
                        // Both copies of the new elements are independent, so reversing
                        // newreversedel's node lists and order does not change newel.
                        var updatedPolymix = (graphicspolymix) newgraphic;
                        updatedPolymix.SplitElements();

                        foreach (var updatedelement in updatedPolymix.pmelist)
                        {
                            newel.Add(new polymixelement(updatedelement));
                            newreversedel.Add(new polymixelement(updatedelement));
                        }

                        // Reversing each element's nodes and then the list order gives the same
                        // section run in the opposite direction.
                        foreach (var element in newreversedel) element.nodelist.Reverse();
                        newreversedel.Reverse();

                        // A polyline is converted to a polymix first so the element comparison in
                        // createrevisedsection works on one type.
                        graphicspolymix oldpolyMix = null;
                        if (oldgraphic.id == GraphicType.GraphPolyPolyline)
                        {
                            var graphicWrapper = graphicsFactory.GetGraphicWrapper(GraphicType.GraphPolyMix);

                            oldpolyMix = ((graphicspolyline) oldgraphic).ToPolyMix(graphicWrapper);
                        }
                        else
                        {
                            oldpolyMix = (graphicspolymix) oldgraphic;
                        }

                        oldpolyMix.SplitElements();

                        p1index = updatedPolymix.nodes[0];
                        p2index = updatedPolymix.nodes[updatedPolymix.nodes.Count - 1];
                        // The old graphic's section is taken in both directions between the new
                        // section's first and last nodes.
                        var startendsection = extractsection(oldpolyMix, p1index, p2index);
                        var endstartsection = extractsection(oldpolyMix, p2index, p1index);

                        // startendsection is turned around in place, so the two choices below
                        // differ in which part of the old graphic they take.
                        foreach (var element in startendsection) element.nodelist.Reverse();
                        startendsection.Reverse();

                        // Copies are taken so sectionreversedel can reverse node lists without
                        // altering these elements.
                        sectionel.AddRange(ReplaceSectionData.reversewind
                            ? endstartsection.Select(element => new polymixelement(element))
                            : startendsection.Select(element => new polymixelement(element)));

                        if (sectionel.Count > 0)
                        {
                            foreach (var element in sectionel)
                            {
                                var reversedelement = new polymixelement(element);
                                reversedelement.nodelist.Reverse();
                                sectionreversedel.Add(reversedelement);
                            }

                            sectionreversedel.Reverse();
                        }

                        // Adds a card for the target graphic only if the old section is found in
                        // it in either direction; otherwise the target is left unchanged.
                        createrevisedsection(oldpolyMix, ReplaceSectionData.GFXindex, sectionel, sectionreversedel,
                            rcl, newel, newreversedel);
                        replacedindex = ReplaceSectionData.GFXindex;
                        break;
                    }
                }
                
                // Other graphics are updated only after a target was rebuilt. The target index
                // itself is skipped so it is not processed twice.
                if (replacedindex >= 0)
                {
                    var graphichandler = Solvarix.Store.GraphicList;

                    for (var i = 0; i < graphichandler.Count; i++)
                    {
                        if (i == replacedindex) continue;

                        var grx = graphichandler[i];
                        try
                        {
                            if (GraphicsstatusHelper.IsDeleted(grx.status))
                                continue;

                            if (grx.ValidNotHiddenNotLocked == false)
                                continue;

                            // A two-node line whose nodes match the section's start and end
                            // becomes a polymix of the new section, run in the line's own
                            // direction. Polymix graphics go through the same section search as
                            // the target. A failure on one graphic is swallowed and the loop moves
                            // on.
                            switch (grx.id)
                            {
                                case GraphicType.GraphLine:

                                    var linehandler = graphicsFactory.GetGraphicWrapper(GraphicType.GraphPolyMix);
                                    // Lines are matched on the stored start and end node indices,
                                    // not on the new section's end nodes.
                                    if (grx.nodes[0] == ReplaceSectionData.StartNodeIndex)
                                    {
                                        if (grx.nodes[1] == ReplaceSectionData.EndNodeIndex)
                                        {
                                            var gpyrightdir = new graphicspolymix(linehandler, newel,
                                                grx.LayerIndex, grx.LineStyleIndex, grx.AreaStyleIndex);

                                            rcl.Add(new ReplacementCard(grx, gpyrightdir, i));
                                        }
                                    }
                                    else if (grx.nodes[1] == ReplaceSectionData.StartNodeIndex &&
                                             grx.nodes[0] == ReplaceSectionData.EndNodeIndex)
                                    {
                                        var gpyreverse = new graphicspolymix(linehandler, newreversedel,
                                            grx.LayerIndex, grx.LineStyleIndex, grx.AreaStyleIndex);

                                        rcl.Add(new ReplacementCard(grx, gpyreverse, i));
                                    }

                                    break;


                                case GraphicType.GraphPolyMix:
                                    createrevisedsection(grx, i, sectionel, sectionreversedel, rcl, newel,
                                        newreversedel);
                                    break;
                            }
                        }
                        catch
                        {
                        }
                    }

                    // Each replacement polymix is optimised and wound before it is stored, for
                    // both storage paths.
                    if (rcl.Count > 0)
                    {
                        foreach (var replacementcard in rcl)
                        {
                            if (replacementcard.gnew is graphicspolymix polymix)
                            {
                                polymix.OptimiseElements();
                                polymix.WindPolygons(Solvarix.Store, true);
                            }
                        }

                        // New graphics are added first so each card has its newindex. GIS records
                        // are then remapped from the old to the new ids, and only after that are
                        // the old graphics deleted.
                        if (FeatureEditMode == default(FeatureEditMode))
                        {
                            foreach (var replacementCard in rcl)
                                replacementCard.newindex = Solvarix.Store.REA_AddGraphicWithoutGIS(replacementCard.gnew);

                            RefreshGISwithReplacedGFXId(rcl);

                            foreach (var replacementCard in rcl)
                                Solvarix.Store.DeleteGraphic(replacementCard.gold, replacementCard.originalindex);
                        }
                        else
                        {
                            // In-place replacement keeps each graphic's index, so no GIS remapping
                            // is done here.
                            foreach (var replacementCard in rcl)
                                Solvarix.Store.ReplaceGraphic(replacementCard.gnew, replacementCard.originalindex);
                        }
                    }

                    Solvarix.RedrawMap(RedrawMapMode.Production);
                }

                Solvarix.Send_ESChange_Event();
                Solvarix.Send_ESUndoRedoChange_Event(escode_.CanUndo, escode_.CanRedo);
                return true;
            }
            catch (Exception e)
            {
                Diagnostics.CommonDiagnostics(e);
            }

            return false;
        }
      
        /// <summary>
        /// A session naming a GIS definition that GisMain does not have raises a conflict signal
        /// and skips GIS entry. Exceptions here are swallowed without diagnostics.
        /// </summary>
        public void ESCODE_AddGIS()
        {
            if (!CodingActive) return;
            try
            {
                var escode = ESCODE_GetCurrentCode();

                if (escode == null) return;
                // An empty or null GIS name skips the check and goes straight to GIS entry.
                if (!string.IsNullOrEmpty(escode.GISname) && !Solvarix.GisMain.HasGisDefinition(escode.GISname))
                {
                    Solvarix.SendGeneralSignal(this, GeneralSignal.ESGisDefinitionConflict);
                    return;
                }

                escode.GISanytime();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true once the current session has undone a step and the undo has been announced
        /// and recorded. It returns false when coding is inactive, there is no session, or an
        /// exception occurs.
        /// </summary>
        public bool ESCODE_UndoRequested()
        {
            if (CodingActive == false) return false;
            try
            {
                var escode = ESCODE_GetCurrentCode();

                if (escode == null) return false;
                escode.Undo();
                Solvarix.Send_ESUndoRedoChange_Event(escode.CanUndo, escode.CanRedo);
                Solvarix.Send_ESrecord_Event(escoderecordtype.Undo, escode.Name, -1);
                return true;
            }
            catch (Exception e)
            {
                Diagnostics.CommonDiagnostics(e);
            }

            return false;
        }

        /// <summary>
        /// Mirror of undo, without a return value; the redo is recorded under the session's name.
        /// </summary>
        public void ESCODE_RedoRequested()
        {
            if (CodingActive == false) return;
            try
            {
                var escode = ESCODE_GetCurrentCode();

                if (escode == null) return;
                escode.Redo();
                Solvarix.Send_ESUndoRedoChange_Event(escode.CanUndo, escode.CanRedo);
                Solvarix.Send_ESrecord_Event(escoderecordtype.Redo, escode.Name, -1);
            }
            catch (Exception e)
            {
                Diagnostics.CommonDiagnostics(e);
            }
        }

        /// <summary>
        /// Opens a new session from the named CodeBank definition and makes it current. It turns
        /// coding on and returns its index, or -1 when the cap is reached.
        /// </summary>
        public int ESCODE_Add(string newcodename)
        {
            // Checked before the definition is looked up, so a full list never touches the
            // CodeBank.
            if (_escodes.Count >= _escodemaximumallowedtobeactive) return -1;

            EscodeDefinition escodedef = Store.CodeBank.GetCode(newcodename);

            var escode_new = new escode(Solvarix, DependencyManager.Get<IGraphicsFactory>(), escodedef,
                ESCODE_ProvideUniqueID);

            _escodes.Add(escode_new);

            // The new session is always appended, so it becomes current at the last position.
            _escodeindex = _escodes.Count - 1;

            CodingActive = true;

            Solvarix.SendGeneralSignal(this, GeneralSignal.ESCodeAdded);

            return _escodeindex;
        }

        /// <summary>
        /// Returns the code names on the named CodeBank page, or an empty list when no page has
        /// that name.
        /// </summary>
        public List<string> ESCODE_ListItemsOnPage(string pgname)
        {
            var i = -1;
            var j = 0;

            // The loop does not stop at a match, so with duplicate page names the last one wins.
            foreach (var page in Store.CodeBank.Bank)
            {
                if (page.Name == pgname)
                    i = j;
                j++;
            }

            if (i < 0) return new List<string>();

            var result = new List<string>();
            foreach (var escodeDefinition in Store.CodeBank.Bank[i].List)
                result.Add(escodeDefinition.Name);
            return result;
        }

        /// <summary>
        /// Removes the current session after letting it clean up. If the index now points past the
        /// end, it wraps to 0. With no sessions left, the index becomes -1 and coding is turned
        /// off.
        /// </summary>
        public void ESCODE_RemoveCurrent()
        {
            if (_escodeindex < 0) return;
            if (_escodeindex >= Escodes.Count) return;

            var EscodeToBeDeleted = ESCODE_GetCurrentCode();

            EscodeToBeDeleted?.clearupforremove();

            Escodes.RemoveAt(_escodeindex);

            // With three sessions, removing index 2 leaves two and wraps to 0. Removing index 0
            // keeps index 0, which now holds the former second session.
            if (_escodeindex >= Escodes.Count)
            {
                if (Escodes.Count > 0)
                {
                    _escodeindex = 0;
                }
                else
                {
                    _escodeindex = -1;
                    CodingActive = false;
                }
            }

            Solvarix.SendGeneralSignal(this, GeneralSignal.ESOpenTypes);
        }

        public bool ESCODE_HasIncompleteCodes => Escodes.Any(escode => escode != null && (escode.Started || escode.PointsPlaced > 0));

        /// <summary>
        /// Counts by the same rule as ESCODE_HasIncompleteCodes, started or with points placed;
        /// null entries are skipped.
        /// </summary>
        public int ESCODE_CountIncompleteCodes
        {
            get
            {
                var count = 0;
                foreach (var escode in Escodes)
                {
                    if (escode is null) continue;
                    
                    if (escode.Started || escode.PointsPlaced > 0)
                        count++;
                }

                return count;
            }
        }


        /// <summary>
        /// The graphic is kept as the pending graphic and the keypad asks for a radius.
        /// DialogAllocationFinished then stores the circle, and a graphic of another type makes the
        /// cast throw into diagnostics before anything is kept.
        /// </summary>
        public void ESCODE_ProcessCircle1(object gfx, string tablename)
        {
            try
            {
                var newgraphic1 = (graphicscircle) gfx;

                // Must be set before the keypad opens, because the callback reads it and not any
                // argument.
                _tempextendreplacementgraphic = newgraphic1;

                Solvarix.KeypadDistanceDismissfirstPlus(TranslationManager.GetTranslationFromId("RadiusValue"),
                    "",
                    Brimeto.Solvarix.Core.Model.Model.Instance.UnitManager.distanceunit, false, true, true,
                    tablename,
                    DialogAllocationFinished);
            }
            catch (Exception e)
            {
                Diagnostics.CommonDiagnostics(e);
            }
        }

        /// <summary>
        /// Same flow as the circle, but asks for a rectangle height; the fourth keypad argument is
        /// true here and false for the circle.
        /// </summary>
        public void ESCODE_ProcessRect2(object gfx, string tablename)
        {
            try
            {
                var newgraphic1 = (graphicsrect2) gfx;

                _tempextendreplacementgraphic = newgraphic1;

                Solvarix.KeypadDistanceDismissfirstPlus(TranslationManager.GetTranslationFromId("HeightValue"),
                    "",
                    Brimeto.Solvarix.Core.Model.Model.Instance.UnitManager.distanceunit, true, true, true,
                    tablename, DialogAllocationFinished);
            }
            catch (Exception e)
            {
                Diagnostics.CommonDiagnostics(e);
            }
        }

        /// <summary>
        /// Only RemoveAllFeatures is recorded by this overload; any other type does nothing.
        /// </summary>
        public void ESCODE_RecordPoint(escoderecordtype rectype)
        {
            if (rectype == escoderecordtype.RemoveAllFeatures)
                Solvarix.Store.Recorder_FeatAdd(recorderitemtype.feat_removeall, null, -1);
        }

        /// <summary>
        /// Writes a recorder entry for a session action. Nothing is recorded with an empty list, a
        /// negative current index or an empty UID. UID is matched against session names, and only
        /// the first match counts.
        /// </summary>
        public void ESCODE_RecordPoint(escoderecordtype rectype, string UID)
        {
            var codelist = Solvarix.EscodeWorker.Escodes;
            var escodeindx = Solvarix.EscodeWorker.EscodeIndex;

            switch (rectype)
            {
                case escoderecordtype.AddFeature:
                {
                    if (codelist.Count <= 0) return;

                    if (escodeindx < 0) return;

                    if (UID == "") return;


                    // If no session has that name, the entry is still recorded with a null
                    // snapshot.
                    compact_escode SavObj = null;
                    var Savewasdone = false;

                    foreach (var escode1 in codelist)
                        if (Savewasdone == false)
                            if (escode1.Name == UID)
                            {
                                Savewasdone = true;
                                SavObj = new compact_escode(escode1);
                            }

                    // The snapshot is a compact_escode built from the matching session at this
                    // moment.
                    Solvarix.Store.Recorder_FeatAdd(recorderitemtype.feat_addfeat, SavObj, -1);

                    break;
                }

                // Removal records only the name string, not a snapshot of the session.
                case escoderecordtype.RemoveFeature:
                {
                    if (codelist.Count <= 0) return;
                    if (escodeindx < 0) return;
                    if (UID == "") return;


                    Solvarix.Store.Recorder_FeatAdd(recorderitemtype.feat_removefeat, UID, -1);

                    break;
                }

                // These four share one path: the record type is mapped to a recorder code, and the
                // first session with a matching name is recorded. With no match, nothing is
                // recorded.
                case escoderecordtype.AddNode:
                case escoderecordtype.Undo:
                case escoderecordtype.Redo:
                case escoderecordtype.Complete:
                {
                    if (codelist.Count <= 0) return;
                    if (escodeindx < 0) return;
                    if (UID == "") return;

                    var opcode = recorderitemtype.none;

                    switch (rectype)
                    {
                        case escoderecordtype.AddNode:
                            opcode = recorderitemtype.feat_addnode;
                            break;
                        case escoderecordtype.Undo:
                            opcode = recorderitemtype.feat_undo;
                            break;
                        case escoderecordtype.Redo:
                            opcode = recorderitemtype.feat_redo;
                            break;
                        case escoderecordtype.Complete:
                            opcode = recorderitemtype.feat_complete;
                            break;
                    }

                    var index = 0;
                    compact_escodeupdate dosomething = null;
                    var done = false;

                    // Stops at the first match, so at most one entry is written.
                    while (done == false && index < codelist.Count)
                    {
                        if (codelist[index].Name == UID)
                        {
                            done = true;
                            dosomething = new compact_escodeupdate(codelist[index]);
                            Solvarix.Store.Recorder_FeatAdd(opcode, dosomething, -1);
                        }

                        index++;
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// Each session is passed its own list position when restoring its temporary graphic.
        /// </summary>
        public void ESCODE_restore_tempgfx()
        {
            for (var index = 0; index < Escodes.Count; index++)
                Escodes[index].tempgfx_restore(index);
        }




        /// <summary>
        /// Asks the user for a text value for this session. Id 1003 ties the request to
        /// DialogEvaluateEvent, and the session travels in the args data.
        /// </summary>
        public void AskForText(escode ecode)
        {
            var n = new MessageBoxEventArgs(1003,
                TranslationManager.GetTranslationFromId("TextValue") + ":", string.Empty);

            n.data = ecode;

            n.ReturnCallback = DialogEvaluateEvent;

            Solvarix.AskForText(n);
        }


        /// <summary>
        /// True for null, empty or lists of up to two nodes; otherwise the clockwise sense of the
        /// node coordinates read from the store.
        /// </summary>
        private bool IsTurnedRightWay(List<int> nodes)
        {
            if (nodes == null || nodes.Count <= 0) return true;

            var l1 = new List<coord>();

            foreach (var index in nodes)
                l1.Add(Solvarix.Store.coordAtIndex(index));

            // With two or fewer points there is no turning sense, so these count as turned the
            // right way.
            return l1.Count <= 2 || SolvarixCogo.ClockwiseSense(Parser.Parse(l1));
        }


        /// <summary>
        /// Looks for section as a run of consecutive elements in a copy of oldgraphic and swaps it
        /// for the replacement. When the run is not found this way, it tries the reversed section.
        /// A successful swap adds a card holding the original and a copy of the revised graphic.
        /// </summary>
        private void createrevisedsection(graphics oldgraphic, int gfxindex, List<polymixelement> section,
            List<polymixelement> reversedsection, List<ReplacementCard> cards, List<polymixelement> replacement,
            List<polymixelement> reversedreplacement)
        {
            var modgraphic = (graphicspolymix) oldgraphic.copy();
            modgraphic.SplitElements();

            var index = -1;

            // Only the first element identical to section[0] is used as the start; a later match
            // is not tried if this one fails.
            for (var i = 0; i < modgraphic.pmelist.Count; i++)
                if (index < 0)
                    if (modgraphic.pmelist[i].IsIdentical(section[0]))
                        index = i;

            if (index < 0)
            {
                createrevisedsectionreversed(oldgraphic, gfxindex, modgraphic, reversedsection, cards, replacement,
                    reversedreplacement);
                return;
            }

            var mismatch = false;
            for (var k = 0; k < section.Count; k++)
            {
                if (mismatch) continue;

                // The modulo lets the run wrap past the end. With 5 elements, start 3 and a
                // 3-element section, positions 3, 4 and 0 are checked.
                var j = (k + index) % modgraphic.pmelist.Count;

                if (modgraphic.pmelist[j].IsIdentical(section[k]) == false)
                    mismatch = true;
            }

            if (mismatch)
            {
                createrevisedsectionreversed(oldgraphic, gfxindex, modgraphic, reversedsection, cards, replacement,
                    reversedreplacement);
                return;
            }

            // Uses whichever replacement direction starts at the same node as the matched element,
            // so the new section joins the untouched parts.
            if (replacement[0].startnode == modgraphic.pmelist[index].startnode)
                modgraphic.ReplaceSection(index, section.Count, replacement);
            else
                modgraphic.ReplaceSection(index, section.Count, reversedreplacement);

            cards.Add(new ReplacementCard(oldgraphic, modgraphic.copy(), gfxindex));
        }


        /// <summary>
        /// Second attempt of createrevisedsection using the reversed section. If it is not found
        /// here either, no card is added and the graphic is left out of the replacement.
        /// </summary>
        private void createrevisedsectionreversed(graphics oldgraphic, int gfxindex, graphicspolymix modgraphic,
            List<polymixelement> reversedsection, List<ReplacementCard> cards, List<polymixelement> replacement,
            List<polymixelement> reversedreplacement)
        {
            var index = -1;

            for (var i = 0; i < modgraphic.pmelist.Count; i++)
                if (index < 0)
                    if (modgraphic.pmelist[i].IsIdentical(reversedsection[0]))
                        index = i;

            // No match means this graphic does not contain the section in either direction.
            if (index < 0)
                return;

            var mismatch = false;
            for (var k = 0; k < reversedsection.Count; k++)
            {
                if (mismatch) continue;

                var j = (k + index) % modgraphic.pmelist.Count;

                if (modgraphic.pmelist[j].IsIdentical(reversedsection[k]) == false)
                    mismatch = true;
            }

            if (mismatch)
                return;

            if (replacement[0].startnode == modgraphic.pmelist[index].startnode)
                modgraphic.ReplaceSection(index, reversedsection.Count, replacement);
            else
                modgraphic.ReplaceSection(index, reversedsection.Count, reversedreplacement);

            cards.Add(new ReplacementCard(oldgraphic, modgraphic.copy(), gfxindex));
        }


        /// <summary>
        /// Builds one candidate ring for an area replacement. It walks the old area's nodes from
        /// startnodeindex to endnodeindex, then closes the ring with the new section's nodes,
        /// forward after its first node or backward from its second-last node. Each node's blend is
        /// copied with it, so both output lists stay the same length.
        /// </summary>
        private void createrevisedarea(graphicspolyobject oldgarea, graphicspolyobject updated, int startnodeindex,
            int endnodeindex, int closedoption, bool appendforward,
            out List<polyelementrec> pelist,
            out List<int> nodelist)
        {
            pelist = new List<polyelementrec>();
            nodelist = new List<int>();

            var found = false;
            var started = false;
            var ended = false;

            // A second pass lets the walk wrap past the end of the node list when the end node
            // comes before the start node.
            for (var pass = 0; found == false && pass < 2; pass++)
            {
                for (var index = 0; index < oldgarea.nodes.Count - closedoption; index++)
                {
                    if (started && ended)
                    {
                        if (appendforward) break;
                        continue;
                    }

                    // Nodes before the start node are skipped; from the start node on, every node
                    // is taken until the end node.
                    if (started == false)
                    {
                        if (oldgarea.nodes[index] != startnodeindex) continue;

                        pelist.Add(new polyelementrec(oldgarea.blends[index]));
                        nodelist.Add(oldgarea.nodes[index]);
                        started = true;
                    }
                    else
                    {
                        pelist.Add(new polyelementrec(oldgarea.blends[index]));
                        nodelist.Add(oldgarea.nodes[index]);
                    }

                    // The end node has been added, so the walk stops here; later indices are
                    // skipped.
                    if (oldgarea.nodes[index] != endnodeindex) continue;

                    // stop at the first indication of the insertion..
                    ended = true;
                    found = true;
                }
            }

            // Forward: skip the new section's first node, which equals the last node walked, and
            // add the rest in order.
            if (appendforward)
            {
                for (var l = 1; l < updated.nodes.Count; l++)
                {
                    pelist.Add(new polyelementrec(updated.blends[l]));
                    nodelist.Add(updated.nodes[l]);
                }

                return;
            }

            // Backward: skip the new section's last node, which equals the last node walked, and
            // add the rest in reverse down to the first.
            for (var k = updated.nodes.Count - 2; k >= 0; k--)
            {
                pelist.Add(new polyelementrec(updated.blends[k]));
                nodelist.Add(updated.nodes[k]);
            }
        }

        /// <summary>
        /// Passes the replacement cards to the store, which moves GIS records from each old graphic
        /// id to its new one.
        /// </summary>
        private bool RefreshGISwithReplacedGFXId(List<ReplacementCard> replacementCards)
        {
            return Solvarix.Store.RefreshGISwithReplacedGFXId(replacementCards);
        }

        /// <summary>
        /// Handles the answer to AskForText. On OK, the entered text is passed to the session; on
        /// any other answer it continues with an empty string. Only dialogs with id 1003 are
        /// handled, and other ids and null data are ignored.
        /// </summary>
        private void DialogEvaluateEvent(DialogResult answer, object returndata)
        {
            if (returndata == null) return;

            try
            {
                var args = (MessageBoxEventArgs) returndata;

                if (answer == DialogResult.OK)
                {
                    if (args.Id == 1003)
                    {
                        var ecode = (escode) args.data;
                        if (ecode == null) return;
                        ecode.node_handler_Continued(args.Message);
                    }
                }
                else if (args.Id == 1003)
                {
                    var ecode = (escode) args.data;
                    if (ecode == null) return;
                    ecode.node_handler_Continued("");
                }
            }
            catch (Exception e)
            {
                Diagnostics.CommonDiagnostics(e);
            }
        }

        /// <summary>
        /// Finishes the pending circle, rectangle or text with the keypad value when the answer is
        /// OK. A circle or rectangle is added with GIS when a graphic name is given and without GIS
        /// otherwise, and then the current session is ended cleanly. The pending graphic is cleared
        /// on every answer.
        /// </summary>
        private void DialogAllocationFinished(DialogResult answer, object returndata, string ogfxname)
        {
            // Reads the graphic stored by ESCODE_ProcessCircle1 or ESCODE_ProcessRect2; the
            // dialog's return data holds only the typed value.
            var g = _tempextendreplacementgraphic;

            if (g != null && answer == DialogResult.OK)
            {
                var i = -1;
                var gtype = g.id;

                switch (gtype)
                {
                    // The radius comes back as a double. Bounds are recomputed before the validity
                    // check, and an invalid circle is not added.
                    case GraphicType.GraphCircle:
                        var gc = (graphicscircle) g;
                        if (gc == null) break;
                        gc.radius = (double) returndata;
                        gc.GraphicWrapper.getBounds();
                        if (gc.valid == false) break;
                        if (Store == null) break;

                        if (ogfxname != null)
                            i = Store.REA_AddGraphicWithOrWithoutGIS(gc, ogfxname);
                        else
                            i = Store.REA_AddGraphicWithoutGIS(gc);
                        var escode1 = ESCODE_GetCurrentCode();
                        if (escode1 == null) break;
                        escode1.cleanend();

                        break;

                    // The height also comes back as a double; unlike the circle, bounds are not
                    // recomputed before the validity check.
                    case GraphicType.GraphRect2:
                        var gr = (graphicsrect2) g;
                        if (gr == null) break;
                        gr.rheight = (double) returndata;
                        if (gr.valid == false) break;
                        if (Store == null) break;

                        if (ogfxname != null)
                            i = Store.REA_AddGraphicWithOrWithoutGIS(gr, ogfxname);
                        else
                            i = Store.REA_AddGraphicWithoutGIS(gr);

                        var escode = ESCODE_GetCurrentCode();

                        if (escode == null)
                            break;

                        escode.cleanend();
                        break;

                    // An empty string adds nothing. Text is always added without GIS, and the
                    // session is not ended.
                    case GraphicType.GraphText:
                        var answerAsString = (string) returndata;
                        if (answerAsString == "") break;

                        var gt = (graphicstext) g;
                        if (gt == null) break;

                        gt.UpdateTextValue(answerAsString);

                        if (gt.valid == false) break;
                        if (Store == null) break;

                        i = Store.REA_AddGraphicWithoutGIS(gt);
                        break;
                }

                // Only a graphic that was actually added is redrawn.
                if (i > -1)
                    Solvarix.RedrawSpecificGraphic(i, false);
            }

            // Cleared even on cancel, so a later dialog cannot reuse an old pending graphic.
            _tempextendreplacementgraphic = null;
        }

        /// <summary>
        /// Entry point for a picked node. It is ignored while a node move or line split is active.
        /// Otherwise the node goes to the current session's node_handler, followed by undo/redo,
        /// icon and AddNode record events.
        /// </summary>
        public void NodeIndexEventHandler(int index)
        {
            if (Solvarix.EditFunctionWorker.MoveNodeActive) return;
            if (Solvarix.EditFunctionWorker.SplitLineActive) return;

            // LatestNodeIndex is updated before the negative check, so -1 is stored too.
            Solvarix.LatestNodeIndex = index;
            if (index < 0) return;

            if (Escodes.Count <= 0) return;
            if (EscodeIndex < 0) return;
            if (EscodeIndex >= Escodes.Count) return;

            try
            {
                // Each state must allow coding: suspended or construction modes block it, as do
                // inactive coding and a hidden coding GUI.
                if (CodingSuspend) return;
                if (ConstructionActive) return;
                if (CodingActive == false) return;
                if (CodingGUIActive == false) return;
                var escode = ESCODE_GetCurrentCode();
                if (escode == null) return;
                // node_handler takes this string by ref; whatever it writes back is not read here.
                var ignoreme = "Fred";
                escode.node_handler(index, ref ignoreme);
                Solvarix.Send_ESUndoRedoChange_Event(escode.CanUndo, escode.CanRedo);
                Solvarix.Send_ESUpdateIcons_Event();
                Solvarix.Send_ESrecord_Event(escoderecordtype.AddNode, escode.Name, -1);
            }
            catch (Exception e)
            {
                Diagnostics.CommonDiagnostics(e);
            }
        }
       
    }
}
