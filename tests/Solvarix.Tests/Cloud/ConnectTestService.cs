using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Models;
using Brimeto.Identity.OAuth;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IFolderProvider;
using Brimeto.Solvarix.TypesAndEnums;
using Newtonsoft.Json;
using Solvarix.Tests.CoordinateSystem;
using Solvarix.Tests.Maps;
using Solvarix.Tests.Storage;

namespace Solvarix.Tests.Cloud
{
    /// <summary>
    /// A Connect service on 127.0.0.1 holding projects, their file trees with contents, todos,
    /// members, licences and regions in memory, answering the routes 005's client calls. Requests
    /// without the signed-in user's token are refused.
    /// </summary>
    internal sealed class ConnectTestService : IDisposable
    {
        /// <summary>
        /// Default token that the server demands and that ConnectServices.Register gives the
        /// sign-in, so the two agree unless a test passes a different value to one side.
        /// </summary>
        public const string Token = "connect-token";

        /// <summary>
        /// One node of a project's file tree; Content is null for a folder, and AddFile derives
        /// IsFolder from that.
        /// </summary>
        public sealed class StoredFile
        {
            public FileEntry Entry;
            public byte[] Content;
        }

        public sealed class StoredProject
        {
            public Project Project;
            public List<StoredFile> Files = new List<StoredFile>();
            public List<TodoEntry> Todos = new List<TodoEntry>();
        }

        /// <summary>
        /// Guards NewId and the whole of each request, because LocalHttpServer answers every
        /// request on its own task and these run concurrently.
        /// </summary>
        readonly object gate = new object();
        int nextId = 1;

        public List<StoredProject> Projects { get; } = new List<StoredProject>();
        public List<License> Licenses { get; } = new List<License>();
        public List<Region> Regions { get; } = new List<Region>();
        /// <summary>
        /// Returned both for the top-level users route and as the only member of every project.
        /// </summary>
        public User Me { get; } = new User { Id = "acc-1", UserId = "user-1", Email = "surveyor@example.org" };
        public LocalHttpServer Server { get; }

        readonly string token;

        /// <summary>
        /// If the token here differs from the one the sign-in sends, every request is answered 401.
        /// </summary>
        public ConnectTestService(string token = Token)
        {
            this.token = token;
            Server = new LocalHttpServer(Answer);
        }

        public string NewId(string prefix) { lock (gate) { return prefix + (nextId++).ToString(CultureInfo.InvariantCulture); } }

        public StoredProject AddProject(string name)
        {
            // The root folder is only an identifier and has no StoredFile of its own; top-level
            // files point to it through ParentIdentifier.
            var project = new StoredProject { Project = new Project { Identifier = NewId("p"), Name = name, Location = "europe", RootFolderIdentifier = NewId("root") } };
            Projects.Add(project);
            return project;
        }

        /// <summary>
        /// A Connect project "Roads" with one survey: todo t1 linked to Solvarix/job1/job1.pdt.
        /// </summary>
        public StoredProject AddSurveyProject(byte[] pdtContent)
        {
            var project = AddProject("Roads");
            // Null content makes folders, so the chain root, Solvarix, job1 and then the job1.pdt
            // file is linked only through ParentIdentifier.
            var solvarix = AddFile(project, project.Project.RootFolderIdentifier, "Solvarix", null);
            var job = AddFile(project, solvarix.Entry.Identifier, "job1", null);
            var pdt = AddFile(project, job.Entry.Identifier, "job1.pdt", pdtContent);
            project.Todos.Add(new TodoEntry { Identifier = "t1", Title = "job1", Status = "RESOLVED", ModifiedOn = new DateTime(2026, 3, 1, 0, 0, 0, DateTimeKind.Utc), FileIdentifiers = { pdt.Entry.Identifier } });
            return project;
        }

        public StoredFile AddFile(StoredProject project, string parentIdentifier, string name, byte[] content)
        {
            // IsFolder depends only on content being null, so an empty byte array still makes a
            // file.
            var file = new StoredFile { Entry = new FileEntry { Identifier = NewId("f"), ParentIdentifier = parentIdentifier, Name = name, IsFolder = content == null, ModifiedOn = DateTime.UtcNow }, Content = content };
            project.Files.Add(file);
            return file;
        }

