using System;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net;
using System.IO;

namespace Brimeto.BrideRo.Basic
{
	/// <summary>
	/// JSON mapping class for traditional AccessToken
	/// </summary>
	public class AccessTokenBrideRo
	{
		public string access_token { get; set; }
	}

	/// <summary>
	/// Utility for connecting to Brimeto Platform as a Service.
	/// </summary>
	public class BrideRoBasic: IDisposable
	{
		/// <summary>
		/// Stores the access token provided by BrideRo
		/// </summary>
		protected AccessTokenBrideRo AccessToken { get; set; } = null;
		
		/// <summary>
		/// Creates an authorized JSON request against the API using the current access token
		/// </summary>
		/// <param name="relativeUri">The path relative to the API URL</param>
		/// <param name="method">The HTTP method</param>
		/// <returns>The prepared request</returns>
		protected HttpWebRequest CreateRequest(string relativeUri, string method = "GET")
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.CreateHttp(ApiUrl + relativeUri);
			request.UserAgent = MyUserAgent;
			// AccessToken must be set by RequestAccessTokenAsync before this is called; while it
			// is still null, this line throws NullReferenceException.
			request.Headers.Add("Authorization", "Bearer " + AccessToken.access_token);
			request.ContentType = "application/json";
			request.Accept = "application/json";
			request.Method = method;
			request.KeepAlive = false;

			return request;
		}
		
		public void Dispose()
		{
		}
		
		/// <summary>The user agent that is used for connections to the Brimeto Platform</summary>
		protected string MyUserAgent = "";
		
		/// <summary>Stores the consumer key for Brimeto Platform</summary>
		protected string ConsumerKey = "";

		/// <summary>Stores the consumer secret for Brimeto Platform</summary>
		protected string ConsumerSecret = "";
		
		/// <summary>Stores the authority URI for the Brimeto Platform environment.</summary>
		protected string AuthorityUri = "";
		
		/// <summary>
		/// The base URI of the API.
		/// </summary>
		protected string ApiUrl = "";
		
		public BrideRoBasic()
		{
		}

		/// <summary>
		/// Connects to Brimeto Platform and requests a new access token using Client Credentials.
		/// </summary>
		protected async Task RequestAccessTokenAsync()
		{
			try
			{
				// AuthorityUri is joined to "token" without a separator, so it must end with "/".
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(AuthorityUri + "token");
				request.UserAgent = MyUserAgent;
				request.Method = "POST";
				request.ContentType = "application/x-www-form-urlencoded";
				request.CookieContainer = new CookieContainer();
				string body = "grant_type=client_credentials";
				// The credentials are sent as Base64 of "ConsumerKey:ConsumerSecret", e.g. key "a"
				// and secret "b" give "YTpi".
				request.Headers.Add("Authorization", "basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(string.Format("{0}:{1}", ConsumerKey, ConsumerSecret))));

				// The writer is disposed here, which closes the request stream so the body is
				// complete before the response is requested.
				using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
				{
					await writer.WriteAsync(body);
				}

				using (HttpWebResponse response = await request.GetResponseAsync() as HttpWebResponse)
				{
					// AccessToken is only replaced on a 200 reply; any other result leaves the
					// previous token in place.
					if (response != null && response.StatusCode == HttpStatusCode.OK)
					{
						using (Stream stream = response.GetResponseStream())
						{
							StreamReader reader = new StreamReader(stream, Encoding.UTF8);
							AccessToken = JsonConvert.DeserializeObject<AccessTokenBrideRo>(reader.ReadToEnd());
						}
					}
				}
			}
			catch (WebException ex)
			{
				// HTTP error replies are rethrown with the server's response body as the message.
				// Other network failures and all other exceptions are rethrown without changing
				// AccessToken.
				if (ex.Status == WebExceptionStatus.ProtocolError)
				{
					Stream responseStream = ((HttpWebResponse)ex.Response).GetResponseStream();
					string message = new StreamReader(responseStream).ReadToEnd();
					responseStream.Close();
					throw new ArgumentException(message);
				}
				throw;
			}
			catch (Exception)
			{
				throw;
			}
		}
	}
}
