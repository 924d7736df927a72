using System;

namespace Brimeto.Identity.OAuth
{
    /// <summary>
    /// Holds credentials used by third-party clients to authenticate with the API
    /// </summary>
    /// <remarks>
    /// See http://tools.ietf.org/html/rfc6749#section-2.3.1
    /// </remarks>
    public sealed class ClientCredentials
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientCredentials"/> class.
        /// </summary>
        /// <param name="id">The client id.</param>
        /// <param name="secret">The client secret.</param>
        /// <param name="redirectUri">The redirect URI.</param>
        /// <param name="name">A text string customarily included in user-facing messages about the client.</param>
        public ClientCredentials(string id, string secret, Uri redirectUri = null, string name = null)
        {
            // Id and Secret are both required because every grant sends them, either in the Basic
            // header or in the form body. RedirectUri and Name may stay null.
            if (id == null)
                throw new ArgumentNullException("id");
            if (secret == null)
                throw new ArgumentNullException("secret");

            // Id, Secret and Name are fixed once built. RedirectUri has a public setter, so a
            // caller can set it later, before the authorization-code grant, which requires it.
            this.Id = id;
            this.Secret = secret;
            this.RedirectUri = redirectUri;
            this.Name = name;
        }

        /// <summary>
        /// Gets the client id.
        /// </summary>
        /// <value>
        /// The client id.
        /// </value>
        public string Id { get; private set; }

        /// <summary>
        /// Gets the client secret.
        /// </summary>
        /// <value>
        /// The client secret.
        /// </value>
        public string Secret { get; private set; }

        /// <summary>
        /// Gets the redirect URI.
        /// </summary>
        /// <value>
        /// The redirect URI.
        /// </value>
        public Uri RedirectUri { get; set; }

        /// <summary>
        /// Gets a text string customarily included in user-facing messages about the client.
        /// </summary>
        /// <value>
        /// The client name.
        /// </value>
        public string Name { get; private set; }
    }
}
