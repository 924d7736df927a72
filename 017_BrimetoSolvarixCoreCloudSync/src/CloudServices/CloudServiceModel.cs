/*
 * Holds one selectable cloud service: display name, CloudMode and Url; ToString returns Name, so a
 * null Name converts to null.
 */
using Brimeto.Solvarix.Core.Model.TypesAndEnums;

namespace Brimeto.Solvarix.Core.Cloud.Sync.CloudServices
{
    public class CloudServiceModel
    {
        #region Properties

        public string Name { get; set; }

        public CloudMode CloudMode { get; set; }

        public string Url { get; set; }

        #endregion

        #region Methods

        public override string ToString()
        {
            return Name;
        }

        #endregion
    }
}
