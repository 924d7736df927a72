using System;

namespace Brimeto.Identity.OAuth
{
    /// <summary>
    /// Represents an exception that occurs when getting a token fails
    /// </summary>
    public class TokenException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TokenException"/> class with the JSON error.
        /// </summary>
        /// <param name="response">The token error response.</param>
        /// <param name="httpStatusCode">The HTTP status code.</param>
        public TokenException(TokenErrorResponse response, int httpStatusCode) : base("Error acquiring token")
        {
            // Response may be null. Callers should check it before reading Error or
            // ErrorDescription.
            this.Response = response;
            this.HttpStatusCode = httpStatusCode;
        }

        /// <summary>
        /// Gets the token error response.
        /// </summary>
        /// <value>
        /// The token error response.
        /// </value>
        public TokenErrorResponse Response { get; private set; }

        /// <summary>
        /// Gets the HTTP status code.
        /// </summary>
        /// <value>
        /// The HTTP status code.
        /// </value>
        public int HttpStatusCode { get; private set; }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // The null-conditional reads leave empty text when there is no parsed response, so
            // this builds "Error '' acquiring token: ''" instead of throwing.
            return "Error '" + Response?.Error + "' acquiring token: '" + Response?.ErrorDescription + "'";
        }
    }
}
