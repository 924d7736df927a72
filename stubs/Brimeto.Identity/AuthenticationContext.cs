// Stand-in for the Brimeto.Identity sign-in SDK (outside code, not in the tree): the OAuth authorization-code
// sign-in the app's authentication handler drives. There is no identity server and no browser here: an
// interactive sign-in completes at once for the device's user with fresh opaque tokens (they open nothing: the
// licence stand-in refuses every user); a refresh hands out new tokens for the same user; revoke and logout
// forget the sign-in.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Brimeto.Connect.Client;

namespace Brimeto.Identity
{
    public class ClientCredential
    {
        public ClientCredential(string id, string secret, string name)
        {
            Id = id;
            Secret = secret;
            Name = name;
        }

        public string Id { get; }
        public string Secret { get; }
        public string Name { get; }
        public Uri RedirectUri { get; set; }
    }

    public class Parameters
    {
        public Parameters(object activity)
        {
            CallerActivity = activity;
        }

        public bool UseSystemBrowser { get; set; }
        public object CallerActivity { get; set; }
    }
}

namespace Brimeto.Identity.OAuth.AuthCode
{
    public class UserInfo
    {
        public string UniqueId { get; set; }
        public string Email { get; set; }
    }

    public class AuthenticationResult
    {
        public string AccessToken { get; set; }
        public string IdToken { get; set; }
        public string RefreshToken { get; set; }
        public UserInfo UserInfo { get; set; }
    }

    public class InteractiveAuthenticationRequest
    {
        public string Scope { get; set; }
    }

    public class AuthenticationContext
    {
        public AuthenticationContext(ClientCredential clientCredential, bool validateAuthority)
        {
            ClientCredential = clientCredential;
        }

        public ClientCredential ClientCredential { get; }
        public Uri AuthorityUri { get; set; }
        public Parameters Parameters { get; set; }

        // The device's user, signed in once per process.
        private static UserInfo user;

        public Task<AuthenticationResult> AcquireTokenAsync(InteractiveAuthenticationRequest request)
        {
            user ??= new UserInfo { UniqueId = Guid.NewGuid().ToString(), Email = Environment.UserName + "@localhost" };
            return Task.FromResult(Tokens());
        }

        // A refresh token of no signed-in user gives nothing.
        public Task<AuthenticationResult> AcquireTokenByRefreshTokenAsync(string refreshToken)
            => Task.FromResult(user == null || string.IsNullOrEmpty(refreshToken) ? null : Tokens());

        public Task RevokeAsync(AuthenticationResult result) => LogoutAsync(result);

        public Task LogoutAsync(AuthenticationResult result)
        {
            user = null;
            return Task.CompletedTask;
        }

        private static AuthenticationResult Tokens() => new AuthenticationResult
        {
            AccessToken = Guid.NewGuid().ToString("N"),
            IdToken = Guid.NewGuid().ToString("N"),
            RefreshToken = Guid.NewGuid().ToString("N"),
            UserInfo = user
        };
    }

    /// <summary>Authorizes Connect requests with the bearer token the context hands out.</summary>
    public class AuthCodeCredentialsProvider : ICredentialsProvider
    {
        private readonly AuthenticationContext context;
        private AuthenticationResult result;

        public AuthCodeCredentialsProvider(AuthenticationContext context)
        {
            this.context = context;
        }

        public InteractiveAuthenticationRequest AuthenticationRequest { get; set; }

        public async Task AuthorizeAsync(HttpRequestMessage request)
        {
            result ??= await context.AcquireTokenAsync(AuthenticationRequest);
            if (result?.AccessToken != null)
                request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", result.AccessToken);
        }

        public async Task InvalidateAndAuthorizeAsync(HttpRequestMessage request, HttpResponseMessage response)
        {
            result = null;
            await AuthorizeAsync(request);
        }
    }
}
