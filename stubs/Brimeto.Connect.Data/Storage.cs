// Stand-in for the Brimeto.Connect.Data sync layer (outside Connect SDK): a project's local storage
// (a folder holding a ".storage" JSON file with the todos, files, attachments and persons, and the
// file contents) and
// its synchronization with the project on the Connect server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Models;
using Brimeto.Connect.Data.Models;
using Brimeto.Connect.Data.Sync;
using Newtonsoft.Json;

namespace Brimeto.Connect.Data
{
    public interface IStorage : IDisposable
    {
        ProjectRepository Project { get; }

        TodoRepository Todos { get; }

        FileRepository Files { get; }

        AttachmentRepository Attachments { get; }

        IEnumerable<Person> Persons { get; }
    }

    public class Storage : IStorage
    {
        class Data
        {
            public Models.Project Project { get; set; }
            public long NextId { get; set; } = 1;
            public List<Todo> Todos { get; set; } = new List<Todo>();
            public List<LocalFile> Files { get; set; } = new List<LocalFile>();
            public List<Attachment> Attachments { get; set; } = new List<Attachment>();
            public List<Person> Persons { get; set; } = new List<Person>();
        }

        const string DataFileName = ".storage";

        readonly string folder;
        readonly string path;
        Data data;

        /// <summary>Opens (or prepares) the storage kept in a folder.</summary>
        public Storage(string folder)
        {
            this.folder = folder;
            path = System.IO.Path.Combine(folder, DataFileName);
            data = File.Exists(path) ? JsonConvert.DeserializeObject<Data>(File.ReadAllText(path)) ?? new Data() : new Data();
            foreach (var entity in data.Todos.Cast<Entity>().Concat(data.Files).Concat(data.Attachments).Concat(data.Persons))
            {
                entity.Storage = this;
            }
            Project = new ProjectRepository(this);
            Todos = new TodoRepository(this);
            Files = new FileRepository(this);
            Attachments = new AttachmentRepository(this);
        }

        public static bool Exists(string folder) => File.Exists(System.IO.Path.Combine(folder, DataFileName));

        internal string ContentFolder
        {
            get
            {
                var content = System.IO.Path.Combine(folder, "content");
                Directory.CreateDirectory(content);
                return content;
            }
        }

        internal Models.Project ProjectData
        {
            get
            {
                if (data.Project != null)
                {
                    data.Project.Storage = this;
                }
                return data.Project;
            }
        }

        internal void SetProject(Client.Models.Project project, SyncClient client)
        {
            data.Project = new Models.Project
            {
                Identifier = project.Identifier, Name = project.Name, Description = project.Description, Location = project.Location,
                RootFolderIdentifier = project.RootFolderIdentifier, IsDeleted = project.IsDeleted, License = project.License,
                Storage = this, SyncClient = client
            };
        }
        internal List<Todo> TodoList => data.Todos;
        internal List<LocalFile> FileList => data.Files;
        internal List<Attachment> AttachmentList => data.Attachments;

        public ProjectRepository Project { get; }
        public TodoRepository Todos { get; }
        public FileRepository Files { get; }
        public AttachmentRepository Attachments { get; }
        public IEnumerable<Person> Persons => data.Persons.Where(p => !p.IsDeleted);

        internal T Add<T>(List<T> list, T entity) where T : Entity
        {
            entity.Id = data.NextId++;
            entity.Storage = this;
            list.Add(entity);
            Save();
            return entity;
        }

        internal LocalFile AddFile(LocalFile parent, string name, bool folder)
        {
            return Add(data.Files, new LocalFile { Name = name, IsFolder = folder, ParentId = parent?.Id ?? 0, IsModified = true });
        }

        internal void AddPerson(Person person) => Add(data.Persons, person);

