/*
 * Holds the project's in-memory working lists (nodes per point type, graphics with a rectangle
 * spatial index, constructs, GPS calibrations, dimensions and verification records) and passes
 * changes to a recorder that journals them. Most mutating methods edit the list first and then,
 * when AllowThisAdd permits, hand the change to Recorder. StartRecording and RestartRecording pass
 * the current Store to the recorder's initialisation. Replacements share an
 * insert-then-remove-next pattern that overwrites a slot or appends at the end, and node edits are
 * mirrored into the store's ProjectDataContainer.NodeList. A construct section intersects lines
 * and circles to propose new crossing points.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.Storage;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.ModelTransistion;
using Brimeto.Solvarix.SpatialIndex;
using Brimeto.Solvarix.SpatialIndex.Common;
using Brimeto.Solvarix.Storage.Core;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Tools.ConstructRec;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    public partial class StoreWrapper
    {
        #region Data

        /// <summary>
        /// Write-only from outside because the getter is private; inside the class the store feeds
        /// recorder initialisation, point-data journaling, node validation and the GIS coordinate
        /// lookup.
        /// </summary>
        public store Store
        {
            private get { return _store; }
            set { _store = value; }
        }

        /// <summary>
        /// Backs the same field TRF_GetData returns; assigning null makes TRF_StoreValid false and
        /// TRF_GetData return null.
        /// </summary>
        public gpscalibrec Transformation
        {
            get { return transformation; }
            set { transformation = value; }
        }

        /// <summary>
        /// Same flag as TRF_Enabled; both read and write transformationEnabled.
        /// </summary>
        public bool TransformationEnabled
        {
            get { return transformationEnabled; }
            set { transformationEnabled = value; }
        }

        public graphics MemGFX;
        public rec_gfx Mem_RecGFX;
        public recorder Recorder;
        /// <summary>
        /// When true, AllowThisAdd defers to apply_pdt_messages to decide whether changes are
        /// journalled; it starts false.
        /// </summary>
        protected bool importing = false;

        private int XECUTEINT;

        private bool transformationEnabled;

        private ISolvarix solvarix;

        private readonly IDiagnostics.IDiagnostics iDiagnostics;

        private readonly IFolderProvider.IFolderProvider folderProvider;

        private readonly ICoordinateSystemManager coordinateSystemManager;

        private readonly IGNSSSettingManager gnssSettingManager;

        private store _store;

        /// <summary>
        /// Highest list index: NODE_CreateAllLists builds lists 0 through 23, 24 in all, and
        /// NODE_ClearAllLists walks the same range.
        /// </summary>
        private const int maxnodetype = 23;

        /// <summary>
        /// The outer index is the integer value of a PointType; each inner list holds the nodes of
        /// that type, and the FreeNode list also receives the free node on every add.
        /// </summary>
        private List<List<basenode>> NODE_lists = new List<List<basenode>>();

        private List<graphics> memGraphics = new List<graphics>();

        private List<ConstructRec> memConstruct = new List<ConstructRec>();

        private List<gpscalibrec> memCalib = new List<gpscalibrec>();

        private List<Dimensions> memDIM = new List<Dimensions>();

        private verifycollection memVerify = new verifycollection();

        private gpscalibrec transformation = new gpscalibrec();

        /// <summary>
        /// Spatial index over graphic extents, keyed by position in memGraphics; every GFX method
        /// that shifts positions has to keep these keys in step, or GetGraphics returns wrong or
        /// out-of-range indices.
        /// </summary>
        private SpatialRectangleIndex rtree = new SpatialRectangleIndex();

        #endregion  

        #region Constructors and Destructors

        /// <summary>
        /// Resolves the diagnostics, folder, coordinate-system and GNSS services from
        /// DependencyManager, supplies a fresh recorder, then defers to the full constructor.
        /// </summary>
        public StoreWrapper(ISolvarix iface): this(iface, new recorder(),
            DependencyManager.Get<IDiagnostics.IDiagnostics>(),
            DependencyManager.Get<IFolderProvider.IFolderProvider>(),
            DependencyManager.Get<ICoordinateSystemManager>(),
            DependencyManager.Get<IGNSSSettingManager>()
            )
        {
            // nothing at present
        }

        /// <summary>
        /// Injectable form; recorder must be non-null because Clear is called on it at once.
        /// </summary>
        public StoreWrapper(ISolvarix iface, recorder recorder, IDiagnostics.IDiagnostics diagnostics, IFolderProvider.IFolderProvider folderProvider, ICoordinateSystemManager coordinateSystemManager, IGNSSSettingManager gnssSettingManager)
        {
            iDiagnostics = diagnostics;

            solvarix = iface;
            this.folderProvider = folderProvider;
            Recorder = recorder;
            this.coordinateSystemManager = coordinateSystemManager;
            this.gnssSettingManager = gnssSettingManager;

            XECUTEINT = 0;

            Recorder.Clear();
        }

        /// <summary>
        /// Resets the recorder and XECUTEINT together; the node, graphics and other lists are left
        /// as they are.
        /// </summary>
        public void Clear()
        {
            Recorder.Clear();
            XECUTEINT = 0;
        }

        #endregion

        #region Recording PDT

        /// <summary>
        /// Sets Recorder.Enabled before Initialise is called with the current Store and
        /// forceCreation; the returned flag is Initialise's own result.
        /// </summary>
        public bool StartRecording(string pdn_filename, bool forceCreation)
        {
            if (Constants.REAdiag2)
            {
                iDiagnostics.tpdiagwriteClocked("StartRecordingA " + forceCreation.ToString() + " " + pdn_filename);
            }

            XECUTEINT = 0;
            
            if (RecordingEnabled == false)
            {
                RecordingEnabled = true;
            }

            return Recorder.Initialise(pdn_filename, Store, forceCreation);

        }

        /// <summary>
        /// Convenience overload that starts recording with forceCreation false.
        /// </summary>
        public bool StartRecording(String pdn_filename)
        {
            if (Constants.REAdiag2)
            {
                iDiagnostics.tpdiagwriteClocked("StartRecordingB " + pdn_filename);
            }

            return StartRecording(pdn_filename, false);
        }

        /// <summary>
        /// Unlike StartRecording, this leaves Recorder.Enabled untouched and calls ReInitialise
        /// with the current Store.
        /// </summary>
        public bool RestartRecording(String pdt_filename, ISolvarix _pm)
        {
            if (Constants.REAdiag2)
            {
                iDiagnostics.tpdiagwriteClocked("RestartRecording " + pdt_filename);
            }

            XECUTEINT = 0;

            return Recorder.ReInitialise(pdt_filename, Store);
        }


        /// <summary>
        /// Pass-through to Recorder.Enabled; writes are logged to diagnostics when
        /// Constants.REAdiag2 is on.
        /// </summary>
        public bool RecordingEnabled
        {
            get
            {
                return Recorder.Enabled;
            }

            set
            {
                if (Constants.REAdiag2)
                {
                    iDiagnostics.tpdiagwriteClocked("RecordingEnabled set:" + value.ToString());
                }

                Recorder.Enabled = value;
            }
        }


        /// <summary>
        /// Pass-through to Recorder.Pause, logged the same way as RecordingEnabled.
        /// </summary>
        public bool PausedState
        {
            get
            {
                return Recorder.Pause;
            }

            set
            {
                if (Constants.REAdiag2)
                {
                    iDiagnostics.tpdiagwriteClocked("PausedState set:" + value.ToString());
                }

                Recorder.Pause = value;
            }
        }

        /// <summary>
        /// Gate checked before each journal call. Outside an import it is true; during an import it
        /// takes the value of apply_pdt_messages, so importing = true with apply_pdt_messages =
        /// false keeps list edits but stops them being recorded.
        /// </summary>
        public bool AllowThisAdd
        {
            get
            {
                if (importing)
                {
                    return apply_pdt_messages;
                }
                else
                {
                    return (!importing);
                }
            }
        }

        private bool apply_pdt_messages = true;

        /// <summary>
        /// Hands replay of the recording to the recorder, with the given project interface and
        /// store.
        /// </summary>
        public void Replay(ISolvarix pm, store st)
        {
            Recorder.Replay(pm, st);
        }

        public void Reload(string reloadfilename)
        {
            //This function is called when reloading a single pdt recording after a PDN is loaded.
            Recorder.recordingname = reloadfilename;
            Recorder.LoadAll();
        }
        #endregion

        #region Node API

        #region Node API Common

        /// <summary>
        /// Returns -1 rather than 0 when WhichList is outside the created lists, so callers can
        /// tell a missing list from an empty one.
        /// </summary>
        public int NODE_ListCount(int WhichList)
        {
            List<basenode> blist = NODE_GetList(WhichList);

            if (blist != null)
            {
                return blist.Count;
            }
            return -1;
        }

        public int NODE_ListCount(PointType WhichList)
        {
            return NODE_ListCount((int)WhichList);
        }

        /// <summary>
        /// Count of the FreeNode list, or -1 before NODE_CreateAllLists has run.
        /// </summary>
        public int NODE_FreenodeCount => NODE_ListCount((int)(PointType.FreeNode));


        public bool NODE_ListValid(int WhichList)
        {
            return NODE_GetList(WhichList) != null;
        }

        public bool NODE_ListValid(PointType WhichList)
        {
            return NODE_ListValid((int)WhichList);
        }

        /// <summary>
        /// False only if NODE_lists were set to null; the field starts as an empty outer list, so
        /// an unbuilt store reads as valid with zero lists.
        /// </summary>
        public bool NODE_StoreValid => NODE_lists != null;

        public int NODE_AllListsCount
        {
            get
            {
                if (!NODE_StoreValid)
                {
                    return 0;
                }

                return NODE_lists.Count;
            }
        }

        /// <summary>
        /// Bounds-checked lookup: a missing list, a negative index or an index at or beyond Count
        /// each give null instead of throwing.
        /// </summary>
        public basenode NODE_GetData(int index, int WhichList)
        {
            List<basenode> blist = NODE_GetList(WhichList);
            if (blist == null)
            {
                return null;
            }

            if (index < 0)
            {
                return null;
            }

            if (index >= blist.Count)
            {
                return null;
            }

            return blist[index];
        }

        /// <summary>
        /// Defaults to the FreeNode list when no list is named.
        /// </summary>
        public basenode NODE_GetData(int index, PointType WhichList = PointType.FreeNode)
        {
            return NODE_GetData(index, (int)WhichList);
        }

        /// <summary>
        /// Returns the live list rather than a new one, so edits by the caller change the store
        /// directly; null for indices outside 0..NODE_lists.Count-1.
        /// </summary>
        public List<basenode> NODE_GetList(int WhichList)
        {


            if (NODE_lists == null)
            {
                return null;
            }

            if (WhichList >= 0 && WhichList < NODE_lists.Count)
            {
                return NODE_lists[WhichList];
            }
            return null;
        }

        //A sister call for when we want to read the PDN list, which comes as integers.
        //Nodes are always stored in Lists of PointType
        public List<basenode> NODE_ListForReadPDN(int WhichList)
        {
            // Same bounds rule as NODE_GetList: null when the outer list is absent or the index is
            // out of range.
            if (NODE_lists == null)
            {
                return null;
            }

            if (WhichList >= 0 && WhichList < NODE_lists.Count)
            {
                return NODE_lists[WhichList];
            }
            return null;
        }

        public List<basenode> NODE_GetList(PointType WhichList)
        {
            return NODE_GetList((int)WhichList);
        }

        /// <summary>
        /// Appends 24 empty lists without clearing first; on an empty store, outer index i then
        /// corresponds to PointType value i, which every lookup relies on.
        /// </summary>
        public void NODE_CreateAllLists()
        {
            for (int i = 0; i <= maxnodetype; i++)
            {
                List<basenode> thislist = new List<basenode>();
                NODE_lists.Add(thislist);
            }

        }



        /// <summary>
        /// Empties each inner list but keeps the 24 list objects, so references handed out by
        /// NODE_GetList stay valid. If NODE_CreateAllLists has not run, NODE_GetList(0) is null and
        /// Clear throws NullReferenceException.
        /// </summary>
        public void NODE_ClearAllLists()
        {
            if (Constants.REAdiag2)
            {
                iDiagnostics.tpdiagwriteClocked("NODE_ClearAllLists");
            }


            for (int list = 0; list <= maxnodetype; list++)
            {
                NODE_GetList(list).Clear();
            }
        }

        #endregion
        #region Node API Add

        /// <summary>
        /// Every add puts freeData on the FreeNode list and its parsed model on
        /// store.ProjectDataContainer.NodeList; for another point type, theData also goes on that
        /// type's list with its model. The returned index is the free node's position, not the
        /// position in the typed list. If the typed list does not exist, the free node stays added
        /// but -1 is returned and passed to the recorder.
        /// </summary>
        public int NODE_AddData(basenode theData, freenode freeData, pointdatarec pd, int whichList, verify_parcel verifyParcel, store store)
        {
            int index = default(int);
            //add data to a particular list.
            //returns the index added.
            List<basenode> freenodeList = NODE_GetList(PointType.FreeNode);
            if (freenodeList == null)
            {
                return -1;
            }

            if (theData == null)
            {
                return -1;
            }

            // Enum.GetName gives null for an undefined point type, and string concatenation then
            // yields only the prefix in the event name.
            String theName = Enum.GetName(typeof(PointType), theData.CurrentPointType);

            iDiagnostics.CommonEvent("AddPoint2DB_" + theName, null);

            freenodeList.Add(freeData);
            store.ProjectDataContainer.NodeList.Add(Parser.Parse(freeData));
            index = freenodeList.Count - 1;
            if (index < 0)
            {
                return -1;
            }

            if (whichList != (int)PointType.FreeNode)
            {
                List<basenode> NODElist = NODE_GetList(whichList);
                if (NODElist != null)
                {
                    NODElist.Add(theData);
                    store.ProjectDataContainer.NodeList.Add(Parser.Parse(theData));
                }
                else
                {
                    index = -1;
                }
            }

            // With journaling suppressed, the method returns before the recorder call and before
            // the index-0 signal.
            if (!AllowThisAdd)
            {
                return index;
            }

            //recording changes
            Recorder.AddNode(theData, freeData, pd, index, verifyParcel, store);


            // notify all active maps that data has changed (this will not cause them to be redrawn). 

            if (index == 0)
            {
                // Sent only when the returned index is 0, that is when the first free node has
                // just gone into an empty FreeNode list.
                solvarix.SendGeneralSignal(this, GeneralSignal.general_signal_blockxecute);
            }

            return index;
        }



        #endregion
        #region Node API Replace

        /// <summary>
        /// Replaces slot index by inserting thedata and then removing the element pushed to index +
        /// 1; an index equal to Count appends instead. Example: [a,b,c] with index 1 becomes
        /// [a,x,b,c] and then [a,x,c]; with index 3 it becomes [a,b,c,x] and nothing is removed.
        /// The same pattern is applied to the model list and, for non-free lists, to the FreeNode
        /// list at findex.
        /// </summary>
        int XecuteReplaceData(basenode thedata, int index, freenode freedata, int findex, pointdatarec pd, int whichList, coord originalcoord, store st)
        {
            List<basenode> NODElist = NODE_GetList(whichList);

            //Check validity first. Bug 1235 was caused by not doing this, which screws up the
            //recorder and causes crash the next time you open the PDN!
            if ((NODElist == null) || (thedata == null))
            {
                return -1;
            }

            // The upper bound includes Count so that the append case is allowed.
            if ((index < 0) || (index > NODElist.Count))
            {
                return -1;
            }

            NODElist.Insert(index, thedata);
            if (index + 1 < NODElist.Count)
            {
                NODElist.RemoveAt(index + 1);
            }

            // The model entry is located by runtime type name plus Index; when no match exists,
            // the model list is left unchanged.
            var nodeModel = Parser.Parse(thedata);
            string name = nodeModel.GetType().Name;
            var modelIndex = st.ProjectDataContainer.NodeList.FindIndex(x => x.GetType().Name.Equals(name)
                && x.Index == nodeModel.Index);
            //Yes I really need to jump from node index to model index like this.
            //My data model does not use indexes in the usual array way because I wanted to be able to
            //remove points without effecting indices.
            if (modelIndex >= 0)
            {
                st.ProjectDataContainer.NodeList.Insert(modelIndex, nodeModel);
                if (modelIndex + 1 < st.ProjectDataContainer.NodeList.Count)
                {
                    st.ProjectDataContainer.NodeList.RemoveAt(modelIndex + 1);
                }
            }

            // For a typed list, the paired free node is replaced as well; a null freedata or a
            // findex outside 0..Count skips that step silently while the typed replacement stands.
            if (whichList != (int)(PointType.FreeNode)) //No freenode activity to precede non free activity
            {
                List<basenode> freenodeList = NODE_GetList(PointType.FreeNode);
                if ((freenodeList != null) &&
                      (freedata != null) &&
                      (findex >= 0) &&
                      (findex <= freenodeList.Count))
                {
                    freenodeList.Insert(findex, freedata);
                    if (findex + 1 < freenodeList.Count)
                    {
                        freenodeList.RemoveAt(findex + 1);
                    }

                    // Matches the first model whose Index equals findex, whatever its type.
                    int freeModelIndex = st.ProjectDataContainer.NodeList.FindIndex(x => x.Index == findex);

                    if (freeModelIndex >= 0)
                    {
                        st.ProjectDataContainer.NodeList.Insert(freeModelIndex, Parser.Parse(freedata));
                        if (freeModelIndex + 1 < st.ProjectDataContainer.NodeList.Count)
                        {
                            st.ProjectDataContainer.NodeList.RemoveAt(freeModelIndex + 1);
                        }
                    }
                }
            }

            // Recording comes last, after the node lists and the model list have been updated.
            if (AllowThisAdd)
            {
                //recording changes
                Recorder.AddReplaceNode(thedata, freedata, pd, index, findex, originalcoord, st);
            }

            return index;
        }
        /// <summary>
        /// Only journals the deletion list; no in-memory list changes here, and nothing happens at
        /// all when AllowThisAdd is false.
        /// </summary>
        public void NODE_DeleteList(List<int> dellist, store st)
        {
            if (!AllowThisAdd)
            {
                return;
            }
            Recorder.AddNodeDeleteList(dellist, st);
        }


        #region Free Node API

        /// <summary>
        /// Removes only from the FreeNode list, shifting later free nodes down by one;
        /// ProjectDataContainer.NodeList and the typed lists are not touched. Returns false for a
        /// missing list or an index outside 0..Count-1.
        /// </summary>
        public bool NODE_RemoveFreenodeData(basenode thedata, int index, pointdatarec pd)
        {

            List<basenode> freenodeList = NODE_GetList(PointType.FreeNode);
            if (freenodeList == null)
            {
                return false;
            }

            if (index < 0 || index >= freenodeList.Count)
            {
                return false;
            }


            freenodeList.RemoveAt(index);


            //recording changes
            if (AllowThisAdd)
            {
                Recorder.AddRemoveFreenode(thedata, index, pd);
            }
            return true;
        }



        /// <summary>
        /// Typed front end to XecuteReplaceData; the same -1 failure and append rules apply.
        /// </summary>
        public int NODE_ReplaceData(basenode thedata, int index, freenode freedata, int findex, pointdatarec pd, PointType WhichList, coord originalcoord, store st)
        {
            return XecuteReplaceData(thedata, index, freedata, findex, pd, (int)WhichList, originalcoord, st);
        }



        #endregion
        #endregion

        #endregion

        #region Project Configuration API

        #region Project Configuration API Set Methods

        /// <summary>
        /// Journals a configuration package carrying only the new point-number format, with
        /// PNformat_Include marking it present and -1 as the index; it is recorded whether or not
        /// AllowThisAdd holds.
        /// </summary>
        public void POINTSYSTEM_New(PtnoFormat newpnFormat)
        {
            var POINTSYSTEM_packageLabel_package = new configurationpackage();
            POINTSYSTEM_packageLabel_package.PNformat_Include = true;
            POINTSYSTEM_packageLabel_package.PNformat = newpnFormat;
            Recorder.Add(recorderitemtype.configpack, POINTSYSTEM_packageLabel_package, -1);
        }


        /// <summary>
        /// Journals the projection reduction type read from the coordinate-system manager at call
        /// time, without checking AllowThisAdd.
        /// </summary>
        public void SaveProjectReductionTypes()
        {
            var pkg = new configurationUpdatePackage();
            pkg.CoordSys_ProjectionInclude = true;
            pkg.CoordSys_ReductionType = (int)coordinateSystemManager.projectionreductionType;
            Recorder.Add(recorderitemtype.configpack_update, pkg, -1);
        }


        /// <summary>
        /// Collects the passed display options, plus the quick-draw level and the WMS source,
        /// version, CRS and layer from the global model's application manager, and journals them as
        /// one update. WMS_Include follows WMSConfigAvailable while the WMS fields are filled in
        /// regardless, and General_Include is set on every call.
        /// </summary>
        public void SaveDisplaySettingChanges(string MapIniPath, bool GNSSAutoScroll, int DisplaySnapMode, bool WMSConfigAvailable)
        {
            var pkg = new displayUpdatePackage();
            pkg.Display_MapIniPath = MapIniPath;
            pkg.Display_quickdrawZoomLevel = Core.Model.Model.Instance.ApplicationManager.quickdraw_level;
            pkg.Display_GNSSAutoScroll = GNSSAutoScroll;
            pkg.Display_CurrentSnapMode = DisplaySnapMode;
            pkg.Display_MapProvider = Core.Model.Model.Instance.ApplicationManager.iSolvarix.Store.WMSConfigSource;
            pkg.General_Include = true;
            pkg.Display_WMSConfigVersion = Core.Model.Model.Instance.ApplicationManager.iSolvarix.Store.WMSConfigVersion;
            pkg.Display_WMSConfigCRS = Core.Model.Model.Instance.ApplicationManager.iSolvarix.Store.WMSConfigCRS;
            pkg.Display_WMSConfigLayer = Core.Model.Model.Instance.ApplicationManager.iSolvarix.Store.WMSConfigLayer;
            pkg.WMS_Include = WMSConfigAvailable;
            Recorder.Add(recorderitemtype.displaypack_update, pkg, -1);
        }
        #endregion
        #endregion
        #region Point API

        /// <summary>
        /// Journals a point-data edit only when a point system exists, its format is not
        /// no_pointsystem and AllowThisAdd holds; the current format travels with the record.
        /// Nothing in memory changes here.
        /// </summary>
        public void POINTDATA_RecordChange(pointdatarec before, pointdatarec after, int pdrindex)
        {
            if (Store.Pointsystem == null)
                return;

            if (Store.Pointsystem.Currentformat==PtnoFormat.no_pointsystem)
                return;

            if (AllowThisAdd==false)
                return;
            Recorder.AddPointDataUpdate(before, after, pdrindex, Store.Pointsystem.Currentformat, Store);
        }


        /// <summary>
        /// Same three guards as POINTDATA_RecordChange, but the recorder receives it as a switch of
        /// point data rather than an update.
        /// </summary>
        public void POINTDATA_RecordSwitch(pointdatarec before, pointdatarec after, int pdrindex)
        {
            if (Store.Pointsystem == null)
                return;

            if (Store.Pointsystem.Currentformat == PtnoFormat.no_pointsystem)
                return;

            if (AllowThisAdd == false)
                return;
            Recorder.AddPointDataSwitch(before, after, pdrindex,Store.Pointsystem.Currentformat, Store);
        }

        #endregion

        #region GFX API

        #region GFX API Common

        /// <summary>
        /// Builds the index rectangle from the graphic's bounding box: the minimum corner as
        /// origin, plus its width and height.
        /// </summary>
        private RectangleD GetExtent(graphics gfx)
        {
            return new RectangleD(gfx.bound.mincoord.x, gfx.bound.mincoord.y, gfx.bound.Width(), gfx.bound.Height());
        }

        /// <summary>
        /// -1 signals a null list, distinct from an empty one.
        /// </summary>
        public int GFX_ListCount
        {
            get
            {
                if (!GFX_StoreValid)
                {

                    return -1;
                }

                return memGraphics.Count;
            }
        }

        public bool GFX_StoreValid => memGraphics != null;

        public graphics GFX_GetData(int index)
        {
            if (!GFX_StoreValid)
            {
                return null;
            }

            if (index < 0)
            {
                return null;
            }

            if (index >= GFX_ListCount)
            {
                return null;
            }

            return memGraphics[index];
        }

        /// <summary>
        /// Queries the spatial index for graphics within radius of target and returns them keyed by
        /// list position. Returns null if the tree gives null; a tree key beyond the list end would
        /// throw, so keys must match memGraphics positions. Null entries and repeated keys are
        /// skipped.
        /// </summary>
        public Dictionary<int, graphics> GetGraphics(coord target, double radius)
        {
            var indexes = rtree.GetNodeIndexesAroundCoordinate(new PointD(target.x, target.y), true, radius);
            if (GFX_GetList == null
            || indexes == null)
            {
                return null;
            }

            var nodeIndexes = indexes.Select(x => x.Index).ToList();
            Dictionary<int, graphics> results = new Dictionary<int, graphics>();

            foreach (var nodeIndex in nodeIndexes)
            {
                var gfx =    GFX_GetList[nodeIndex];
                if (gfx == null)
                {
                    continue;
                }
                if (results.ContainsKey(nodeIndex) == true)
                {
                    continue;
                }

                results.Add(nodeIndex, gfx);



            }
            return results;

        }

        /// <summary>
        /// Returns the live list; changes made through it bypass both the spatial index and the
        /// recorder.
        /// </summary>
        public List<graphics> GFX_GetList
        {
            get
            {
                if (!GFX_StoreValid)
                {
                    return null;
                }

                return memGraphics;
            }
        }

        //A sister call for when we want to read the PDN list
        public List<graphics> GFX_ListForReadPDN
        {
            set
            {
                // Adopts the caller's list object itself and indexes every graphic under its
                // position. The tree is not cleared first, so keys from an earlier list remain
                // unless GFX_ClearList ran before.
                memGraphics = value;
                for (int i = 0; i < memGraphics.Count; i++)
                {
                    var extent = GetExtent(memGraphics[i]);
                    rtree.Add(extent, i);
                }
            }
        }

        /// <summary>
        /// Clears the list in place, which also empties any list object that was passed in through
        /// GFX_ListForReadPDN, and then resets the spatial index.
        /// </summary>
        public void GFX_ClearList()
        {
            if (!GFX_StoreValid)
            {
                return;
            }

            GFX_GetList.Clear();
            rtree.Clear();
        }

        #endregion
        #region GFX API Add/Replace/Remove

        /// <summary>
        /// Appends the graphic, indexes its extent under the new position, then journals it with
        /// the store. The diagnostics event names the graphic type and, for two or more vertices,
        /// adds a vertices count property.
        /// </summary>
        public void GFX_AddData(graphics graphics, store st)
        {
            Dictionary<string, string> props;
            int index;

            if (graphics == null)
            {
                return;
            }

            if (!GFX_StoreValid)
            {
                return;
            }

            string theName = Enum.GetName(typeof(GraphicType), graphics.id);

            props = null; //set below when the graphic has more than one vertex
            if (graphics.nodes.Count > 1)
            {
                props = new Dictionary<string, string>();
                props.Add("vertices", graphics.nodes.Count.ToString());
            }

            iDiagnostics.CommonEvent("AddGraphics2DB_" + theName, props);

            GFX_GetList.Add(graphics);
            index = GFX_GetList.Count - 1;
            rtree.Add(GetExtent(graphics), index);

            // Skipping the journal still leaves the graphic in both the list and the tree.
            if (!AllowThisAdd)
            {
                return;
            }

            Recorder.Add(recorderitemtype.gfx_add, graphics, index, st);
        }

        public int GFX_ReplaceData(graphics graphics, int index, store st)
        {
            RectangleD r;
            if (!GFX_StoreValid)
            {
                return -1;
            }

            if (graphics == null)
            {
                return -1;
            }

            if ((index > GFX_ListCount) || (index < 0))
            {
                return -1;
            }

            // The displaced entry's tree key index is removed, and the new extent is then added
            // under index. This keeps tree keys aligned with list positions.
            GFX_GetList.Insert(index, graphics);

            // spatial index, it really is a better idea if this was abstracted out to the driver rather than code here! Anyway..
            r = GetExtent(graphics);

            // After the Insert, GFX_ListCount is one higher, so this holds exactly when index was
            // below the old count. Example: with 5 graphics and index 2 the count becomes 6 and 3
            // < 6, so the displaced graphic is dropped and key 2 is replaced; with index 5, 6 < 6
            // is false, so it is a pure append that only adds a new key.
            if (index + 1 < GFX_ListCount)
            {
                GFX_GetList.RemoveAt(index + 1);
                rtree.Remove(index);
            }
            rtree.Add(r, index);

            if (AllowThisAdd)
            {
                Recorder.Add(recorderitemtype.gfx_replace, graphics, index, st);
            }

            return index;
        }

        public bool GFX_RemoveData(int index, bool completely)
        {


            if (!GFX_StoreValid)
            {
                return false;
            }

            if (index < 0 || index >= GFX_ListCount)
            {
                return false;
            }

            // The object returned by copy() is taken before any removal, and that object is what
            // the journal receives; rebuilding the tree costs one insert per remaining graphic.
            graphics t = GFX_GetData(index).copy();

            // When completely is false, the graphic stays in the list and only the removal is
            // journalled. When it is removed, the spatial index is rebuilt to match the shifted
            // positions.
            if (completely)
            {
                GFX_GetList.RemoveAt(index);
                rtree.Clear();
                for (int i = 0; i < GFX_GetList.Count; i++)
                {
                    rtree.Add(GetExtent(GFX_GetList[i]), i);
                }
            }

            if (!AllowThisAdd)
            {
                return true;
            }

            Recorder.Add(recorderitemtype.gfx_remove, t, index);
            return true;
        }
        #endregion
        #endregion

        #region DIM API

        /// <summary>
        /// Private, so dimensions are reached only through DIM_GetList; -1 means a null list.
        /// </summary>
        private int DIM_ListCount
        {
            get
            {
                if (!DIM_StoreValid)
                {
                    return -1;
                }

                return memDIM.Count;
            }
        }

        private bool DIM_StoreValid => memDIM != null;



        //Gets list object reference, which is the actual list
        //(rather than an intermediary object which allows sorting and has a
        //current index). Use for read-only style access, or bulk reading into a PDN. 
        public List<Dimensions> DIM_GetList
        {
            get
            {
                if (!DIM_StoreValid)
                {
                    return null;
                }
                return memDIM;
            }
        }
        #endregion
        #region CNST API
        #region CNST API Common

        public int CNST_ListCount
        {
            get
            {
                if (!CNST_StoreValid)
                {
                    return -1;
                }

                return memConstruct.Count;
            }
        }


        public bool CNST_StoreValid => memConstruct != null;

        public ConstructRec CNST_GetData(int index)
        {
            if (!CNST_StoreValid)
            {
                return null;
            }

            if (index < 0)
            {
                return null;
            }

            if (index >= CNST_ListCount)
            {
                return null;
            }

            return memConstruct[index];
        }

        /// <summary>
        /// Returns the live construct list, which CNST_ClearList and the add, replace and remove
        /// methods edit in place.
        /// </summary>
        public List<ConstructRec> CNST_GetList
        {
            get
            {
                if (CNST_StoreValid)
                {
                    return memConstruct;
                }

                return null;
            }
        }

        //A sister call for when we want to read the PDN list
        public List<ConstructRec> CNST_ListForReadPDN
        {
            set
            {
                // Adopts the caller's list as the working construct list; unlike
                // GFX_ListForReadPDN, there is no spatial index to build and nothing is
                // journalled.
                memConstruct = value;
            }
        }

        public void CNST_ClearList()
        {
            if (!CNST_StoreValid)
            {
                return;
            }

            CNST_GetList.Clear();
        }
        #endregion
        #region CNST API Add/Remove/Replace
        /// <summary>
        /// Appends and returns the new position; the journal entry carries that same index.
        /// </summary>
        public int CNST_AddData(ConstructRec thedata)
        {
            if (!CNST_StoreValid)
            {
                return -1;
            }

            if (thedata == null)
            {
                return -1;
            }
            CNST_GetList.Add(thedata);
            int index = CNST_GetList.Count - 1;
            if (!AllowThisAdd)
            {
                return index;
            }

            Recorder.Add(recorderitemtype.construct_add, thedata, index);
            return index;
        }

        /// <summary>
        /// Uses the same insert-then-remove pattern as the node and graphics replacements, so an
        /// index equal to CNST_ListCount appends; both cases are journalled when AllowThisAdd
        /// holds.
        /// </summary>
        public int CNST_ReplaceData(ConstructRec thedata, int index)
        {
            if (!CNST_StoreValid)
            {
                return -1;
            }

            if (thedata == null)
            {
                return -1;
            }

            if ((index > CNST_ListCount) || (index < 0))
            {
                return -1;
            }

            CNST_GetList.Insert(index, thedata);
            if (index + 1 < CNST_ListCount)
            {
                CNST_GetList.RemoveAt(index + 1);
            }


            if (!AllowThisAdd)
            {
                return index;
            }

            Recorder.Add(recorderitemtype.construct_replace, thedata, index);
            return index;
        }

        public bool CNST_RemoveData(int index)
        {


            if (!CNST_StoreValid)
            {
                return false;
            }

            if (index < 0 || index >= CNST_ListCount)
            {
                return false;
            }

            // A new ConstructRec is built from the record before removal and that object is
            // journalled; later constructs then shift down one position.
            ConstructRec t = new ConstructRec(CNST_GetData(index));

            CNST_GetList.RemoveAt(index);



            if (!AllowThisAdd)
            {
                return true;
            }

            Recorder.Add(recorderitemtype.construct_remove, t, index);
            return true;
        }

        //This wrapper needed to decouple Store from Construct class for two reasons.
        //1. Store does not know about constructs
        //2. Constructs must not know any details about the files they serialise to
        //   (i.e. what a CLONT record is.
        //  Only these wrappers can handle those
        public void CNST_RemoveRecord(ConstructRec conrem)
        {
            if (!CNST_StoreValid)
            {
                return;
            }

            // IndexOf gives -1 when conrem is not in the list, and CNST_RemoveData then returns
            // false without effect, so a missing record is ignored.
            int index = CNST_GetList.IndexOf(conrem);
            CNST_RemoveData(index);
        }

        #endregion

        //These functions were part of cons_api unit, which was only ever used to modify the integer index of a construct when being added.
        //We dont want to expose cons_api across unit boundaries, so they are magicailly merged below as private functions.

        #region INSIGNIFICANT_FUNCTIONS
        double CONS_abs(double value)
        {
            return Math.Abs(value);
        }
        double CONS_sqrt(double value)
        {
            // Returns 0 for zero, negative and NaN input, since !(value > 0) is true for each of
            // them.
            if (!(value > 0))
            {
                return 0;
            }
            return Math.Sqrt(value);
        }
        double CONS_sqr(double value)
        {
            return value * value;
        }

        /// <summary>
        /// Moves a point into the frame of rot by subtracting the origin and rotating, giving along
        /// as the distance along the frame's axis and offset as the perpendicular distance.
        /// Example: origin (0,0) with cos 0 and sin 1 maps point (0,2) to along 2, offset 0.
        /// </summary>
        void CONS_rotateforgetrot(double x, double y, rotaterec rot, out double along, out double offset)
        {
            x = x - rot.orgx;
            y = y - rot.orgy;
            along = (x * rot.cosang) + (y * rot.sinang);
            offset = (y * rot.cosang) - (x * rot.sinang);
        }
        /// <summary>
        /// Inverse of CONS_rotateforgetrot: rotates (along, offset) back and adds the origin, so a
        /// point sent through both comes back unchanged when cosang and sinang describe one angle.
        /// </summary>
        void CONS_rotateforset2(double along, double offset, rotaterec rot, out double x, out double y)
        {
            x = (along * rot.cosang) - (offset * rot.sinang);
            y = (offset * rot.cosang) + (along * rot.sinang);
            x = x + rot.orgx;
            y = y + rot.orgy;
        }

        double CONS_getoffset(double value) //abs
        {
            return Math.Abs(value);
        }

        /// <summary>
        /// Linear interpolation giving the y of the line through (x1,y1) and (x2,y2) at x. Example:
        /// (0,0) and (2,4) at x = 1 give 2. When the x values are within 1e-10 of each other it
        /// returns 0 instead of dividing by almost zero.
        /// </summary>
        double CONS_circle_length_intercept(double x1, double y1, double x2, double y2, double x)
        {
            double defeps = 1.0E-10;

            if (CONS_abs(x2 - x1) < defeps)
            {
                return 0;
            }

            return y1 + (((x - x1) * (y2 - y1)) / (x2 - x1));
        }
        #endregion

        /// <summary>
        /// True only when the store has a valid free node at exactly pt whose stored type equals
        /// pointType; a missing node or a different type gives false.
        /// </summary>
        bool validnode(coord pt, int pointType)
        {
            freenode fn = Store.GetExactCoordThatsValid(pt);
            
            if (fn == null)
            {
                return false;
            }

            if (fn.c.type != pointType)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Computes one point on con for target. For types 100 and up, it is the point at along =
        /// Radius, offset 0 in the frame CONS_createhypot builds from NodeA and target. For lower
        /// types, it is the foot of the perpendicular from target onto NodeA–NodeB, found by
        /// rotating target into the line's frame and zeroing its offset. z is set to 0 and the
        /// result is true in both branches.
        /// </summary>
        bool xxconscir(ConstructRec con, ref coord result, ref coord target)
        {
            rotaterec R;

            if ((int)con.ConstructType >= 100)
            {
                CONS_createhypot(con.NodeA.x, con.NodeA.y, target.x, target.y, out R);
                result.z = 0;
                CONS_rotateforset2(con.Radius, 0, R, out result.x, out result.y);
                return true;
            }

            double along;
            double offset;
            CONS_createhypot(con.NodeA.x, con.NodeA.y, con.NodeB.x, con.NodeB.y, out R);
            CONS_rotateforgetrot(target.x, target.y, R, out along, out offset);
            result.z = 0;
            CONS_rotateforset2(along, 0, R, out result.x, out result.y);
            return true;
        }

        /// <summary>
        /// Fills pts with the crossing points of two constructs, choosing the case by ConstructType
        /// value: either at 1000 or more (the other's Node1 projected through xxconscir), both
        /// below 100 (two lines), one below and one at or above 100 (line and circle), otherwise
        /// two circles. pts is cleared first, and every false return happens before any add, so
        /// false leaves it empty.
        /// </summary>
        bool xxconsxero(ref List<coord> pts, ConstructRec con1, ConstructRec con2)
        {
            coord nodeA, nodeB, nodeC, nodeD;
            double along1, offset1, along2, offset2;
            double radius1, radius2;
            double along, offset, root;
            rotaterec rot;
            double tolerance = 0.00000001;
            coord pt = new coord(0, 0, 0);

            pts.Clear();

            if ((int)con1.ConstructType >= 1000 || (int)con2.ConstructType >= 1000)
            {
                if ((int)con1.ConstructType >= 1000 && (int)con2.ConstructType >= 1000)
                {
                    return false;
                }

                ConstructRec cr;
                coord target;
                // The construct below 1000 supplies the geometry, and the other supplies only its
                // Node1 as the target.
                if ((int)con1.ConstructType < 1000)
                {
                    cr = con1;
                    target = con2.Node1;
                }
                else
                {
                    cr = con2;
                    target = con1.Node1;
                }
                if (xxconscir(cr, ref pt, ref target) == false)
                {
                    return false;
                }

                pts.Add(pt);
                return true;
            }


            if ((int)con1.ConstructType < 100 && (int)con2.ConstructType < 100)
            {
                nodeA = con1.NodeA;
                nodeB = con1.NodeB;
                nodeC = con2.NodeA;
                nodeD = con2.NodeB;


                // A line whose two nodes coincide within 1e-8 has no direction, so no frame can be
                // built from it.
                if ((CONS_abs(nodeA.x - nodeB.x) < tolerance) && (CONS_abs(nodeA.y - nodeB.y) < tolerance))
                {
                    return false;
                }

                if ((CONS_abs(nodeC.x - nodeD.x) < tolerance) && (CONS_abs(nodeC.y - nodeD.y) < tolerance))
                {
                    return false;
                }

                // Both ends of the second line are expressed in the first line's frame, where the
                // first line lies on offset 0.
                CONS_createhypot(nodeA.x, nodeA.y, nodeB.x, nodeB.y, out rot);
                CONS_rotateforgetrot(nodeC.x, nodeC.y, rot, out along1, out offset1);
                CONS_rotateforgetrot(nodeD.x, nodeD.y, rot, out along2, out offset2);

                // Equal offsets mean the second line is parallel to the first.
                if (CONS_abs(offset1 - offset2) < tolerance)
                {
                    return false;
                }

                // Both ends on the same side means the second segment does not reach the first
                // line; a zero product, where one end touches it, still passes.
                if (offset1 * offset2 > 0)
                {
                    return false;
                }

                offset = 0;
                // Interpolates where the second line has offset 0. Example: ends at along 2,
                // offset 1 and along 4, offset -1 give along = 4 + (0 + 1)(2 - 4)/(1 + 1) = 3.
                along = CONS_circle_length_intercept(offset2, along2, offset1, along1, offset);
                // Rejects crossings whose along value falls outside 0..rot.hypot.
                if ((along < 0) || (along > rot.hypot))
                {
                    return false;
                }

                CONS_rotateforset2(along, offset, rot, out pt.x, out pt.y);
                pt.z = 0;
                pts.Add(pt);
                return true;
            }


            if (((int)con1.ConstructType < 100 && (int)con2.ConstructType >= 100) ||
           ((int)con1.ConstructType >= 100 && (int)con2.ConstructType < 100))
            {
                // Swaps so that con1 is the line and con2 the circle; only these local references
                // change.
                if ((int)con1.ConstructType >= 100)
                {
                    ConstructRec cr = con1;
                    con1 = con2;
                    con2 = cr;
                }
                nodeA = con1.NodeA;
                nodeB = con1.NodeB;
                nodeC = con2.NodeA;
                radius1 = CONS_abs(con2.Radius);
                CONS_createhypot(nodeA.x, nodeA.y, nodeB.x, nodeB.y, out rot);
                CONS_rotateforgetrot(nodeC.x, nodeC.y, rot, out along1, out offset1);

                // The circle's centre lies farther from the line than the radius, so they do not
                // meet.
                if (CONS_abs(offset1) > radius1)
                {
                    return false;
                }

                pt.z = 0;
                // Half-chord length by Pythagoras. Example: radius 5 and offset 3 give root 4,
                // placing the points at along1 + 4 and along1 - 4 on the line. A tangent gives
                // root 0 and two equal points, and neither point is checked against the line's
                // ends.
                root = CONS_sqr(radius1) - CONS_sqr(offset1);
                if (root >= 0) //avoid sr2 exception to save an achingly long redo
                {
                    root = CONS_sqrt(root);
                }
                else
                {
                    root = 0;
                }

                along = along1 + root;
                offset = 0;
                CONS_rotateforset2(along, offset, rot, out pt.x, out pt.y);
                pt.z = 0;
                pts.Add(pt);

                along = along1 - root;
                offset = 0;
                CONS_rotateforset2(along, offset, rot, out pt.x, out pt.y);
                pt.z = 0;
                pts.Add(pt);
                return true;
            }


            //if we get here, both are normal constructs. Just need to differentiate this with a flag
            nodeA = con1.NodeA;
            // Circle case: the centres are each construct's NodeA, and the pair is ordered so that
            // radius1 is the larger radius.
            nodeB = con2.NodeA;

            radius1 = CONS_abs(con1.Radius);
            radius2 = CONS_abs(con2.Radius);


            if (radius1 < radius2)
            {
                coord c = nodeA;
                nodeA = nodeB;
                nodeB = c;

                double zb = radius1;
                radius1 = radius2;
                radius2 = zb;
            }



            if ((CONS_abs(nodeA.x - nodeB.x) < tolerance) && (CONS_abs(nodeA.y - nodeB.y) < tolerance))
            {
                return false;
            }

            CONS_createhypot(nodeA.x, nodeA.y, nodeB.x, nodeB.y, out rot);


            if (rot.hypot > radius1 + radius2)
            {
                return false; //no possible intercept (other than a single touching point)
            }

            if (rot.hypot <= tolerance)
            {
                return false; //no possible intercept as the two are at the same node.
            }

            // With radius1 at least radius2, radius2 + hypot < radius1 means the smaller circle
            // lies wholly inside the larger one.
            if ((radius2 + rot.hypot < radius1) && (rot.hypot - radius2 > -radius1))
            {
                return false; //no possible intercept because circles have one inside the other, leaving no intercept points
            }


            // Distance from nodeA, along the centre line, to the chord joining the two crossings;
            // offset is then half that chord. Example: radius1 5, radius2 3 and centres 4 apart
            // give along (25 - 9 + 16)/8 = 4 and offset sqrt(25 - 16) = 3, so the points are (4,
            // 3) and (4, -3) in the frame.
            along = (((CONS_sqr(radius1) - CONS_sqr(radius2)) + CONS_sqr(rot.hypot)) / (2 * rot.hypot));

            offset = CONS_sqr(radius1) - CONS_sqr(along);
            if (offset >= 0) //avoid sr2 exception to save an achingly long redo
            {
                offset = CONS_sqrt(offset);
            }
            else
            {
                offset = 0;
            }

            CONS_rotateforset2(along, offset, rot, out pt.x, out pt.y);
            // The crossing takes the mean height of the two centres, and the second point keeps
            // that z.
            pt.z = (nodeA.z + nodeB.z) / 2;

            pts.Add(pt);


            // A tangent touch, with offset within 1e-8, yields only one point.
            if (CONS_abs(offset) > tolerance)
            {
                CONS_rotateforset2(along, -offset, rot, out pt.x, out pt.y);
                pts.Add(pt);
            }

            return true;
        }

        /// <summary>
        /// Adds each crossing of con1 and con2 that is not already a valid node of point type 21 to
        /// crossPoints, and at the same time adds a constructnode pairing the two constructs to
        /// nodes, so both lists stay aligned. Returns false only when the constructs do not cross,
        /// and true even when every crossing was filtered out.
        /// </summary>
        bool pass_cons_parcel(ref List<coord> crossPoints, ref ArrayList nodes, ConstructRec con1, ConstructRec con2)
        {
            List<coord> pts = new List<coord>();

            if (!xxconsxero(ref pts, con1, con2))
            {
                return false;
            }

            for (int i = 0; i < pts.Count; i++)
            {
                coord pt = pts[i];
                if (!validnode(pt, 21))
                {
                    crossPoints.Add(pt);
                    nodes.Add(new constructnode(con1, con2));
                }
            }

            return true;
        }
        #endregion

        #region CAL API

        public int CAL_ListCount
        {
            get
            {
                if (CAL_StoreValid)
                {
                    return memCalib.Count;
                }

                return -1;
            }
        }

        public bool CAL_StoreValid => memCalib != null;

        public gpscalibrec CAL_GetData(int index)
        {
            if (!CAL_StoreValid)
            {
                return null;
            }

            if (index < 0)
            {
                return null;
            }

            if (index >= CAL_ListCount)
            {
                return null;
            }

            return memCalib[index];
        }

        public List<gpscalibrec> CAL_GetList
        {
            get
            {
                if (CAL_StoreValid)
                {
                    return memCalib;
                }

                return null;
            }
        }

        //A sister call for when we want to read the PDN list
        public List<gpscalibrec> CAL_ListForReadPDN
        {
            set
            {
                memCalib = value;
            }
        }

        /// <summary>
        /// Appends and returns the new last position, which is also the index journalled.
        /// </summary>
        public int CAL_AddData(gpscalibrec thedata)
        {
            if (!CAL_StoreValid)
            {
                return -1;
            }

            if (thedata == null)
            {
                return -1;
            }

            CAL_GetList.Add(thedata);

            if (AllowThisAdd)
            {
                Recorder.Add(recorderitemtype.calib_add, thedata, CAL_ListCount - 1);
            }

            return CAL_ListCount - 1;
        }

        /// <summary>
        /// Same insert-then-remove replacement as elsewhere. Only an in-place replacement, where an
        /// element was displaced and removed, reaches the journal step; an index equal to the old
        /// count appends and returns straight after the Insert.
        /// </summary>
        public int CAL_ReplaceData(gpscalibrec thedata, int index)
        {
            if (!CAL_StoreValid)
            {
                return -1;
            }

            if (thedata == null)
            {
                return -1;
            }

            if ((index > CAL_ListCount) || (index < 0))
            {
                return -1;
            }

            CAL_GetList.Insert(index, thedata);
            if (index + 1 >= CAL_ListCount)
            {
                return index;
            }

            CAL_GetList.RemoveAt(index + 1);

            if (!AllowThisAdd)
            {
                return index;
            }

            Recorder.Add(recorderitemtype.calib_replace, thedata, index);
            return index;
        }

        public bool CAL_RemoveData(int index)
        {
            if (!CAL_StoreValid)
            {
                return false;
            }

            if (index < 0 || index >= CAL_ListCount)
            {
                return false;
            }

            // The removed record object itself is what gets journalled, together with its former
            // index.
            gpscalibrec t = CAL_GetData(index);

            CAL_GetList.RemoveAt(index);

            if (!AllowThisAdd)
            {
                return true;
            }

            Recorder.Add(recorderitemtype.calib_remove, t, index);
            return true;
        }

        #endregion

        #region TRF API

        public bool TRF_StoreValid => transformation != null;

        public gpscalibrec TRF_GetData()
        {
            if (!TRF_StoreValid)
            {
                return null;
            }

            return transformation;
        }

        public bool TRF_Enabled
        {
            get { return transformationEnabled; }
            set { transformationEnabled = value; }
        }

        #endregion

        #region VERI API

        public int VERI_ListCount
        {
            get
            {
                if (!VERI_StoreValid)
                {
                    return -1;
                }

                return memVerify.Count;
            }
        }

        public bool VERI_StoreValid => memVerify != null;

        /// <summary>
        /// Node index of the check record the verification in hand belongs to; -1 while none is
        /// chosen, so no record matches.
        /// </summary>
        public int VERI_SetCurrentVerifyCheckRecordModelID { get; set; } = -1;

        /// <summary>
        /// Entries are held as object in the ArrayList, so the cast throws InvalidCastException if
        /// anything other than a verifyobject was stored.
        /// </summary>
        public verifyobject VERI_GetData(int index)
        {
            if (!VERI_StoreValid)
            {
                return null;
            }

            if (index < 0)
            {
                return null;
            }

            if (index >= VERI_ListCount)
            {
                return null;
            }

            return (verifyobject)memVerify[index];
        }

        /// <summary>
        /// Returns the live sorted collection; inserts made through it bypass the sort that Add
        /// performs.
        /// </summary>
        public verifycollection VERI_GetList
        {
            get
            {
                if (!VERI_StoreValid)
                {
                    return null;
                }

                return memVerify;
            }
        }

        //A sister call for when we want to read the PDN list
        public verifycollection VERI_ListForReadPDN
        {
            set
            {
                // Adopts the caller's collection as it is; the BinarySearch lookups assume it is
                // already sorted.
                memVerify = value;
            }
        }

        /// <summary>
        /// Inserts at the caller's index without re-sorting, because Insert is not the overridden
        /// Add, so the caller has to keep the sort order. As with CAL_ReplaceData, only an in-place
        /// replacement reaches the journal step.
        /// </summary>
        public int VERI_ReplaceData(object thedata, int index)
        {
            if (!VERI_StoreValid)
            {
                return -1;
            }

            if (thedata == null)
            {
                return -1;
            }

            if ((index > VERI_ListCount) || (index < 0))
            {
                return -1;
            }

            VERI_GetList.Insert(index, thedata);
            if (index + 1 >= VERI_ListCount)
            {
                return index;
            }

            VERI_GetList.RemoveAt(index + 1);

            if (!AllowThisAdd)
            {
                return index;
            }

            Recorder.Add(recorderitemtype.verify_replace, thedata, index);
            return index;
        }

        /// <summary>
        /// Resets the outputs, creating vercol if it is null, then finds the verifyobject for
        /// target by binary search. BinarySearch with a null comparer uses the elements' own
        /// comparison and depends on Add keeping the collection sorted. On success the checks are
        /// copied into vercol and incpin takes the object's includepin; otherwise it returns false
        /// with empty outputs.
        /// </summary>
        public bool VERI_GetVerifyCollection(int target, ref List<verifycheckrec> vercol, ref bool incpin)
        {
            if (vercol == null)
            {
                vercol = new List<verifycheckrec>();
            }

            vercol.Clear();
            incpin = false;

            if (!VERI_StoreValid)
            {
                return false;
            }

            verifyobject key = new verifyobject(target, false);
            int index = VERI_GetList.BinarySearch(0, VERI_ListCount, key, null);
            if (index < 0)
            {
                return false;
            }

            verifyobject found = VERI_GetData(index);
            foreach (verifycheckrec check in found.checks)
            {
                vercol.Add(check);
            }

            incpin = found.includepin;
            return true;
        }

        /// <summary>
        /// Adds a verify node through AddNodeNew, journals the resulting verifyobject, fills
        /// data2's counts from it and returns its number of checks. activecount is set to 1
        /// straight after the store check, so each later 0 return still leaves activecount at 1.
        /// </summary>
        public int VERI_AddNodeReturnCountNew(store st, int setoutnode, int verifynode, VerifyAcceptMode acceptmode, VerifyType flagtype, ref verifyaddrec data2)
        {
            if (!VERI_StoreValid)
            {
                return 0;
            }

            data2.activecount = 1;

            int index = VERI_GetList.AddNodeNew(setoutnode, verifynode, acceptmode, flagtype);
            if (index < 0)
            {
                return 0;
            }

            if (index >= VERI_ListCount)
            {
                return 0;
            }

            verifyobject vo = VERI_GetData(index);
            if (vo == null)
            {
                return 0;
            }

            if (AllowThisAdd)
            {
                Recorder.Add(recorderitemtype.verify_add, vo, index);
            }

            data2.incpin = false;
            vo.GetCounts(st, ref data2.activecount, ref data2.setoutcount, ref data2.hassetouts);

            if (vo.checks == null)
            {
                return 0;
            }

            data2.vercount = vo.checks.Count;
            return data2.vercount;
        }

        /// <summary>
        /// Same flow as VERI_AddNodeReturnCountNew, but the entry is created or updated by
        /// verifycollection.AddNode with explicit incpin and include flags; data2.incpin is set to
        /// false whatever incpin was passed.
        /// </summary>
        public int VERI_AddNodeReturnCount(store st, int setoutnode, int verifynode, bool incpin, bool include, VerifyType flagtype, ref verifyaddrec data2)
        {
            if (!VERI_StoreValid)
            {
                return 0;
            }

            data2.activecount = 1;

            int index = VERI_GetList.AddNode(setoutnode, verifynode, incpin, include, flagtype);
            if (index < 0)
            {
                return 0;
            }

            if (index >= VERI_ListCount)
            {
                return 0;
            }

            verifyobject vo = VERI_GetData(index);
            if (vo == null)
            {
                return 0;
            }

            if (AllowThisAdd)
            {
                Recorder.Add(recorderitemtype.verify_add, vo, index);
            }

            data2.incpin = false;
            vo.GetCounts(st, ref data2.activecount, ref data2.setoutcount, ref data2.hassetouts);

            if (vo.checks == null)
            {
                return 0;
            }

            data2.vercount = vo.checks.Count;
            return data2.vercount;
        }

        #endregion

        #region GIS API

        /// <summary>
        /// Packs a GIS definition and record with the geometry of the listed graphics, turning each
        /// graphic's node indices into coordinates through the store. Out-of-range or null graphics
        /// are skipped, so the row may hold fewer graphics than the indices given, or none.
        /// </summary>
        public compact_GISrow CreateRecorderGISrow(GisDefinitionModel dt, GisRecordModel dr, List<int> GFXindices)
        {
            List<GISgraphic> gisGraphics = new List<GISgraphic>(0);

            foreach (int gfxIndex in GFXindices)
            {
                if (gfxIndex < 0 || gfxIndex >= GFX_ListCount)
                {
                    continue;
                }

                graphics gfx = GFX_GetData(gfxIndex);
                if (gfx == null)
                {
                    continue;
                }

                List<coord> coords = new List<coord>(gfx.nodes.Count);
                foreach (int node in gfx.nodes)
                {
                    coords.Add(Store.coordAtIndex(node));
                }

                gisGraphics.Add(new GISgraphic(gfx.id, coords));
            }

            return new compact_GISrow(dt, dr, gisGraphics);
        }

        /// <summary>
        /// Journals a GIS feature change only when AllowThisAdd holds.
        /// </summary>
        public void iFeatureRecorder(recorderitemtype rectype, object thedata, int index)
        {
            if (AllowThisAdd)
            {
                Recorder.Add(rectype, thedata, index);
            }
        }

        /// <summary>
        /// Journals regardless of AllowThisAdd, so it records even during an import with
        /// apply_pdt_messages false.
        /// </summary>
        public void iFeatureRecorderForced(recorderitemtype rectype, object thedata, int index)
        {
            Recorder.Add(rectype, thedata, index);
        }

        #endregion

        public partial class verifycollection : ArrayList
        {
            /// <summary>
            /// Every add re-sorts the whole list, so existing entries can change position; the
            /// returned index is the new entry's place after sorting, found with IndexOf.
            /// </summary>
            public override int Add(object value)
            {
                base.Add(value);
                Sort();
                return IndexOf(value);
            }

            /// <summary>
            /// Finds the entry for setoutnode by binary search; an existing entry only has incpin
            /// updated, otherwise a new one is added in sorted position. The verify node is then
            /// attached to that entry and its index returned.
            /// </summary>
            public int AddNode(int setoutnode, int verifynode, bool incpin, bool include, VerifyType flagtype)
            {
                verifyobject key = new verifyobject(setoutnode, true);
                verifyobject vo;

                int index = BinarySearch(0, Count, key, null);
                if (index >= 0)
                {
                    vo = (verifyobject)this[index];
                    vo.incpin = incpin;
                }
                else
                {
                    vo = new verifyobject(setoutnode, incpin);
                    index = Add(vo);
                }

                vo.addverifynode(verifynode, include, flagtype);
                return index;
            }
        }
    }
}
