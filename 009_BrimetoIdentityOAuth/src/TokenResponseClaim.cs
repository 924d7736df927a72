/*
 * Holds the string constants used as keys for token response fields, such as the token type,
 * access, refresh and id tokens, and for several error and authentication-failure fields.
 */
namespace Brimeto.Identity.OAuth
{
    /// <summary>
    /// Logon service General Token-related claims
    /// </summary>
    public class TokenResponseClaim
    {
        public const string TokenType = "token_type";

        public const string AccessToken = "access_token";
        
        public const string RefreshToken = "refresh_token";
        
        public const string IdToken = "id_token";
        
        public const string ExpiresIn = "expires_in";
        
        public const string Code = "code";
        
        public const string State = "state";

        public const string OAuthError = "oautherrorcode";

        public const string OAuthErrorDescription = "oautherrormsg";

        /// <summary>
        /// These two match the JsonProperty names on TokenErrorResponse, the type that the body of
        /// a failed token request is read into.
        /// </summary>
        public const string Error = "error";

        public const string ErrorDescription = "error_description";

        public const string ErrorCode = "errorcode";

        public const string AuthFailure = "authfailure";

        public const string AuthFailureMsg = "authfailuremsg";

    }
}
