using System.Threading;
using System.Threading.Tasks;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Base
{
    /// <summary>
    /// the base class of ProjectDataWorker
    /// </summary>
    public abstract class ProjectDataWorkerBase
    {
        /// <summary>
        /// the data the worker worked on.
        /// </summary>
        public ProjectDataContainer ProjectDataContainer { get; set; }

        /// <summary>
        /// Each worker starts with an empty container, so it is not null before ReadAll fills it.
        /// </summary>
        public ProjectDataWorkerBase()
        {
            ProjectDataContainer = new ProjectDataContainer();
        }
        
        /// <summary>
        /// read and write file status
        /// </summary>
        public ReadWriteFileStatusType ReadWriteFileStatus { get; protected set; }

        /// <summary>
        /// read all data from project file
        /// </summary>
        /// <param name="compatibilityMode"></param>
        /// <param name="token">the cancel token</param>
        public abstract Task ReadAll(bool compatibilityMode = false, CancellationToken token = default(CancellationToken));
    }
}
