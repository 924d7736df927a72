/*
 * Lets view models run against the engine without an Android host. HostCalls keeps a shared log of
 * host calls and a table of answers. Register emits a class at run time for a host interface: each
 * method logs its name and arguments through Record and returns Answer for that name. The class is
 * added to the dependency container as a singleton. EngineHost resets that state and the
 * container, registers the engine's services and the recording host services, then resolves the
 * folders, diagnostics and engine the tests use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Model;
using Brimeto.Solvarix.Core.Model.Interfaces;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Interfaces;
using Solvarix.Tests.CoordinateSystem;
using Solvarix.Tests.Storage;
using SolvarixEngine = Brimeto.Solvarix.Core.Base.Solvarix;

namespace Solvarix.Tests.ViewModels
{
    /// <summary>
    /// What the view models ask of the Android host (pages, dialogs, toasts, device): each host
    /// service is a class built at run time whose members record the call here and answer what a
    /// test set under the member's name, else their type's default (a finished task for tasks).
    /// </summary>
    public static class HostCalls
    {
        /// <summary>
        /// One lock, on this list, guards both the log and the answers, since recording classes are
        /// also called from background tasks such as the loading view model's Init.
        /// </summary>
        private static readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();
        private static readonly Dictionary<string, object> answers = new Dictionary<string, object>();

        public static void Record(string name, object[] args)
        {
            lock (calls) calls.Add(new KeyValuePair<string, object[]>(name, args));
        }

        public static T Answer<T>(string name)
        {
            object value;
            lock (calls) answers.TryGetValue(name, out value);
            Type t = typeof(T);
            // A plain Task always gets a completed task, whatever answer was set for the name.
            if (t == typeof(Task))
                return (T)(object)Task.CompletedTask;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Task<>))
            {
                Type r = t.GetGenericArguments()[0];
                // The set answer becomes the task's result, or else the result type's default;
                // with nothing set, Task<bool> yields a finished task holding false.
                // Task.FromResult is called through reflection because the result type is only
                // known at run time.
                object result = value ?? (r.IsValueType ? Activator.CreateInstance(r) : null);
                return (T)typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(r).Invoke(null, new[] { result });
            }
            // Other types get the set value cast to T, or default(T); a value of the wrong type
            // throws InvalidCastException.
            return value == null ? default(T) : (T)value;
        }

        public static void Set(string name, object answer)
        {
            lock (calls) answers[name] = answer;
        }

        public static object[] Last(string name)
        {
            // The arguments of the latest call with that name, or null if there was none, since
            // the default pair's Value is null.
            lock (calls) return calls.LastOrDefault(c => c.Key == name).Value;
        }

        public static int Count(string name)
        {
            lock (calls) return calls.Count(c => c.Key == name);
        }

        /// <summary>
        /// Answers are cleared too, so each EngineHost starts with every member returning defaults.
        /// </summary>
        public static void Reset()
        {
            lock (calls)
            {
                calls.Clear();
                answers.Clear();
            }
        }

        /// <summary>
        /// Registers a recording class for the host service iface.
        /// </summary>
        public static void Register(Type iface)
        {
            // Calls the generic DependencyManager.Add through reflection because the interface and
            // the emitted class are known only at run time.
            typeof(DependencyManager).GetMethod(nameof(DependencyManager.Add))
                .MakeGenericMethod(iface, RecordingType(iface))
                .Invoke(null, new object[] { InjectionType.SINGLETON });
        }

        private static Type RecordingType(Type iface)
        {
            // Each call defines a new dynamic assembly, so registering the same interface twice
            // emits two separate types.
            string name = "Host" + iface.Name;
            var module = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Run).DefineDynamicModule(name);
            var type = module.DefineType(name, TypeAttributes.Public | TypeAttributes.Class, typeof(object), new[] { iface });
            // Methods of base interfaces are implemented too, since the class must satisfy the
            // whole chain; property getters appear here as get_ methods.
            foreach (var i in iface.GetInterfaces().Append(iface))
                foreach (var m in i.GetMethods())
                {
                    // Explicit implementations named Interface.Method, private, virtual, final and
                    // new-slot, bound to the interface method by DefineMethodOverride below, so
                    // same-named members of different interfaces don't clash.
                    var method = type.DefineMethod(i.Name + "." + m.Name, MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot);
                    // Generic methods get their own type parameters with the same names, which Map
                    // puts into the signature.
                    Type[] generic = m.IsGenericMethodDefinition
                        ? method.DefineGenericParameters(m.GetGenericArguments().Select(a => a.Name).ToArray())
                        : Type.EmptyTypes;
                    // Rewrites a signature type so it refers to the new method's generic
                    // parameters: by-ref types through their element type, method generic
                    // parameters by position, and generic type arguments recursively, so Task<T>
                    // becomes Task of the new method's T.
                    Type Map(Type t) => t.IsByRef ? Map(t.GetElementType()).MakeByRefType()
                        : t.IsGenericMethodParameter ? generic[t.GenericParameterPosition]
                        : t.IsGenericType ? t.GetGenericTypeDefinition().MakeGenericType(t.GetGenericArguments().Select(Map).ToArray())
                        : t;
                    Type returnType = Map(m.ReturnType);
                    var parameters = m.GetParameters().Select(p => Map(p.ParameterType)).ToArray();
                    method.SetReturnType(returnType);
                    method.SetParameters(parameters);
                    var il = method.GetILGenerator();
                    // The emitted body is Record(name, new object[] { args }) and, for non-void
                    // methods, return Answer<returnType>(name).
                    il.Emit(OpCodes.Ldstr, m.Name);
                    il.Emit(OpCodes.Ldc_I4, parameters.Length);
                    il.Emit(OpCodes.Newarr, typeof(object));
                    for (int p = 0; p < parameters.Length; p++)
                    {
                        il.Emit(OpCodes.Dup);
                        il.Emit(OpCodes.Ldc_I4, p);
                        // By-ref parameters are logged as null rather than dereferenced.
                        if (parameters[p].IsByRef)
                            il.Emit(OpCodes.Ldnull);
                        else
                        {
                            // Argument 0 is the instance, so parameter p is loaded from p + 1;
                            // value types and generic parameters are boxed to fit the object
                            // array.
                            il.Emit(OpCodes.Ldarg, p + 1);
                            if (parameters[p].IsGenericParameter || parameters[p].IsValueType)
                                il.Emit(OpCodes.Box, parameters[p]);
                        }
                        il.Emit(OpCodes.Stelem_Ref);
                    }
                    il.Emit(OpCodes.Call, typeof(HostCalls).GetMethod(nameof(Record)));
                    // Void methods return straight after recording.
                    if (returnType != typeof(void))
                    {
                        il.Emit(OpCodes.Ldstr, m.Name);
                        il.Emit(OpCodes.Call, typeof(HostCalls).GetMethod(nameof(Answer)).MakeGenericMethod(returnType));
                    }
                    il.Emit(OpCodes.Ret);
                    type.DefineMethodOverride(method, m);
                }
            return type.CreateType();
        }
    }

    /// <summary>
    /// The engine joined as SolvarixApplication joins it, the Android host's services recording
    /// (HostCalls), with a project made from the test template and opened (B2, B3).
    /// </summary>
    internal sealed class EngineHost : IDisposable
    {
        public const string Project = "vm1";

        /// <summary>
        /// The order matters. HostCalls and the container are reset first, then the engine services
        /// and host services are registered, then the extra registrations and the device factory.
        /// The engine singleton is added last, so it is resolved with everything in place.
        /// ownDeviceFactory lets a caller register its own IGnssDeviceFactory in registerMore.
        /// </summary>
        public EngineHost(Action registerMore = null, bool ownDeviceFactory = false)
        {
            HostCalls.Reset();
            DependencyManager.ResetService();
            Engine.WorkflowTests.RegisterEngineServices();
            HostCalls.Register(typeof(INavigationManager));
            HostCalls.Register(typeof(INotificationManager));
            HostCalls.Register(typeof(IToastManager));
            HostCalls.Register(typeof(ISounds));
            HostCalls.Register(typeof(ICompassUnit));
            registerMore?.Invoke();
            if (!ownDeviceFactory)
                HostCalls.Register(typeof(IGnssDeviceFactory));
            DependencyManager.Add<ISolvarix, SolvarixEngine>(InjectionType.SINGLETON);

            // The casts expect the engine service registration to provide TempFolders and
            // RecordingDiagnostics; any other implementation throws InvalidCastException here.
            Folders = (TempFolders)DependencyManager.Get<IFolderProvider>();
            Diagnostics = (RecordingDiagnostics)DependencyManager.Get<Brimeto.Solvarix.IDiagnostics.IDiagnostics>();
            S = DependencyManager.Get<ISolvarix>();
            // Points the model's application manager at the same engine instance that the view
            // models resolve.
            Brimeto.Solvarix.Core.Model.Model.Instance.ApplicationManager.iSolvarix = S;
        }

        public ISolvarix S { get; }

        public TempFolders Folders { get; }

        public RecordingDiagnostics Diagnostics { get; }

        /// <summary>
        /// A new project from the template "site" (GIS table Tree, layer Vegetation drawn with the
        /// line style Hedge), written and opened as the app does.
        /// </summary>
        public async Task OpenProject()
        {
            await CreateProject();
            await S.Store.LoadSurvey(new SolvarixProjectModel { Name = Project }, null, false, CancellationToken.None);
        }

        public async Task CreateProject()
        {
            // The template named site must exist before CreateEmptyProject builds the project from
            // it.
            TestTemplate.WriteGlobal(Diagnostics, Folders, "site");
            // The geoid of the default coordinate system, which the start copies from the app's assets.
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Assets/ApplicationData/stock/fixed/ww15mgh.ggf"), Path.Combine(Folders.GeodataDir, "ww15mgh.ggf"), true);
            await S.Store.CreateEmptyProject(Project, "site", "view models", "test");
        }

        public void Dispose()
        {
            Folders.Dispose();
            DependencyManager.ResetService();
            HostCalls.Reset();
        }
    }
}