        /// <summary>Reads the project's members into the storage's persons.</summary>
        internal async Task PullPersonsAsync(SyncClient client, CancellationToken cancellationToken)
        {
            foreach (var user in await client.ProjectClient.Users.ListAsync(cancellationToken).ConfigureAwait(false))
            {
                if (!data.Persons.Any(p => p.Identifier == user.UserId))
                {
                    AddPerson(new Person { Identifier = user.UserId, AccountId = user.UserId, Name = user.Email });
                }
            }
        }

        public void Save()
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(path, JsonConvert.SerializeObject(data, Formatting.Indented));
        }

        public void Dispose()
        {
        }
    }

    public class ProjectRepository
    {
        readonly Storage storage;

        internal ProjectRepository(Storage storage) { this.storage = storage; }

        public Models.Project Get() => storage.ProjectData;
    }

    public abstract class EntityRepository<T> : IEnumerable<T> where T : Entity
    {
        protected readonly Storage storage;

        internal EntityRepository(Storage storage) { this.storage = storage; }

        internal abstract List<T> List { get; }

        public T this[string identifier] => identifier == null ? null : List.FirstOrDefault(e => e.Identifier == identifier || e.Id.ToString() == identifier);

        public T this[long id] => List.FirstOrDefault(e => e.Id == id);

        public IEnumerator<T> GetEnumerator() => List.Where(e => !e.IsDeleted).ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TodoRepository : EntityRepository<Todo>, IPushableRepository<Todo>
    {
        internal TodoRepository(Storage storage) : base(storage) { }

        internal override List<Todo> List => storage.TodoList;

        public void Add(Todo todo) => Insert(todo);

        public Todo Insert(Todo todo) => storage.Add(List, todo);

        public void Update(Todo todo) => storage.Save();

        public void Delete(long id)
        {
            var todo = this[id];
            if (todo != null)
            {
                todo.IsDeleted = true;
                storage.Save();
            }
        }

        /// <summary>Reads the server's todos into the storage and reports what changed.</summary>
        public async Task PullAsync(SyncClient client, IProgress<SyncProgressEventArgs<Todo>> progress = null, Action<Exception> onError = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                await storage.PullPersonsAsync(client, cancellationToken).ConfigureAwait(false);
                var remote = (await client.ProjectClient.Todos.ListAsync(cancellationToken).ConfigureAwait(false)).ToList();
                var added = new List<Todo>();
                var updated = new List<Todo>();
                var deleted = new List<Todo>();
                foreach (var entry in remote)
                {
                    var todo = List.FirstOrDefault(t => t.Identifier == entry.Identifier);
                    if (todo == null)
                    {
                        todo = storage.Add(List, new Todo { Identifier = entry.Identifier });
                        (entry.IsDeleted ? deleted : added).Add(todo);
                    }
                    else
                    {
                        (entry.IsDeleted ? deleted : updated).Add(todo);
                    }
                    todo.Title = entry.Title;
                    todo.Label = entry.Label;
                    todo.Text = entry.Text;
                    todo.Status = entry.Status;
                    todo.Modified = entry.ModifiedOn;
                    todo.IsDeleted = entry.IsDeleted;
                    foreach (var fileIdentifier in entry.FileIdentifiers)
                    {
                        if (!storage.AttachmentList.Any(a => a.Source.Identifier == todo.Identifier && a.Target.Identifier == fileIdentifier))
                        {
                            storage.Add(storage.AttachmentList, new Attachment
                            {
                                Source = new EntityReference { Identifier = todo.Identifier, Name = todo.Title },
                                Target = new EntityReference { Identifier = fileIdentifier, Name = storage.FileList.FirstOrDefault(f => f.Identifier == fileIdentifier)?.Name }
                            });
                        }
                    }
                }
                storage.Save();
                progress?.Report(new SyncProgressEventArgs<Todo>(remote.Count, remote.Count, added, updated, deleted));
            }
            catch (Exception ex) when (onError != null)
            {
                onError(ex);
            }
        }

        /// <summary>Sends the storage's todos to the server.</summary>
        public async Task PushAsync(SyncClient client)
        {
            foreach (var todo in List)
            {
                var entry = new TodoEntry { Identifier = todo.Identifier, Title = todo.Title, Label = todo.Label, Text = todo.Text, Status = todo.Status, IsDeleted = todo.IsDeleted };
                entry.FileIdentifiers = storage.AttachmentList.Where(a => a.SourceId == todo.Id || (todo.Identifier != null && a.Source.Identifier == todo.Identifier))
                    .Select(a => storage.FileList.FirstOrDefault(f => f.Id == a.TargetId && a.TargetId != 0)?.Identifier ?? a.Target.Identifier).Where(i => i != null).ToList();
                var saved = await client.ProjectClient.Todos.SaveAsync(entry).ConfigureAwait(false);
                todo.Identifier = saved?.Identifier ?? todo.Identifier;
                todo.Modified = saved?.ModifiedOn ?? todo.Modified;
                foreach (var attachment in storage.AttachmentList.Where(a => a.SourceId == todo.Id))
                {
                    attachment.Source.Identifier = todo.Identifier;
                    attachment.Target.Identifier = storage.FileList.FirstOrDefault(f => f.Id == attachment.TargetId)?.Identifier ?? attachment.Target.Identifier;
                }
            }
            storage.Save();
        }
    }

    public class FileRepository : EntityRepository<LocalFile>, IPushableRepository<LocalFile>
    {
        internal FileRepository(Storage storage) : base(storage) { }

        internal override List<LocalFile> List => storage.FileList;

        /// <summary>The project's root folder (created locally on first use).</summary>
        public LocalFile RootFolder
        {
            get
            {
                var root = List.FirstOrDefault(f => f.IsFolder && f.ParentId == 0 && f.Name == string.Empty);
                if (root == null)
                {
                    root = storage.Add(List, new LocalFile { Name = string.Empty, IsFolder = true, Identifier = storage.ProjectData?.RootFolderIdentifier });
                }
                return root;
            }
        }

        /// <summary>Reads the server's file tree into the storage (the contents are pulled per file).</summary>
        public async Task PullAsync(SyncClient client, IProgress<SyncProgressEventArgs<LocalFile>> progress = null, Action<Exception> onError = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            try
            {
                var remote = (await client.ProjectClient.Files.ListAsync(cancellationToken).ConfigureAwait(false)).ToList();
                var root = RootFolder;
                var added = new List<LocalFile>();
                var updated = new List<LocalFile>();
                var deleted = new List<LocalFile>();
                var pending = new List<FileEntry>(remote);
                // parents before children
                while (pending.Count > 0)
                {
                    var ready = pending.Where(e => e.ParentIdentifier == null || e.ParentIdentifier == root.Identifier || List.Any(f => f.Identifier == e.ParentIdentifier)).ToList();
                    if (ready.Count == 0)
                    {
                        break;
                    }
                    foreach (var entry in ready)
                    {
                        pending.Remove(entry);
                        var parent = entry.ParentIdentifier == null || entry.ParentIdentifier == root.Identifier ? root : List.First(f => f.Identifier == entry.ParentIdentifier);
                        var file = List.FirstOrDefault(f => f.Identifier == entry.Identifier);
                        if (file == null)
                        {
                            file = storage.AddFile(parent, entry.Name, entry.IsFolder);
                            file.Identifier = entry.Identifier;
                            file.IsModified = false;
                            (entry.IsDeleted ? deleted : added).Add(file);
                        }
                        else
                        {
                            (entry.IsDeleted ? deleted : updated).Add(file);
                        }
                        file.Name = entry.Name;
                        file.Modified = entry.ModifiedOn;
                        file.ParentId = parent.Id;
                        file.IsDeleted = entry.IsDeleted;
                    }
                }
                foreach (var file in List.Where(f => f.Identifier != null && f != root && !f.IsModified && remote.All(e => e.Identifier != f.Identifier)).ToList())
                {
                    file.IsDeleted = true;
                    deleted.Add(file);
                }
                // relations read before their files were known get the file names now
                foreach (var attachment in storage.AttachmentList.Where(a => a.Target.Name == null))
                {
                    attachment.Target.Name = List.FirstOrDefault(f => f.Identifier == attachment.Target.Identifier)?.Name;
                }
                storage.Save();
                progress?.Report(new SyncProgressEventArgs<LocalFile>(remote.Count, remote.Count, added, updated, deleted));
            }
            catch (Exception ex) when (onError != null)
            {
                onError(ex);
            }
        }

        /// <summary>Sends the storage's new, changed and deleted files to the server.</summary>
        public async Task PushAsync(SyncClient client)
        {
            foreach (var file in List.Where(f => f != RootFolder).ToList())
            {
                await file.PushAsync(client).ConfigureAwait(false);
            }
        }
    }

    public class AttachmentRepository : IEnumerable<Attachment>
    {
        readonly Storage storage;

        internal AttachmentRepository(Storage storage) { this.storage = storage; }

        public Attachment Link(Todo todo, LocalFile file)
        {
            return storage.Add(storage.AttachmentList, new Attachment
            {
                SourceId = todo.Id,
                TargetId = file.Id,
                Source = new EntityReference { Identifier = todo.Identifier ?? todo.Id.ToString(), Name = todo.Title },
                Target = new EntityReference { Identifier = file.Identifier ?? file.Id.ToString(), Name = file.Name }
            });
        }

        /// <summary>The relations whose todo and file both still exist.</summary>
        public IEnumerator<Attachment> GetEnumerator() => storage.AttachmentList.Where(a => !a.IsDeleted && !EndDeleted(a)).ToList().GetEnumerator();

        bool EndDeleted(Attachment attachment)
        {
            var todo = storage.TodoList.FirstOrDefault(t => (attachment.SourceId != 0 && t.Id == attachment.SourceId) || (t.Identifier != null && t.Identifier == attachment.Source.Identifier));
            var file = storage.FileList.FirstOrDefault(f => (attachment.TargetId != 0 && f.Id == attachment.TargetId) || (f.Identifier != null && f.Identifier == attachment.Target.Identifier));
            return todo?.IsDeleted == true || file?.IsDeleted == true;
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Brimeto.Connect.Data.Sync
{
    public interface IPushableRepository<T>
    {
        Task PushAsync(SyncClient client);
    }

    public class SynchronizationException : Exception
    {
        public SynchronizationException(string message, Exception inner = null) : base(message, inner) { }
    }

    /// <summary>Synchronizes local storages with one project on the server.</summary>
    public class SyncClient
    {
        SyncClient(IProjectClient projectClient)
        {
            ProjectClient = projectClient;
        }

        public IProjectClient ProjectClient { get; }

        public static SyncClient Create(IProjectClient projectClient)
        {
            if (projectClient == null)
            {
                throw new ArgumentNullException(nameof(projectClient));
            }
            return new SyncClient(projectClient);
        }

        /// <summary>Creates the project's local storage at a path.</summary>
        public async Task<IStorage> CreateStorageAsync(string path)
        {
            var storage = new Storage(path);
            storage.SetProject(ProjectClient.Project, this);
            await storage.PullPersonsAsync(this, CancellationToken.None).ConfigureAwait(false);
            storage.Save();
            return storage;
        }
    }
}

namespace Brimeto.Connect.Data.Sync.Relation
{
    using Brimeto.Connect.Data.Models;

    public static class Relations
    {
        public static bool IsTodoFileRelation(Attachment attachment, Todo todo)
        {
            return attachment.SourceId == todo.Id || (todo.Identifier != null && attachment.Source.Identifier == todo.Identifier);
        }

        public static bool IsTodoFileRelation(Attachment attachment, LocalFile file)
        {
            return attachment.TargetId == file.Id || (file.Identifier != null && attachment.Target.Identifier == file.Identifier);
        }
    }
}

