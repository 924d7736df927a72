using System;
using System.IO;
using System.Threading.Tasks;
using Brimeto.Connect.Maps.Model;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using RestSharp;
using Brimeto.Solvarix.Core.Model.TypesAndEnums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Brimeto.Connect.Maps
{
	public partial class ConnectMaps: IConnectMaps
	{
		#region Project



		/// <summary>
		/// Logins to Connect. Project data needs to be retreived again afterwards!
		/// </summary>
		/// <returns>The login.</returns>
		/// <param name="userName">User name.</param>
		/// <param name="password">Password.</param>
		private async Task<UserSettings> Login (string userName, string password)
		{
			return null;
		}



		#region Spatial Workspaces, Templates





		#endregion

		#region Debug



		/// <summary>
		/// Writes the response to a file.
		/// </summary>
		/// <param name="json">Json.</param>
		/// <param name="filename">Filename.</param>
		void WriteResponseToFile (string json, string filename)
		{
			var filePath = Path.Combine(@"c:\temp", "MapsAndFeatures");

			// Creating the folder first keeps the write below from failing on a fresh machine.
			if (!Directory.Exists (filePath)) {
				Directory.CreateDirectory (filePath);
			}

			// Parsing as JObject requires the reply to be a JSON object; an array or invalid JSON
			// throws here before anything is written.
			var jsonOut = JsonConvert.SerializeObject (JObject.Parse (json), Formatting.Indented);
			// An existing file with the same name is overwritten, and ".json" is always appended
			// to the given name.
			File.WriteAllText (Path.Combine (filePath, filename + ".json"), jsonOut);
		}

		/// <summary>
		/// Performs a diagnostics method if request failed
		/// </summary>
		/// <param name="callback">Callback.</param>
		T CheckResponse<T>(IRestResponse<T> callback)
		{
			if (callback.IsSuccessful) {
				return callback.Data;
			}

			// The status description, when present, replaces the type name in the message;
			// otherwise the message names the expected reply type.
			string error = "Retrieving data from Connect Maps failed: " + typeof(T).Name;
			if (!String.IsNullOrEmpty (callback.StatusDescription)) {
				error = "Retrieving data from Connect Maps failed: " + callback.StatusDescription;
			}
			// The raw reply body goes to diagnostics while the user only sees the short error
			// text.
			diagnostics.LaunchpadDiagnostics (error, callback.Content);
			notifications.SendSolvarixNotification(error, ToastType.SolvarixRed);
			// On failure the caller always gets default(T): null for reference types, so callers
			// must null-check rather than expect an exception.
			return default(T);
		}



		#endregion
		#endregion
	}
}
