// Stand-in for the Brimeto.Connect.Data sync layer (outside Connect SDK): the local project
// storage's entities (todos, files, attachments, persons) and the progress of a synchronization.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Brimeto.Connect.Data.Sync;
using Newtonsoft.Json;

namespace Brimeto.Connect.Data.Models
{

    public abstract class Entity
    {
        /// <summary>Local id in the storage.</summary>
        public long Id { get; set; }

        /// <summary>Identifier on the server; null until pushed.</summary>
        public string Identifier { get; set; }

        public bool IsDeleted { get; set; }

        [JsonIgnore]
        internal Storage Storage { get; set; }
    }

    public class Todo : Entity
    {
        public string Title { get; set; }

        public string Label { get; set; }

        public string Text { get; set; }

        public string Status { get; set; }

        /// <summary>Last change on the server.</summary>
        public DateTime Modified { get; set; }

        public List<Person> AssignedTo { get; set; } = new List<Person>();
    }

    public class Person : Entity
    {
        public string AccountId { get; set; }

        public string Name { get; set; }
    }

    public class EntityReference
    {
        public string Identifier { get; set; }

        public string Name { get; set; }
    }

    /// <summary>A relation between a todo (source) and a file (target).</summary>
    public class Attachment : Entity
    {
        public EntityReference Source { get; set; } = new EntityReference();

        public EntityReference Target { get; set; } = new EntityReference();

        public long SourceId { get; set; }

        public long TargetId { get; set; }
    }

    /// <summary>A file or folder of the project, with its content kept in the storage's folder.</summary>
    public class LocalFile : Entity
    {
        public string Name { get; set; }

        public bool IsFolder { get; set; }

        public long ParentId { get; set; }

        /// <summary>Content not yet pushed.</summary>
        public bool IsModified { get; set; }

        /// <summary>Last change of the content.</summary>
        public DateTimeOffset Modified { get; set; }

        [JsonIgnore]
        public LocalFile Parent => Storage?.FileList.FirstOrDefault(f => f.Id == ParentId && ParentId != 0);

        [JsonIgnore]
        public LocalFile ParentFolder => Parent;

        [JsonIgnore]
        public string Path => Parent == null ? "/" + Name : Parent.Path.TrimEnd('/') + "/" + Name;

        [JsonIgnore]
        public IEnumerable<LocalFile> Children => Storage == null
            ? Enumerable.Empty<LocalFile>()
            : Storage.FileList.Where(f => f.ParentId == Id && f.Id != Id).ToList();

        public LocalFile AddFolder(string name)
        {
            return Storage.AddFile(this, name, true);
        }

        public LocalFile AddFile(string name, Stream content)
        {
            var file = Storage.AddFile(this, name, false);
            using (var target = File.Create(file.GetContentPath()))
            {
                content.CopyTo(target);
            }
            file.IsModified = true;
            Storage.Save();
            return file;
        }

        /// <summary>Adds (or replaces) a file of this folder with the content of a local file.</summary>
        public Task<LocalFile> AddFileAsync(string localPath)
        {
            var name = System.IO.Path.GetFileName(localPath);
            var file = Children.FirstOrDefault(f => f.Name == name && !f.IsFolder);
            if (file != null)
            {
                file.IsDeleted = false;
                return file.UpdateFileAsync(localPath).ContinueWith(t => { t.GetAwaiter().GetResult(); return file; });
            }
            using (var content = File.OpenRead(localPath))
            {
                return Task.FromResult(AddFile(name, content));
            }
        }

        /// <summary>Replaces the content with that of a local file.</summary>
        public Task UpdateFileAsync(string localPath)
        {
            File.Copy(localPath, GetContentPath(), true);
            IsModified = true;
            Storage.Save();
            return Task.CompletedTask;
        }

        public bool Undelete()
        {
            IsDeleted = false;
            Storage.Save();
            return true;
        }

