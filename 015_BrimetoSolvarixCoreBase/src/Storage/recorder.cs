/*
 * Keeps an in-memory list of history items that describe edits to a survey project, and mirrors
 * that list into a ".rec" file next to the project file. Initialise or ReInitialise clears all
 * state, works out the recording and backup file names, and seeds the list with a session-start
 * item and a configuration snapshot. Each Add method wraps its arguments in a typed item and
 * passes it to AddOneToHistory, which appends the item and calls UpdateSave. UpdateSave appends
 * the unsaved tail to the file, or falls back to SaveAll to rewrite the whole file, using
 * ProcessedCounter as the boundary. LoadAll reads a file back one type byte at a time, Replay
 * consumes the list front to back with recording switched off, and BackupRecording copies the file
 * once more items have been written. The started, enabled and pause flags decide whether anything
 * is recorded at all.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Tools.Language;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Core.Base.Storage
{
    using Model = Brimeto.Solvarix.Core.Model.Model;

    /// <summary>
    /// Holds one recording session. HistoryList is the replay order, and ProcessedCounter and
    /// CheckpointSaveCounter tie that list to what has been written to disk and to the last backup.
    /// </summary>
    public class recorder 
    {
        /// <summary>
        /// Services used for diagnostics, folder locations and the coordinate and GNSS settings
        /// that Initialise copies into the configuration package.
        /// </summary>
        private readonly IDiagnostics.IDiagnostics m_diagnostics;
        private readonly IFolderProvider.IFolderProvider m_folderProvider;
        private readonly ICoordinateSystemManager m_coordinateSystemManager;
        private readonly IGNSSSettingManager m_gnssSettingManager;
        /// <summary>
        /// Header of the recording. SaveAll writes it first and LoadAll reads it first; Initialise
        /// fills in the project file name, size and last-write time.
        /// </summary>
        public recordinginfo Info;
        /// <summary>
        /// Set true only by Initialise and ReInitialise and reset by Clear. While it is false,
        /// AddOneToHistory drops every item, so the helper Add methods that test only Enabled still
        /// record nothing before initialisation.
        /// </summary>
        private bool m_started = false;
        /// <summary>
        /// Number of leading HistoryList items already written to recordingname. A value of 0 means
        /// nothing has been written yet, or the last write failed, and that makes the next
        /// UpdateSave do a full SaveAll.
        /// </summary>
        private int ProcessedCounter;
        /// <summary>
        /// Value of ProcessedCounter when BackupRecording last copied the file. A backup is skipped
        /// while ProcessedCounter has not grown past it.
        /// </summary>
        private int CheckpointSaveCounter;

        /// <summary>
        /// Both names stay empty until Initialise finds or forces the project file. SaveAll,
        /// UpdateSave and BackupRecording do nothing while recordingname is empty.
        /// </summary>
        public string recordingname = string.Empty;
        public string backupname = string.Empty;
        /// <summary>
        /// Oldest item is at index 0. Replay and SaveAll process the items in this order.
        /// </summary>
        private readonly List<recorderitem> HistoryList = new List<recorderitem>();

        /// <summary>
        /// Resolves each service from DependencyManager and supplies a fresh recordinginfo, then
        /// defers to the full constructor.
        /// </summary>
        public recorder() : this(
            DependencyManager.Get<IDiagnostics.IDiagnostics>(),
            DependencyManager.Get<Brimeto.Solvarix.IFolderProvider.IFolderProvider>(),
            DependencyManager.Get<ICoordinateSystemManager>(),
            DependencyManager.Get<IGNSSSettingManager>(),
            new recordinginfo())
        {
        }


        /// <summary>
        /// Stores the services, then puts the recorder in the not-started state with empty names,
        /// zero counters and an empty list.
        /// </summary>
        public recorder(
            IDiagnostics.IDiagnostics diagnostics,
            IFolderProvider.IFolderProvider folderProvider,
            ICoordinateSystemManager coordinateSystemManager,
            IGNSSSettingManager gnssSettingManager,
            recordinginfo recordingInfo)
        {
            m_diagnostics = diagnostics;
            m_folderProvider = folderProvider;
            m_coordinateSystemManager = coordinateSystemManager;
            m_gnssSettingManager = gnssSettingManager;
            // newly generated the recordingname will be ""

            Info = recordingInfo;
            // Clearing the passed-in info means a reused recordinginfo does not carry an old
            // header into this session.
            Info.Clear();

            recordingname = "";
            backupname = "";

            ProcessedCounter = 0;
            CheckpointSaveCounter = 0;
            HistoryList.Clear();
        }

        /// <summary>
        /// While true, both Add overloads (except gfx_remember) and the node and point-data helpers
        /// return before recording. AddOneToHistory itself does not test this flag.
        /// </summary>
        private bool m_pause = false;
        public bool Pause
        {
            get { return m_pause; }
            set { m_pause = value; }
        }

        /// <summary>
        /// Starts true. Replay turns it off for its duration, and Initialise and ReInitialise
        /// return false without starting while it is off.
        /// </summary>
        private bool m_enabled = true;
        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        /// <summary>
        /// Normalises the project name to a .pdt path, records the file's size and time in Info,
        /// derives the .rec and _bak.rec names, and records a session-start item and a
        /// configuration package. Returns false only when recording is disabled or the directory
        /// name comes back null. The loop body returns on every path, so it runs at most once and
        /// acts as an if.
        /// </summary>
        public bool Initialise(string projname, store st, bool forceCreation)
        {
            // The caller's name is kept unchanged because the .rec directory is taken from it, not
            // from the normalised projname.
            string projpdtname = projname;
            // Clear runs before m_started is set, so old history and counters are discarded and
            // the two Add calls below start a fresh list.
            Clear();
            while (m_enabled)
            {
                // Only the last character is swapped and the rest keeps its case. For example,
                // "Job.PDN" becomes "Job.PDt", which then passes the lower-cased .pdt test below.
                if (projname.ToLower().EndsWith(".pdn"))    // we start with enhanced extension for existing sessions
                    projname = projname.Substring(0, projname.Length - 1) + "t";  // //pdn->pdt

                // A name with no extension gains one: "job" becomes "job.pdt". A name with another
                // extension is appended to: "job.txt" becomes "job.txt.pdt".
                if (!projname.ToLower().EndsWith(".pdt"))     // or no .pdt
                    projname += ".pdt";            // //pdt

                // Only a forward slash counts as a path marker here. A name without one is placed
                // in the Solvarix folder.
                if (projname.Contains("/"))         // A new project might be created here with already full path, eg during migration
                {
                    // Full path OK
                }
                else
                {   // Relative path assumed to be in my project folder
                    // Path.Combine returns the second argument alone when it is rooted, so a
                    // rooted name written with backslashes still keeps its own folder.
                    projname = System.IO.Path.Combine(m_folderProvider.MySolvarixDir, projname);
                }

                // Must come before the Add calls below, because AddOneToHistory drops items while
                // not started.
                m_started = true;

                Info.filename = projname;

                // When the file is absent and creation is not forced, the method returns true with
                // the recorder started but recordingname still empty, so nothing can be saved
                // until a later Initialise succeeds.
                if (System.IO.File.Exists(projname) || forceCreation)
                {
                    // FileInfo.Length throws when the file does not exist, as it can when
                    // forceCreation is set. The warning is shown and setup goes on with the size
                    // and time left unset.
                    try
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(projname);

                        Info.survey_filesize = (UInt64)fi.Length;
                        Info.survey_lastwriteDT = fi.LastWriteTime;
                        Info.startDT = System.DateTime.Now;
                    }
                    catch (Exception ex)
                    {
                        m_diagnostics.CommonDiagnostics(ex, "recorder");
                        Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning(ex.Message, LanguageManager.GetTrText("ApplicationName"));
                    }

                    // Example: a caller name of "site.pdn" has an empty directory, which is
                    // replaced below. The recording then becomes MySolvarixDir/site.rec, and the
                    // backup becomes MySolvarixDir/site_bak.rec.
                    String directoryname = System.IO.Path.GetDirectoryName(projpdtname);
                    // GetDirectoryName returns null for a root path, and then no names are set.
                    if( directoryname == null )
                    {
                        return false;
                    }
                    // A bare file name has an empty directory, so the recording goes into the
                    // Solvarix folder.
                    if (directoryname == "")
                    {
                        directoryname = m_folderProvider.MySolvarixDir;
                    }

                    // The base name comes from the normalised projname, so "site.pdn" and
                    // "site.pdt" both give "site.rec".
                    recordingname = System.IO.Path.Combine(directoryname, System.IO.Path.GetFileNameWithoutExtension(projname)) + ".rec";
                    backupname = System.IO.Path.Combine(directoryname, System.IO.Path.GetFileNameWithoutExtension(projname)) + "_bak.rec";

                    // Start with project name
                    Add(recorderitemtype.sessionstart, projname, -1);

                    // Snapshot of point-number format, coordinate system, geoid and units,
                    // recorded so a replay can restore the settings that were in force at session
                    // start.
                    configurationpackage cp = new configurationpackage();

                    // Alpha format is the fallback when the store has no point system.
                    cp.PNformat = PtnoFormat.pnAlpha;
                    if (st.Pointsystem != null)
                        cp.PNformat = st.Pointsystem.Currentformat;
                    cp.PNformat_Include = true;

                    cp.CoordSys_SystemSelected = m_gnssSettingManager.Survey_SystemSelected;
                    cp.CoordSys_ZoneSelected = m_gnssSettingManager.Survey_ZoneSelected;
                    cp.CoordSys_DatumSelected = m_gnssSettingManager.Survey_DatumSelected;
                    cp.CoordSys_UseBrimetoGeodeticLibrary = m_coordinateSystemManager.UseBrimetoGeodeticLibrary;
                    cp.CoordSys_gpspresetselected = m_gnssSettingManager.gpspresetselected;                   
                    cp.CoordSys_UseSolvarixProjection = m_coordinateSystemManager.UseSolvarixProjection;
                    cp.CoordSys_Include = true;

                    cp.CoordSys_GeoidSelected = m_gnssSettingManager.Survey_GeoidSelected;

                    cp.CoordSys_distanceunit = Model.Instance.UnitManager.distanceunit;
                    cp.CoordSys_angleunit = Model.Instance.UnitManager.angleunit;
                    cp.CoordSys_UnitInclude = true;

                    // The raw bytes of the coordinate-transform settings file from the Settings
                    // folder travel inside the package.
                    cp.CoordSys_brimetobin = SolvarixString.ReadBinaryFile(
                        System.IO.Path.Combine(m_folderProvider.Settings, "CoordTransSettings.bin")
                        );

                    Add(recorderitemtype.configpack, cp, -1);

                    return true;
                }
                // File absent and creation not forced. The recorder is started with only
                // Info.filename set.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same seeding as Initialise, but the .pdt path is used exactly as given. There is no
        /// extension rewrite, no placement into the Solvarix folder and no forceCreation, and it
        /// returns true without names when the file does not exist.
        /// </summary>
        public bool ReInitialise(string projpdtname, store st)
        {
            Clear();
            while (m_enabled)
            {
                m_started = true;
                Info.filename = projpdtname;

                if (System.IO.File.Exists(projpdtname))
                {
                    try
                    {
                        System.IO.FileInfo fi = new System.IO.FileInfo(projpdtname);

                        Info.survey_filesize = (UInt64)fi.Length;
                        Info.survey_lastwriteDT = fi.LastWriteTime;
                        Info.startDT = System.DateTime.Now;
                    }
                    catch (Exception ex)
                    {
                        // Unlike Initialise, the exception is only shown as a warning and not
                        // passed to CommonDiagnostics.
                        Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning(ex.Message, LanguageManager.GetTrText("ApplicationName"));
                    }

                    // A bare file name gives an empty directory here, and Path.Combine then yields
                    // just "name.rec", which is relative to the current working directory.
                    string directoryname = System.IO.Path.GetDirectoryName(projpdtname);
                    recordingname = System.IO.Path.Combine(directoryname, System.IO.Path.GetFileNameWithoutExtension(projpdtname)) + ".rec";
                    backupname = System.IO.Path.Combine(directoryname, System.IO.Path.GetFileNameWithoutExtension(projpdtname)) + "_bak.rec";


                    // Through AddOneToHistory this triggers SaveAll, so the .rec file is rewritten
                    // with the header and this item, then the configuration item is appended.
                    Add(recorderitemtype.sessionstart, projpdtname, -1);

                    configurationpackage cp = new configurationpackage();

                    cp.PNformat = PtnoFormat.pnAlpha;
                    if (st.Pointsystem != null)
                        cp.PNformat = st.Pointsystem.Currentformat;
                    cp.PNformat_Include = true;

                    cp.CoordSys_SystemSelected = m_gnssSettingManager.Survey_SystemSelected;
                    cp.CoordSys_ZoneSelected = m_gnssSettingManager.Survey_ZoneSelected;
                    cp.CoordSys_DatumSelected = m_gnssSettingManager.Survey_DatumSelected;
                    cp.CoordSys_UseBrimetoGeodeticLibrary = m_coordinateSystemManager.UseBrimetoGeodeticLibrary;
                    cp.CoordSys_gpspresetselected = m_gnssSettingManager.gpspresetselected;
                    cp.CoordSys_UseSolvarixProjection = m_coordinateSystemManager.UseSolvarixProjection;
                    cp.CoordSys_Include = true;

                    cp.CoordSys_GeoidSelected = m_gnssSettingManager.Survey_GeoidSelected;

                    cp.CoordSys_distanceunit = Model.Instance.UnitManager.distanceunit;
                    cp.CoordSys_angleunit = Model.Instance.UnitManager.angleunit;
                    cp.CoordSys_UnitInclude = true;

                    cp.CoordSys_brimetobin = SolvarixString.ReadBinaryFile(
                        System.IO.Path.Combine(m_folderProvider.Settings, "CoordTransSettings.bin")
                        );

                    Add(recorderitemtype.configpack, cp, -1);

                    return true;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns to the not-started state with no names, no history and zero counters. Enabled,
        /// Pause and any file already on disk are left as they are.
        /// </summary>
        public void Clear()
        {
            m_started = false;
            recordingname = "";
            backupname = "";

            HistoryList.Clear();
            ProcessedCounter = 0;
            CheckpointSaveCounter = 0;
            Info.Clear();
        }

        /// <summary>
        /// The single path into HistoryList for new items. It drops items when the recorder is not
        /// started or is disabled, ignores null, and saves right after each append, so the file
        /// tracks the list item by item.
        /// </summary>
        public void AddOneToHistory(recorderitem item)
        {
            if (Constants.REAdiag6)
            {
                m_diagnostics.tpdiagwriteClocked("A1TH:" + item.MyType.ToString());
                m_diagnostics.tpdiagwriteClocked(" started:" + m_started.ToString() + " enabled:" + m_enabled.ToString());
            }

            // Pause is not tested here, so each caller checks it before building an item.
            if (m_started == false || m_enabled == false) return;

            if (item != null)
            {
                HistoryList.Add(item);
                // The save result is not checked; a failed write leaves ProcessedCounter at 0, and
                // the next append retries with a full SaveAll.
                UpdateSave();
            }
        }

        // callers must respect Enabled, Started and pause
        public void Add(recorderitemtype itemType, object theData, int theIndex)
        {
            if (Constants.REAdiag6)
            {
                m_diagnostics.tpdiagwriteClocked("Add:" + itemType.ToString());
                m_diagnostics.tpdiagwriteClocked(" started:" + m_started.ToString() + " enabled:" + m_enabled.ToString() + " paused:" + m_pause.ToString());
            }

            // The started and enabled tests come before the pause test, and all three must pass
            // before anything is built.
            if (m_started == false || m_enabled == false) return;   // not re-enabled yet
            if (m_pause) return;

            try
            {
                switch (itemType)
                {
                    case recorderitemtype.sessionstart:

                        // The string casts accept null, so only a non-string value throws.
                        AddOneToHistory(new recorder_sessionstart((string)theData));
                        break;

                    case recorderitemtype.importstart:

                        AddOneToHistory(new recorder_importstart((string)theData, theIndex));
                        break;

                    case recorderitemtype.importend:

                        AddOneToHistory(new recorder_importend(theIndex));
                        break;

                    case recorderitemtype.processstart:

                        AddOneToHistory(new recorder_processstart((string)theData));
                        break;

                    case recorderitemtype.processend:

                        AddOneToHistory(new recorder_processend((string)theData));
                        break;

                    case recorderitemtype.configpack:

                        AddOneToHistory(new recorder_configpack((configurationpackage)theData));
                        break;

                    case recorderitemtype.configpack_update:

                        AddOneToHistory(new recorder_update_configpack((configurationUpdatePackage)theData));
                        break;

                    case recorderitemtype.displaypack_update:

                        AddOneToHistory(new recorder_update_displaypack((displayUpdatePackage)theData));
                        break;

                    case recorderitemtype.calib_add:

                        AddOneToHistory(new recorder_add_calib(theData, theIndex));
                        break;

                    case recorderitemtype.calib_remove:

                        AddOneToHistory(new recorder_remove_calib(theData, theIndex));
                        break;

                    case recorderitemtype.calib_replace:

                        AddOneToHistory(new recorder_replace_calib(theData, theIndex));
                        break;

                    case recorderitemtype.extra_add:

                        AddOneToHistory(new recorder_add_extra(theData, theIndex));
                        break;

                    case recorderitemtype.extra_remove:

                        AddOneToHistory(new recorder_remove_extra(theData, theIndex));

                        break;
                    case recorderitemtype.extra_replace:

                        AddOneToHistory(new recorder_replace_extra(theData, theIndex));
                        break;

                    case recorderitemtype.construct_add:

                        AddOneToHistory(new recorder_add_construct(theData, theIndex));
                        break;

                    case recorderitemtype.construct_remove:

                        AddOneToHistory(new recorder_remove_construct(theData, theIndex));
                        break;

                    case recorderitemtype.construct_replace:

                        AddOneToHistory(new recorder_replace_construct(theData, theIndex));
                        break;

                    case recorderitemtype.gis_add:

                        AddOneToHistory(new recorder_add_gis(theData, theIndex));
                        break;

                    case recorderitemtype.gis_remove:

                        AddOneToHistory(new recorder_remove_gis(theData, theIndex));
                        break;

                    case recorderitemtype.gis_replace:

                        AddOneToHistory(new recorder_replace_gis(theData, theIndex));
                        break;

                    case recorderitemtype.gistable_add:

                        AddOneToHistory(new recorder_add_gistable(theData, theIndex));
                        break;

                    case recorderitemtype.verify_add:

                        AddOneToHistory(new recorder_add_verify(theData, theIndex));
                        break;

                    case recorderitemtype.verify_remove:

                        AddOneToHistory(new recorder_remove_verify(theData, theIndex));

                        break;
                    case recorderitemtype.verify_replace:

                        AddOneToHistory(new recorder_replace_verify(theData, theIndex));
                        break;

                    case recorderitemtype.feat_addfeat:
                        if (Constants.REAdiag6)
                        {
                            m_diagnostics.tpdiagwriteClocked("--feat_addfeat");
                        }
                        AddOneToHistory(new recorder_feat_addfeat(theData, theIndex));
                        break;

                    case recorderitemtype.feat_removefeat:
                        if (Constants.REAdiag6)
                        {
                            m_diagnostics.tpdiagwriteClocked("--feat_removefeat");
                        }
                        AddOneToHistory(new recorder_feat_removefeat(theData, theIndex));
                        break;

                    case recorderitemtype.feat_removeall:
                        if (Constants.REAdiag6)
                        {
                            m_diagnostics.tpdiagwriteClocked("--feat_removeall");
                        }
                        // theData is not used for this type; the item is built with null and the
                        // index alone.
                        AddOneToHistory(new recorder_feat_removeall(null, theIndex));
                        break;

                    case recorderitemtype.feat_addnode:

                        AddOneToHistory(new recorder_feat_addnode(theData, theIndex));
                        break;

                    case recorderitemtype.feat_complete:

                        AddOneToHistory(new recorder_feat_complete(theData, theIndex));
                        break;

                    case recorderitemtype.feat_redo:

                        AddOneToHistory(new recorder_feat_redo(theData, theIndex));
                        break;

                    case recorderitemtype.feat_undo:

                        AddOneToHistory(new recorder_feat_undo(theData, theIndex));
                        break;

                    // Any other type, including gistable_add's siblings that are handled
                    // elsewhere, records nothing.
                    default:
                        {
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                if (Constants.REAdiag6)
                {
                    m_diagnostics.tpdiagwriteClocked("--Exception " + ex.Message);
                }

                Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning("Exception: " + ex.Message, LanguageManager.GetTrText("ApplicationName"));
            }
        }

        /// <summary>
        /// Graphics overload that passes the store to each item. Only the four gfx types are
        /// handled, and gfx_remember is recorded even while paused.
        /// </summary>
        public void Add(recorderitemtype itemType, object theData, int theIndex, store st)        // used for graphic adds
        {
            if (m_started == false || m_enabled == false) return;   // not re-enabled yet
            // Only gfx_remember gets past a pause; the other graphic types are dropped while
            // paused.
            if (itemType != recorderitemtype.gfx_remember)
            {
                if (m_pause) return;   // don't record graphic generated as node by link adding - gfx_remember is the rectified copy, so goes on the queue
            }

            try
            {
                switch (itemType)
                {

                    case recorderitemtype.gfx_add:

                        AddOneToHistory(new recorder_add_gfx(theData, theIndex, st));
                        break;

                    case recorderitemtype.gfx_remove:

                        AddOneToHistory(new recorder_remove_gfx(theData, theIndex, st));

                        break;

                    case recorderitemtype.gfx_replace:

                        AddOneToHistory(new recorder_replace_gfx(theData, theIndex, st));
                        break;

                    case recorderitemtype.gfx_remember:

                        AddOneToHistory(new recorder_remember_gfx(theData, theIndex, st));
                        break;

                    default:
                        {
                            break;
                        }

                }
            }
            catch (Exception ex)
            {
                Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning("Exception: " + ex.Message, LanguageManager.GetTrText("ApplicationName"));
            }
        }

        /// <summary>
        /// Records a node with its free data, point data and verify parcel. It tests only Enabled
        /// and Pause here; the started test is applied later by AddOneToHistory.
        /// </summary>
        public void AddNode(object theData, object freeData, pointdatarec pd, int theIndex, verify_parcel verparcel, store st)
        {
            if (m_enabled == false) return;
            if (m_pause) return;   // pause during migration process which generates crash as obsolete nodes are tyring to be cloned

            try
            {
                AddOneToHistory(new recorder_add_node(theData, freeData, pd, theIndex, verparcel, st));
            }
            catch (Exception ex)
            {
                Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning("Exception: " + ex.Message, LanguageManager.GetTrText("ApplicationName"));
            }
        }

        /// <summary>
        /// Like AddNode, but also carries FrIndex and the coordinate being replaced, so a replay
        /// can tell which node was swapped.
        /// </summary>
        public void AddReplaceNode(object theData, object freeData, pointdatarec pd, int theIndex, int FrIndex, coord cToBeReplaced, store st)
        {
            if (m_enabled == false) return;
            if (m_pause) return;   // pause during migration process which generates crash as obsolete nodes are tyring to be cloned

            try
            {
                AddOneToHistory(new recorder_replace_node(theData, freeData, pd, theIndex, FrIndex, cToBeReplaced, st));
            }
            catch (Exception ex)
            {
                Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning("Exception: " + ex.Message, LanguageManager.GetTrText("ApplicationName"));
            }
        }

        /// <summary>
        /// Records that a graphic at gfxindex had its node changed from orignindex to
        /// replacenindex.
        /// </summary>
        public void AddGfxNodeReplaced(int gfxindex, int orignindex, int replacenindex, store st)
        {
            if (m_enabled == false) return;
            if (m_pause) return;

            try
            {
                AddOneToHistory(new recorder_gfxnodechanged(st, gfxindex, orignindex, replacenindex));
            }
            catch (Exception ex)
            {
                Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning("Exception: " + ex.Message, LanguageManager.GetTrText("ApplicationName"));
            }
        }

        /// <summary>
        /// Records a recalculation of nodes and graphic bounds starting at startnodeindex.
        /// </summary>
        public void AddRecalculatedNodesandBounds(int startnodeindex, store st)
        {
            if (m_enabled == false) return;
            if (m_pause) return;

            try
            {
                AddOneToHistory(new recorder_recalcnodegfx(st, startnodeindex));
            }
            catch (Exception ex)
            {
                Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning("Exception: " + ex.Message, LanguageManager.GetTrText("ApplicationName"));
            }
        }

        /// <summary>
        /// Unlike the node helpers above, there is no try/catch here, so an exception from the item
        /// constructor reaches the caller.
        /// </summary>
        public void AddRemoveFreenode(object theData, int theIndex, pointdatarec pd)
        {
            if (m_enabled == false) return;
            if (m_pause) return;

            AddOneToHistory(new recorder_remove_node(theData, theIndex, pd));
        }

        /// <summary>
        /// The whole list of deleted node indices becomes one history item. There is no try/catch
        /// here either.
        /// </summary>
        public void AddNodeDeleteList(List<int> dellist, store st)
        {
            if (m_enabled == false) return;
            if (m_pause) return;

            AddOneToHistory(new recorder_deletelist_node(dellist, st));
        }

        /// <summary>
        /// Records a point-data edit only when both records are present, both refer to the same
        /// node, and that node's coordinate is valid. Otherwise nothing is recorded.
        /// </summary>
        public void AddPointDataUpdate(pointdatarec origpd, pointdatarec newpd, int pdrecindex, PtnoFormat pformat, store st)
        {
            if (m_enabled == false) return;
            if (m_pause) return;
            if (origpd == null) return;
            if (newpd == null) return;

            if (origpd.node_index == newpd.node_index)
            {
                // The coordinate is read from the store at the time of the call and kept with the
                // item.
                coord origcoord = st.coordAtIndex(origpd.node_index);
                if (origcoord.IsValid())
                    AddOneToHistory(new recorder_update_pointdata(origpd, newpd, pdrecindex, pformat, origpd.node_index, origcoord, st));
            }
        }

        /// <summary>
        /// Records a point-data record moved to another node. The coordinate is taken from the new
        /// node index, and LoadAll reads such records back under pointdata_changenode through the
        /// matching constructor that takes false first.
        /// </summary>
        public void AddPointDataSwitch(pointdatarec origpd, pointdatarec newpd, int pdrecindex, PtnoFormat pformat, store st)
        {
            if (m_enabled == false) return;
            if (m_pause) return;
            if (origpd == null) return;
            if (newpd == null) return;

            coord origcoord = st.coordAtIndex(newpd.node_index);
            if (origcoord.IsValid())
                AddOneToHistory(new recorder_update_pointdata(false, origpd, newpd, pdrecindex, pformat, newpd.node_index, origcoord, st));
        }

        /// <summary>
        /// Removes the oldest item in memory only. The file, ProcessedCounter and
        /// CheckpointSaveCounter are left unchanged.
        /// </summary>
        public void RemoveFirst()
        {
            if (m_enabled == false) return;
            if (m_pause) return;

            if (HistoryList.Count > 0) HistoryList.RemoveAt(0);
        }

        /// <summary>
        /// Removes the newest item in memory only. The counters and the file are left unchanged.
        /// </summary>
        public void RemoveLast()
        {
            if (m_enabled == false) return;
            if (m_pause) return;

            if (HistoryList.Count > 0) HistoryList.RemoveAt(HistoryList.Count - 1);
        }

        // replays and consumes the history; nothing is recorded while replaying
        public void Replay(ISolvarix pm, store st)
        {
            m_enabled = false;

            while (HistoryList.Count > 0)
            {
                // Taking and removing index 0 first keeps the order oldest to newest, and leaves
                // the list empty when the loop ends. ProcessedCounter is not reset.
                recorderitem item = HistoryList[0];
                HistoryList.RemoveAt(0);
                item.Replay(pm, st);
            }

            m_enabled = true;
        }

        /// <summary>
        /// Rebuilds HistoryList from recordingname. It returns false when disabled, when the file
        /// will not open, or when the header version is older than RECORDVERSION. Each record is
        /// one type byte followed by a payload that the item's constructor reads. ProcessedCounter
        /// is not changed.
        /// </summary>
        public bool LoadAll()
        {
            if (Constants.REAdiag1)
            {
                m_diagnostics.tpdiagwriteClocked("LoadAll enabled=" + m_enabled.ToString());
            }

            if (this.m_enabled)     // store not initialised at all if not enabled
            {
                // The list is emptied before the open, so a failed open leaves it empty.
                HistoryList.Clear();
                surveyreader sr = new surveyreader(
                        recordingname);
                if (sr.open() == false)
                {
                    return false;
                }
                Info.Read(sr);

                // Older recordings are refused with a warning, and the reader is closed first.
                if (Info.recordversion < recordinginfo.RECORDVERSION)       // no recorderxml version
                {
                    Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning("Cannot use alpha recording format", LanguageManager.GetTrText("ApplicationName"));
                    sr.close();
                    return false;
                }

                recorderitemtype first;
                // One record per pass, until the reader reports no bytes left.
                while (sr.bytesremaining > 0)
                {
                    first = (recorderitemtype)sr.ReadByte();
                    try
                    {
                        if (Constants.REAdiag1)
                        {
                            m_diagnostics.tpdiagwriteClocked("Found:" + first.ToString());
                        }

                        switch (first)
                        {
                            case recorderitemtype.none:
                                // A none record is the type byte alone.
                                break;

                            case recorderitemtype.sessionstart:

                                HistoryList.Add(new recorder_sessionstart(sr));
                                break;

                            case recorderitemtype.importstart:

                                HistoryList.Add(new recorder_importstart(sr));
                                break;

                            case recorderitemtype.importend:

                                HistoryList.Add(new recorder_importend(sr));
                                break;

                            case recorderitemtype.processstart:

                                HistoryList.Add(new recorder_processstart(sr));
                                break;

                            case recorderitemtype.processend:

                                HistoryList.Add(new recorder_processend(sr));
                                break;

                            case recorderitemtype.configpack:

                                // The two configuration types also receive the header version, so
                                // their constructors can read the payload layout for that version.
                                HistoryList.Add(new recorder_configpack(sr, Info.recordversion));
                                break;

                            case recorderitemtype.configpack_update:

                                HistoryList.Add(new recorder_update_configpack(sr, Info.recordversion));
                                break;

                            case recorderitemtype.displaypack_update:

                                HistoryList.Add(new recorder_update_displaypack(sr));
                                break;

                            case recorderitemtype.pointdata_update:

                                HistoryList.Add(new recorder_update_pointdata(sr));
                                break;

                            case recorderitemtype.pointdata_changenode:

                                // Same class as pointdata_update; the leading false selects the
                                // changenode form.
                                HistoryList.Add(new recorder_update_pointdata(false, sr));
                                break;

                            case recorderitemtype.recalcnodegfx:

                                HistoryList.Add(new recorder_recalcnodegfx(sr));
                                break;

                            case recorderitemtype.node_add:

                                HistoryList.Add(new recorder_add_node(sr));
                                break;

                            case recorderitemtype.node_remove:

                                HistoryList.Add(new recorder_remove_node(sr));
                                break;

                            case recorderitemtype.node_replace:

                                HistoryList.Add(new recorder_replace_node(sr));
                                break;

                            case recorderitemtype.node_deletelist:

                                HistoryList.Add(new recorder_deletelist_node(sr));
                                break;

                            case recorderitemtype.gfx_add:

                                HistoryList.Add(new recorder_add_gfx(sr));
                                break;

                            case recorderitemtype.gfx_remove:

                                HistoryList.Add(new recorder_remove_gfx(sr));
                                break;

                            case recorderitemtype.gfx_replace:

                                HistoryList.Add(new recorder_replace_gfx(sr));
                                break;

                            case recorderitemtype.gfx_remember:

                                HistoryList.Add(new recorder_remember_gfx(sr));
                                break;

                            case recorderitemtype.gfx_textadjust:

                                HistoryList.Add(new recorder_adjtxt_gfx(sr));
                                break;

                            case recorderitemtype.gfx_afteradjust:

                                HistoryList.Add(new recorder_afteradjust(sr));
                                break;

                            case recorderitemtype.gfx_nodereplaced:

                                HistoryList.Add(new recorder_gfxnodechanged(sr));
                                break;
    
                            case recorderitemtype.gis_add:

                                HistoryList.Add(new recorder_add_gis(sr));
                                break;

                            case recorderitemtype.gis_remove:

                                HistoryList.Add(new recorder_remove_gis(sr));
                                break;

                            case recorderitemtype.gis_replace:

                                HistoryList.Add(new recorder_replace_gis(sr));
                                break;

                            // For the calib, extra and construct types, only the type byte is
                            // consumed and no item is added, so the next byte read is taken as the
                            // next record's type.
                            case recorderitemtype.calib_add:

                                break;

                            case recorderitemtype.calib_remove:

                                break;
                            case recorderitemtype.calib_replace:

                                break;

                            case recorderitemtype.extra_add:

                                break;

                            case recorderitemtype.extra_remove:

                                break;
                            case recorderitemtype.extra_replace:

                                break;

                            case recorderitemtype.construct_add:

                                break;

                            case recorderitemtype.construct_remove:

                                break;
                            case recorderitemtype.construct_replace:

                                break;

                            case recorderitemtype.feat_addfeat:
                                if (Constants.REAdiag6)
                                {
                                    m_diagnostics.tpdiagwriteClocked("<<feat_addfeat");
                                }
                                recorder_feat_addfeat fe = new recorder_feat_addfeat(sr);
                                HistoryList.Add(fe);
                                break;

                            case recorderitemtype.feat_removefeat:
                                if (Constants.REAdiag6)
                                {
                                    m_diagnostics.tpdiagwriteClocked("<<feat_removefeat");
                                }
                                recorder_feat_removefeat rmf = new recorder_feat_removefeat(sr);
                                HistoryList.Add(rmf);
                                break;

                            case recorderitemtype.feat_removeall:
                                if (Constants.REAdiag6)
                                {
                                    m_diagnostics.tpdiagwriteClocked("<<feat_removeall");
                                }
                                recorder_feat_removeall rma = new recorder_feat_removeall(sr);
                                HistoryList.Add(rma);
                                break;

                            case recorderitemtype.feat_addnode:

                                HistoryList.Add(new recorder_feat_addnode(sr));
                                break;

                            case recorderitemtype.feat_complete:

                                HistoryList.Add(new recorder_feat_complete(sr));
                                break;

                            case recorderitemtype.feat_redo:

                                HistoryList.Add(new recorder_feat_redo(sr));
                                break;

                            case recorderitemtype.feat_undo:

                                HistoryList.Add(new recorder_feat_undo(sr));
                                break;

                            // An unknown byte, including gistable_add, is skipped in the same way
                            // as the types above.
                            default:
                                {
                                    break;
                                }
                        }

                    }
                    catch (Exception ex)
                    {
                        m_diagnostics.CommonDiagnostics(ex, "");
                    }
                }

                sr.close();
            }
            else
            {
                return false;
            }

            // True once the file was opened and passed the version test, even if single records
            // failed.
            return true;
        }

        // generates a new recording (rather than appending to an existing one, so recorderLoadAll() will have been run first)
        public bool SaveAll()
        {
            if (Constants.REAdiag2)
            {
                m_diagnostics.tpdiagwriteClocked("---SaveAll START---");
            }

            if (m_enabled)
            {
                if (recordingname == "")
                {
                    if (Constants.REAdiag2)
                    {
                        m_diagnostics.tpdiagwriteClocked("SaveAll Exit1");
                    }
                    return false;
                }

                try
                {
                    // remove items only temporarily relevant
                    recorderitem r = null;
                    int i;
                    // Null entries and items of type none are removed before writing, so they
                    // never reach the file.
                    for (i = 0; i < HistoryList.Count; i++)
                    {
                        r = HistoryList[i];
                        if (r == null)
                        {
                            HistoryList.RemoveAt(i);
                        }
                        else if (r.MyType == recorderitemtype.none)
                        {
                            HistoryList.RemoveAt(i);
                        }
                    }


                    surveywriter sw = null;
                    try
                    {
                        sw = new surveywriter(recordingname);
                        // On an open failure, ProcessedCounter 0 marks nothing as written.
                        if (sw.open() == false)
                        {
                            Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning("Cannot open: " + recordingname, LanguageManager.GetTrText("ApplicationName"));
                            ProcessedCounter = 0;
                            if (Constants.REAdiag2)
                            {
                                m_diagnostics.tpdiagwriteClocked("SaveAll Exit2");
                            }
                            return false;
                        }

                        // The header goes first because LoadAll and TestAnyRecording read it
                        // before any record.
                        Info.Write(sw);

                        foreach (recorderitem ri in HistoryList)
                            ri.SaveItem(sw);

                        if (sw != null)
                            sw.close();

                        // Marks every item as written, so UpdateSave appends from this index
                        // onward.
                        ProcessedCounter = HistoryList.Count;
                        if (Constants.REAdiag2)
                        {
                            m_diagnostics.tpdiagwriteClocked("SaveAll Exit3");
                        }
                        return true;
                    }
                    catch (Exception ex)
                    {
                        Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning(ex.Message, LanguageManager.GetTrText("ApplicationName"));
                    }
                    if (sw != null)
                        sw.close();
                    // Reached only after an exception while writing. A zero count forces the next
                    // UpdateSave to call SaveAll.
                    ProcessedCounter = 0;
                }
                catch (Exception ex)
                {
                    // Catches failures in the cleanup loop before the writer is created.
                    m_diagnostics.CommonDiagnostics(ex, "");
                }
            }

            if (Constants.REAdiag2)
            {
                m_diagnostics.tpdiagwriteClocked("SaveAll END");
            }
            return false;
        }

        // backup function saves the recording so far as a backup file - recordingname is unchanged
        public bool BackupRecording()
        {
            bool backupdone = false;
            bool recordinginitialisationcomplete = (recordingname != "");

            // Runs at most once. With no recording name the loop is skipped and false is returned.
            while (recordinginitialisationcomplete)  // we dont want to be backup up at the empty stage before all the project properties have been set
            {
                // With nothing written yet there is nothing to copy, and true is returned without
                // a file being touched.
                if (ProcessedCounter <= 0) return true;
                if (ProcessedCounter <= CheckpointSaveCounter) break;   // no subsequent change since last backup, so don't create backup

                try
                {
                    // record anything that has happened since last processed count save, and update the counter
                    if (System.IO.File.Exists(recordingname))
                    {
                        // The true argument lets the copy overwrite an older backup.
                        System.IO.File.Copy(recordingname, backupname, true);
                        CheckpointSaveCounter = ProcessedCounter;
                        backupdone = true;
                        return backupdone;
                    }
                }
                catch (Exception ex)
                {
                    m_diagnostics.CommonDiagnostics(ex, "");
                }
                // A missing file or a failed copy returns false and leaves CheckpointSaveCounter
                // unchanged, so the next call tries again.
                break;
            }

            return backupdone;
        }

        // Update function takes any subsequent changes and appends them to recording
        public bool UpdateSave()
        {
            if (Constants.REAdiag2)
            {
                m_diagnostics.tpdiagwriteClocked("UpdateSave Start");
            }

            // The loop runs at most once. Each path returns or breaks.
            while (m_enabled)
            {
                if (recordingname == "")     // not initialised pdt.rec file name
                {
                    if (Constants.REAdiag2)
                    {
                        m_diagnostics.tpdiagwriteClocked("UpdateSave Exit1");
                    }
                    return false;
                }

                if ((ProcessedCounter == 0) && (HistoryList.Count > 0))   // catch trying to update on not yet saved
                {
                    if (Constants.REAdiag2)
                    {
                        m_diagnostics.tpdiagwriteClocked("UpdateSave Exit2");
                    }
                    return SaveAll();   // exit sets a saved amount so next save will be fine-grained
                }
                // The list is now shorter than what was written, so appending cannot match the
                // file, and the whole file is rewritten.
                if (ProcessedCounter > HistoryList.Count)
                {
                    if (Constants.REAdiag2)
                    {
                        m_diagnostics.tpdiagwriteClocked("UpdateSave Exit3");
                    }
                    return SaveAll();    // rewriting history - because history was truncated from middle
                }

                if (ProcessedCounter == HistoryList.Count)
                {
                    if (Constants.REAdiag2)
                    {
                        m_diagnostics.tpdiagwriteClocked("UpdateSave Exit4");
                    }
                    return true;
                }

                // remove items only temporarily relevant - cleanup loop all over again
                recorderitem r = null;
                int i;
                // Only the unsaved tail is cleaned; items already written are left in place.
                for (i = ProcessedCounter; i < HistoryList.Count; i++)
                {
                    r = HistoryList[i];
                    if (r == null)
                    {
                        HistoryList.RemoveAt(i);
                    }
                    else if (r.MyType == recorderitemtype.none)
                    {
                        HistoryList.RemoveAt(i);
                    }
                }

                surveywriter sw = null;
                try
                {
                    sw = new surveywriter(recordingname);
                    // Appends after the existing content, so the header is not written again.
                    if (sw.openforappend() == false)
                    {
                        Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning("Cannot open: " + recordingname, LanguageManager.GetTrText("ApplicationName"));
                        if (Constants.REAdiag2)
                        {
                            m_diagnostics.tpdiagwriteClocked("UpdateSave Exit5");
                        }
                        return false;
                    }

                    // Writes items from index ProcessedCounter to the end, in list order.
                    for (i = ProcessedCounter; i < HistoryList.Count; i++) // no edits internal, but gfx move is done in steps
                        HistoryList[i].SaveItem(sw);

                    ProcessedCounter = HistoryList.Count;

                    if (sw != null)
                        sw.close();
                    if (Constants.REAdiag2)
                    {
                        m_diagnostics.tpdiagwriteClocked("UpdateSave Exit6");
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning(ex.Message, LanguageManager.GetTrText("ApplicationName"));
                }
                if (sw != null)
                    sw.close();
                // After an exception the counter is zeroed, so the next call rewrites the file
                // with SaveAll.
                ProcessedCounter = 0;
                break;
            }

            if (Constants.REAdiag2)
            {
                m_diagnostics.tpdiagwriteClocked("UpdateSave End");
            }
            return false;
        }

        /// <summary>
        /// One description line per item in list order. The result is empty when recording is
        /// disabled or the list is empty.
        /// </summary>
        public List<String> GenerateReport()
        {
            List<String> reporttext = new List<String>();

            if (Enabled)
            {
                foreach (recorderitem ri in HistoryList)
                    reporttext.Add(ri.Description);
            }

            return reporttext;
        }

        // used for audit trail to count entries
        public int TestAnyRecording(string recordname)
        {
            int upgraderecordsfound = 0;
            recorderitemtype first;

            recordinginfo i = new recordinginfo();
            surveyreader sr = new surveyreader(recordname);


            if (sr.open() == false)
            {
                return upgraderecordsfound;
            }
            i.Read(sr);

            // A too-old version warns and returns 0, the same as a failed open.
            if (i.recordversion < recordinginfo.RECORDVERSION)       // no recorderxml version
            {
                Model.Instance.ApplicationManager.iSolvarix.messx_SimpleWarning("Cannot use alpha recording format", LanguageManager.GetTrText("ApplicationName"));
                sr.close();
                return 0;
            }

            while (sr.bytesremaining > 0)
            {
                // Same framing as LoadAll: a type byte, then the payload read by the item
                // constructor.
                first = (recorderitemtype)sr.ReadByte();
                try
                {
                    if (Constants.REAdiag1 == true)
                    {
                        m_diagnostics.tpdiagwriteClocked("Found:" + first.ToString());
                    }

                    switch (first)
                    {
                        case recorderitemtype.none:
                            break;

                        case recorderitemtype.sessionstart:

                            new recorder_sessionstart(sr);
                            break;

                        case recorderitemtype.importstart:

                            new recorder_importstart(sr);
                            break;

                        case recorderitemtype.importend:

                            new recorder_importend(sr);
                            break;

                        case recorderitemtype.processstart:

                            new recorder_processstart(sr);
                            break;

                        case recorderitemtype.processend:

                            new recorder_processend(sr);
                            break;

                        case recorderitemtype.configpack:

                            // Parsed to move past the payload, but not counted.
                            new recorder_configpack(sr, i.recordversion);
                            break;

                        case recorderitemtype.configpack_update:

                            new recorder_update_configpack(sr, i.recordversion);
                            // The count is increased only after the constructor returns, so a
                            // record that throws is not counted.
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.displaypack_update:

                            new recorder_update_displaypack(sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.pointdata_update:

                            new recorder_update_pointdata(sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.pointdata_changenode:

                            new recorder_update_pointdata(false, sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.recalcnodegfx:

                            new recorder_recalcnodegfx(sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.node_add:

                            new recorder_add_node(sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.node_remove:

                            new recorder_remove_node(sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.node_replace:

                            new recorder_replace_node(sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.node_deletelist:

                            new recorder_deletelist_node(sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.gfx_add:

                            new recorder_add_gfx(sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.gfx_remove:

                            new recorder_remove_gfx(sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.gfx_replace:

                            new recorder_replace_gfx(sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.gfx_remember:

                            new recorder_remember_gfx(sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.gfx_textadjust:

                            new recorder_adjtxt_gfx(sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.gfx_afteradjust:

                            new recorder_afteradjust(sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.gfx_nodereplaced:

                            new recorder_gfxnodechanged(sr);
                            upgraderecordsfound += 1;
                            break;   
                        
                        case recorderitemtype.gis_add:

                            new recorder_add_gis(sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.gis_remove:

                            new recorder_remove_gis(sr);
                            upgraderecordsfound += 1;
                            break;

                        case recorderitemtype.gis_replace:

                            new recorder_replace_gis(sr);
                            upgraderecordsfound += 1;
                            break;

                        // Only the type byte is consumed for this type and for the calib, extra
                        // and construct types below.
                        case recorderitemtype.gistable_add:

                            //  in pdt.rec, not in pdt11.rec
                            break;

                        case recorderitemtype.calib_add:

                            break;

                        case recorderitemtype.calib_remove:

                            break;
                        case recorderitemtype.calib_replace:

                            break;

                        case recorderitemtype.extra_add:

                            break;

                        case recorderitemtype.extra_remove:

                            break;
                        case recorderitemtype.extra_replace:

                            break;

                        case recorderitemtype.construct_add:

                            break;

                        case recorderitemtype.construct_remove:

                            break;
                        case recorderitemtype.construct_replace:

                            break;

                        // Feature records are parsed to move past their payload but are not
                        // counted.
                        case recorderitemtype.feat_addfeat:
                            if (Constants.REAdiag6)
                            {
                                m_diagnostics.tpdiagwriteClocked("**feat_addfeat");
                            }
                            new recorder_feat_addfeat(sr);
                            break;

                        case recorderitemtype.feat_removefeat:
                            if (Constants.REAdiag6)
                            {
                                m_diagnostics.tpdiagwriteClocked("**feat_removefeat");
                            }
                            new recorder_feat_removefeat(sr);
                            break;

                        case recorderitemtype.feat_removeall:
                            if (Constants.REAdiag6)
                            {
                                m_diagnostics.tpdiagwriteClocked("**feat_removeall");
                            }
                            new recorder_feat_removeall(sr);
                            break;

                        case recorderitemtype.feat_addnode:

                            new recorder_feat_addnode(sr);
                            break;

                        case recorderitemtype.feat_complete:

                            new recorder_feat_complete(sr);
                            break;

                        case recorderitemtype.feat_redo:

                            new recorder_feat_redo(sr);
                            break;

                        case recorderitemtype.feat_undo:

                            new recorder_feat_undo(sr);
                            break;

                        default:
                            {
                                break;
                            }
                    }

                }
                catch (Exception ex)
                {
                    m_diagnostics.CommonDiagnostics(ex, "");
                }
            }

            sr.close();

            // Returns how many counted records parsed, which may be 0 for a valid file.
            return upgraderecordsfound;
        }

    }
}
