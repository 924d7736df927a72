/*
 * Drives the engine through whole user jobs the way the app's screens call it: entering and
 * constructing points, editing nodes and lines, feature coding, stakeout and verify, GIS records,
 * saving and line navigation. Most tests check the stored result after SaveAndReopen, so they read
 * what was written to disk rather than what is in memory. The constructor fills a fresh container,
 * resolves the engine singleton and turns on the model's unit-test keypad. From then on, keypad
 * prompts take the doubleValue fields, and data a workflow sends lands in _checked for the Store
 * calls. Shared helpers open an empty project, place fence and tree features, and answer the
 * dialogs and edit signals the screens would handle. A few tests write and read survey log entries
 * directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Base;
using Brimeto.Solvarix.Tools;
using Brimeto.Solvarix.Tools.ConstructRec;
using Column = Brimeto.Solvarix.Core.Base.Storage.PointManagement.PointManColumn;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Model.Feature;
using Brimeto.Solvarix.Storage.Core.Model.Gis;
using Brimeto.Solvarix.Storage.Core.Types;
using Solvarix.Tests.CoordinateSystem;
using Solvarix.Tests.Storage;
using Xunit;
using SolvarixEngine = Brimeto.Solvarix.Core.Base.Solvarix;
using SolvarixModel = Brimeto.Solvarix.Core.Model.Model;

namespace Solvarix.Tests.Engine
{
    /// <summary>
    /// Further jobs through ISolvarix as the app drives it, each from a project made through the
    /// engine (B2, B3) to the stored result: modal workflows opened by respond_menu_*, bar buttons
    /// through BroadcastMainButtonEvent, map taps through SendCoordinates, keypad values from the
    /// engine's unit-test values or answered on ShowDialogEvent as the keypad dialog does.
    /// </summary>
    [Collection("DependencyManager")]
    public class EngineJobTests : IDisposable
    {
        /// <summary>
        /// The project name used for create, reopen and save, and the stem of the stakeout report's
        /// file name.
        /// </summary>
        private const string Project = "jobs";
        private readonly ISolvarix _s;
        private readonly TempFolders _folders;
        /// <summary>
        /// The model singleton's keypad; set active here and inactive in Dispose, so its values do
        /// not answer prompts in later tests.
        /// </summary>
        private readonly UnitTestManager _keypad;
        /// <summary>What a workflow hands to the point-number check (SendData), as the app takes it.</summary>
        private object _checked;

        public EngineJobTests()
        {
            DependencyManager.ResetService();
            WorkflowTests.RegisterEngineServices();
            // As a singleton, every SetGNSSdevice call in these tests goes through Receivers.
            DependencyManager.Add<IGnssDeviceFactory, Receivers>(InjectionType.SINGLETON);
            foreach (var host in new[] { typeof(INavigationManager), typeof(INotificationManager), typeof(IToastManager), typeof(ISounds), typeof(IVersionInfo) })
                WorkflowTests.Register(host);
            // A real Compass class is registered, so the navigate-line test can read Running after
            // starting it.
            DependencyManager.Add<ICompassUnit, Compass>(InjectionType.SINGLETON);
            DependencyManager.Add<ISolvarix, SolvarixEngine>(InjectionType.SINGLETON);

            _folders = (TempFolders)DependencyManager.Get<IFolderProvider>();
            _s = DependencyManager.Get<ISolvarix>();
            SolvarixModel.Instance.ApplicationManager.iSolvarix = _s;
            _keypad = SolvarixModel.Instance.UnitTestManager;
            _keypad.active = true;
            // Subscribed once per test; CircleAndParallel adds a second handler, and both see
            // every SendData.
            _s.SendData += (o, e) => _checked = e.data;
        }

        public void Dispose()
        {
            _keypad.active = false;
            _folders.Dispose();
            DependencyManager.ResetService();
        }

        /// <summary>
        /// The receiver factory: a connected receiver that reports nothing by itself (the tests
        /// hand its positions to the engine as the driver would).
        /// </summary>
        public class Receivers : IGnssDeviceFactory
        {
            /// <summary>
            /// Ignores the manufacturer, model and parameters and builds a new instance of the
            /// default IGNSSUnit type, using its public parameterless constructor.
            /// </summary>
            public IGNSSUnit GetGnssUnit(ISolvarix solvarix, gpsmanufacturer gnssManufacturer, GpsModel gnssModel, BrimetoPrecisionSDKparams brimetoPrecisionSdKparams)
                => (IGNSSUnit)Activator.CreateInstance(WorkflowTests.DefaultType(typeof(IGNSSUnit)));
        }

        /// <summary>The phone's compass: running from its start to its stop.</summary>
        public class Compass : ICompassUnit
        {
            public bool DefaultActivatedInStakeout { get; set; }
            public bool Running { get; private set; }
            public double Declination { get; set; }
            public object CurrentActivity { get; set; }
            public bool StartCompass() => Running = true;
            /// <summary>
            /// Sets Running to false and returns the negation of that, so a stop always reports
            /// true.
            /// </summary>
            public bool StopCompass() => !(Running = false);
        }

        /// <summary>
        /// WriteGlobal puts the "site" template into the test folders before CreateEmptyProject
        /// names it, and Reopen then loads the new project.
        /// </summary>
        private async Task CreateAndOpen()
        {
            TestTemplate.WriteGlobal((RecordingDiagnostics)DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>(), _folders, "site");
            await _s.Store.CreateEmptyProject(Project, "site", "jobs", "test");
            await Reopen();
        }

        private Task Reopen()
        {
            return _s.Store.LoadSurvey(new SolvarixProjectModel { Name = Project }, null, false, CancellationToken.None);
        }

        /// <summary>
        /// Saves through the app's save-and-combine path, then loads again, so later assertions
        /// read what was written.
        /// </summary>
        private async Task SaveAndReopen()
        {
            _s.Store.SaveAndCombine(Project, SaveSurveyCaller.LeaveAfterThumbnail, true, true);
            await Reopen();
        }

        /// <summary>
        /// One coordinate with a matching index entry of -1; the lists are passed by ref, as
        /// SendCoordinates takes them.
        /// </summary>
        private void Tap(double x, double y, messageid message)
        {
            var coords = new List<coord> { new coord(x, y, 0, 0) };
            var indices = new List<int> { -1 };
            _s.SendCoordinates(ref coords, ref indices, message);
        }

        /// <summary>
        /// Fails the test if no coordinate is found at index, instead of returning an empty
        /// coordinate.
        /// </summary>
        private coord At(int index)
        {
            coord c = new coord(0, 0, 0);
            Assert.True(_s.Store.coordAtIndex(ref c, index));
            return c;
        }

        /// <summary>Answers the next keypad the engine opens with value, as the keypad dialog does.</summary>
        private void AnswerKeypads(params double[] values)
        {
            var queue = new Queue<double>(values);
            _s.ShowDialogEvent += (o, e) =>
            {
                // With a null callback, the null-conditional skips the whole call, arguments
                // included, so no value is dequeued.
                if (queue.Count > 0)
                    e.ReturnCallback?.Invoke(DialogResult.OK, queue.Dequeue());
            };
        }

        [Fact]
        public async Task EnterCoordinates_F1_StoresTheTypedPoint()
        {
            await CreateAndOpen();
            _keypad.doubleValue1 = 1000.5;
            _keypad.doubleValue2 = 2000.25;
            _keypad.doubleValue3 = 12.5;

            // The enter-data workflow opens, and the Northing bar button takes all three unit-test
            // values. The workflow's data reaches _checked through SendData, and StoreEnterData
            // stores it.
            _s.respond_menu_enterdatanode();
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.MB_Northing);
            _s.StoreEnterData(_checked, 1);
            await SaveAndReopen();

            Assert.Equal(1, _s.Store.NODE_FreenodeCount);
            coord c = At(0);
            Assert.Equal(1000.5, c.x, 6);
            Assert.Equal(2000.25, c.y, 6);
            Assert.Equal(12.5, c.z, 6);
        }

        [Fact]
        public async Task Bilateration_F3_MakesThePointAtBothDistances()
        {
            await CreateAndOpen();
            _s.respond_menu_bilatnode();
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.BI_NODE1);
            // Taps go in with the BILAT message, which is what the bilateration workflow waits
            // for.
            Tap(0, 0, messageid.BILAT);
            // Node 1 tapped again for node 2: the nodes coincide, and node 2 is picked again.
            string strip = null;
            _s.TopMessageEvent += (o, e) => strip = e.a_string;
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.BI_NODE2);
            Tap(0, 0, messageid.BILAT);
            // Picking node 2 on top of node 1 shows the coincide message in the top strip and
            // leaves node 2 to be picked again.
            Assert.StartsWith("_BilatMess3", strip);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.BI_NODE2);
            Tap(10, 0, messageid.BILAT);
            // Each distance button takes doubleValue1 when it is pressed, so the value is changed
            // between the two presses.
            _keypad.doubleValue1 = 6;
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.BI_DIST1);
            _keypad.doubleValue1 = 8;
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.BI_DIST2);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.BI_CREATE);
            _s.StoreBilateration(_checked);

            // Three nodes: the two tapped base points and the new one. Worked numbers: base points
            // 10 apart with radii 6 and 8 give x = (36 − 64 + 100) / 20 = 3.6 and y = ±√(36 −
            // 12.96) = ±4.8.
            Assert.Equal(3, _s.Store.NODE_FreenodeCount);
            coord c = At(2);
            Assert.Equal(3.6, c.x, 6);
            // Two intersections mirror each other across the base line, so only the size of y is
            // checked.
            Assert.Equal(4.8, Math.Abs(c.y), 6);
        }

        [Fact]
        public async Task Extend_F4_PutsThePointBeyondTheSecondNode()
        {
            await CreateAndOpen();
            _s.respond_menu_extend(false);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.EXTEND_cutNodeLineActive);
            Tap(0, 0, messageid.OK_CANCEL_SNAP_UTILITY);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.EXTEND_cutNodeActive);
            Tap(10, 0, messageid.OK_CANCEL_SNAP_UTILITY);
            // The extend distance is read from doubleValue1 when the latch button is pressed.
            _keypad.doubleValue1 = 5;
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.EXTEND_cutNodeLine_latch_on_off);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.done);
            _s.StoreExtend(_checked);

            // Worked numbers: the line runs from (0,0) to (10,0), and extending 5 past the second
            // node gives (15, 0). The third node is the new point.
            Assert.Equal(3, _s.Store.NODE_FreenodeCount);
            coord c = At(2);
            Assert.Equal(15.0, c.x, 6);
            Assert.Equal(0.0, c.y, 6);
        }

        [Fact]
        public async Task ParallelConstruction_F5_KeepsTheLineAtTheOffset()
        {
            await CreateAndOpen();
            // The single queued answer, 5, is taken as the offset when CN_PL_OFFSET opens the
            // keypad.
            AnswerKeypads(5.0);
            _s.respond_menu_constrStart();
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CN_PARALLEL);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CN_NODE1);
            Tap(0, 0, messageid.constructnode);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CN_NODE2);
            Tap(10, 0, messageid.constructnode);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CN_PL_OFFSET);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CN_OK);

            // OK keeps the line in the store's construction list (a parallel is not read back
            // with the project: the reader takes only the direct-coordinate kinds).
            Assert.Equal(1, _s.Store.ConstructionCount);
            var line = Assert.IsType<ConstructParallel>(_s.Store.CNST_GetData(0));
            // The offset side is not fixed by the test, so only |y| = 5 is checked, together with
            // both ends lying at the same y.
            Assert.Equal(5.0, Math.Abs(line.NodeA.y), 6);
            Assert.Equal(line.NodeA.y, line.NodeB.y, 6);
            // Removing a construction picks the one nearest to the tap.
            Assert.Same(line, _s.Store.GetNearestConstruct(new coord(3, 1, 0)));
        }

        [Fact]
        public void RemoveNodeLogEntry_ReadsBackAsWritten()
        {
            // Writes a single log entry to a file in the test folder, then reads it back, to check
            // that writing and reading use the same layout.
            string rec = Path.Combine(_folders.MySolvarixDir, "removed.rec");
            var sw = new Brimeto.Solvarix.Core.Base.Storage.surveywriter(rec);
            Assert.True(sw.open());
            new Brimeto.Solvarix.Core.Base.Storage.recorder_remove_node(new freenode { c = new coord(12, 34, 5) }, 3, null).SaveItem(sw);
            sw.close();

            // The recording's loop reads the item type byte before the entry reads the rest.
            var sr = new Brimeto.Solvarix.Core.Base.Storage.surveyreader(rec);
            Assert.True(sr.open());
            sr.ReadByte();
            var entry = new Brimeto.Solvarix.Core.Base.Storage.recorder_remove_node(sr);
            // Zero bytes left means the reading constructor took exactly the bytes SaveItem wrote,
            // no more and no fewer.
            long left = sr.bytesremaining;
            sr.close();

            Assert.Equal(0, left);
            // The description includes the removed node's x coordinate, written as 12.0.
            Assert.Contains("12.0", entry.Description);
        }

        [Fact]
        public void LogEntries_WithoutData_LeaveTheNextEntryReadable()
        {
            // A replaced bilateration point has no snapshot kind and an added resection point no
            // record kind, so their entries hold no node data; the graphic entries hold no graphic.
            var st = (Brimeto.Solvarix.Core.Base.Storage.store)_s.Store;
            // Five entries are written one after another; each one is read after its type byte, as
            // the recording loop would read it.
            string rec = Path.Combine(_folders.MySolvarixDir, "replaced.rec");
            var sw = new Brimeto.Solvarix.Core.Base.Storage.surveywriter(rec);
            Assert.True(sw.open());
            new Brimeto.Solvarix.Core.Base.Storage.recorder_replace_node(new bilatnode(0, 5, 1, 5, true), new freenode { c = new coord(12, 34, 5) },
                null, 3, 3, new coord(12, 34, 5), st).SaveItem(sw);
            new Brimeto.Solvarix.Core.Base.Storage.recorder_add_node(new resnode(), new freenode { c = new coord(1, 2, 3) }, null, 5, null, st).SaveItem(sw);
            new Brimeto.Solvarix.Core.Base.Storage.recorder_afteradjust(null, 6, null).SaveItem(sw);
            new Brimeto.Solvarix.Core.Base.Storage.recorder_replace_gfx(null, 7, st).SaveItem(sw);
            new Brimeto.Solvarix.Core.Base.Storage.recorder_remove_node(new freenode { c = new coord(56, 78, 9) }, 4, null).SaveItem(sw);
            sw.close();

            var sr = new Brimeto.Solvarix.Core.Base.Storage.surveyreader(rec);
            Assert.True(sr.open());
            sr.ReadByte();
            // The description of a replace-node entry names the node index it was given (3).
            Assert.Equal("Replace node:3", new Brimeto.Solvarix.Core.Base.Storage.recorder_replace_node(sr).Description);
            sr.ReadByte();
            new Brimeto.Solvarix.Core.Base.Storage.recorder_add_node(sr);
            sr.ReadByte();
            Assert.Equal("PostAdjust gfx:6", new Brimeto.Solvarix.Core.Base.Storage.recorder_afteradjust(sr).Description);
            sr.ReadByte();
            new Brimeto.Solvarix.Core.Base.Storage.recorder_replace_gfx(sr);
            sr.ReadByte();
            // If any entry before this one read more or fewer bytes than it wrote, this entry
            // would start at the wrong byte and its description would not contain 56.0.
            var next = new Brimeto.Solvarix.Core.Base.Storage.recorder_remove_node(sr);
            sr.close();

            Assert.Contains("56.0", next.Description);
        }

        [Fact]
        public void LogEntries_WithoutAGraphic_AreNotReplayed()
        {
            // An entry made with no graphic holds no element, so replaying it finds nothing to replace or rebuild,
            // and its description names only its index.
            var st = (Brimeto.Solvarix.Core.Base.Storage.store)_s.Store;
            // Replay reports false for each entry that holds no graphic.
            Assert.False(new Brimeto.Solvarix.Core.Base.Storage.recorder_afteradjust(null, 0, null).Replay(_s, null));
            Assert.False(new Brimeto.Solvarix.Core.Base.Storage.recorder_remember_gfx(null, 0, st).Replay(_s, st));
            Assert.False(new Brimeto.Solvarix.Core.Base.Storage.recorder_add_gfx(null, 0, st).Replay(_s, st));
            Assert.Equal("Remember gfx:0", new Brimeto.Solvarix.Core.Base.Storage.recorder_remember_gfx(null, 0, st).Description);
            Assert.Equal("Add gfx:0", new Brimeto.Solvarix.Core.Base.Storage.recorder_add_gfx(null, 0, st).Description);
            Assert.Equal("Remove gfx:0", new Brimeto.Solvarix.Core.Base.Storage.recorder_remove_gfx(null, 0, st).Description);
        }

        [Fact]
        public async Task ReplaceNodeLogEntry_OfAGnssPoint_ReportsTheReplay()
        {
            await CreateAndOpen();
            // Logging a fix into the new project creates node 0 at (100, 200, 10).
            _s.logGPSpoint(Fix(100, 200, 10), false);
            var st = (Brimeto.Solvarix.Core.Base.Storage.store)_s.Store;

            // The entry replaces node 0 with a fix at x = 100.5; the node's current coordinate is
            // passed as the old one.
            var entry = new Brimeto.Solvarix.Core.Base.Storage.recorder_replace_node(Fix(100.5, 200, 10), new freenode { c = new coord(100.5, 200, 10) },
                null, 0, 0, At(0), st);

            // Replay reports success and moves the stored node to the entry's coordinate.
            Assert.True(entry.Replay(_s, st));
            Assert.Equal(100.5, At(0).x, 6);
        }

        [Fact]
        public async Task CircleAndParallel_F5_StoreBothCrossingsOnce()
        {
            await CreateAndOpen();
            var crossings = new List<object>();
            // A second SendData handler collects every construction result sent during the job, in
            // order.
            _s.SendData += (o, e) => crossings.Add(e.data);
            // The queued answers go to the keypads in order: 5 for the circle's radius, then 3 for
            // the parallel's offset.
            AnswerKeypads(5.0, 3.0);
            _s.respond_menu_constrStart();
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CN_CL_1);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CN_NODE1);
            Tap(0, 0, messageid.constructnode);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CN_CL_RAD);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CN_OK);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CN_PARALLEL);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CN_NODE1);
            Tap(0, 0, messageid.constructnode);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CN_NODE2);
            Tap(10, 0, messageid.constructnode);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CN_PL_OFFSET);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CN_OK);

            // The line 3 m north of the circle's centre meets the circle (radius 5) at x = -4 and 4.
            Assert.Equal(2, crossings.Count);
            // StoreConstruction is called once for each crossing sent, so two new free nodes
            // follow.
            crossings.ForEach(_s.StoreConstruction);
            Assert.Equal(2, _s.Store.NODE_FreenodeCount);
            // Worked numbers: a circle of radius 5 about (0,0) and the line y = 3 meet where x² =
            // 25 − 9, so x = ±4. The order of the stored nodes is not fixed, so the x values are
            // sorted first.
            Assert.Equal(new[] { -4.0, 4.0 }, new[] { Math.Round(At(0).x, 6), Math.Round(At(1).x, 6) }.OrderBy(x => x));
            Assert.Equal(3.0, At(0).y, 6);
            // A crossing that holds its construction node is not offered again.
            Assert.Empty(_s.Store.CNST_GetIntersectionsWithCurrent(1));
        }

        [Fact]
        public async Task PointManager_B9_EditsNumberCodeAndHeight()
        {
            await CreateAndOpen();
            // A fresh project, so the new node's index is the one the point manager edits below.
            int node = _s.Store.EnsureNodeExistsAndSendIndex(new coord(10, 20, 1));
            var pm = _s.Store.PointManagement;

            // EditPointNumber returns OK when it accepts the new number.
            Assert.Equal(EditdataValues.OK, pm.EditPointNumber("57", node));
            pm.EditPointCodeAndNotes(new List<string> { "KERB", "north side" }, node);
            pm.EditPointAltitude(9.5, node);
            await SaveAndReopen();

            // The columns come back in the order they are asked for, so row[0] is the number and
            // row[1] the code. Trim is used so padding in the column text does not matter.
            string[] row = ((Brimeto.Solvarix.Core.Base.Storage.PointManagement)_s.Store.PointManagement).GetDescriptionArray(node, false, Column.Number,
                Column.Code, Column.Level, Column.Comment1,
                Column.Easting, Column.Northing);
            Assert.Equal("57", row[0].Trim());
            Assert.Equal("KERB", row[1].Trim());
            Assert.Equal(9.5, At(node).z, 6);
        }

        [Fact]
        public async Task PointNumberAndCode_E5_GoToTheNextTappedPoint()
        {
            await CreateAndOpen();
            // The current number and code are set before any point exists, so the first new node
            // takes them.
            _s.Store.Pointsystem.Currentnumber = "100";
            _s.Store.Pointsystem.PutCode("KERB");

            int first = _s.Store.EnsureNodeExistsAndSendIndex(new coord(1, 1, 0));
            int second = _s.Store.EnsureNodeExistsAndSendIndex(new coord(2, 2, 0));

            var pd = _s.Store.Pointsystem;
            // Number 100 goes to the first new node and 101 to the second: the number goes up by
            // one for each point created.
            Assert.Equal("100", pd.getdisplaystrip(_s.Store.GetAnyFreenode(first).pnr_index).Trim());
            Assert.Equal("101", pd.getdisplaystrip(_s.Store.GetAnyFreenode(second).pnr_index).Trim());
            Assert.Equal("KERB", pd.GetCode(_s.Store.GetAnyFreenode(first).pnr_index, false));
        }

        [Fact]
        public async Task EditNode_G1_MovesTheStoredCoordinate()
        {
            await CreateAndOpen();
            int node = _s.Store.EnsureNodeExistsAndSendIndex(new coord(10, 20, 1));

            // AlterCoordOfNode returns true when the node exists and was moved; the check after
            // reopen shows the move was saved.
            Assert.True(_s.Store.AlterCoordOfNode(node, new coord(11, 21, 2)));
            await SaveAndReopen();

            coord c = At(node);
            Assert.Equal(11.0, c.x, 6);
            Assert.Equal(21.0, c.y, 6);
            Assert.Equal(2.0, c.z, 6);
        }

        [Fact]
        public async Task EditNode_G1_MovesTwoPointsInTurn()
        {
            await CreateAndOpen();
            int first = _s.Store.EnsureNodeExistsAndSendIndex(new coord(10, 20, 1));
            int second = _s.Store.EnsureNodeExistsAndSendIndex(new coord(30, 40, 1));

            Assert.True(_s.Store.AlterCoordOfNode(first, new coord(11, 21, 2)));
            Assert.True(_s.Store.AlterCoordOfNode(second, new coord(31, 41, 2)));
            // Without a reopen, the store's coordinate list already holds both moves, in node
            // order.
            Assert.Equal(new[] { 21.0, 41.0 }, ((Brimeto.Solvarix.Core.Base.Storage.store)_s.Store).CoordinateModelList.Select(c => c.Y));
        }

        [Fact]
        public async Task HiddenPoint_IsReadBackWithItsBasePoints()
        {
            await CreateAndOpen();
            int b1 = _s.Store.EnsureNodeExistsAndSendIndex(new coord(0, 0, 0));
            int b2 = _s.Store.EnsureNodeExistsAndSendIndex(new coord(10, 0, 0));
            var store = (Brimeto.Solvarix.Core.Base.Storage.store)_s.Store;
            // The (15,0) given here lies 5 beyond the second base point along the base line, which
            // matches the extend value of 5 read back below.
            int hidden = store.AddHiddenPoint(-1, 1, new coord(15, 0, 0), b1, b2, -1, -1, 5.0, 10.0, 0, 0, false);
            await SaveAndReopen();

            freenode fn = _s.Store.GetAnyFreenode(hidden);
            // After reopen the node keeps its hidden-point type, and its extra index leads to the
            // hidden-point data with base 2 and the extend value.
            Assert.Equal((int)PointType.HiddenPoint, fn.c.type);
            var back = Assert.IsType<hiddenpointnode>(_s.Store.NODE_GetData(fn.extra_index, PointType.HiddenPoint));
            Assert.Equal(b2, back.Base2);
            Assert.Equal(5.0, back.Extend, 6);
            Assert.Equal(15.0, At(hidden).x, 6);
        }

        [Fact]
        public async Task DeleteNodes_G2_TakesThePointOutAndUndeleteBringsItBack()
        {
            await CreateAndOpen();
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(1, 1, 0));
            int gone = _s.Store.EnsureNodeExistsAndSendIndex(new coord(2, 2, 0));

            // Deletion goes through the store's delete entry point with a one-node list.
            _s.Store.REA_DeleteNodes_Entry(new List<int> { gone });
            await SaveAndReopen();

            coord c = new coord(0, 0, 0);
            // After reopen, the deleted node no longer counts as valid, while node 0, the one
            // kept, still does.
            Assert.False(_s.Store.coordAtIndexOnlyIfValid(ref c, gone));
            Assert.True(_s.Store.coordAtIndexOnlyIfValid(ref c, 0));
        }

        /// <summary>A line feature through the given points: graphic 0.</summary>
        private async Task PlaceFence(params (double x, double y)[] points)
        {
            // The FENCE code is added as a line feature drawn as a polyline; the coding steps
            // before ESCODE_Add match the feature-capture tests.
            await CreateAndOpen();
            _s.Store.AddFeatureModel("Nature", new FeatureModel { Name = "FENCE", LayerName = "Vegetation", StyleName = "Hedge", EscodeFeature = EscodeFeature.Line, EscodeType = EscodeType.PolyLine });
            var es = _s.EscodeWorker;
            es.CodingSuspend = false;
            es.ESCODE_CodingGUIshowing(true);
            es.ESCODE_Add("FENCE");
            // Each new node is added to the open code, and ESCODE_EndClose(false) ends the line.
            // In a fresh project it is graphic 0.
            foreach (var (x, y) in points)
                _s.Store.EnsureNodeExistsAndSendIndex(new coord(x, y, 0));
            es.ESCODE_EndClose(false);
        }

        /// <summary>
        /// The main screen's answer to the engine's edit signals (MainActivity
        /// GeneralSignalPlusEventHandler) and to a map tap while a split or move is active
        /// (MapViewFragment OnSaveFreeNode sends the tapped coordinate as SaveFreeNode).
        /// </summary>
        private void AnswerEditSignalsAsTheMainScreen()
        {
            // Signals not listed in the switch are ignored. The split cases pass the tapped
            // coordinate to FinishSplitLine, and the replace cases pass the section type from
            // e.data.
            _s.GeneralSignalPlusEvent += (o, e) =>
            {
                switch (e.Signal)
                {
                    case GeneralSignalPlus.id_SPLITLINE:
                        _s.EditFunctionWorker.StartSplitLine((LineSplitType)e.data);
                        break;
                    case GeneralSignalPlus.SaveFreeNode:
                    case GeneralSignalPlus.splitlineinfo:
                        _s.EditFunctionWorker.FinishSplitLine((coord)e.data);
                        break;
                    case GeneralSignalPlus.ReplaceSectionStart:
                        _s.EditFunctionWorker.FindGFXObjectToEdit((ReplaceSectionType)e.data, e.Signal);
                        break;
                    case GeneralSignalPlus.ReplaceSectionStartToReplaceSectionSearchGFX:
                    case GeneralSignalPlus.GraphicSelectionsForReplaceSection:
                        _s.EditFunctionWorker.StartGFXReplace((ReplaceSectionType)e.data);
                        break;
                    case GeneralSignalPlus.ReplaceSectionNoSplit:
                        _s.EditFunctionWorker.ReplaceSelectGraphic((ReplaceSectionType)e.data, e.Signal);
                        break;
                }
            };
        }

        /// <summary>
        /// Lists the coordinates of a graphic's nodes in stored order. After an edit, the node
        /// shared by two elements appears once for each element.
        /// </summary>
        private List<coord> NodesOf(int graphic)
        {
            var nodes = new List<coord>();
            foreach (int n in _s.Store.GFX_GetData(graphic).nodes)
                nodes.Add(At(n));
            return nodes;
        }

        [Fact]
        public async Task SplitLine_G4_PutsTheTappedNodeIntoThePickedSegment()
        {
            await PlaceFence((0, 0), (10, 0), (40, 0));
            AnswerEditSignalsAsTheMainScreen();

            _s.respond_menu_splitline();
            // The selection tap at (30, 0.2) lies on the segment from 10 to 40, so that is the
            // segment split.
            _s.SendCoordinates(new coord(30, 0.2, 0), 0, messageid.select_graphic);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.M_splitline_execute);
            Assert.True(_s.EditFunctionWorker.SplitLineActive);
            // The signal handler turns this signal into FinishSplitLine with the tapped (25, 0.5).
            _s.SendGeneralSignalPlus(this, GeneralSignalPlus.SaveFreeNode, new coord(25, 0.5, 0));
            await SaveAndReopen();

            // The line's elements: (0,0)-(10,0) and (10,0)-(25,0)-(40,0), the new node on the line.
            var nodes = NodesOf(0);
            // The segment from 10 to 40 now runs through 25, and the new node sits on the line (y
            // = 0), not at the tapped 0.5.
            Assert.Equal(new[] { 0.0, 10.0, 10.0, 25.0, 40.0 }, nodes.ConvertAll(n => n.x));
            Assert.Equal(0.0, nodes[3].y, 6);
        }

        /// <summary>
        /// Replace section (G5) from (20,0) to (30,0) by a route over (25,5): the start and end
        /// picks, the route step's done, the new route's taps and the feature's end.
        /// chooseLine answers the chooser when more than one line runs through both picks.
        /// </summary>
        private void ReplaceFenceSection(M_buttonbarfunc? chooseLine)
        {
            // After the picks, two new nodes form the new route from (20,0): (25,5), then (30,0).
            // PerformSectionReplace must report success.
            PickFenceSection(chooseLine);
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(25, 5, 0));
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(30, 0, 0));
            Assert.True(_s.EscodeWorker.PerformSectionReplace());
        }

        /// <summary>The start and end picks at (20,0) and (30,0) and the route step's done; the new route is pending.</summary>
        private void PickFenceSection(M_buttonbarfunc? chooseLine)
        {
            // Each TBAR button is followed by its tap at a fence node. When a chooser value is
            // given, it is pressed after TBAR_BACK and before done.
            _s.respond_menu_replacegraphic();
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.TBAR_START);
            Tap(20, 0, messageid.DODGE);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.TBAR_END);
            Tap(30, 0, messageid.DODGE);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.TBAR_BACK);
            if (chooseLine.HasValue)
                _s.BroadcastMainButtonEvent(chooseLine.Value);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.done);
            // After done, the worker waits for the new route's nodes.
            Assert.True(_s.EscodeWorker.ReplaceSectionPending);
        }

        [Fact]
        public async Task ReplaceSection_G5_PutsTheNewRouteBetweenThePickedNodes()
        {
            await PlaceFence((0, 0), (10, 0), (20, 0), (30, 0), (40, 0));
            AnswerEditSignalsAsTheMainScreen();

            ReplaceFenceSection(null);
            await SaveAndReopen();

            // Still one line, its elements now (20,0)-(25,5)-(30,0) where (20,0)-(30,0) stood.
            Assert.Equal(1, _s.Store.GraphicCount);
            var nodes = NodesOf(0);
            // Worked order: the old section from 20 to 30 becomes the elements 20→25 and 25→30.
            // Node 5 is the route's (25,5), whose y of 5 is checked.
            Assert.Equal(new[] { 0.0, 10.0, 10.0, 20.0, 20.0, 25.0, 25.0, 30.0, 30.0, 40.0 }, nodes.ConvertAll(n => n.x));
            Assert.Equal(5.0, nodes[5].y, 6);
        }

        [Fact]
        public async Task ReplaceSection_G5_OfTwoLinesThroughThePicks_KeepsTheSharedEdgeMatched()
        {
            await PlaceFence((0, 0), (10, 0), (20, 0), (30, 0), (40, 0));
            var es = _s.EscodeWorker;
            es.ESCODE_Add("FENCE");
            // A second fence is placed that ends along the first one's edge from (20,0) to (30,0),
            // so both lines run through both picks and the chooser opens.
            foreach (var (x, y) in new[] { (0.0, -10.0), (5.0, -10.0), (20.0, 0.0), (30.0, 0.0) })
                _s.Store.EnsureNodeExistsAndSendIndex(new coord(x, y, 0));
            es.ESCODE_EndClose(false);
            AnswerEditSignalsAsTheMainScreen();

            ReplaceFenceSection(M_buttonbarfunc.Clear_Other_Selections);
            await SaveAndReopen();

            // The chosen line takes the new route, and the other line along the same edge with it.
            Assert.Equal(new[] { 0.0, 10.0, 10.0, 20.0, 20.0, 25.0, 25.0, 30.0, 30.0, 40.0 }, NodesOf(0).ConvertAll(n => n.x));
            // The second line's last four entries show it now follows the new route over 25 as
            // well.
            Assert.Equal(new[] { 20.0, 25.0, 25.0, 30.0 }, NodesOf(1).ConvertAll(n => n.x).GetRange(NodesOf(1).Count - 4, 4));
        }

        [Fact]
        public async Task ReplaceSection_G5_WithItsArcNotAllPlaced_DoesNotEnd()
        {
            await PlaceFence((0, 0), (10, 0), (20, 0), (30, 0), (40, 0));
            AnswerEditSignalsAsTheMainScreen();
            PickFenceSection(null);

            // The new route is an arc, of whose three points only one is placed.
            _s.EscodeWorker.ESCODE_GraphicChanged(EscodeType.Arc);
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(25, 5, 0));

            // The replace is refused and stays pending, and the fence keeps its original five
            // nodes.
            Assert.False(_s.EscodeWorker.PerformSectionReplace());
            Assert.True(_s.EscodeWorker.ReplaceSectionPending);
            Assert.Equal(new[] { 0.0, 10.0, 20.0, 30.0, 40.0 }, NodesOf(0).ConvertAll(n => n.x));
        }

        [Fact]
        public async Task FeatureCapture_E4_APointFeatureTapMakesItsGraphic()
        {
            await CreateAndOpen();
            var es = _s.EscodeWorker;
            // As the main screen (BACK) and the feature-coding panel do.
            es.CodingSuspend = false;
            es.ESCODE_CodingGUIshowing(true);
            es.ESCODE_Add("TREE");
            // The point graphic type makes a single node complete the feature without
            // ESCODE_EndClose.
            es.ESCODE_GraphicChanged(EscodeType.Point);

            int node = _s.Store.EnsureNodeExistsAndSendIndex(new coord(5, 5, 0));
            await SaveAndReopen();

            Assert.Equal(1, _s.Store.GraphicCount);
            var placed = _s.Store.GFX_GetData(0);
            // The stored graphic is a point graphic, and its node keeps the tapped x of 5.
            Assert.Equal(GraphicType.GraphPoint, placed.id);
            Assert.Equal(5.0, At(node).x, 6);
        }

        [Fact]
        public async Task FeatureCapture_E4_LineAndAreaFeaturesEndInTheirGraphics()
        {
            await CreateAndOpen();
            _s.Store.AddFeatureModel("Nature", new FeatureModel { Name = "FENCE", LayerName = "Vegetation", StyleName = "Hedge", EscodeFeature = EscodeFeature.Line, EscodeType = EscodeType.PolyLine });
            _s.Store.AddFeatureModel("Nature", new FeatureModel { Name = "PLOT", LayerName = "Vegetation", StyleName = "Hedge", EscodeFeature = EscodeFeature.Area, EscodeType = EscodeType.PolyLine });
            var es = _s.EscodeWorker;
            es.CodingSuspend = false;
            es.ESCODE_CodingGUIshowing(true);

            es.ESCODE_Add("FENCE");
            foreach (var (x, y) in new[] { (0.0, 0.0), (10.0, 0.0), (10.0, 5.0) })
                _s.Store.EnsureNodeExistsAndSendIndex(new coord(x, y, 0));
            // FENCE is ended first, so it becomes graphic 0 and PLOT graphic 1.
            es.ESCODE_EndClose(false);
            es.ESCODE_Add("PLOT");
            foreach (var (x, y) in new[] { (0.0, 20.0), (10.0, 20.0), (10.0, 30.0), (0.0, 30.0) })
                _s.Store.EnsureNodeExistsAndSendIndex(new coord(x, y, 0));
            es.ESCODE_EndClose(false);
            await SaveAndReopen();

            Assert.Equal(2, _s.Store.GraphicCount);
            var plot = new VceGeometrie(_s);
            Assert.True(plot.BuildPolygons(new List<int> { 1 }));
            // Worked numbers: PLOT's four corners make a 10 by 10 square, area 100.
            Assert.Equal(100.0, plot.GetArea(), 6);
        }

        [Fact]
        public async Task AreaCentroid_OfTwoRegions_TakesTheirMeanHeight()
        {
            await CreateAndOpen();
            _s.Store.AddFeatureModel("Nature", new FeatureModel { Name = "PLOT", LayerName = "Vegetation", StyleName = "Hedge", EscodeFeature = EscodeFeature.Area, EscodeType = EscodeType.PolyLine });
            var es = _s.EscodeWorker;
            es.CodingSuspend = false;
            es.ESCODE_CodingGUIshowing(true);

            // A crossed outline at height 2 makes two triangles.
            es.ESCODE_Add("PLOT");
            // The outline's corners go in bow-tie order, so its edges cross at (5,5) and split it
            // into two triangles.
            foreach (var (x, y) in new[] { (0.0, 0.0), (10.0, 10.0), (10.0, 0.0), (0.0, 10.0) })
                _s.Store.EnsureNodeExistsAndSendIndex(new coord(x, y, 2));
            es.ESCODE_EndClose(false);

            var plot = new VceGeometrie(_s);
            Assert.True(plot.BuildPolygons(new List<int> { 0 }));
            Assert.Equal(2, plot.Regions.Regions().Count);
            // Both regions are at height 2, so the mean of their heights is 2 as well.
            Assert.Equal(2.0, plot.GetCentroid().z, 6);
        }

        [Fact]
        public async Task FeatureCapture_E4_RectangleAndCircleFeaturesEndInTheirShapes()
        {
            await CreateAndOpen();
            _s.Store.AddFeatureModel("Nature", new FeatureModel { Name = "PAD", LayerName = "Vegetation", StyleName = "Hedge", EscodeFeature = EscodeFeature.Area, EscodeType = EscodeType.Rectangle3 });
            _s.Store.AddFeatureModel("Nature", new FeatureModel { Name = "TANK", LayerName = "Vegetation", StyleName = "Hedge", EscodeFeature = EscodeFeature.Area, EscodeType = EscodeType.Circle1, RotationOrRadius = 2.5 });
            var es = _s.EscodeWorker;
            es.CodingSuspend = false;
            es.ESCODE_CodingGUIshowing(true);

            // Three corners make the rectangle, one tap the circle of the code's radius.
            es.ESCODE_Add("PAD");
            // No ESCODE_EndClose follows PAD's third corner; the test still expects PAD as graphic
            // 0 with three nodes, so three corners complete the rectangle.
            foreach (var (x, y) in new[] { (0.0, 0.0), (10.0, 0.0), (10.0, 4.0) })
                _s.Store.EnsureNodeExistsAndSendIndex(new coord(x, y, 0));
            es.ESCODE_Add("TANK");
            // One tap makes TANK's circle, with the radius 2.5 taken from the code's
            // RotationOrRadius.
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(30, 30, 0));
            es.ESCODE_EndClose(false);
            await SaveAndReopen();

            Assert.Equal(2, _s.Store.GraphicCount);
            var pad = _s.Store.GFX_GetData(0);
            Assert.Equal(GraphicType.GraphRect3, pad.id);
            Assert.Equal(3, pad.nodes.Count);
            var tank = Assert.IsType<Brimeto.Solvarix.Core.Model.Storage.graphicscircle>(_s.Store.GFX_GetData(1));
            Assert.Equal(2.5, tank.radius, 6);
            Assert.Equal(30.0, At(tank.nodes[0]).x, 6);
        }

        [Fact]
        public async Task FeatureCapture_E4_ACircleCodeWithoutItsRadiusAsksIt()
        {
            await CreateAndOpen();
            _s.Store.AddFeatureModel("Nature", new FeatureModel { Name = "TANK", LayerName = "Vegetation", StyleName = "Hedge", EscodeFeature = EscodeFeature.Area, EscodeType = EscodeType.Circle1 });
            // As the main screen answers the size question (the feature worker's keypad) and the
            // keypad its typed value.
            _s.GeneralSignalPlusEvent += (o, e) =>
            {
                // With no radius on the code, the engine raises this signal. The handler passes
                // its data back to ESCODE_ProcessCircle1, which opens the distance keypad.
                if (e.Signal == GeneralSignalPlus.Escode_CreateAskCircle1)
                    _s.EscodeWorker.ESCODE_ProcessCircle1(e.data, null);
            };
            _s.ShowDialogEvent += (o, e) =>
            {
                // The distance keypad is answered with 4 and given back its B0 value; 4 becomes
                // the radius.
                if (e.Id == (int)Brimeto.Solvarix.Storage.Core.Interfaces.MessageBoxDialogType.Distance3)
                    e.ReturnCallbackPlus(DialogResult.OK, 4.0, e.B0);
            };
            var es = _s.EscodeWorker;
            es.CodingSuspend = false;
            es.ESCODE_CodingGUIshowing(true);

            es.ESCODE_Add("TANK");
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(30, 30, 0));
            await SaveAndReopen();

            Assert.Equal(1, _s.Store.GraphicCount);
            var tank = Assert.IsType<Brimeto.Solvarix.Core.Model.Storage.graphicscircle>(_s.Store.GFX_GetData(0));
            Assert.Equal(4.0, tank.radius, 6);
        }

        [Fact]
        public async Task FeatureCapture_E4_ACircleWithFurtherPointsKeepsTheCodesRadius()
        {
            await CreateAndOpen();
            _s.Store.AddFeatureModel("Nature", new FeatureModel { Name = "RING", LayerName = "Vegetation", StyleName = "Hedge", EscodeFeature = EscodeFeature.Line, EscodeType = EscodeType.Circle, RotationOrRadius = 2.5 });
            var es = _s.EscodeWorker;
            es.CodingSuspend = false;
            es.ESCODE_CodingGUIshowing(true);

            // The circle's centre, then a point the line carries on with.
            es.ESCODE_Add("RING");
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(30, 30, 0));
            // The second point is 5 from the centre; the radius stays the code's 2.5 rather than
            // becoming 5.
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(35, 30, 0));

            var ring = Assert.IsType<Brimeto.Solvarix.Core.Model.Storage.graphicscircle>(es.ESCODE_GetCurrentCode().createpolygraphics());
            Assert.Equal(2.5, ring.radius, 6);
        }

        [Fact]
        public async Task FeatureCapture_E4_APermanentStationTakesItsTextAndStartsAgain()
        {
            await CreateAndOpen();
            // As the text dialog answers the engine's text request.
            _s.ShowDialogEvent += (o, e) =>
            {
                // Only the dialog with this id gets the text; the event args themselves go back to
                // the callback, with Message set.
                if (e.Id == 1003)
                {
                    e.Message = "BM1";
                    e.ReturnCallback(DialogResult.OK, e);
                }
            };
            var es = _s.EscodeWorker;
            es.CodingSuspend = false;
            es.ESCODE_CodingGUIshowing(true);
            es.ESCODE_Add("TREE");
            es.ESCODE_GraphicChanged(EscodeType.PermanentStation);

            _s.Store.EnsureNodeExistsAndSendIndex(new coord(5, 5, 0));

            var code = es.ESCODE_GetCurrentCode();
            // After its one point the station has taken its text and started again: no points
            // placed and one still needed.
            Assert.Equal((0, 1), (code.PointsPlaced, code.RemainingNodes));
            await SaveAndReopen();
            // After reopen, graphic 0 is a text graphic whose node keeps the tapped x of 5.
            var station = Assert.IsAssignableFrom<Brimeto.Solvarix.Core.Model.Storage.graphicstext>(_s.Store.GFX_GetData(0));
            Assert.Equal(5.0, At(station.nodes[0]).x, 6);
        }

        [Fact]
        public async Task FeatureUndo_PastTheStart_IsRefusedAndLeavesNothing()
        {
            await CreateAndOpen();
            var es = _s.EscodeWorker;
            es.CodingSuspend = false;
            es.ESCODE_CodingGUIshowing(true);
            es.ESCODE_Add("TREE");
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(0, 0, 0));
            var code = es.ESCODE_GetCurrentCode();

            // The first undo takes the only point back, after which nothing is left to undo.
            es.ESCODE_UndoRequested();
            Assert.False(code.CanUndo);
            // A second undo is refused: the count stays at 0 and no graphic appears.
            es.ESCODE_UndoRequested();
            Assert.Equal(0, code.PointsPlaced);
            Assert.Equal(0, _s.Store.GraphicCount);
        }

        /// <summary>
        /// A design point and a stake-out of it started as the stakeout bar starts one (J1).
        /// </summary>
        private async Task<int> StakeOutDesignPoint(bool verify)
        {
            await CreateAndOpen();
            int target = _s.Store.EnsureNodeExistsAndSendIndex(new coord(100, 200, 10));
            // The button mode is set before stakeout starts: VERIFY for a verify, stakeoutGPS
            // otherwise. StartWithIndex must make the node the target.
            SolvarixModel.Instance.ApplicationManager.mainButtonMode = verify ? MainButtonMode.VERIFY : MainButtonMode.stakeoutGPS;
            _s.Stakeout.SetMode(true);
            _s.Stakeout.VerifyMode = verify;
            _s.Stakeout.StartWithIndex(target, true);
            Assert.Equal(target, _s.Stakeout.StakeOutTarget);
            return target;
        }

        /// <summary>
        /// A fix whose record has only its new coordinate set; all other fields stay at their
        /// defaults.
        /// </summary>
        private static gpsnode Fix(double x, double y, double z)
        {
            var fix = new gpsnode();
            fix.grec.newc = new coord(x, y, z);
            return fix;
        }

        /// <summary>
        /// Returns the target's check records; the flag the call also fills is not used.
        /// </summary>
        private List<verifycheckrec> Checks(int target)
        {
            var checks = new List<verifycheckrec>();
            bool flag = false;
            _s.Store.VERI_GetVerifyCollection(target, ref checks, ref flag);
            return checks;
        }

        [Fact]
        public async Task StakeoutPoint_J1_RecordsTheMeasuredStakeoutCheck()
        {
            int target = await StakeOutDesignPoint(false);

            // A fix 2 cm from the target stores a new node and one check of type FIXED_STD against
            // the target.
            _s.logGPSpoint(Fix(100.02, 199.99, 10.01), false);
            await SaveAndReopen();

            var check = Assert.Single(Checks(target));
            Assert.Equal(100.02, At(check.nodeindex).x, 6);
            Assert.Equal(VerifyType.FIXED_STD, check.flagtype);
        }

        [Fact]
        public async Task StakeoutReport_D4_ListsTheStakedPoint()
        {
            int target = await StakeOutDesignPoint(false);
            // As the stakeout's accept stores the staked point.
            _s.RemotelogStakeoutGPSpoint(Fix(100.02, 199.99, 10.01), stakeoutoptype.verify, VerifyAcceptMode.accept);

            _s.GenerateStakeoutReport();

            // The report is written next to the project, named after the project, and must contain
            // the target's point number.
            string report = Path.Combine(_folders.MySolvarixDir, Project + ".stakeout.html");
            Assert.True(File.Exists(report));
            Assert.Contains(_s.Store.Pointsystem.getdisplaystrip(_s.Store.GetAnyFreenode(target).pnr_index).Trim(), File.ReadAllText(report));
        }

        [Fact]
        public async Task VerifyPoint_J2_StoresAPassiveCheckAgainstTheTarget()
        {
            int target = await StakeOutDesignPoint(true);

            // As the verify dialog accepts the measured position.
            _s.RemotelogStakeoutGPSpoint(Fix(99.98, 200.01, 9.99), stakeoutoptype.verify, VerifyAcceptMode.accept);

            var check = Assert.Single(Checks(target));
            Assert.Equal(VerifyType.passive, check.flagtype);
            Assert.Contains(target, _s.Stakeout.StakedPointList);
        }

        /// <summary>A tree placed with its point feature code (E4): graphic 0.</summary>
        private async Task PlaceTree(double x, double y)
        {
            // A fresh project, with the TREE point code placing the single node; the tree becomes
            // graphic 0.
            await CreateAndOpen();
            var es = _s.EscodeWorker;
            es.CodingSuspend = false;
            es.ESCODE_CodingGUIshowing(true);
            es.ESCODE_Add("TREE");
            es.ESCODE_GraphicChanged(EscodeType.Point);
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(x, y, 0));
        }

        private static void SetSpecies(GisRecordModel record, string species)
        {
            // Every string value in the record gets the species, not only one named field.
            foreach (var value in record.GisRecordValueList)
                if (value is GisRecordValueStringModel text)
                    text.Value = species;
        }

        [Fact]
        public async Task AttachGis_H1_KeepsTheRecordWithTheGraphic()
        {
            await PlaceTree(5, 5);

            // A record is created for graphic 0 in the Tree table; after reopen it is read back
            // with its table and graphic id.
            Assert.NotNull(_s.GisMain.CreateGisRecordModelForGraphic(0, "Tree", true, false));
            await SaveAndReopen();

            var record = _s.GisMain.ReadGisRecordModelForGraphic(0, false, false);
            Assert.NotNull(record);
            Assert.Equal("Tree", record.TableName);
            Assert.Contains(0, record.SolvarixGraphicIdList);
        }

        [Fact]
        public async Task EditGis_H2_StoresTheEnteredValue()
        {
            await PlaceTree(5, 5);
            _s.GisMain.CreateGisRecordModelForGraphic(0, "Tree", true, false);

            var record = _s.GisMain.ReadGisRecordModelForGraphic(0, false, true);
            SetSpecies(record, "Oak");
            // The changed record is written back for graphic 0, and the test expects the value to
            // survive a reopen.
            _s.GisMain.UpdateGisRecordModelForGraphic("Tree", 0, record);
            await SaveAndReopen();

            var back = _s.GisMain.ReadGisRecordModelForGraphic(0, false, false);
            Assert.Contains(back.GisRecordValueList, v => v is GisRecordValueStringModel t && t.Value == "Oak");
        }

        [Fact]
        public async Task QueryGis_H5_TapNearTheFeatureFindsItsValues()
        {
            await PlaceTree(5, 5);
            var record = _s.GisMain.CreateGisRecordModelForGraphic(0, "Tree", true, false);
            SetSpecies(record, "Ash");
            _s.GisMain.UpdateGisRecordModelForGraphic("Tree", 0, record);

            // As the map's query tap: the graphics near the tapped point, then the first one's values.
            var found = new List<int>();
            // The tap at (5.1, 4.9) is about 0.14 from the tree, within the search distance of 1,
            // so exactly that graphic is found.
            _s.Store.GetNearestGraphics(new coord(5.1, 4.9, 0), ref found, 1.0, false, false);

            Assert.Equal(0, Assert.Single(found));
            Assert.Contains(_s.GisMain.GIS_GISforGraphicfromGisRecord(found[0]), d => "Ash".Equals(d.dataval?.ToString()));
        }

        [Fact]
        public async Task QueryGis_H5_GeneratedShareOfUncorrectedPointsIsEachFeaturesOwn()
        {
            await PlaceTree(5, 5);
            // A second tree measured with an NTRIP fixed position.
            var fix = Fix(20, 20, 0);
            // The second tree is logged as an RTK fixed NTRIP position while the TREE point code
            // is still open, so it becomes graphic 1.
            fix.grec.quality = GpsQuality.RTKFIX;
            fix.grec.CorrectionMode = GpsCorrectionMode.NTRIP;
            _s.logGPSpoint(fix, false);
            _s.Store.GisDefinitionModelList.Single(d => d.Name == "Tree").DefinitionElementModelList.Add(new GisDefinitionStringElementModel
                { Name = "Uncorrected", SystemType = typeof(string), MaxLength = 10, GisType = "SolvaRix Generated", AdvancedType = "DataUncorrectedValue" });
            _s.GisMain.CreateGisRecordModelForGraphic(0, "Tree", true, false);
            _s.GisMain.CreateGisRecordModelForGraphic(1, "Tree", true, false);

            string Uncorrected(int graphic) => _s.GisMain.GIS_GISforGraphicfromGisRecord(graphic).Single(d => d.columnname == "Uncorrected").dataval?.ToString();

            // Graphic 1 is queried both before and after graphic 0. Its 0.00 must stay the same,
            // so graphic 0's 100.00 for its tapped, uncorrected point does not carry over to the
            // next feature's query.
            Assert.Equal("0.00", Uncorrected(1));
            Assert.Equal("100.00", Uncorrected(0));
            Assert.Equal("0.00", Uncorrected(1));
        }

        [Fact]
        public async Task QueryGis_H5_Generated3DRmsIsThePointsRms()
        {
            await PlaceTree(5, 5);
            var fix = Fix(20, 20, 0);
            fix.grec.rms3D = 0.025;
            _s.logGPSpoint(fix, false);
            _s.Store.GisDefinitionModelList.Single(d => d.Name == "Tree").DefinitionElementModelList.Add(new GisDefinitionStringElementModel
                { Name = "Rms3D", SystemType = typeof(string), MaxLength = 10, GisType = "SolvaRix Generated", AdvancedType = "DataRms3DValue" });
            _s.GisMain.CreateGisRecordModelForGraphic(1, "Tree", true, false);

            // The generated column shows the fix's rms3D value as text, 0.025.
            Assert.Equal("0.025", _s.GisMain.GIS_GISforGraphicfromGisRecord(1).Single(d => d.columnname == "Rms3D").dataval?.ToString());
        }

        [Fact]
        public async Task RelatedRecordText_ADisplayedRelationToNoRecordKeepsItsId()
        {
            await CreateAndOpen();
            _s.Store.GisDefinitionModelList.Add(new GisDefinitionModel
            {
                Name = "Owners", Label = "Owners",
                DefinitionElementModelList = new List<GisDefinitionElementModel> { new GisDefinitionStringElementModel { Name = "Name", SystemType = typeof(string), MaxLength = 40 },
                    new GisDefinitionRelationshipElementModel { Name = "Trees", SystemType = typeof(string), MaxLength = 200, GisType = "relationship", RelationsTo = new List<string> { "Tree" },
                        RelationIndexName = "SolvaRix_Guid", RelationDisplayColumns = new List<string> { "Species" } },
                    new GisDefinitionStringExtListElementModel { Name = "Kind", SystemType = typeof(string), MaxLength = 10 } }
            });
            // A record with graphic -1 gets no graphic. Values follow the definition's order: the
            // name, then the relationship key, then the kind.
            var owner = _s.GisMain.CreateGisRecordModelForGraphic(-1, "Owners", true, false);
            ((GisRecordValueStringModel)owner.GisRecordValueList[0]).Value = "Smith";
            // The owner's tree was removed: its key links to no record.
            ((GisRecordValueStringModel)owner.GisRecordValueList[1]).Value = "gone";

            var text = _s.GisMain.GetLinkedGisTextAsDictionary(new List<string> { "Owners" }, "SolvaRix_Guid", owner.SolvarixGuid, new List<string> { "Name", "Trees" });

            // A relation key that matches no record is shown as the raw key ("gone"), after the
            // name and before the bracket that follows.
            Assert.StartsWith("Smith, gone (", text[owner.SolvarixGuid]);
            // A new owner whose kind and tree are not chosen yet (no values), shown by those columns alone, keeps its short key.
            var newOwner = _s.GisMain.CreateGisRecordModelForGraphic(-1, "Owners", true, false);
            text = _s.GisMain.GetLinkedGisTextAsDictionary(new List<string> { "Owners" }, "SolvaRix_Guid", newOwner.SolvarixGuid, new List<string> { "Kind", "Trees" });
            // With no values in the requested columns, the text starts straight away with the
            // bracket.
            Assert.StartsWith("(", text[newOwner.SolvarixGuid]);
        }

        [Fact]
        public async Task SaveAndCombine_B4_PacksTheProjectAndLeavesNoLooseFiles()
        {
            await CreateAndOpen();
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(3, 4, 5));

            var saved = _s.Store.SaveAndCombine(Project, SaveSurveyCaller.LeaveAfterThumbnail, true, true);

            // Saving must succeed and pack the project, keep the map configuration entry and leave
            // config saving enabled.
            Assert.True(saved.SaveResult);
            Assert.True(config.FindEntry(ConfigurationKeyEnum.MapShowCommentsInMap.ToString(), out string _));
            Assert.False(config.inhibitsave);
            Assert.True(saved.Pack);
            // After packing, none of the project's loose files remain in the folder, yet a reopen
            // still reads the point back.
            Assert.False(File.Exists(Path.Combine(_folders.MySolvarixDir, Project + ".pdn")));
            Assert.False(File.Exists(Path.Combine(_folders.MySolvarixDir, Project + "_DATA.xml")));
            await Reopen();
            Assert.Equal(4.0, At(0).y, 6);
        }

        [Fact]
        public async Task FeatureLibrary_H6_AddedCodeIsOfferedAfterReopen()
        {
            await CreateAndOpen();

            _s.Store.AddFeatureModel("Nature", new FeatureModel { Name = "HEDGE", LayerName = "Vegetation", StyleName = "Hedge" });
            // The feature library is saved on its own before the project save, and it must report
            // success.
            Assert.Equal(ProcessFeatureSaveResult.Successful, _s.Store.SaveFeatureGroupModelList(null));
            await SaveAndReopen();

            Assert.Contains(_s.Store.FeatureGroupModelList, g => g.FeatureModelList.Exists(m => m.Name == "HEDGE"));
            // After reopen the added code can be opened for capture (a non-negative result) and
            // becomes the current code.
            Assert.True(_s.EscodeWorker.ESCODE_Add("HEDGE") >= 0);
            Assert.Equal("HEDGE", _s.EscodeWorker.ESCODE_GetCurrentCode().Name);
        }

        [Fact]
        public async Task NavigateLine_J4_ATappedLineOpensNavigationAlongIt()
        {
            await PlaceFence((0, 0), (100, 0));
            _s.SetGNSSdevice(gpsmanufacturer.brimeto, GpsModel.GPS_Model_Datatypes_AllTypes_Brimeto_RSeries, TrotterGnssAntenna.Intern, "", null, null, 0);
            MainModalEventArgs bar = null;
            // Each modal state change overwrites bar, so the assertions read the latest bar the
            // engine sent.
            _s.MainModalStateEvent += (o, e) => bar = e;

            _s.respond_menu_stakeout(M_buttonbarfunc.stakeout, new List<int> { 800, 600 }, false);
            Assert.Equal(MainButtonMode.stakeoutGPS, bar.settomode);
            // The chosen line is the fence, picked by a tap at its midpoint.
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.navigateline_corridorline_selected);
            _s.SendCoordinates(new coord(50, 0, 0), 0, messageid.select_graphic);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.navigation_line_corridor);

            // After the corridor is started, the first button of the bar is the navigate-line
            // exit, showing navigation along the line is open.
            Assert.Equal(M_buttonbarfunc.NAVIGATE_LINE_EXIT, bar.buts[0]);
        }

        [Fact]
        public async Task NavigateLine_J4_ClosedBeforeNavigatingLeavesTheCompassAnotherStartedRunning()
        {
            await CreateAndOpen();
            _s.SetGNSSdevice(gpsmanufacturer.brimeto, GpsModel.GPS_Model_Datatypes_AllTypes_Brimeto_RSeries, TrotterGnssAntenna.Intern, "", null, null, 0);
            var compass = DependencyManager.Get<ICompassUnit>();
            // The test starts the compass itself, before navigate line opens.
            compass.StartCompass();

            _s.respond_menu_stakeout(M_buttonbarfunc.stakeout, new List<int> { 800, 600 }, false);
            // Back with no line picked closes navigate line.
            Assert.True(_s.MBmodal.HandleBack());

            // Closing navigate line does not stop a compass that was started outside it.
            Assert.True(compass.Running);
        }

        [Fact]
        public async Task GnssButton_InLineStakeout_TakesOneFixNotAContinuousRun()
        {
            await CreateAndOpen();
            _s.SetGNSSdevice(gpsmanufacturer.brimeto, GpsModel.GPS_Model_Datatypes_AllTypes_Brimeto_RSeries, TrotterGnssAntenna.Intern, "", null, null, 0);
            _s.respond_menu_stakeout(M_buttonbarfunc.navigateline, new List<int> { 800, 600 }, false);
            SolvarixModel.Instance.ApplicationManager.mainButtonMode = MainButtonMode.STAKE_OUT_LINE;
            var settings = DependencyManager.Get<IGNSSDriverModel>().MeasureModeSettings;
            // Collection mode 2 with count -1 set before the button press; the unchanged count
            // shows no continuous run was started.
            settings.gpscoll_mode = 2;
            settings.gpscoll_count = -1;

            _s.ReactGNSSButton();

            // A continuous run would have marked collection as running (count 0).
            Assert.Equal(-1, settings.gpscoll_count);
        }

        [Fact]
        public async Task NavigateLine_J4_ALineChosenAmongOverlappingOnesOpensNavigation()
        {
            await PlaceFence((0, 0), (100, 0));
            var es = _s.EscodeWorker;
            es.ESCODE_Add("FENCE");
            // A second fence from (50,0) to (50,50) meets the first at (50,0), so a tap there
            // finds both graphics.
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(50, 0, 0));
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(50, 50, 0));
            es.ESCODE_EndClose(false);
            _s.SetGNSSdevice(gpsmanufacturer.brimeto, GpsModel.GPS_Model_Datatypes_AllTypes_Brimeto_RSeries, TrotterGnssAntenna.Intern, "", null, null, 0);
            MainModalEventArgs bar = null;
            _s.MainModalStateEvent += (o, e) => bar = e;

            _s.respond_menu_stakeout(M_buttonbarfunc.stakeout, new List<int> { 800, 600 }, false);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.navigateline_corridorline_selected);
            // A tap where both lines meet: the chooser opens, and the user keeps the first.
            _s.SendCoordinateAndGraphicList(new coord(50, 0, 0), new List<int> { 0, 1 }, messageid.select_graphic, false);
            // The chooser's Clear_Other_Selections keeps the first graphic and drops the other.
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.Clear_Other_Selections);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.navigation_line_corridor);

            Assert.Equal(M_buttonbarfunc.NAVIGATE_LINE_EXIT, bar.buts[0]);
        }

        [Fact]
        public async Task StakeoutLine_J3_StoresTheMeasuredPointOffTheLine()
        {
            await CreateAndOpen();
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(0, 0, 0));
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(100, 0, 0));
            // The single queued answer, 5, is taken as the parallel offset when that button opens
            // the keypad.
            AnswerKeypads(5.0);
            _s.SetGNSSdevice(gpsmanufacturer.brimeto, GpsModel.GPS_Model_Datatypes_AllTypes_Brimeto_RSeries, TrotterGnssAntenna.Intern, "", null, null, 0);
            _s.respond_menu_stakeout(M_buttonbarfunc.navigateline, new List<int> { 800, 600 }, false);
            SolvarixModel.Instance.ApplicationManager.mainButtonMode = MainButtonMode.STAKE_OUT_LINE;

            _s.BroadcastMainButtonEvent(M_buttonbarfunc.STAKEOUT_LINE_NODE1);
            Tap(0, 0, messageid.NodeWasFound);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.STAKEOUT_LINE_NODE2);
            Tap(100, 0, messageid.NodeWasFound);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.STAKEOUT_LINE_PARALLEL_OFFSET);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.STAKEOUT_LINE_OK);
            // The fix at y = 5.01 lies 1 cm beyond the 5 m offset line.
            _s.logGPSpoint(Fix(40, 5.01, 1), false);
            await SaveAndReopen();

            Assert.Equal(3, _s.Store.NODE_FreenodeCount);
            // The third node keeps the measured y of 5.01, not the design offset of 5.
            Assert.Equal(5.01, At(2).y, 6);
        }
    }
}
