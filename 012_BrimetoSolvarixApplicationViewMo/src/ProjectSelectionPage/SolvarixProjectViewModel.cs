/*
 * Wraps one project model, exposed as This, for the project list card and the detail page. Display
 * values such as the change date, file size and thumbnail come from the device record, the cloud
 * record, or both. SyncStatus compares the two records and decides which transfer commands are
 * enabled. Every transfer or save runs through RunWithProgress, which sets CurrentProgressType so
 * Idle is false and the commands are disabled until it finishes. The edited tags and comment are
 * working copies that are saved by their own command, and UpdateFromRepository swaps in a newer
 * model.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using Brimeto.Solvarix.Core.Cloud.Model;
using Brimeto.Solvarix.Core.Cloud.Sync.Enums;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Utils.Enums;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.Core.Utils.Mvvm;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.TypesAndEnums;

namespace Brimeto.Solvarix.Application.ViewModels.ProjectSelectionPage
{
    /// <summary>
    /// One project of the project list: the project model with its device and cloud records, the
    /// state of a running transfer, and the commands of the list card and the detail page.
    /// </summary>
    public class SolvarixProjectViewModel : NotificationBase<SolvarixProjectModel>
    {
        public SolvarixProjectViewModel(SolvarixProjectModel solvarixProjectModel) : base(solvarixProjectModel)
        {
            _navigationManager = DependencyManager.Get<INavigationManager>();
            _repositoryManager = DependencyManager.Get<IRepositoryManager>();
            // The working copies start equal to the saved values, so the save command stays
            // disabled until the user edits something.
            _editedComment = Comment;
            _editedTags = Tags;
        }

        /// <summary>
        /// Only Id tolerates a null model; the other members assume This is set.
        /// </summary>
        public Guid? Id => This?.Id;

        public string Name => This.Name;

        public string PdtFilePath => This.PdtFilePath;

        public SolvarixProjectCloudModel SolvarixProjectCloudModel => This.SolvarixProjectCloudModel;

        public SolvarixProjectLocalModel SolvarixProjectLocalModel => This.SolvarixProjectLocalModel;

        /// <summary>
        /// Null when the project has no cloud record.
        /// </summary>
        public string ProjectGroupName => This.SolvarixProjectCloudModel?.ProjectGroupName;

        public string Comment => This.SolvarixProjectLocalModel?.Comment;

        public string Tags => This.SolvarixProjectLocalModel?.Tags;

        public string EditedComment
        {
            get => _editedComment;
            set
            {
                if (SetProperty(ref _editedComment, value))
                {
                    // Commands are new objects on every read, so raising the command property
                    // makes the view fetch it again and re-check whether it can run.
                    RaisePropertyChanged(nameof(SaveSolvarixProjectPropertiesCommand));
                }
            }
        }

        public string EditedTags
        {
            get => _editedTags;
            set
            {
                if (SetProperty(ref _editedTags, value))
                {
                    RaisePropertyChanged(nameof(SaveSolvarixProjectPropertiesCommand));
                }
            }
        }

        /// <summary>
        /// Without a device record, this returns the default DateTimeOffset.
        /// </summary>
        public DateTimeOffset CreationDate => This.SolvarixProjectLocalModel?.CreationDate ?? default(DateTimeOffset);

        /// <summary>
        /// The later of the device and the cloud change dates; null when neither is known.
        /// </summary>
        public DateTimeOffset? LastModified
        {
            get
            {
                var local = This.SolvarixProjectLocalModel?.LastModifiedOnDevice;
                var cloud = This.SolvarixProjectCloudModel?.LastModifiedOnCloud;
                // If either date is missing, the other is used. Otherwise, for example, 10:00 on
                // the device and 11:00 in the cloud give 11:00.
                if (local == null)
                {
                    return cloud;
                }
                if (cloud == null)
                {
                    return local;
                }
                return local > cloud ? local : cloud;
            }
        }

        /// <summary>
        /// The date is converted to local time and shown as short date plus short time in the
        /// current culture; null when no date is known.
        /// </summary>
        public string LastModifiedText => LastModified?.ToLocalTime().ToString("g");

        /// <summary>
        /// Size of the project file on the device, empty when the project is not on the device.
        /// </summary>
        public string PdtFileSize
        {
            get
            {
                // Also empty when the recorded file no longer exists.
                if (string.IsNullOrEmpty(PdtFilePath) || !File.Exists(PdtFilePath))
                {
                    return string.Empty;
                }
                long length = new FileInfo(PdtFilePath).Length;
                // 1,572,864 bytes show as "1.5 MB". Below 1 MB the KB count is truncated, so 5,000
                // bytes show as "4 KB", and anything under 1,024 bytes shows as "1 KB".
                if (length >= 1024 * 1024)
                {
                    return $"{length / (1024.0 * 1024.0):0.0} MB";
                }
                return $"{Math.Max(1, length / 1024)} KB";
            }
        }

        /// <summary>
        /// The device image is preferred; the cloud image is used when the device has none.
        /// </summary>
        public byte[] ThumbnailData => This.SolvarixProjectLocalModel?.ImageData ?? This.SolvarixProjectCloudModel?.ImageData;

        /// <summary>
        /// Compares the device record with the cloud record: a project only on one side is
        /// ClientOnly/ServerOnly, otherwise the later change date decides.
        /// </summary>
        public SyncStatus SyncStatus
        {
            get
            {
                var local = This.SolvarixProjectLocalModel;
                var cloud = This.SolvarixProjectCloudModel;
                if (local == null && cloud == null)
                {
                    return SyncStatus.Unknown;
                }
                if (cloud == null)
                {
                    return SyncStatus.ClientOnly;
                }
                if (local == null)
                {
                    return SyncStatus.ServerOnly;
                }
                // Equal dates fall through to Synchronized.
                if (local.LastModifiedOnDevice > cloud.LastModifiedOnCloud)
                {
                    return SyncStatus.ClientNewer;
                }
                if (cloud.LastModifiedOnCloud > local.LastModifiedOnDevice)
                {
                    return SyncStatus.ServerNewer;
                }
                return SyncStatus.Synchronized;
            }
        }

        public CurrentProgressType CurrentProgressType
        {
            get => _currentProgressType;
            private set => SetProperty(ref _currentProgressType, value);
        }

        public int ProcessingProgress
        {
            get => _processingProgress;
            private set => SetProperty(ref _processingProgress, value);
        }

        /// <summary>
        /// Set while the loading page opens this project.
        /// </summary>
        public bool IsLoadingProject
        {
            get => _isLoadingProject;
            set => SetProperty(ref _isLoadingProject, value);
        }

        /// <summary>
        /// Every command that changes the project requires Idle, so only one operation runs at a
        /// time.
        /// </summary>
        private bool Idle => CurrentProgressType == CurrentProgressType.None;

        /// <summary>
        /// Opening the map requires the project to be on the device.
        /// </summary>
        public ICommand SelectSolvarixProjectCommand => new Command(() => _navigationManager.ShowPage(PageType.ProjectMap, this),
            () => Idle && This.SolvarixProjectLocalModel != null);

        public ICommand DetailsSolvarixProjectCommand => new Command(() => _navigationManager.ShowPage(PageType.ProjectDetails, this));

        public ICommand ExportSolvarixProjectCommand => new Command(() => _navigationManager.ShowPage(PageType.ProjectExport, this),
            () => Idle && This.SolvarixProjectLocalModel != null);

        /// <summary>
        /// The async lambda returns to the command at its first await; state changes reach the view
        /// through RunWithProgress.
        /// </summary>
        public ICommand DownloadSolvarixProjectCommand => new Command(async () => await Download(),
            () => Idle && (SyncStatus == SyncStatus.ServerOnly || SyncStatus == SyncStatus.ServerNewer));

        public ICommand UploadSolvarixProjectCommand => new Command(async () => await Upload(),
            () => Idle && (SyncStatus == SyncStatus.ClientOnly || SyncStatus == SyncStatus.ClientNewer));

        public ICommand DeleteSolvarixProjectCommand => new Command(() =>
            _navigationManager.ShowDialog(DialogType.ProjectDelete, async o =>
            {
                // A cancelled dialog, a None choice or any other result type deletes nothing.
                if (o is DeleteProjectType deleteProjectType && deleteProjectType != DeleteProjectType.None)
                {
                    await RunWithProgress(CurrentProgressType.Deleting,
                        () => _repositoryManager.DeleteSolvarixProjectModel(This, deleteProjectType));
                }
            }, null, false, This), () => Idle);

        /// <summary>
        /// Writes the edited tags and comment into the device record and saves it on the device.
        /// </summary>
        public ICommand SaveSolvarixProjectPropertiesCommand => new Command(async () =>
            {
                // The edited values are written into the device record before saving, so the
                // repository stores them.
                This.SolvarixProjectLocalModel.Tags = EditedTags;
                This.SolvarixProjectLocalModel.Comment = EditedComment;
                await RunWithProgress(CurrentProgressType.Saving,
                    () => _repositoryManager.UpdateSolvarixProjectModel(This, OnProgress, false, true));
                // After the save, the saved values equal the edited ones, so the save command's
                // check turns false.
                RaisePropertyChanged(nameof(Tags));
                RaisePropertyChanged(nameof(Comment));
            },
            () => Idle && This.SolvarixProjectLocalModel != null &&
                  (!string.Equals(EditedTags ?? string.Empty, Tags ?? string.Empty) ||
                   !string.Equals(EditedComment ?? string.Empty, Comment ?? string.Empty)));

        /// <summary>
        /// True when a word of the search is found (ignoring case) in the name, group, tags or comment.
        /// </summary>
        public bool SearchFor(string text)
        {
            // The whole search text is looked for as one substring. Empty or null text matches any
            // project that has at least one non-null field.
            return Contains(Name, text) || Contains(ProjectGroupName, text) || Contains(Tags, text) || Contains(Comment, text);
        }

        /// <summary>
        /// Takes the repository's model of this project; true when it changed anything the list shows.
        /// </summary>
        public bool UpdateFromRepository(SolvarixProjectModel solvarixProjectModel)
        {
            if (solvarixProjectModel == null)
            {
                return false;
            }

            // The values the list shows are captured before the swap so they can be compared with
            // the new ones.
            var oldLastModified = LastModified;
            var oldSyncStatus = SyncStatus;
            var oldName = Name;
            var oldGroup = ProjectGroupName;
            var oldThumbnail = ThumbnailData;

            This = solvarixProjectModel;
            // Unsaved edits are dropped; the working copies are reset to the new saved values.
            EditedComment = Comment;
            EditedTags = Tags;

            bool changed = false;
            if (oldName != Name)
            {
                RaisePropertyChanged(nameof(Name));
                changed = true;
            }
            if (oldGroup != ProjectGroupName)
            {
                RaisePropertyChanged(nameof(ProjectGroupName));
                changed = true;
            }
            if (oldLastModified != LastModified)
            {
                RaisePropertyChanged(nameof(LastModified));
                changed = true;
            }
            if (oldSyncStatus != SyncStatus)
            {
                RaisePropertyChanged(nameof(SyncStatus));
                changed = true;
            }
            // The thumbnail is compared by reference, so a new array holding the same bytes still
            // counts as a change.
            if (!ReferenceEquals(oldThumbnail, ThumbnailData))
            {
                RaisePropertyChanged(nameof(ThumbnailData));
                changed = true;
            }
            return changed;
        }

        private static bool Contains(string value, string text)
        {
            // A null field never matches.
            return value != null && value.IndexOf(text ?? string.Empty, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private Task Download()
        {
            return RunWithProgress(CurrentProgressType.Downloading,
                () => _repositoryManager.DownloadSolvarixProject(This, OnProgress));
        }

        /// <summary>
        /// A project already in the cloud is updated there; one only on the device asks where to
        /// upload it first.
        /// </summary>
        private Task Upload()
        {
            // When the project already has a cloud record, it is updated there.
            if (This.SolvarixProjectCloudModel != null)
            {
                return RunWithProgress(CurrentProgressType.Uploading,
                    () => _repositoryManager.UpdateSolvarixProjectModel(This, OnProgress, false, false));
            }

            // The dialog callback runs later, so the returned task completes at once, and the
            // caller does not wait for the upload itself.
            _navigationManager.ShowDialog(DialogType.ProjectUploadSelection, async o =>
            {
                if (o is UploadOptionModel uploadOptionModel)
                {
                    await RunWithProgress(CurrentProgressType.Uploading,
                        () => _repositoryManager.CreateSolvarixProjectModel(This, OnProgress, false, uploadOptionModel));
                }
            }, null, false, This);
            return Task.CompletedTask;
        }

        private async Task RunWithProgress(CurrentProgressType currentProgressType, Func<Task> work)
        {
            // Setting a progress type makes Idle false; raising the commands straight afterwards
            // disables them in the view while the work runs.
            ProcessingProgress = 0;
            CurrentProgressType = currentProgressType;
            RaiseCommandsChanged();
            try
            {
                // Exceptions from the work propagate to the caller, after the finally block has
                // restored the idle state.
                await work();
            }
            finally
            {
                // The state returns to None even when the work fails. SyncStatus is raised again
                // because the work may have changed either record.
                CurrentProgressType = CurrentProgressType.None;
                RaisePropertyChanged(nameof(SyncStatus));
                RaiseCommandsChanged();
            }
        }

        /// <summary>
        /// The page showing this project is gone: a transfer still running finishes, but reports
        /// no more progress to it.
        /// </summary>
        public void Destroy()
        {
            // Nothing is cancelled; the flag only stops progress updates, and it is never cleared.
            _destroyed = true;
        }

        private void OnProgress(double progress)
        {
            if (_destroyed)
            {
                return;
            }
            // Progress arrives as a fraction and is stored as a rounded percentage; 0.456 becomes
            // 46.
            ProcessingProgress = (int)Math.Round(progress * 100.0);
        }

        private void RaiseCommandsChanged()
        {
            RaisePropertyChanged(nameof(DownloadSolvarixProjectCommand));
            RaisePropertyChanged(nameof(UploadSolvarixProjectCommand));
            RaisePropertyChanged(nameof(DeleteSolvarixProjectCommand));
            RaisePropertyChanged(nameof(SaveSolvarixProjectPropertiesCommand));
        }

        private readonly INavigationManager _navigationManager;
        private readonly IRepositoryManager _repositoryManager;
        private string _editedComment;
        private string _editedTags;
        private CurrentProgressType _currentProgressType;
        private int _processingProgress;
        private bool _isLoadingProject;
        private bool _destroyed;
    }
}