        /// <summary>
        /// Single throws when no project or several projects match; during a request,
        /// LocalHttpServer turns that exception into a 500.
        /// </summary>
        public StoredProject Project(string identifier) => Projects.Single(p => p.Project.Identifier == identifier);

        static LocalHttpServer.Response Json(object value, int status = 200) => LocalHttpServer.Response.Json(JsonConvert.SerializeObject(value), status);

        LocalHttpServer.Response Answer(LocalHttpServer.Request request)
        {
            // A missing header reads as null, which never matches, so it is refused with 401 too.
            if (request.Headers["Authorization"] != "Bearer " + token)
            {
                return LocalHttpServer.Response.Json("{\"error\":\"invalid_token\"}", 401);
            }

            // Trims the outer slashes, splits the path and unescapes each segment, so names arrive
            // decoded; for example, /projects/p1/files/f5 gives projects, p1, files and f5.
            var parts = request.Path.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            lock (gate)
            {
                // These first segments are answered without looking at the rest of the path.
                switch (parts[0])
                {
                    case "users": return Json(Me);
                    case "licenses": return Json(Licenses);
                    case "regions": return Json(Regions);
                }

                // One segment, or a second segment of me, addresses the project collection
                // whatever the first segment is: POST creates a project and any other method lists
                // them.
                if (parts.Length == 1 || parts[1] == "me")
                {
                    if (request.Method == "POST")
                    {
                        var created = AddProject(JsonConvert.DeserializeObject<Project>(request.Body).Name);
                        // AddProject sets only name, location and identifiers, so the licence is
                        // copied from the request body separately.
                        created.Project.License = JsonConvert.DeserializeObject<Project>(request.Body).License;
                        return Json(created.Project, 201);
                    }
                    return Json(Projects.Select(p => p.Project));
                }

                // The second segment is the project identifier, and the third segment picks the
                // collection.
                var project = Project(parts[1]);
                switch (parts[2])
                {
                    case "users":
                        return Json(new[] { Me });
                    case "todos" when request.Method == "GET":
                        return Json(project.Todos);
                    case "todos":
                        var todo = JsonConvert.DeserializeObject<TodoEntry>(request.Body);
                        project.Todos.RemoveAll(t => t.Identifier == todo.Identifier);
                        todo.Identifier ??= NewId("t");
                        todo.ModifiedOn = DateTime.UtcNow;
                        project.Todos.Add(todo);
                        return Json(todo);
                    case "folders":
                        var folder = JsonConvert.DeserializeObject<FileEntry>(request.Body);
                        return Json(AddFile(project, folder.ParentIdentifier, folder.Name, null).Entry, 201);
                    // With exactly three segments, GET lists every entry, including those marked
                    // deleted, which keep IsDeleted set.
                    case "files" when parts.Length == 2 + 1 && request.Method == "GET":
                        return Json(project.Files.Select(f => f.Entry));
                    // Any other method on the same path is an upload: parent and name come from
                    // the query and the raw body is the content. A live file with the same parent
                    // and name is overwritten and keeps its identifier; otherwise a new one is
                    // added, and both cases answer 201.
                    case "files" when parts.Length == 2 + 1:
                        var parent = request.Query("parent");
                        var name = request.Query("name");
                        var existing = project.Files.FirstOrDefault(f => f.Entry.ParentIdentifier == parent && f.Entry.Name == name && !f.Entry.IsDeleted);
                        if (existing == null)
                        {
                            existing = AddFile(project, parent, name, request.BodyBytes);
                        }
                        // Needed for an existing file; for a new one it repeats what AddFile set.
                        existing.Content = request.BodyBytes;
                        existing.Entry.ModifiedOn = DateTime.UtcNow;
                        return Json(existing.Entry, 201);
                    // DELETE only marks the file or folder and everything below it as deleted; the
                    // entries stay in the list, and the 204 reply has no body.
                    case "files" when request.Method == "DELETE":
                        Delete(project, parts[3]);
                        return new LocalHttpServer.Response { Status = 204 };
                    case "files":
                        // Returns the stored bytes; a folder's null content leaves LocalHttpServer
                        // writing no body, and an unknown identifier makes Single throw, which
                        // becomes a 500.
                        return new LocalHttpServer.Response { BodyBytes = project.Files.Single(f => f.Entry.Identifier == parts[3]).Content, ContentType = "application/octet-stream" };
                }
            }
            // Reached when the third segment matches no case.
            return new LocalHttpServer.Response { Status = 404, Body = "not found", ContentType = "text/plain" };
        }

