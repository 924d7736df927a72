/*
 * Fetches a caster's source table over HTTP GET with basic authorisation. It uses the injected
 * proxy when one is available, and sorts the response lines into data streams, casters and
 * networks by their prefix.
 */
using Brimeto.Solvarix.DependencyInjection;
using System;
using System.IO;
using System.Net;
using System.Text;
using Brimeto.Solvarix.Interfaces;

using Android.Content;
using Android.Net;

namespace Brimeto.Solvarix.Core.Driver
{
   public partial class Internet
	{
        /// <summary>
        /// May be null if no provider is registered. CreateGetRequest checks for that before asking
        /// it for a proxy.
        /// </summary>
        private readonly IProxyInfoProvider _proxyInfoProvider;

        public Internet()
        {
			_proxyInfoProvider = DependencyManager.Get<IProxyInfoProvider>();
        }

        /// <summary>
        /// Encodes the input as ASCII, so any character outside ASCII becomes '?' before the Base64
        /// step.
        /// </summary>
        private string Base64Encode(string input)
		{
			byte[] decbyt = System.Text.Encoding.ASCII.GetBytes(input);
			return System.Convert.ToBase64String(decbyt, 0, decbyt.Length);
		}

        private HttpWebRequest CreateGetRequest(string url, string userId, string password)
        {
            // Caster login goes as basic authorisation; the proxy, where one is set, is the
            // provider's.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "GET";
            request.Headers.Add("Authorization", "Basic " + Base64Encode(userId + ":" + password));
            IWebProxy proxy = _proxyInfoProvider != null ? _proxyInfoProvider.GetProxySettings() : null;
            if (proxy != null)
                request.Proxy = proxy;
            return request;
        }

        private string PerformGetRequest(string url, string userId, string password)
        {
            // The "as" cast yields null for a non-HTTP response, which then leads to a null
            // result.
            using (HttpWebResponse response = CreateGetRequest(url, userId, password).GetResponse() as HttpWebResponse)
            {
                using (Stream stream = response != null ? response.GetResponseStream() : null)
                {
                    // The whole body is read into one string, and a missing stream gives null.
                    return stream != null ? new StreamReader(stream).ReadToEnd() : null;
                }
            }
        }

		public SourceTable GetSourceTable(string ip, string port, string userId, string password)
		{
			string[] SourceData = null;
			int IX = 0;
			string line = "";

			string serverUrl = ip + ":" + port;

            if (!serverUrl.StartsWith("http"))
                serverUrl = "http://" + serverUrl;

            string result = PerformGetRequest(serverUrl, userId, password);

			// A null or empty body returns null rather than an empty table, so callers must check
			// for null.
			if (string.IsNullOrEmpty(result))			
				return null;

            SourceTable sourceTable = new SourceTable();

            // Splitting only on '\n' leaves a trailing '\r' on each line of a CRLF response. Blank
            // lines are dropped.
            SourceData = result.Split(new char[] { '\n' },StringSplitOptions.RemoveEmptyEntries);
			IX = 0;
			while (IX < SourceData.Length)
			{
                line = SourceData[IX];
                // Lines are sorted by their first three characters, and a line with any other
                // prefix is skipped.
                if (line.StartsWith("STR"))
                    sourceTable.DataStreams.Add(SourceTable.NTRIPDataStream.ParseFromString(line));
                else if (line.StartsWith("CAS"))
                    sourceTable.Casters.Add(SourceTable.NTRIPCaster.ParseFromString(line));
                else if (line.StartsWith("NET"))
                    sourceTable.Networks.Add(SourceTable.NTRIPNetwork.ParseFromString(line));

                IX++;
			}
            return sourceTable;
		}

    }
}
