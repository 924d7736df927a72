/*
 * Manages the app's sign-in session on Android: it obtains tokens from the Brimeto identity
 * service through a system-browser authorization-code flow and answers token and user queries from
 * one cached AuthenticationResult. Every token getter first calls RefreshToken when the cached
 * result lacks what it needs, so the first query may open the browser sign-in. Logout revokes the
 * session and then clears the cache. WebDAV user names and passwords are stored separately in the
 * default shared preferences, with the password encrypted using the user name as its key.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using AndroidX.Preference;
using Brimeto.Connect.Client;
using Brimeto.Connect.Client.Common;
using Brimeto.Identity;
using Brimeto.Identity.OAuth.AuthCode;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.Tools;
using Xamarin.Essentials;

namespace Brimeto.Solvarix.Application.Droid.Implementations
{
    public partial class AuthenticationHandler_Android : IAuthenticationHandler
    {
        private readonly IServiceUrlProvider serviceUrlProvider;
        private readonly IDiagnostics.IDiagnostics diagnostics;

		private const string WebDavSignInIDKey = "SIGNIN_ID_WEB_DAV";
        private const string WebDavSignInPWKey = "SIGNIN_PW_WEB_DAV";
		private const string hashPostfix = "_HASH";

		/// <summary>
		/// The session shared by every getter. It is null until a sign-in succeeds and again after
		/// Logout; a failed or offline refresh leaves it as it was.
		/// </summary>
		private AuthenticationResult authenticationResult;

        public AuthenticationHandler_Android()
		{
		    serviceUrlProvider = DependencyManager.Get<IServiceUrlProvider>();
		    diagnostics = DependencyManager.Get<IDiagnostics.IDiagnostics>();
		}

        /// <summary>
        /// Builds a new context on every read, so changes to the service URLs or the current
        /// activity take effect on the next call.
        /// </summary>
        private AuthenticationContext authenticationContext
	    {
	        get
	        {
	            var ccs = serviceUrlProvider.BrimetoConnectClientCredential;
	            var clientCredential = new Identity.ClientCredential(ccs.Id, ccs.Secret, ccs.Name);
	            clientCredential.RedirectUri = ccs.RedirectUri;

	            // Sets a process-wide static, so all ServicePointManager-based connections in the
	            // app are limited to TLS 1.2, not only this one.
	            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

	            return new AuthenticationContext(clientCredential, false)
	            {
	                AuthorityUri = new Uri(serviceUrlProvider.BrimetoAuthorityServiceUri, UriKind.Absolute),
	                Parameters = new Brimeto.Identity.Parameters(SolvarixApplication.CurrentActivity)
	                {
	                    UseSystemBrowser = true,
	                    CallerActivity = SolvarixApplication.CurrentActivity
	                }
	            };
	        }
	    }

	    /// <summary>
	    /// Each read returns a new provider with its own context and sign-in request; it does not
	    /// share the cached session held here.
	    /// </summary>
	    public ICredentialsProvider CredentialsProvider
	    {
	        get
	        {
	            return new AuthCodeCredentialsProvider(authenticationContext)
	            {
	                AuthenticationRequest = GetInteractiveAuthenticationRequest()
	            };
	        }
	    }

        /// <summary>
        /// Reports signed in only when the session has a non-empty access token and user info. One
        /// refresh is attempted when there is no session at all, but not when an existing session
        /// lacks these parts.
        /// </summary>
        public async Task<bool> GetAuthenticated()
        {
            if (authenticationResult == null)
            {
                await RefreshToken();
            }

            if (authenticationResult == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(authenticationResult.AccessToken))
            {
                return false;
            }
            if (authenticationResult.UserInfo == null)
            {
                return false;
            }
            return true;
        }

        public async Task<string> GetUserTid()
        {
            if (authenticationResult == null)
            {
                await RefreshToken();
            }
            return authenticationResult?.UserInfo?.UniqueId;
        }

        /// <summary>
        /// Unlike GetIdToken, this always exchanges the refresh token with the server and replaces
        /// the cached session with the new result. It first runs an interactive sign-in only when
        /// there is no refresh token yet.
        /// </summary>
        public async Task<string> GetIdTokenRefreshed()
        {
            var refreshToken = authenticationResult?.RefreshToken;
            if (string.IsNullOrEmpty(refreshToken))
            {
                await RefreshToken();
                refreshToken = authenticationResult?.RefreshToken;
            }

            authenticationResult = await authenticationContext.AcquireTokenByRefreshTokenAsync(refreshToken);

            return authenticationResult.IdToken;
        }

        /// <summary>
        /// Like GetRefreshToken and GetIdToken, this re-authenticates only when its own token is
        /// missing. It does not check whether the cached token has expired.
        /// </summary>
        public async Task<string> GetAccessToken()
        {
            if (authenticationResult?.AccessToken == null)
            {
                await RefreshToken();
            }
            return authenticationResult?.AccessToken;
        }

        public async Task<string> GetRefreshToken()
        {
            if (authenticationResult?.RefreshToken == null)
            {
                await RefreshToken();
            }
            return authenticationResult?.RefreshToken;
        }

        public async Task<string> GetIdToken()
        {
            if (authenticationResult?.IdToken == null)
            {
                await RefreshToken();
            }
            return authenticationResult?.IdToken;
        }

        private InteractiveAuthenticationRequest GetInteractiveAuthenticationRequest()
		{
			return new InteractiveAuthenticationRequest
			{
				Scope = "openid " + string.Join(" ", serviceUrlProvider.BrimetoConnectClientCredential.Name)
			};
		}
        
        /// <summary>
        /// Revoke and logout each catch their own exception, so a failed revoke still lets the
        /// logout run. The cache is cleared even when both fail, which makes the next query sign in
        /// again.
        /// </summary>
        public async Task Logout()
        {		    
		    if(authenticationResult != null)
		    {
                try
                {
                    await authenticationContext.RevokeAsync(authenticationResult);
                }
                catch (Exception ex)
                {
                    diagnostics.CommonDiagnostics(ex, "");
                }

		        try
		        {
		            await authenticationContext.LogoutAsync(authenticationResult);
		        }
		        catch (Exception ex)
		        {
		            diagnostics.CommonDiagnostics(ex, "");
		        }

                authenticationResult = null;
            }
		}

	    /// <summary>
	    /// Any failure is logged and swallowed, so callers detect it only by the session still
	    /// being null or incomplete.
	    /// </summary>
	    private async Task RefreshToken()
	    {
	        // When there is no internet access, the cached session is kept, including a null one,
	        // and no sign-in is attempted.
	        if (Connectivity.NetworkAccess != NetworkAccess.Internet)
	        {
	            return;
	        }

			try
            {
				// ConfigureAwait(false) lets the assignment run on a thread-pool thread, not the
				// caller's context.
				authenticationResult = await authenticationContext.AcquireTokenAsync(GetInteractiveAuthenticationRequest()).ConfigureAwait(false);
            }
            catch(Exception ex)
            {
                diagnostics.CommonDiagnostics(ex, "");
            }
	    }

	    /// <summary>
	    /// Reads back what SetCredential stored: the user name and the password kept encrypted with it.
	    /// </summary>
	    private NetworkCredential GetCredential(string signInIdKey, string signInPWKey)
	    {
	        var preferences = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context);
	        var userName = preferences.GetString(signInIdKey, null);
	        // Nothing stored gives a credential with an empty name and password, which the
	        // repositories' login checks refuse.
	        var hash = preferences.GetString($"{signInPWKey}{hashPostfix}", null);
	        var password = string.IsNullOrEmpty(hash) || string.IsNullOrEmpty(userName) ? null : StringCipher.Decrypt(hash, userName);
	        return new NetworkCredential(userName, password);
	    }

	    private void SetCredential(string signInIdKey, string signInPWKey, NetworkCredential networkCredential)
		{
            // Save username / Email
            var editor = PreferenceManager.GetDefaultSharedPreferences(Android.App.Application.Context).Edit();

            var userName = networkCredential?.UserName;
            if (!string.IsNullOrEmpty(userName))
            {
                editor.PutString(signInIdKey, userName);
            }
            else
            {
                editor.Remove(signInIdKey);
            }

		    // The user name is the encryption key, so a password is stored only together with a
		    // non-empty name. Otherwise the old hash is removed, which keeps a stale password from
		    // being decrypted under a different name.
		    if (!string.IsNullOrEmpty(networkCredential?.Password) && !string.IsNullOrEmpty(userName))
		    {
                var hash = StringCipher.Encrypt(networkCredential.Password, userName);

                //And save it
                editor.PutString($"{signInPWKey}{hashPostfix}", hash);
		    }
		    else
		    {
		        editor.Remove($"{signInPWKey}{hashPostfix}");
		    }

			// Apply updates the in-memory preferences right away and writes them to disk in the
			// background.
			editor.Apply();
		}

		public NetworkCredential WebDavNetworkCredential
		{
			get
			{
                return GetCredential(WebDavSignInIDKey, WebDavSignInPWKey);
            }
			set
			{
                SetCredential(WebDavSignInIDKey, WebDavSignInPWKey, value);
            }
		}

	    /// <summary>
	    /// Only WebDAV has a stored password. Every other mode gets a credential with just the
	    /// signed-in user's email and no password, obtained by blocking on GetUserEMail.
	    /// </summary>
	    public NetworkCredential GetCredential(Core.Model.TypesAndEnums.CloudMode cloudMode)
	    {
	        return cloudMode == Core.Model.TypesAndEnums.CloudMode.WebDAV ? WebDavNetworkCredential : new NetworkCredential()
	        {
                UserName = GetUserEMail().Result
	        };
	    }

	    /// <summary>
	    /// Credentials for any mode other than WebDAV are ignored, because only WebDAV credentials
	    /// are kept on the device.
	    /// </summary>
	    public void SetCredentials(Core.Model.TypesAndEnums.CloudMode cloudMode, NetworkCredential networkCredential)
	    {
	        if (cloudMode == Core.Model.TypesAndEnums.CloudMode.WebDAV)
	        {
	            WebDavNetworkCredential = networkCredential;
	        }
	    }

	    /// <summary>
	    /// This can trigger the same interactive sign-in as the token getters when no session is
	    /// cached yet.
	    /// </summary>
	    public async Task<string> GetUserEMail()
	    {
	        if (authenticationResult == null)
	        {
	            await RefreshToken();
	        }
	        return authenticationResult?.UserInfo?.Email;
	    }
    }
}