        /// <summary>
        /// Marks the item and its direct children, then recurses into each child but never into the
        /// item itself, so it ends on any tree; for example, for folder f3 holding f4 holding f5,
        /// Delete(f3) marks f3 and f4, the call on f4 marks f4 again and f5, and the call on f5
        /// finds only f5.
        /// </summary>
        void Delete(StoredProject project, string identifier)
        {
            // ToList takes a snapshot before any entry is changed.
            foreach (var file in project.Files.Where(f => f.Entry.Identifier == identifier || f.Entry.ParentIdentifier == identifier).ToList())
            {
                file.Entry.IsDeleted = true;
                if (file.Entry.Identifier != identifier)
                {
                    Delete(project, file.Entry.Identifier);
                }
            }
        }

        bool disposed;

        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
                Server.Dispose();
            }
        }
    }

    /// <summary>
    /// The services the Connect repository takes from DependencyManager, registered as
    /// SolvarixApplication registers them, with the Connect address set to the test's server and
    /// the sign-in answering the test's token.
    /// </summary>
    internal static class ConnectServices
    {
        /// <summary>
        /// Sets the static address, token and logout count first, because the ConnectUrls and
        /// ConnectAuthentication instances read those fields. Setting Logouts to zero makes each
        /// test count its own sign-outs. Every service is registered as a single instance.
        /// </summary>
        public static TempFolders Register(Uri connectServiceUri, string token = ConnectTestService.Token)
        {
            ConnectUrls.ConnectUri = connectServiceUri.ToString();
            ConnectAuthentication.Token = token;
            ConnectAuthentication.Logouts = 0;
            DependencyManager.Add<Brimeto.Solvarix.IDiagnostics.IDiagnostics, MapsDiagnostics>(InjectionType.SingleInstance);
            DependencyManager.Add<INotificationManager, MapsNotifications>(InjectionType.SingleInstance);
            DependencyManager.Add<ITranslationManager, CoordinateSystemTests.IdTranslations>(InjectionType.SingleInstance);
            DependencyManager.Add<IFolderProvider, TempFolders>(InjectionType.SingleInstance);
            DependencyManager.Add<IServiceUrlProvider, ConnectUrls>(InjectionType.SingleInstance);
            DependencyManager.Add<IAuthenticationHandler, ConnectAuthentication>(InjectionType.SingleInstance);
            DependencyManager.Add<ISolvarixFileManager, ConnectFileManager>(InjectionType.SingleInstance);
            // the engine the file manager reads a project's coordinate system with
            DependencyManager.Add<Brimeto.Solvarix.Core.Model.Interfaces.IGNSSSettingManager, Brimeto.Solvarix.Core.Model.TypesAndEnums.GNSSSettingManager>(InjectionType.SingleInstance);
            DependencyManager.Add<Brimeto.Solvarix.Core.Model.Interfaces.IGNSSDriverModel, Brimeto.Solvarix.Core.Model.GNSSDriverModel>(InjectionType.SingleInstance);
            DependencyManager.Add<Brimeto.Solvarix.Core.Model.Interfaces.ICoordinateSystemManager, Brimeto.Solvarix.Core.Model.TypesAndEnums.CoordinateSystemManager>(InjectionType.SingleInstance);
            DependencyManager.Add<Brimeto.Solvarix.Core.Model.Interfaces.IUnitManager, Brimeto.Solvarix.Core.Model.TypesAndEnums.UnitManager>(InjectionType.SingleInstance);
            DependencyManager.Add<Brimeto.Solvarix.Core.Model.Interfaces.IGraphicsFactory, Brimeto.Solvarix.Core.Base.GraphicWrapper.GraphicsFactory>(InjectionType.SingleInstance);
            foreach (var iface in new[] { typeof(INavigationManager), typeof(Brimeto.Solvarix.Interfaces.IToastManager), typeof(Brimeto.Solvarix.Interfaces.ISounds), typeof(Brimeto.Solvarix.Core.Model.Interfaces.IGnssDeviceFactory), typeof(Brimeto.Solvarix.Core.Model.Interfaces.ICompassUnit) })
                Solvarix.Tests.Engine.ProjectJobTests.Register(iface);
            DependencyManager.Add<Brimeto.Solvarix.Core.Model.Interfaces.ISolvarix, Brimeto.Solvarix.Core.Base.Solvarix>(InjectionType.SingleInstance);
            // The cast holds because TempFolders was registered for IFolderProvider above, and it
            // gives the test the same single instance the repository will use.
            return (TempFolders)DependencyManager.Get<IFolderProvider>();
        }
    }

    /// <summary>
    /// Reads a project's coordinate-system data as the app's file manager does, through a fresh
    /// engine's store and the survey reader (the app's file manager names PdnVersion.Pdt130, which
    /// 034 does not hold; the current version is read here).
    /// </summary>
    internal sealed class ConnectFileManager : ISolvarixFileManager
    {
        public void DeserializeDataForUNV(string path, ref UNVPDTData unvData)
        {
            // Builds a fresh engine and store on every call, so nothing carries over between
            // reads; the result is written into unvData by reference.
            var storeObject = new Brimeto.Solvarix.Core.Base.Storage.store(new Brimeto.Solvarix.Core.Base.Solvarix());
            new Brimeto.Solvarix.Core.Base.Storage.surveyreader(path).ReadSurveyForUNVData(storeObject, ref unvData, Brimeto.Solvarix.Storage.Pdt11.PdnWorker.PdnVersion.CurrentVersion);
        }
    }

    /// <summary>
    /// A sign-in that always reports authenticated and puts the static Token as a bearer header on
    /// every request. The retry after a refused request sends the same token again, so a wrong
    /// token stays refused. Logout only counts calls in the static Logouts.
    /// </summary>
    internal sealed class ConnectAuthentication : IAuthenticationHandler, ICredentialsProvider
    {
        public static string Token;
        public static int Logouts;

        public ICredentialsProvider CredentialsProvider => this;
        public Task AuthorizeAsync(HttpRequestMessage request)
        {
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Token);
            return Task.CompletedTask;
        }
        public Task InvalidateAndAuthorizeAsync(HttpRequestMessage request, HttpResponseMessage response) => AuthorizeAsync(request);
        public Task<string> GetAccessToken() => Task.FromResult(Token);
        public Task<string> GetIdTokenRefreshed() => Task.FromResult<string>(null);
        public Task<bool> GetAuthenticated() => Task.FromResult(true);
        public Task<string> GetUserTid() => Task.FromResult<string>(null);
        public Task<string> GetRefreshToken() => Task.FromResult<string>(null);
        public Task<string> GetIdToken() => Task.FromResult<string>(null);
        public Task<string> GetUserEMail() => Task.FromResult("surveyor@example.org");
        public Task Logout() { Logouts++; return Task.CompletedTask; }
        public NetworkCredential WebDavNetworkCredential { get; set; }
        public NetworkCredential GetCredential(CloudMode cloudMode) => null;
        public void SetCredentials(CloudMode cloudMode, NetworkCredential networkCredential) { }
    }

    /// <summary>
    /// Only the Connect service address is supplied, taken from the static ConnectUri that Register
    /// sets; every other endpoint and credential is null.
    /// </summary>
    internal sealed class ConnectUrls : IServiceUrlProvider
    {
        public static string ConnectUri;

        public BrimetoEndpointType BrimetoServicesDeploymentEnvironmentType { get; set; }
        public EnvironmentType SolvarixServicesDeploymentEnvironmentType { get; set; }
        public ClientCredentials BrimetoConnectClientCredential => null;
        public ClientCredentials SolvarixProcessorClientCredential => null;
        public string BrimetoConnectServiceUri => ConnectUri;
        public string BrimetoAuthorityServiceUri => null;
        public string BrimetoConnectMapsServiceUri => null;
        public string UserCoordinateSystemServiceUri => null;
        public string GeoIpSystemServiceUri => null;
        public string MapTileSystemServiceUri => null;
        public string SolvarixProcessorServiceUri => null;
        public string SolvarixProcessorAuthorityUri => null;
    }
}
