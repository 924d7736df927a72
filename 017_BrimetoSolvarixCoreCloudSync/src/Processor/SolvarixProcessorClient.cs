/*
 * Runs a remote export task and reads an export configuration over HTTP, using endpoint and client
 * credentials that the constructor takes from an IServiceUrlProvider and stores in inherited
 * properties. WaitOn calls CreateTask, which POSTs the task and keeps the returned id in _taskId.
 * It then calls WaitTask, which polls GetStatus once a second for that id. The task must be
 * created before polling, because GetStatus builds its path from _taskId. Each request method
 * first calls RequestAccessTokenAsync if AccessToken is still null.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Brimeto.Solvarix.Core.Cloud.Model.Export;
using Brimeto.Solvarix.Core.Utils.Interfaces;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.BrideRo.Basic;

namespace Brimeto.Solvarix.Core.Cloud.Sync.Processor
{
	public class SolvarixProcessorClient : BrideRoBasic
	{
		#region Members

		private readonly IAuthenticationHandler _authenticationHandler;
		private readonly IServiceUrlProvider _serviceUrlProvider;
		/// <summary>
		/// Set by CreateTask and read by GetStatus, so one instance tracks only its most recently
		/// created task.
		/// </summary>
		private Guid _taskId;
		private string _errorMessage;
		private string _outputFileName;

		#endregion

		#region Properties

		public string ErrorMessage
		{
			get { return _errorMessage; }
			set { _errorMessage = value; }
		}

		public string OutputFileName
		{
			get { return _outputFileName; }
			set { _outputFileName = value; }
		}

        private string outputFileId;

        public string OutputFileId
        {
            get { return outputFileId; }
            set { outputFileId = value; }
        }


		#endregion

		#region Constructors

		/// <summary>
		/// Copies the processor service URI, authority URI and the credential's Secret, Name and Id
		/// into base-class properties before any request method runs.
		/// </summary>
		public SolvarixProcessorClient()
		{
			_authenticationHandler = DependencyManager.Get<IAuthenticationHandler>();
			_serviceUrlProvider = DependencyManager.Get<IServiceUrlProvider>();
			ApiUrl = _serviceUrlProvider.SolvarixProcessorServiceUri;
			var credentials = _serviceUrlProvider.SolvarixProcessorClientCredential;

			ConsumerSecret = credentials.Secret;
			MyUserAgent = credentials.Name;
			ConsumerKey = credentials.Id;
			AuthorityUri = _serviceUrlProvider.SolvarixProcessorAuthorityUri;
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns Failed without polling when creation yields Guid.Empty. Otherwise it returns
		/// WaitTask's result, which is Unknown if no final status came. Missing task fields make
		/// CreateTask throw, and that exception reaches the caller.
		/// </summary>
		public async Task<ProcessorTaskStatus> WaitOn(ProcessorTask processorTask, string friendlyFileName, Action<string> messageCallback = null)
		{
			var id = await CreateTask(processorTask);
			if (id == Guid.Empty)
			{
				if (messageCallback != null)
					messageCallback("Unable to create PPM export task.");
				return ProcessorTaskStatus.Failed;
			}

			return await WaitTask(friendlyFileName, messageCallback);
		}

		public async Task<ExportConfiguration> GetPpmExportConfiguration()
		{
			// Fixed to Rugged, so the request path becomes "configuration/Export/Rugged".
			var deviceType = DeviceType.Rugged;
			if (AccessToken is null)
			{
				await RequestAccessTokenAsync();
			}

			try
			{
				var request = CreateRequest("configuration/Export/" + deviceType.ToString(), "GET");

				var response = await request.GetResponseAsync();
				using (var httpWebResponse = response as HttpWebResponse)
				{
					// The as-cast gives null for a non-HTTP response, which is turned into an
					// exception here.
					if (httpWebResponse is null) throw new HttpRequestException();

					string responseText;
					using (var httpResponseReader = httpWebResponse.GetResponseStream())
					{
						if(httpResponseReader is null) throw new IOException();
						responseText = new StreamReader(httpResponseReader).ReadToEnd();
					}
					// JSON has card exports with the word Discription instead of Description
					responseText = responseText.Replace("Discription", "Description");
					var result = JsonConvert.DeserializeObject<ExportConfiguration>(responseText);
					return result;
				}
			}
			catch (WebException webex)
			{
				// A protocol error has its body read and discarded, and the method returns null.
				// Other WebException statuses also end in null, while other exception types
				// propagate.
				if (webex.Status == WebExceptionStatus.ProtocolError)
				{
					var respStream = ((HttpWebResponse)webex.Response).GetResponseStream();
					if(respStream is null) return null;
					new StreamReader(respStream).ReadToEnd();
					respStream.Close();

				}
			}
			return null;
		}
		#endregion

		#region Private Methods

        private async Task<SolvarixTaskStatus> GetStatus()
        {
            if (AccessToken is null)
            {
                await RequestAccessTokenAsync();
            }

            try
            {
                var request = CreateRequest("tasks/" + _taskId.ToString() + "/status", "GET");

                WebResponse response = await request.GetResponseAsync();
                using (var httpWebResponse = response as HttpWebResponse)
                using (var httpResponseReader = new StreamReader(httpWebResponse.GetResponseStream()))
                {
                    var code = httpWebResponse.StatusCode;

                    // Returns null if the body deserializes to null or to something other than
                    // SolvarixTaskStatus.
                    var result = JsonConvert.DeserializeObject(httpResponseReader.ReadToEnd(),
                        typeof(SolvarixTaskStatus)) as SolvarixTaskStatus;
                    return result;
                }
            }
            catch (WebException webex)
            {
                if (webex.Status == WebExceptionStatus.ProtocolError)
                {
                    var code = ((HttpWebResponse)webex.Response).StatusCode;
                    var respStream = ((HttpWebResponse)webex.Response).GetResponseStream();
                    new StreamReader(respStream).ReadToEnd();
                    respStream.Close();
                }
            }
            return null;
        }

        private void WriteError()
        {
            var errorFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "PPMErrors.txt");
            if(!File.Exists(errorFile))
            {
                File.WriteAllText(errorFile, ErrorMessage);
            }
            else
            {
                File.AppendAllText(errorFile, string.Format("\n\n---- {0} ----------------------------------------\n", DateTime.Now.ToUniversalTime().ToString()));
                File.AppendAllText(errorFile, ErrorMessage);
            }
        }

		private async Task<Guid> CreateTask(ProcessorTask solvarixTask)
		{
			if (AccessToken is null)
			{
				await RequestAccessTokenAsync();
			}

			// The caller's token is kept if present; otherwise a refreshed id token is used. The
			// checks below still reject an empty refresh result.
			if (string.IsNullOrEmpty(solvarixTask.AccessToken))
			{
				var idTokenRefreshed = await _authenticationHandler.GetIdTokenRefreshed();
				solvarixTask.AccessToken = idTokenRefreshed;
			}

			if (string.IsNullOrEmpty(solvarixTask.AccessToken)) throw new ArgumentNullException("The token is invalid");
			if (string.IsNullOrEmpty(solvarixTask.ProjectIdentifier)) throw new ArgumentNullException("The project identifier is invalid");
			if (string.IsNullOrEmpty(solvarixTask.Description)) throw new ArgumentNullException("The description is invalid");
			if (string.IsNullOrEmpty(solvarixTask.Environment)) throw new ArgumentNullException("The environment must be specified");

			try
			{
				var request = CreateRequest("tasks", "POST");

				var result = JsonConvert.SerializeObject(solvarixTask);

				// The serialized body is written and the writer disposed, which flushes and closes
				// the request stream, before the response is requested.
				using (var requestStream = request.GetRequestStream())
				using (var requestWriter = new StreamWriter(requestStream))
					requestWriter.Write(result);

				WebResponse response = await request.GetResponseAsync();
				using (var httpWebResponse = response as HttpWebResponse)
				{
					var code = httpWebResponse.StatusCode;
					using (StreamReader httpResponseReader = new StreamReader(httpWebResponse.GetResponseStream()))
					{
						var data = httpResponseReader.ReadToEnd();
						httpResponseReader.Close();

						// The body is read as a JSON Guid and stored in _taskId before returning,
						// so later GetStatus calls poll this task.
						_taskId = (Guid)JsonConvert.DeserializeObject(data, typeof(Guid));
						return _taskId;
					}
				}
			}
			catch (WebException webex)
			{
				if (webex.Status == WebExceptionStatus.ProtocolError)
				{
					var code = ((HttpWebResponse)webex.Response).StatusCode;
					var respStream = ((HttpWebResponse)webex.Response).GetResponseStream();
					new StreamReader(respStream).ReadToEnd();
					respStream.Close();
				}
			}
			// Reached after a caught WebException; WaitOn treats Guid.Empty as failure to create.
			return Guid.Empty;
		}

		private async Task<ProcessorTaskStatus> WaitTask(string friendlyFileName, Action<string> messageCallback)
		{
			// Sixty polls, each preceded by a one-second delay, bound the wait to at least a
			// minute plus request time.
			for (var iterations = 0; iterations < 60; iterations++)
			{
				await Task.Delay(1000); // wait before next request

				// GetStatus returns null on an HTTP protocol error, and that poll is skipped
				// so the wait goes on.
				var taskStatus = await GetStatus();
				if (taskStatus == null)
					continue;

                // Name and status are joined with no separator, and the counter is zero-based. For
                // example, "a.csv" with status InProcess on the fourth poll gives "a.csvInProcess
                // (3)".
                if (messageCallback != null)
                    messageCallback(friendlyFileName + taskStatus.Status + " (" + iterations + ")");

                ProcessorTaskStatus processorTaskStatus;
				// A status string that does not parse as a ProcessorTaskStatus is skipped, and
				// polling continues.
				if (Enum.TryParse(taskStatus.Status, out processorTaskStatus))
				{
                    // Unknown, New, Submitted, InProcess and any other value keep polling. Only
                    // Successful, Failed and Canceled end the loop.
                    switch (processorTaskStatus)
					{
                        case ProcessorTaskStatus.Unknown:
                            break;
                        default:
                        case ProcessorTaskStatus.New:
                        case ProcessorTaskStatus.Submitted:
                        case ProcessorTaskStatus.InProcess:
                            break;
                        case ProcessorTaskStatus.Successful:
                        case ProcessorTaskStatus.Failed:
                        case ProcessorTaskStatus.Canceled:

                            // Results are copied into the public properties before returning, so
                            // callers read OutputFileId, ErrorMessage and OutputFileName after
                            // WaitOn completes.
                            this.OutputFileId = taskStatus.OutputFileId;
							ErrorMessage = taskStatus.ErrorMessage;
							OutputFileName = taskStatus.OutputFileName;
							return processorTaskStatus;
					}
				}

			}

			// No final status was seen within sixty polls.
			return ProcessorTaskStatus.Unknown;
		}
		#endregion
	}
}
