/*
 * Runs project jobs end to end against the engine resolved from the static dependency manager. The
 * constructor clears the manager, registers the engine's services, fills each host interface with
 * a class generated by DefaultType, adds the engine as a singleton and points the global model at
 * it. Dispose deletes the temporary folders and clears the manager again, so every test starts
 * from empty state. Most tests go through CreateAndOpen, which writes a template, creates the
 * project from it and loads it, and then add, save, reopen and read points. The last two tests
 * write template settings and a GIS row directly through the storage classes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Model.Nodes;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Interfaces;
using Brimeto.Solvarix.Storage.Core.Result;
using Solvarix.Tests.CoordinateSystem;
using Solvarix.Tests.Storage;
using Xunit;
using SolvarixEngine = Brimeto.Solvarix.Core.Base.Solvarix;

namespace Solvarix.Tests.Engine
{
    /// <summary>
    /// Project jobs through the engine as the app joins it: the services SolvarixApplication
    /// registers (the Android host's screens, sounds and devices answer defaults), a project made
    /// from a template in ConfigFilesDir (B2), opened with LoadSurvey (B3), points added (E6 tap,
    /// E1 GNSS), saved with SaveAndCombine and read back.
    /// </summary>
    [Collection("DependencyManager")]
    public class ProjectJobTests : IDisposable
    {
        /// <summary>
        /// Used both to create and to load the project, and as the base name of the .pdt file the
        /// first test looks for.
        /// </summary>
        private const string Project = "job1";
        private readonly ISolvarix _s;
        private readonly TempFolders _folders;

        public ProjectJobTests()
        {
            // The manager is static and shared by the whole collection, so registrations left by
            // an earlier test are dropped before any new ones are added.
            DependencyManager.ResetService();
            WorkflowTests.RegisterEngineServices();
            // Each host interface gets a generated class whose members do nothing, so engine calls
            // into screens, sounds or devices get null, zero or false instead of failing to
            // resolve.
            Register(typeof(INavigationManager));
            Register(typeof(INotificationManager));
            Register(typeof(IToastManager));
            Register(typeof(ISounds));
            Register(typeof(IGnssDeviceFactory));
            Register(typeof(ICompassUnit));
            // Added last, because the first Get below closes registration and any later Add
            // throws.
            DependencyManager.Add<ISolvarix, SolvarixEngine>(InjectionType.SINGLETON);

            // The cast expects the folder provider registered by the calls above to be
            // TempFolders; Dispose relies on it to delete the folders.
            _folders = (TempFolders)DependencyManager.Get<IFolderProvider>();
            _s = DependencyManager.Get<ISolvarix>();
            // Code that reaches the engine through the global model then gets the same singleton
            // the tests drive.
            Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix = _s;
        }

        public void Dispose()
        {
            _folders.Dispose();
            DependencyManager.ResetService();
        }

        private async Task CreateAndOpen()
        {
            // The template is written under the name site first, because CreateEmptyProject is
            // given that same name as its template.
            TestTemplate.WriteGlobal((RecordingDiagnostics)DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>(), _folders, "site");
            await _s.Store.CreateEmptyProject(Project, "site", "first job", "test");
            await Open();
        }

        private Task<DeserializeDataResult> Open()
        {
            // Only the name is set on the project model, so the project is found by name alone.
            // Calling this again after a save reloads the project, which is how the round-trip
            // tests check what was written.
            return _s.Store.LoadSurvey(new SolvarixProjectModel { Name = Project }, null, false, CancellationToken.None);
        }

        [Fact]
        public async Task CreateProject_B2_B3_WritesThePdtAndOpensIt()
        {
            TestTemplate.WriteGlobal((RecordingDiagnostics)DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>(), _folders, "site");

            await _s.Store.CreateEmptyProject(Project, "site", "first job", "test");
            var opened = await Open();

            Assert.True(File.Exists(Path.Combine(_folders.MySolvarixDir, Project + ".pdt")));
            Assert.True(opened.ProjectData);
            Assert.Equal(Project, _s.ProjectName);
            // A freshly created project holds no free nodes, which the GNSS test relies on when it
            // reads its point at index 0.
            Assert.Equal(0, _s.Store.NODE_FreenodeCount);
        }

        [Fact]
        public async Task TappedPoint_E6_IsSavedAndReadBack()
        {
            await CreateAndOpen();

            // The returned index is kept to read the same node back after reloading.
            int index = _s.Store.Addfreenode(new coord(100.5, 200.25, 12.0));
            // Saving comes before Open reloads the project, so the read afterwards checks what the
            // save wrote.
            _s.Store.SaveAndCombine(Project, SaveSurveyCaller.LeaveAfterThumbnail, true, true);
            await Open();

            coord back = new coord(0, 0, 0);
            // coordAtIndex fills back through ref and returns true when the index holds a node;
            // each axis is compared to six decimal places.
            Assert.True(_s.Store.coordAtIndex(ref back, index));
            Assert.Equal(100.5, back.x, 6);
            Assert.Equal(200.25, back.y, 6);
            Assert.Equal(12.0, back.z, 6);
        }

        [Fact]
        public async Task GnssPoint_E1_IsStoredAtItsPosition()
        {
            await CreateAndOpen();
            var fix = new gpsnode();
            fix.grec.newc = new coord(500.0, 600.0, 45.0);

            _s.logGPSpoint(fix, false);

            // The empty project had no nodes, so the logged fix is the single node at index 0;
            // only x and y are checked.
            Assert.Equal(1, _s.Store.NODE_FreenodeCount);
            coord stored = new coord(0, 0, 0);
            Assert.True(_s.Store.coordAtIndex(ref stored, 0));
            Assert.Equal(500.0, stored.x, 6);
            Assert.Equal(600.0, stored.y, 6);
        }

        [Fact]
        public async Task FeatureUndoRedo_G6_TakesBackAndRestoresThePlacedPoint()
        {
            await CreateAndOpen();
            Assert.True(_s.EscodeWorker.ESCODE_Add("TREE") >= 0);
            // As the main screen (BACK) and the feature-coding panel do.
            _s.EscodeWorker.CodingSuspend = false;
            // Coding is unsuspended and the panel marked as showing before the taps, so the taps
            // count as points of the open code.
            _s.EscodeWorker.ESCODE_CodingGUIshowing(true);
            // Two map taps while the code is open.
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(0, 0, 0));
            _s.Store.EnsureNodeExistsAndSendIndex(new coord(10, 0, 0));
            Assert.True(_s.EscodeWorker.CodingActive);
            // The code object is fetched once; undo and redo change its PointsPlaced count in
            // place, so the same reference shows 2, then 1, then 2.
            var code = _s.EscodeWorker.ESCODE_GetCurrentCode();
            Assert.Equal(2, code.PointsPlaced);

            Assert.True(_s.EscodeWorker.ESCODE_UndoRequested());
            Assert.Equal(1, code.PointsPlaced);
            _s.EscodeWorker.ESCODE_RedoRequested();
            Assert.Equal(2, code.PointsPlaced);
        }

        [Fact]
        public async Task NodeNotInProject_GivesNoCoordinate()
        {
            await CreateAndOpen();
            // With one node at index 0, index 5 lies past the end and coordAtIndex returns false.
            _s.Store.Addfreenode(new coord(1, 2, 3));

            coord none = new coord(0, 0, 0);
            Assert.False(_s.Store.coordAtIndex(ref none, 5));
        }

        [Fact]
        public void SavedTemplate_IsReadBackByLoad()
        {
            var saved = new Brimeto.Solvarix.Core.Base.Storage.TemplateInfo("mine", "layers_mine", "symbol_mine", "gis_mine", "codes_mine", "pointstyles", "linestyles", "display_mine");
            // Save returns true on success; Load then fills a fresh empty instance from the
            // template name alone.
            Assert.True(saved.Save());

            var back = new Brimeto.Solvarix.Core.Base.Storage.TemplateInfo();
            Assert.True(back.Load("mine"));
            Assert.Equal("layers_mine", back.LayerFilename);
            Assert.Equal("codes_mine", back.CodeFilename);
        }

        [Fact]
        public void GisRow_WithNullGuidAndDateValues_IsWrittenAndReadBack()
        {
            var row = new Brimeto.Solvarix.Core.Base.Storage.compact_GISrow { tablename = "Tree" };
            // Index 3 holds the null and indexes 5 and 6 a date and a time of day, the three
            // values checked after reading.
            row.list.AddRange(new object[] { 3, "", 0, null, "", new DateOnly(2024, 5, 6), new TimeOnly(7, 8, 9) });
            string file = Path.Combine(_folders.MySolvarixDir, "gisrow.bin");
            var sw = new Brimeto.Solvarix.Core.Base.Storage.surveywriter(file);
            // The writer is opened before writing and closed before the reader opens the same
            // file.
            Assert.True(sw.open());
            row.Write(sw);
            sw.close();

            var sr = new Brimeto.Solvarix.Core.Base.Storage.surveyreader(file);
            Assert.True(sr.open());
            var back = new Brimeto.Solvarix.Core.Base.Storage.compact_GISrow(sr);
            sr.close();
            Assert.Null(back.list[3]);
            Assert.Equal(new DateOnly(2024, 5, 6), back.list[5]);
            Assert.Equal(new TimeOnly(7, 8, 9), back.list[6]);
        }

        internal static void Register(Type iface)
        {
            // Add is generic over interface and implementation, and the generated type is only
            // known at run time, so the generic method is built through reflection and invoked as
            // a singleton registration.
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
            // Each interface gets its own run-only dynamic assembly and module named after it, so
            // types for different interfaces do not clash by name.
            var module = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("JobHost" + iface.Name), AssemblyBuilderAccess.Run).DefineDynamicModule("JobHost" + iface.Name);
            var type = module.DefineType("JobHost" + iface.Name, TypeAttributes.Public | TypeAttributes.Class, typeof(object), new[] { iface });
            // Inherited interfaces are included because a class implementing the interface must
            // implement their methods too; property accessors and event add and remove methods
            // come through GetMethods as ordinary methods.
            foreach (var i in iface.GetInterfaces().Append(iface))
                foreach (var m in i.GetMethods())
                {
                    // Private, virtual, final and new slot, named Interface.Method: the form of an
                    // explicit interface implementation, bound to the interface method by
                    // DefineMethodOverride below.
                    var method = type.DefineMethod(i.Name + "." + m.Name, MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot);
                    Type[] generic = m.IsGenericMethodDefinition
                        ? method.DefineGenericParameters(m.GetGenericArguments().Select(a => a.Name).ToArray())
                        : Type.EmptyTypes;
                    // Map swaps the interface method's generic parameters for the generated ones
                    // and rebuilds generic types over them; for T Get<T>(List<T>) both the return
                    // type and List<T> end up on the new T.
                    Type Map(Type t) => t.IsGenericMethodParameter ? generic[t.GenericParameterPosition]
                        : t.IsGenericType ? t.GetGenericTypeDefinition().MakeGenericType(t.GetGenericArguments().Select(Map).ToArray())
                        : t;
                    Type returnType = Map(m.ReturnType);
                    method.SetReturnType(returnType);
                    method.SetParameters(m.GetParameters().Select(p => Map(p.ParameterType)).ToArray());
                    var il = method.GetILGenerator();
                    // A non-void method loads a fresh local, which starts zeroed, and returns it:
                    // null for references, zero or false for values.
                    if (returnType != typeof(void))
                        il.Emit(OpCodes.Ldloc, il.DeclareLocal(returnType));
                    il.Emit(OpCodes.Ret);
                    type.DefineMethodOverride(method, m);
                }
            // CreateType completes the class and throws if any interface method is left without an
            // implementation.
            return type.CreateType();
        }
    }
}