        /// <summary>The path of the content on disk.</summary>
        public string GetContentPath(string folder = null, string name = null)
        {
            return System.IO.Path.Combine(folder ?? Storage.ContentFolder, name ?? Id.ToString());
        }

        public void Delete()
        {
            IsDeleted = true;
            foreach (var child in Children)
            {
                child.Delete();
            }
            Storage.Save();
        }

        /// <summary>Downloads the content from the server.</summary>
        public async Task PullAsync(SyncClient client, IProgress<double> progress = null, Action<double> progressCallback = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (IsFolder || Identifier == null)
            {
                return;
            }
            using (var source = await client.ProjectClient.Files.DownloadAsync(Identifier, cancellationToken).ConfigureAwait(false))
            using (var target = File.Create(GetContentPath()))
            {
                await source.CopyToAsync(target, 81920, cancellationToken).ConfigureAwait(false);
            }
            progress?.Report(100);
            progressCallback?.Invoke(100);
            IsModified = false;
            Storage.Save();
        }

        /// <summary>Uploads the file (and the folders above it that the server lacks).</summary>
        public async Task PushAsync(SyncClient client, Action<double> progressCallback = null, CancellationToken cancellationToken = default(CancellationToken))
        {
            var parent = Parent;
            if (parent != null && parent.Identifier == null)
            {
                await parent.PushAsync(client, null, cancellationToken).ConfigureAwait(false);
            }
            var parentIdentifier = parent?.Identifier ?? client.ProjectClient.Project.RootFolderIdentifier;
            if (IsDeleted)
            {
                if (Identifier != null)
                {
                    await client.ProjectClient.Files.DeleteAsync(Identifier, cancellationToken).ConfigureAwait(false);
                }
            }
            else if (IsFolder)
            {
                if (Identifier == null)
                {
                    Identifier = (await client.ProjectClient.Files.CreateFolderAsync(parentIdentifier, Name, cancellationToken).ConfigureAwait(false))?.Identifier;
                }
            }
            else if (IsModified || Identifier == null)
            {
                using (var content = File.OpenRead(GetContentPath()))
                {
                    Identifier = (await client.ProjectClient.Files.UploadAsync(parentIdentifier, Name, content, cancellationToken).ConfigureAwait(false))?.Identifier;
                }
            }
            IsModified = false;
            progressCallback?.Invoke(100);
            Storage.Save();
        }
    }

    /// <summary>The project a storage holds, with the storage and its pending uploads.</summary>
    public class Project : Client.Models.Project
    {
        [JsonIgnore]
        public IStorage Storage { get; internal set; }

        [JsonIgnore]
        internal SyncClient SyncClient { get; set; }

        public Attachment CreateRelation(Todo todo, LocalFile file)
        {
            return Storage.Attachments.Link(todo, file);
        }

        /// <summary>Pushes the storage's pending files and todos to the server.</summary>
        public async Task UploadPendingAsync()
        {
            if (SyncClient == null)
            {
                throw new SynchronizationException("The project's storage is not connected to the server.");
            }
            await Storage.Files.PushAsync(SyncClient).ConfigureAwait(false);
            await Storage.Todos.PushAsync(SyncClient).ConfigureAwait(false);
        }
    }

    /// <summary>What one pull changed.</summary>
    public class SyncProgressEventArgs<T> : EventArgs
    {
        public SyncProgressEventArgs(int count, int totalCount, IList<T> added, IList<T> updated, IList<T> deleted)
        {
            Count = count;
            TotalCount = totalCount;
            Added = added;
            Updated = updated;
            Deleted = deleted;
        }

        public int Count { get; }

        public int TotalCount { get; }

        public IList<T> Added { get; }

        public IList<T> Updated { get; }

        public IList<T> Deleted { get; }

        public double PercentComplete => TotalCount == 0 ? 100 : 100.0 * Count / TotalCount;
    }
}
