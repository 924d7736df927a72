/*
 * Builds the engine from the DependencyManager and drives its map workflows as the app does. Each
 * test calls menu entries, broadcasts bar buttons and sends taps through SendCoordinates, then
 * reads the outcome from engine events or the store. The constructor and Dispose both reset the
 * static dependency manager, so every test starts from the same registrations. Host interfaces
 * such as navigation or sounds are filled with classes emitted at run time whose members return
 * defaults. A keypad value must be written to the model's UnitTestManager before the button that
 * reads it is broadcast. RegisterEngineServices and Register are internal so that
 * GnssCalibrationTests can build its engine the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Base.Workflows;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Interfaces;
using Solvarix.Tests.CoordinateSystem;
using Solvarix.Tests.Storage;
using Xunit;
using SolvarixEngine = Brimeto.Solvarix.Core.Base.Solvarix;
using SolvarixModel = Brimeto.Solvarix.Core.Model.Model;

namespace Solvarix.Tests.Engine
{
    /// <summary>
    /// The map workflows of the engine (015 MBmodal_*) driven as the app drives them: a menu
    /// entry opens the step, bar buttons go through BroadcastMainButtonEvent, map taps arrive
    /// through SendCoordinates, keypad values come from the engine's own unit-test values.
    /// </summary>
    [Collection("DependencyManager")]
    public class WorkflowTests : IDisposable
    {
        /// <summary>
        /// The engine singleton that every test drives; it is resolved only after all of its
        /// services are registered.
        /// </summary>
        private readonly ISolvarix _s;
        /// <summary>
        /// The model singleton's unit-test manager; while active, it supplies keypad values such as
        /// doubleValue1 in place of a keypad dialog.
        /// </summary>
        private readonly UnitTestManager _keypad;

        public WorkflowTests()
        {
            // Clears registrations left by an earlier test. The shared "DependencyManager"
            // collection keeps these classes from running in parallel on that static state.
            DependencyManager.ResetService();
            RegisterEngineServices();
            // The screens, sounds and devices of the Android host: no UI here, every member
            // answers its type's default.
            Register(typeof(INavigationManager));
            Register(typeof(INotificationManager));
            Register(typeof(IToastManager));
            Register(typeof(ISounds));
            // The GNSS device factory is also a do-nothing host type here, so these workflows get
            // no receiver unit from it.
            Register(typeof(IGnssDeviceFactory));
            Register(typeof(ICompassUnit));
            // Registered after the services above, so they are all in place when Get builds the
            // engine.
            DependencyManager.Add<ISolvarix, SolvarixEngine>(InjectionType.SINGLETON);

            _s = DependencyManager.Get<ISolvarix>();
            // The application manager hands this engine to code that reaches it through the model
            // singleton rather than through the dependency manager.
            SolvarixModel.Instance.ApplicationManager.iSolvarix = _s;
            _keypad = SolvarixModel.Instance.UnitTestManager;
            // Dispose sets this back to false, because the model singleton outlives the test.
            _keypad.active = true;
        }

        public void Dispose()
        {
            _keypad.active = false;
            ((TempFolders)DependencyManager.Get<IFolderProvider>()).Dispose();
            DependencyManager.ResetService();
        }

        /// <summary>
        /// A new project from a template, opened as the app opens one (B2, B3).
        /// </summary>
        private async Task OpenProject()
        {
            // OpenProject writes the template, creates the project and then loads it, in that
            // order. Tests that only use map taps skip it entirely.
            var folders = (TempFolders)DependencyManager.Get<IFolderProvider>();
            TestTemplate.WriteGlobal((RecordingDiagnostics)DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>(), folders, "site");
            await _s.Store.CreateEmptyProject("work", "site", "workflows", "test");
            await _s.Store.LoadSurvey(new SolvarixProjectModel { Name = "work" }, null, false, CancellationToken.None);
        }

        [Fact]
        public async Task ChainAndOffset_F2_MakesTheNodeOffTheLine()
        {
            await OpenProject();
            object pnr = null;
            // The create step passes its solution out through SendData for the point-number check
            // instead of storing it, so the handler captures it here.
            _s.SendData += (o, e) => pnr = e.data;

            _s.respond_menu_chainnode();
            // Each node button arms the following request_node tap as that end of the line; tap
            // indices are -1, so the engine makes new nodes 0 and 1.
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CH_NODE1);
            Tap(0, 0, messageid.request_node);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CH_NODE2);
            Tap(100, 0, messageid.request_node);
            // Set before CH_CHAIN because that button takes the keypad's doubleValue1; it is
            // changed to 10 before CH_OFFSET for the same reason.
            _keypad.doubleValue1 = 30;
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CH_CHAIN);
            _keypad.doubleValue1 = 10;
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CH_OFFSET);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CH_CREATE);

            // The point-number check hands the solution back to the engine, which stores it.
            var data = Assert.IsType<ChainAndOffsetType>(pnr);
            // Storing is a separate call, so nothing is added to the store until it is made.
            _s.StoreChainAndOffset(data);

            // A third node, 30 along (0,0)->(100,0) and 10 off to the right of that direction.
            Assert.Equal(3, _s.Store.NODE_FreenodeCount);
            coord made = new coord(0, 0, 0);
            // Index 2 is the third node, after the two made by the taps. Moving right of the +x
            // direction means negative y, which gives (30, -10).
            Assert.True(_s.Store.coordAtIndex(ref made, 2));
            Assert.Equal(30.0, made.x, 6);
            Assert.Equal(-10.0, made.y, 6);
        }

        [Fact]
        public void ChainAndOffset_WithOneNode_GivesNoPoint()
        {
            object pnr = null;
            string message = null;
            _s.SendData += (o, e) => pnr = e.data;
            _s.TopMessageEvent += (o, e) => message = e.a_string;

            _s.respond_menu_chainnode();
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CH_NODE1);
            Tap(0, 0, messageid.request_node);
            _keypad.doubleValue1 = 30;
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CH_CHAIN);
            // CH_OFFSET still reads 30 from the keypad, but with only one node the create step
            // gives no solution.
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CH_OFFSET);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.CH_CREATE);

            Assert.Null(pnr);
            // Checked by prefix, since more text may follow the message key.
            Assert.StartsWith("_ChainOffsetMess1", message);
        }

        [Fact]
        public void Measure_F6_GivesDistanceAndBearingBetweenTwoNodes()
        {
            MeasureDisplay? result = null;
            _s.GeneralSignalPlusEvent += (o, e) =>
            {
                // Only the MeasureResults signal carries a MeasureDisplay in data; other signals
                // on the same event are ignored.
                if (e.Signal == GeneralSignalPlus.MeasureResults)
                    result = (MeasureDisplay)e.data;
            };

            _s.respond_menu_Id();
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.ID_MEAS_REF);
            // The first tap after ID_MEAS_REF is the reference point; the second tap, made after
            // focuslock, is measured from it.
            Tap(0, 0, messageid.picker_frame);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.focuslock);
            Tap(3, 4, messageid.picker_frame);

            Assert.NotNull(result);
            // From (0,0) to (3,4): sqrt(3*3 + 4*4) = 5.
            Assert.Equal(5.0, result.Value.distance, 6);
            // Bearing from north towards east: atan(3/4).
            Assert.Equal(Math.Atan2(3, 4), result.Value.bearing, 6);
        }

        [Fact]
        public async Task MoveNode_G3_PutsThePickedNodeWhereTheUserSays()
        {
            await OpenProject();
            // The node that the later tap at (10,10) is meant to pick.
            int node = _s.Store.EnsureNodeExists(new coord(10, 10, 0, 0));
            MoveNodeType move = null;
            _s.GeneralSignalPlusEvent += (o, e) =>
            {
                if (e.Signal == GeneralSignalPlus.MoveNode_Event)
                    move = (MoveNodeType)e.data;
            };

            _s.respond_menu_movenode();
            // A move_event tap at the node's position; the engine reports the picked node through
            // MoveNode_Event, which the handler above captures.
            Tap(10, 10, messageid.move_event);
            _s.BroadcastMainButtonEvent(M_buttonbarfunc.ADDNODE_latch);

            // As the app answers the move event: start the move, then the tapped target.
            Assert.NotNull(move);
            // The test plays the app's side here: it starts the move with the event's data, then
            // finishes it at (20,15).
            _s.EditFunctionWorker.MoveNode(move);
            _s.EditFunctionWorker.FinishMoveNode(new coord(20, 15, 0), false);

            // The picked node is the one handed on, and a free node now stands at the target.
            Assert.Equal(node, move.nodeIndex);
            coord moved = new coord(0, 0, 0);
            // The moved node is read at the last free-node index, NODE_FreenodeCount - 1.
            Assert.True(_s.Store.coordAtIndex(ref moved, _s.Store.NODE_FreenodeCount - 1));
            Assert.Equal(20.0, moved.x, 6);
            Assert.Equal(15.0, moved.y, 6);
        }

        /// <summary>
        /// A map tap as the map view sends it: the snapped coordinate with no node index.
        /// </summary>
        private void Tap(double x, double y, messageid message)
        {
            var coords = new List<coord> { new coord(x, y, 0, 0) };
            // Index -1 marks a tap with no node under it. Both lists go by ref because
            // SendCoordinates takes them that way.
            var indices = new List<int> { -1 };
            _s.SendCoordinates(ref coords, ref indices, message);
        }

        /// <summary>The services the engine reads (GNSS and coordinate-system settings, units, graphics),
        /// with the tests' diagnostics, temporary folders and translations.</summary>
        internal static void RegisterEngineServices()
        {
            // Every service is a singleton, so the engine and the tests share one instance of
            // each, for example the RecordingDiagnostics that TestTemplate writes to.
            DependencyManager.Add<Brimeto.Solvarix.IDiagnostics.IDiagnostics, RecordingDiagnostics>(InjectionType.SINGLETON);
            DependencyManager.Add<IFolderProvider, TempFolders>(InjectionType.SINGLETON);
            DependencyManager.Add<ITranslationManager, CoordinateSystemTests.IdTranslations>(InjectionType.SINGLETON);
            DependencyManager.Add<IGNSSSettingManager, GNSSSettingManager>(InjectionType.SINGLETON);
            DependencyManager.Add<IGNSSDriverModel, GNSSDriverModel>(InjectionType.SINGLETON);
            DependencyManager.Add<ICoordinateSystemManager, CoordinateSystemManager>(InjectionType.SINGLETON);
            DependencyManager.Add<IUnitManager, UnitManager>(InjectionType.SINGLETON);
            DependencyManager.Add<IGraphicsFactory, Brimeto.Solvarix.Core.Base.GraphicWrapper.GraphicsFactory>(InjectionType.SINGLETON);
        }

        internal static void Register(Type iface)
        {
            // Add takes the interface and implementation as generic type arguments, so it is built
            // and invoked through reflection with the emitted type.
            typeof(DependencyManager).GetMethod(nameof(DependencyManager.Add))
                .MakeGenericMethod(iface, DefaultType(iface))
                .Invoke(null, new object[] { InjectionType.SINGLETON });
        }

        /// <summary>
        /// A class implementing iface whose members do nothing and answer their type's default
        /// (built at run time: the dependency manager takes types, not instances).
        /// </summary>
        internal static Type DefaultType(Type iface)
        {
            // Each call creates a new run-only dynamic assembly and module named after the
            // interface.
            var module = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("Host" + iface.Name), AssemblyBuilderAccess.Run).DefineDynamicModule("Host" + iface.Name);
            var type = module.DefineType("Host" + iface.Name, TypeAttributes.Public | TypeAttributes.Class, typeof(object), new[] { iface });
            // Inherited interfaces are included because the class must implement their members
            // too. GetMethods on an interface lists only its own methods, including property and
            // event accessors.
            foreach (var i in iface.GetInterfaces().Append(iface))
                foreach (var m in i.GetMethods())
                {
                    // Each method is an explicit implementation, private, virtual, final and
                    // newslot, named "Interface.Method" so that equal names from two interfaces do
                    // not clash. DefineMethodOverride binds it to the interface method.
                    var method = type.DefineMethod(i.Name + "." + m.Name, MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot);
                    // A generic interface method gets its own generic parameters with the same
                    // names. Bind maps the interface method's parameters onto them, for example
                    // Task<T> becomes Task<T'> of the new method.
                    Type[] generic = m.IsGenericMethodDefinition
                        ? method.DefineGenericParameters(m.GetGenericArguments().Select(g => g.Name).ToArray())
                        : Type.EmptyTypes;
                    Type Bind(Type t) => m.IsGenericMethodDefinition ? Substitute(t, m.GetGenericArguments(), generic) : t;
                    method.SetReturnType(Bind(m.ReturnType));
                    method.SetParameters(m.GetParameters().Select(p => Bind(p.ParameterType)).ToArray());
                    var il = method.GetILGenerator();
                    // Loads an unassigned local of the return type. Locals of a MethodBuilder are
                    // zero-initialised by default, so the method returns null, 0 or false.
                    if (m.ReturnType != typeof(void))
                        il.Emit(OpCodes.Ldloc, il.DeclareLocal(Bind(m.ReturnType)));
                    il.Emit(OpCodes.Ret);
                    type.DefineMethodOverride(method, m);
                }
            return type.CreateType();
        }

        /// <summary>
        /// Replaces a type found in "from" by the type at the same position in "to", recursing into
        /// the arguments of constructed generic types. Any other type is returned as it is.
        /// </summary>
        private static Type Substitute(Type t, Type[] from, Type[] to)
        {
            int k = Array.IndexOf(from, t);
            if (k >= 0) return to[k];
            if (t.IsGenericType)
                return t.GetGenericTypeDefinition().MakeGenericType(t.GetGenericArguments().Select(a => Substitute(a, from, to)).ToArray());
            return t;
        }
    }
}
