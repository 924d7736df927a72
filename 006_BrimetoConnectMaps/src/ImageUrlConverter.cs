/*
 * Turns image references held in feature attributes into links for Connect clients, or into links
 * to store in DEX files. A bare GUID, or a GUID found as the last path segment of a URL, becomes a
 * signed link built from the Connect base URL, an HMAC of the GUID and the project id. URLs
 * already in Connect form, and every URL bound for DEX, are only normalised by stripping resizing
 * query parameters and a default port. Strings that UriBuilder cannot parse are reported through
 * diagnostics and mapped to null.
 */
using System;
using System.Linq;
using System.Web;
using Brimeto.DexConverters.AttributeValue;
using Brimeto.Solvarix.IDiagnostics;

namespace Brimeto.Connect.Maps {
    /// <summary>
    /// Class to either convert image URLs from Connect to DEX or vice versa.
    /// </summary>
    public partial class ImageUrlConverter {
        public static readonly int ThumbnailHeight = 400;
        public static readonly int ThumbnailWidth = 400;

        private readonly IHmacHasher hmacHasher;
        private readonly Uri connectBaseUrl;
        private readonly string projectId;
        private readonly IDiagnostics diagnostics;

        /// <summary>
        /// Converts an image URL stored in a feature attribute, in either DEX or Connect format, to an image URL
        /// that can be used to download an image in a Connect or Connect Maps client.
        /// </summary>
        /// <param name="imageUrl">An image URL from a feature attribute, in either DEX or Connect format.</param>
        /// <returns>A URL that can be used to download an image in a Connect or Connect Maps client,
        /// or null if it couldn't be converted.</returns>
        public string ToConnectImageLink(string imageUrl) {
            if (string.IsNullOrWhiteSpace(imageUrl)) {
                return null;
            }

            // A bare GUID string needs no URL parsing and is signed directly into a forms/images
            // link.
            if (Guid.TryParse(imageUrl, out Guid guidValue)) {
                return ConnectImageUrl(guidValue);
            }

            UriBuilder connectImageUrl;

            try {
                connectImageUrl = new UriBuilder(imageUrl);
            } catch (Exception error) {
                diagnostics.CommonDiagnostics(error, $"Invalid image url in feature attribute: {imageUrl}; " +
                    "Image url will be set to null.");
                return null;
            }

            // A URL already in Connect form keeps its own host, path and hash; only resizing
            // parameters and a default port are stripped.
            if (IsValidConnectImageUrl(connectImageUrl)) {
                DropThumbnailQueryParameter(ref connectImageUrl);
                DropDefaultPort(ref connectImageUrl);
                return connectImageUrl.ToString();
            }

            Guid? imageUuid = ExtractUuid(connectImageUrl);

            // When the input is neither a Connect URL nor a URL ending in a GUID, the original
            // string is returned unchanged rather than null.
            return imageUuid.HasValue ? ConnectImageUrl(imageUuid.Value) : imageUrl;
        }

        /// <summary>
        /// Converts an image URL stored in a feature attribute, in either DEX or Connect format, to an image URL
        /// that can be saved in a DEX file as a feature attribute.
        /// </summary>
        /// <param name="imageUrl">An image URL from a feature attribute, in either DEX or Connect format.</param>
        /// <returns>A URL that can be stored in a DEX file as a feature attribute,
        /// or null if it couldn't be converted.</returns>
        public string ToDexImageLink(string imageUrl) {
            if (string.IsNullOrWhiteSpace(imageUrl)) {
                return null;
            }

            UriBuilder dexImageUrl;

            try {
                dexImageUrl = new UriBuilder(imageUrl);
            } catch (Exception error) {
                diagnostics.CommonDiagnostics(error, $"Invalid image url in feature attribute: {imageUrl}; " +
                    "Image url will be set to null.");
                return null;
            }

            // Unlike the Connect conversion, no GUID is extracted or signed here; the URL is only
            // normalised.
            DropThumbnailQueryParameter(ref dexImageUrl);
            DropDefaultPort(ref dexImageUrl);

            return dexImageUrl.ToString();
        }

        /// <summary>
        /// Returns an image hash uri given the uuid of an image.
        /// </summary>
        /// <param name="imageUuid">The uuid to include in the image hash uri.</param>
        /// <returns>A fully qualified URI that can be used to access the given image.</returns>
        public string ToDexImageLinkFromUuid(Guid imageUuid) {
            return ConnectImageUrl(imageUuid);
        }

        private string ConnectImageUrl(Guid imageUuid) {
            string uuidString = imageUuid.ToString();
            string hmac = hmacHasher.GetHash(uuidString, "IMAGE_HASH_KEY_PLACEHOLDER");
            // The base URL must end in a slash, since the path is appended by plain concatenation.
            // The HMAC is URL-encoded so characters reserved in a query survive, while the project
            // id is inserted as is.
            return $"{connectBaseUrl}forms/images/{uuidString}?hash={HttpUtility.UrlEncode(hmac)}&projectId={projectId}";
        }

        private void DropThumbnailQueryParameter(ref UriBuilder uriBuilder) {
            // Query keeps its leading '?', hence the trim. Only parameters whose text begins
            // exactly with one of the four prefixes are removed, so 'a=1&width=200&b=2' becomes
            // 'a=1&b=2'; an empty query splits into one empty entry and stays empty.
            string[] queryParameters = uriBuilder.Query.TrimStart('?').Split('&');
            string[] validQueryParameters = queryParameters.Where(p => !(p.StartsWith("thumbnail=") ||
                p.StartsWith("width=") || p.StartsWith("height=") || p.StartsWith("resizeMethod="))).ToArray();
            uriBuilder.Query = string.Join("&", validQueryParameters);
        }

        private void DropDefaultPort(ref UriBuilder uriBuilder) {
            if (uriBuilder.Uri.IsDefaultPort) {
                uriBuilder.Port = -1;
            }
        }

        private Guid? ExtractUuid(UriBuilder uriBuilder) {
            string path = uriBuilder.Path;

            // Slice out everything up to last forward slash.
            int lastSlash = path.LastIndexOf('/');

            // When the slash is the last character, the whole path is kept, and the GUID parse
            // below then fails.
            if (lastSlash >= 0 && lastSlash < path.Length - 1) {
                path = path.Substring(lastSlash + 1);
            }

            // Slice out everything after and including the period that starts a file extension.
            int lastPeriod = path.IndexOf('.');

            // IndexOf finds the first period, so 'name.v2.jpg' is cut to 'name'; a period that is
            // the last character is kept, and the parse then fails.
            if (lastPeriod >= 0 && lastPeriod < path.Length - 1) {
                path = path.Remove(lastPeriod);
            }

            // For example, '/forms/images/3f2504e0-4f89-11d3-9a0c-0305e82c3301.jpg' reduces to
            // that GUID; any other leftover text yields null.
            return Guid.TryParse(path, out Guid guidValue) ? guidValue : (Guid?)null;
        }
    }
}
