/*
 * Raises stakeout, record and edit notifications to subscribers, keeps the project's last-modified
 * time in step with a file, and stores staked-out points. Each event sender checks its handler for
 * null and raises one event whose arguments carry the caller's values unchanged. Stakeout calls
 * are forwarded to the current modal only when it is an `MBmodal_Stakeout`; otherwise they do
 * nothing or return zero. The two store methods take a measured node and an operation type, add a
 * copy of the node to `Store`, and record the target in the stakeout service. A non-negative
 * returned index then announces the new node, while any exception is shown as a translated message
 * instead of being rethrown.
 */
using System;
using System.IO;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.CoordinateSystem;
using Brimeto.Solvarix.Core.Tools;
using Brimeto.Solvarix.Storage.Core.Types;
using Brimeto.Solvarix.Tools;

namespace Brimeto.Solvarix.Core.Base
{
    public partial class Solvarix : ISolvarix
    {
        #region Methods

        #region EventArg Events

        /// <summary>
        /// Raises the extend-point event with the position and both radii; nothing is raised when
        /// no handler is attached.
        /// </summary>
        public void Send_ESCodeExtendPointProcess(coord c, double adjustedscanrad, double radScreenPoint)
        {
            if (_featureExtendProcess != null)
            {
                _featureExtendProcess(this, new ESCodeExtendPPEventArgs(c, adjustedscanrad, radScreenPoint));
            }
        }

        /// <summary>
        /// Packs a record change, with its old and new IDs and the index, into an `ESrecordadd`
        /// signal on the general signal-plus event.
        /// </summary>
        public void Send_ESrecord_Event(escoderecordtype rectype, string ID_old, string ID_new, int index)
        {
            if (_generalSignalPlusEvent != null)
            {
                escoderecordpack forsending = new escoderecordpack(rectype, ID_old, ID_new, index);
                GeneralSignalPlusEventArgs x = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ESrecordadd, forsending);
                _generalSignalPlusEvent(this, x);
            }
        }

