namespace Brimeto.Identity.OAuth
{
    /// <summary>
    /// Represents an OAuth2 token error response
    /// </summary>
    /// <remarks>
    /// See http://tools.ietf.org/html/rfc6749#section-5.2
    /// </remarks>
    public class TokenErrorResponse
    {
        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        /// <value>
        /// The error.
        /// </value>
        [Newtonsoft.Json.JsonProperty("error")]
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets the error description.
        /// </summary>
        /// <value>
        /// The error description.
        /// </value>
        [Newtonsoft.Json.JsonProperty("error_description")]
        public string ErrorDescription { get; set; }
    }
}
