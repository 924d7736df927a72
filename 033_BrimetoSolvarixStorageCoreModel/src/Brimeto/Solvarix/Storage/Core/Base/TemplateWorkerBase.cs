using System.Threading.Tasks;
using Brimeto.Solvarix.Storage.Core.Model;
using Brimeto.Solvarix.Storage.Core.Result;
using Brimeto.Solvarix.Storage.Core.Types;

namespace Brimeto.Solvarix.Storage.Core.Base
{
    /// <summary>
    /// the base class of TemplateWorker
    /// </summary>
    public abstract class TemplateWorkerBase
    {
        /// <summary>
        /// the version of the template.
        /// </summary>
        public TemplateVersion TemplateVersion { get; protected set; }

        /// <summary>
        /// the data the worker worked on.
        /// </summary>
        public TemplateDataContainer TemplateDataContainer { get; set; }

        /// <summary>
        /// Each worker starts with an empty container, so it is not null before ReadAll fills it.
        /// </summary>
        public TemplateWorkerBase()
        {
            TemplateDataContainer = new TemplateDataContainer();
        }

        /// <summary>
        /// read template data from file 
        /// </summary>
        public abstract Task<DeserializeDataResult> ReadAll(DeserializeDataResult deserializeDataResult);

        /// <summary>
        /// write configuration data to the file
        /// </summary>
        public abstract bool WriteGisSchema();
        
        /// <summary>
        /// write the featureGroupModelList to file.
        /// </summary>
        /// <param name="newName">the save new project name</param>
        public abstract ProcessFeatureSaveResult SaveFeatureGroupModelList(string newName = null);

        /// <summary>
        /// restore the featureGroupModelList.
        /// </summary>
        public abstract void RestoreFeatureGroupModelList();

     
    }
}