        /// <summary>
        /// Single-ID overload: it raises the same `ESrecordadd` signal and builds the record pack
        /// from one ID instead of an old/new pair.
        /// </summary>
        public void Send_ESrecord_Event(escoderecordtype rectype, string ID, int index)
        {
            if (_generalSignalPlusEvent != null)
            {
                escoderecordpack forsending = new escoderecordpack(rectype, ID, index);
                GeneralSignalPlusEventArgs x = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ESrecordadd, forsending);
                _generalSignalPlusEvent(this, x);
            }
        }

        /// <summary>
        /// `querymode` is passed through unchecked, so subscribers alone decide what each mode
        /// value means.
        /// </summary>
        public void Send_GISquery(coord c, double adjustedscanrad, double radScreenPoint, int querymode)
        {
            if (queryGISProcess != null)
            {
                queryGISProcess(this, new GISlocateGFXEventArgs(c, adjustedscanrad, radScreenPoint, querymode));
            }
        }

        /// <summary>
        /// Subscribers tell this event apart from `Send_ESReshowAlter_Event` only by the number in
        /// the arguments: 100 here and 101 there, with false in both.
        /// </summary>
        public void Send_ESReshowAdd_Event()
        {
            if (ESChange_Event != null)
            {
                MultiPurposeEventArgs merge = new MultiPurposeEventArgs(false, 100);
                ESChange_Event(this, merge);
            }
        }

        public void Send_ESReshowAlter_Event()
        {
            if (ESChange_Event != null)
            {
                MultiPurposeEventArgs merge = new MultiPurposeEventArgs(false, 101);
                ESChange_Event(this, merge);
            }
        }

        /// <summary>
        /// `data` is forwarded as-is under `ESeditadd`, so a null reaches subscribers; the edit and
        /// copy senders below differ only in the signal they use.
        /// </summary>
        public void Send_ESeditAdd(object data)
        {
            if (_generalSignalPlusEvent != null)
            {
                GeneralSignalPlusEventArgs editnode_create = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ESeditadd, data);
                _generalSignalPlusEvent(this, editnode_create);
            }
        }

        public void Send_ESeditEdit(object data)
        {
            if (_generalSignalPlusEvent != null)
            {
                GeneralSignalPlusEventArgs editnode_edit = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ESeditedit, data);
                _generalSignalPlusEvent(this, editnode_edit);
            }
        }

        public void Send_ESeditCopy(object data)
        {
            if (_generalSignalPlusEvent != null)
            {
                GeneralSignalPlusEventArgs editnode_copy = new GeneralSignalPlusEventArgs(GeneralSignalPlus.ESeditcopy, data);
                _generalSignalPlusEvent(this, editnode_copy);
            }
        }

        #endregion

        // General holding functions
        public DateTime SyncWriteTime(string filename)
        {
            // A missing file yields `DateTime.MinValue`, and the project model is left untouched.
            if (File.Exists(filename))
            {
                // Without a project model, the file's own write time is returned and nothing is
                // stored.
                if (_store.ProjectInfoModel == null)
                {
                    return File.GetLastWriteTime(filename);
                }
                // The stored time only moves forward. If the stored time is earlier than the
                // file's, the file time is stored and returned; if the file is older, the stored
                // time is kept and returned.
                if (_store.ProjectInfoModel.LastModified.DateTime < File.GetLastWriteTime(filename))
                {
                    _store.ProjectInfoModel.LastModified = File.GetLastWriteTime(filename);
                }
                return _store.ProjectInfoModel.LastModified.DateTime;
            }
            return DateTime.MinValue;
        }

        /// <summary>
        /// use in Settings modal
        /// </summary>
        public void EnforceProjChange(bool checkGridfiles)
        {
            // The projection is saved before the restart and runs even when no coordinate system
            // exists.
            ModelSerialiser.saveGNSSprojection(); //always set the unit
            if (CoordinateSystem != null)
            {
                
                CoordinateSystem.Restart(checkGridfiles, true); // force a recopy of the proj file, in case the user was operating off a copy
                // The south azimuth is read after the restart, so subscribers get the value of the
                // restarted system.
                SendGeneralSignalPlus(this, GeneralSignalPlus.Updated_South_Az, CoordinateSystem.SouthAzimuth);
            }
        }

        public void SetDefaultMapLatLonFromCRS()
        {
            // Bounding boxes must be loaded from the fixed directory before the lookup; the
            // default map position is chosen by the id of the currently selected survey system.
            CRSFilter localcrsfilter = new CRSFilter();
            localcrsfilter.LoadBoundingBoxes(_folderProvider.FixedDir);
            SystemIdentity current = new SystemIdentity(_gnssSettingManager.Survey_SystemSelected);
            localcrsfilter.SetDefaultMapLatLon(current.SystemId);
        }

        #region SOE Support
        /// <summary>
        /// Appends without a duplicate check and returns the count after adding, so the first call
        /// returns 1.
        /// </summary>
        public int SOFeature_AddNodeIndex(int index)
        {
            _SOFeature_Nodes.Add(index);
            return _SOFeature_Nodes.Count;
        }

        public bool SOFeature_Valid()
        {
            bool val = Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.AllowFeatureStakeout;
            return false;
        }
        #endregion

        /// <summary>
        /// Queries the current Modal to see if it is Stakeout.
        /// Does not check if it is the right stakeout modal - uses instance
        /// </summary>
        /// <returns>the stakeout modal, or null if the current modal is not a stakeout</returns>
        private MBmodal_Stakeout GetSOInstance()
        {
            // The `as` cast gives null for any other modal type and for a null `_mbModal`, which
            // is how callers detect that no stakeout is active.
            return _mbModal as MBmodal_Stakeout;
        }

        public void StartServiceStakeOut(StakeoutEventArgs fe)
        {
            // The line stakeout's events (its offset and chainage) go to the line stakeout.
            (_mbModal as MBmodal_StakeoutLine)?.StartServiceStakeOut(fe);
            // Returns without further work when the current modal is not a stakeout modal.
            if (GetSOInstance() == null)
            {
                return;
            }
            GetSOInstance().StartServiceStakeOut(fe);
        }

        public void UpdateStakeOutStage(StakeOutStage newstage)
        {
            if (GetSOInstance() == null)
            {
                return;
            }
            GetSOInstance().UpdateStakeStage(newstage);
        }

        public double FillFocusStakeOut(coord currentPosition)
        {
            // Returns 0.0 when no stakeout modal is open, so a caller cannot tell that case from a
            // real zero result.
            MBmodal_Stakeout session = GetSOInstance() as MBmodal_Stakeout;
            if (session != null)
            {
                return session.FillFocusStakeout(currentPosition);
            }
            return 0.0;
        }

        public void ResetFocusSavedCircleValues()
        {
            // Does nothing when no stakeout modal is open.
            MBmodal_Stakeout session = GetSOInstance() as MBmodal_Stakeout;
            if (session != null)
            {
                session.ResetLastMaxCircleRadius();
            }
        }

        public void GenerateStakeoutReport()
        {
            StakeoutReport reporter = new StakeoutReport(this);
            // The report is written only when `Prepare` returns a positive value; zero or a
            // negative value skips it.
            int result = reporter.Prepare();
            if (result > 0)
            {
                reporter.DoStakeoutResult(false);
            }
        }

        public bool IsStakeoutActive()
        {
            bool result = GetSOInstance() != null;
            return result;
        }

        /// <summary>
        /// Stores a staked-out total station point and then signals that a stakeout action was observed
        /// </summary>
        public void RemotelogStakeoutTSpoint(totstnnode node, coord nodecoord, stakeoutoptype optype, VerifyAcceptMode acceptmode)
        {
            // Storing runs before the signal, so listeners see the stored point. The signal is
            // still sent when storing fails or stores nothing, because `StoreTotalStation` catches
            // its own exceptions.
            StoreTotalStation(node, nodecoord, optype, acceptmode);
            SendGeneralSignal(this, GeneralSignal.StakeoutActionObserved);
        }
        
        private void StoreTotalStation(totstnnode NODE, coord NODECOOR, stakeoutoptype OPTYPE, VerifyAcceptMode ACCMODE)
        {
            try
            {
                // The whole store step is skipped when there is no stakeout service.
                IStakeout so = Stakeout;
                if (so != null)
                {
                    // A value of -1 means nothing was stored; only a non-negative index is
                    // announced and redrawn.
                    int NEXT_PN = -1;
                    verifytotstnnode verifytotstncopy = null;
                    switch (OPTYPE)
                    {
                        case stakeoutoptype.submit:
                            // Submit stores a copy as a new total station point, and the new
                            // point's index is recorded as staked.
                            totstnnode result = new totstnnode(NODE);
                            NEXT_PN = Store.Addtotstn(NODECOOR, result, false);
                            Stakeout.AddStakedNode(NEXT_PN);
                            break;
                        case stakeoutoptype.verify:
                            // Verify first marks the stakeout target as staked and then attaches a
                            // passive verify node to that target.
                            verifytotstncopy = new verifytotstnnode(NODE);
                            Stakeout.AddStakedNode(Stakeout.StakeOutTarget);
                            NEXT_PN = Store.AddverifyTSnode(Stakeout.StakeOutTarget, NODECOOR, verifytotstncopy, VerifyType.passive, ACCMODE);
                            break;
                        case stakeoutoptype.verifysubmit:
                            verifytotstncopy = new verifytotstnnode(NODE);
                            // For verify-submit, the target's point type decides the outcome.
                            // Control-like types and any type not listed get a semicontrolled
                            // verify. `newTS`, `newGPS`, `undefined`, `none` and `VroamTS` targets
                            // store nothing. Unlike verify, this case does not add the target to
                            // the staked list.
                            PointType TYPE = Store.NodeTypeAtIndex(Stakeout.StakeOutTarget);
                            switch (TYPE)
                            {
                                case PointType.controlTotstn:
                                case PointType.controlGPS:
                                case PointType.ideal:
                                case PointType.TStnMark:
                                case PointType.IPsemi_MASTER:
                                case PointType.horzctrl:
                                case PointType.vertctrl:
                                    NEXT_PN = Store.AddverifyTSnode(Stakeout.StakeOutTarget, NODECOOR, verifytotstncopy, VerifyType.semicontrolled, ACCMODE);
                                    break;
                                case PointType.newTS:
                                case PointType.newGPS:
                                    NEXT_PN = -1;
                                    break;
                                case PointType.undefined:
                                case PointType.none:
                                case PointType.VroamTS:
                                    // vroam not allowed to be verify/submit, should be config for this
                                    NEXT_PN = -1;
                                    break;
                                default:
                                    NEXT_PN = Store.AddverifyTSnode(Stakeout.StakeOutTarget, NODECOOR, verifytotstncopy, VerifyType.semicontrolled, ACCMODE);
                                    break;
                            }
                            break;
                    }
                    if (NEXT_PN >= 0)
                    {
                        // The new index is announced before the redraw, which refreshes only the
                        // store layer.
                        Store.SendIndexForNewNode(NEXT_PN);
                        RedrawMap(RedrawMapMode.UpdateStoreOnly);
                    }
                }
            }
            catch (Exception e)
            {
                // The message combines a translated prefix with the exception text and uses a
                // translated modal title; the exception is not rethrown.
                Messx_Simple(_translationManager.GetTranslationFromId("_gl_Exception") + e.Message, _translationManager.GetTranslationFromId("_modalName13"));
            }
        }

        /// <summary>
        /// Follows the same operation-type and point-type rules as `StoreTotalStation`. It takes
        /// the coordinate from the GPS record itself rather than from a separate argument.
        /// </summary>
        private void StoreGPS(gpsnode NODE, stakeoutoptype OPTYPE, VerifyAcceptMode ACCMODE)
        {
            try
            {
                IStakeout so = Stakeout;
                if (so != null)
                {
                    int NEXT_PN = -1;
                    verifygpsnode verifygpsnodecopy = null;
                    switch (OPTYPE)
                    {
                        case stakeoutoptype.submit:
                            gpsnode result = new gpsnode(NODE);
                            // Submit stores a copy at its own `grec.newc` coordinate, with every
                            // flag false and both numeric arguments zero, and records the new
                            // index as staked.
                            NEXT_PN = Store.AddGPSnode(result.grec.newc, result, false, false, false, 0.0, 0.0, false);
                            Stakeout.AddStakedNode(NEXT_PN);
                            break;
                        case stakeoutoptype.verify:
                            verifygpsnodecopy = new verifygpsnode(NODE);
                            Stakeout.AddStakedNode(Stakeout.StakeOutTarget);
                            // Verify marks the target as staked, then adds a passive verify node
                            // positioned at the copy's coordinate.
                            NEXT_PN = Store.AddverifyGPSnode(Stakeout.StakeOutTarget, verifygpsnodecopy.grec.newc, verifygpsnodecopy, VerifyType.passive, ACCMODE);
                            break;
                        case stakeoutoptype.verifysubmit:
                            verifygpsnodecopy = new verifygpsnode(NODE);
                            PointType TYPE = Store.NodeTypeAtIndex(Stakeout.StakeOutTarget);
                            switch (TYPE)
                            {
                                case PointType.controlTotstn:
                                case PointType.controlGPS:
                                case PointType.ideal:
                                case PointType.TStnMark:
                                case PointType.IPsemi_MASTER:
                                case PointType.horzctrl:
                                case PointType.vertctrl:
                                    NEXT_PN = Store.AddverifyGPSnode(Stakeout.StakeOutTarget, verifygpsnodecopy.grec.newc, verifygpsnodecopy, VerifyType.semicontrolled, ACCMODE);
                                    // For GPS, a semicontrolled verify-submit also records the
                                    // target as verified.
                                    Stakeout.AddVerifiedNode(Stakeout.StakeOutTarget);
                                    break;
                                case PointType.newTS:
                                case PointType.newGPS:
                                    NEXT_PN = -1;
                                    break;
                                case PointType.undefined:
                                case PointType.none:
                                case PointType.VroamTS:
                                    // vroam not allowed to be verify/submit, should be config for this
                                    NEXT_PN = -1;
                                    break;
                                default:
                                    NEXT_PN = Store.AddverifyGPSnode(Stakeout.StakeOutTarget, verifygpsnodecopy.grec.newc, verifygpsnodecopy, VerifyType.semicontrolled, ACCMODE);
                                    Stakeout.AddVerifiedNode(Stakeout.StakeOutTarget);
                                    break;
                            }
                            break;
                    }
                    if (NEXT_PN >= 0)
                    {
                       // Hands the index to `StoreAndFeatureLogNode` with false, instead of the
                       // announce-and-redraw step that the total station path uses.
                       StoreAndFeatureLogNode(NEXT_PN, false);
                    }
                }
            }
            catch (Exception e)
            {
                Messx_Simple(_translationManager.GetTranslationFromId("_gl_Exception") + e.Message, _translationManager.GetTranslationFromId("_modalName13"));
            }
        }

        public string GetSurveyUnitSuffix(DistUnitType type)
        {
            // The short suffix comes straight from `getunitsShort` for the given unit type.
            return SolvarixString.getunitsShort(type);
        }
        
        /// <summary>
        /// Store a bilaterated point to the database and redraw the map; while a line split is active the point is signalled to the split line
        /// </summary>
        /// <param name="data">a BilaterationType </param>
        public void StoreBilateration(object data)
        {
            // Input that is not a `BilaterationType`, including null, stores nothing and only logs
            // a diagnostic.
            BilaterationType bdata = data as BilaterationType;
            if(bdata != null)
            {
                BilaterationType gdata = bdata;
                // The index returned by `SendIndexForNewNode` becomes the current graphic, and
                // `IsNodeIndex` marks it as a node index.
                int result = Store.SendIndexForNewNode(Store.AddBilateration(gdata.cint, gdata.p1, gdata.memd1, gdata.p2, gdata.memd2, gdata.sense, gdata.suppressPN));
                IsNodeIndex = true;
                CurrentGraphicID = result;
                RedrawMap(RedrawMapMode.UpdateStoreOnly);
                // `gdata.cint` is signalled only while a line split is active; otherwise storing
                // and redrawing is all that happens.
                if (EditFunctionWorker.SplitLineActive)
                {
                    SendGeneralSignalPlus(this, GeneralSignalPlus.BilaterateSplitLine, gdata.cint);
                }
            }
            else
            {
                _diagnostics.CommonDiagnostics("PointNumberAlert_Handler", "Bilateration casting exception");
            }
        }
        #endregion
    }
}
