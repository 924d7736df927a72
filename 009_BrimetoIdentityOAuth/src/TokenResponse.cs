namespace Brimeto.Identity.OAuth
{
    /// <summary>
    /// Represents an OAuth2 token response
    /// </summary>
    /// <remarks>
    /// See http://tools.ietf.org/html/rfc6749#section-5.1
    /// </remarks>
    public class TokenResponse
    {
        /// <summary>
        /// Gets or sets the OpenID Connect ID token.
        /// </summary>
        /// <value>
        /// The ID token.
        /// </value>
        [Newtonsoft.Json.JsonProperty(TokenResponseClaim.IdToken)]
        public string IdToken { get; set; }
    }
}
