/*
 * Pairs a description of a cloud service with the network credential used to sign in to it. Both
 * are plain read-write properties with no checks, so either may be null until a caller sets it.
 */
namespace Brimeto.Solvarix.Core.Cloud.Sync.CloudServices
{
    using System.Net;

    public class CloudLoginModel
    {
        private CloudServiceModel serviceModel;
        private NetworkCredential networkCredential;

        public CloudServiceModel ServiceModel
        {
            get
            {
                return serviceModel;
            }
            set
            {
                serviceModel = value;
            }
        }

        public NetworkCredential NetworkCredential
        {
            get
            {
                return networkCredential;
            }
            set
            {
                networkCredential = value;
            }
        }
    }
}
