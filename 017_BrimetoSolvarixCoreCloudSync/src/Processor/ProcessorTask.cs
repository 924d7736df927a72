/*
 * Describes one processing job as a data-contract object: access token, environment, project and
 * folder identifiers, description, file list, process type, user details, unit settings, remote
 * address, CSV name and source. Each of the fifteen values is a DataMember property over a private
 * field, so serializers see all of them. The copy constructor duplicates a task and gives the copy
 * its own file list. ToString builds a one-line summary.
 */
namespace Brimeto.Solvarix.Core.Cloud.Sync.Processor
{
    using Brimeto.Solvarix.Core.Cloud.Model.Processor;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Under DataContract only DataMember-marked members are serialized. Each member takes its
    /// property name on the wire, so renaming a property changes the serialized form.
    /// </summary>
    [DataContract]
    public sealed class ProcessorTask
    {
        private string accessToken;
        private string environment;
        private string projectIdentifier;
        private string folderIdentifier;
        private string description;
        private List<string> filesList;
        private ProcessType processType;
        private string user;
        private string usersList;
        private string horizontalUnits;
        private string verticalUnits;
        private bool prjOnlyNewChangedDeleted;
        private string remoteIP;
        private string userCsvName;
        private PtSourceType source;

        /// <summary>
        /// Leaves every field at its default, including a null FilesList. Both the copy constructor
        /// and ToString need that list to be set.
        /// </summary>
        public ProcessorTask()
        {

        }

        /// <summary>
        /// The source task must not be null. Strings, enums and the bool are shared or copied
        /// directly, while FilesList is copied into a new list, so adding or removing files on the
        /// copy leaves the original unchanged.
        /// </summary>
        public ProcessorTask(ProcessorTask task)
        {
            AccessToken = task.AccessToken;
            Environment = task.Environment;
            ProjectIdentifier = task.ProjectIdentifier;
            FolderIdentifier = task.FolderIdentifier;
            Description = task.Description;
            FilesList = new List<string>(task.FilesList);
            ProcessType = task.ProcessType;
            User = task.User;
            UserList = task.UserList;
            HorizontalUnits = task.HorizontalUnits;
            VerticalUnits = task.VerticalUnits;
            OnlyNewChangedDeleted = task.OnlyNewChangedDeleted;
            RemoteIP = task.RemoteIP;
            UserCsvName = task.UserCsvName;
            Source = task.Source;
        }

        [DataMember]
        public string AccessToken
        {
            get => accessToken;
            set => accessToken = value;
        }

        [DataMember]
        public string Environment
        {
            get => environment;
            set => environment = value;
        }

        [DataMember]
        public string ProjectIdentifier
        {
            get => projectIdentifier;
            set => projectIdentifier = value;
        }

        [DataMember]
        public string FolderIdentifier
        {
            get => folderIdentifier;
            set => folderIdentifier = value;
        }

        [DataMember]
        public string Description
        {
            get => description;
            set => description = value;
        }

        [DataMember]
        public List<string> FilesList
        {
            get => filesList;
            set => filesList = value;
        }

        [DataMember]
        public ProcessType ProcessType
        {
            get => processType;
            set => processType = value;
        }

        [DataMember]
        public string User
        {
            get => user;
            set => user = value;
        }

        /// <summary>
        /// Despite its name, this holds a single string, backed by the field usersList.
        /// </summary>
        [DataMember]
        public string UserList
        {
            get => usersList;
            set => usersList = value;
        }

        [DataMember]
        public string HorizontalUnits
        {
            get => horizontalUnits;
            set => horizontalUnits = value;
        }

        [DataMember]
        public string VerticalUnits
        {
            get => verticalUnits;
            set => verticalUnits = value;
        }

        /// <summary>
        /// Backed by prjOnlyNewChangedDeleted, but serialized under the property name
        /// OnlyNewChangedDeleted.
        /// </summary>
        [DataMember]
        public bool OnlyNewChangedDeleted
        {
            get => prjOnlyNewChangedDeleted;
            set => prjOnlyNewChangedDeleted = value;
        }

        [DataMember]
        public string RemoteIP
        {
            get => remoteIP;
            set => remoteIP = value;
        }

        [DataMember]
        public string UserCsvName
        {
            get => userCsvName;
            set => userCsvName = value;
        }

        [DataMember]
        public PtSourceType Source
        {
            get => source;
            set => source = value;
        }

        /// <summary>
        /// Includes six fields and omits the others, such as folder, user and units. For example,
        /// files "a.txt" and "b.txt" appear as "Files: a.txt, b.txt", and null strings print as
        /// empty.
        /// </summary>
        public override string ToString() {
            return string.Format("ProjectId: {0}, Descr. {1}, Files: {2}, Type: {3}, Env {4}, Token {5}",
                ProjectIdentifier,
                Description,
                string.Join(", ", FilesList),
                ProcessType,
                Environment,
                AccessToken);
        }
    }
}
