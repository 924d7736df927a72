using System;
using System.Linq;
using Brimeto.DexConverters.AttributeValue;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Connect.Maps {
    public partial class ImageUrlConverter {
        /// <param name="connectBaseUrl">The Connect address that image links are built on.</param>
        /// <param name="projectId">The project the images belong to.</param>
        public ImageUrlConverter(Uri connectBaseUrl, string projectId) {
            this.connectBaseUrl = connectBaseUrl;
            this.projectId = projectId;
            hmacHasher = new HmacHasher();
            diagnostics = DependencyManager.Get<IDiagnostics>();
        }

        /// <summary>
        /// A Connect image URL lies on the Connect host under "forms/images/" and carries its hash.
        /// </summary>
        private bool IsValidConnectImageUrl(UriBuilder uriBuilder) {
            if (!string.Equals(uriBuilder.Host, connectBaseUrl.Host, StringComparison.OrdinalIgnoreCase)) {
                return false;
            }

            string imagesPath = connectBaseUrl.AbsolutePath.TrimEnd('/') + "/forms/images/";
            return uriBuilder.Path.StartsWith(imagesPath, StringComparison.OrdinalIgnoreCase)
                && uriBuilder.Query.TrimStart('?').Split('&').Any(p => p.StartsWith("hash="));
        }
    }
}
