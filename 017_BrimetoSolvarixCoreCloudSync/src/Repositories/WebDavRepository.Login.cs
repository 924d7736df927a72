using System;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Independentsoft.Webdav;
using Newtonsoft.Json;
using Brimeto.Identity.OAuth;
using Brimeto.Solvarix.Core.Cloud.Sync.CloudServices;
using Brimeto.Solvarix.Core.Cloud.Sync.Interfaces;
using Brimeto.Solvarix.Core.Cloud.Sync.Models;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Repositories
{
    public partial class WebDavRepository : IRepository
    {
        /// <summary>
        /// Builds a WebDAV resource rooted at the service URL and checks the credentials with
        /// LoginAsync, whose result is returned unchanged.
        /// </summary>
        public async Task<LoginResult> Login(CloudLoginModel loginCredential)
        {
            await Task.Delay(0);
            Resource rootResource = new Resource(new WebdavSession(loginCredential.NetworkCredential));
            // Redirects are followed so a server that moves the root elsewhere can still be
            // reached.
            rootResource.AllowAutoRedirect = true;
            rootResource.Address = loginCredential.ServiceModel.Url;
            // This source is never cancelled here, so the check cannot be cancelled from Login.
            CancellationTokenSource cancellationSource = new CancellationTokenSource();

            return await LoginAsync(loginCredential, cancellationSource.Token);
        }
    }
}
