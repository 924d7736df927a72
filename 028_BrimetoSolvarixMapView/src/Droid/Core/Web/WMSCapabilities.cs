/*
 * Fetches a WMS GetCapabilities document over HTTP, or loads a cached capability from a folder,
 * and exposes the parsed result through the Service and Capability fields. GetWMSCapability builds
 * the request URL with CreateCapabiltiesRequest and passes it to GetCapabilities. GetCapabilities
 * downloads the bytes, strips any DOCTYPE and any text before the XML declaration, loads the XML
 * and checks the version. It then hands the Service and Capability elements to their own parsers,
 * which share one namespace manager. Failures return false, mostly with a message in Error, and
 * the static factories turn that into null.
 */
namespace Brimeto.Solvarix.MapView.Droid.Core.Web;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Text;
using System.Xml;
using Brimeto.Solvarix.DependencyInjection;
using Brimeto.Solvarix.IDiagnostics;
using Brimeto.Solvarix.MapView.Core;
using Brimeto.Solvarix.MapView.Droid.Core.Tools;

public class WMSCapabilities
{
	public static string UserAgent = "Mozilla/5.0 (Windows NT 6.1; rv:12.0) Gecko/20120403211507 Firefox/12.0";
	public static string AndroidUserAgent = "Mozilla/5.0 (Linux; Android 6.0.1; SM-G901F Build/MMB29M) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/53.0.2785.124 Mobile Safari/537.36";

	/// <summary>
	/// Filled from the root element's version attribute during GetCapabilities and left empty for
	/// instances built from the cache.
	/// </summary>
	public string version = "";

	/// <summary>
	/// Keeps "0" when the root element has no updateSequence attribute.
	/// </summary>
	public string updateSequence = "0";

	/// <summary>
	/// Holds the message of the most recent failure. Some failure paths, such as a
	/// ServiceExceptionReport or an XML load error, return false without setting it.
	/// </summary>
	public string Error = "";

	public WMSService Service;

	public WMSCapability Capability;
    private readonly IDiagnostics diagnosticsService;
    /// <summary>
    /// Rebuilt on each GetCapabilities call and passed to the WMSService and WMSCapability parsers,
    /// so the "sm" prefix those parsers use resolves the same way for both.
    /// </summary>
    private XmlNamespaceManager namespaceManager;
    public WMSCapabilities()
	{
        this.diagnosticsService = DependencyManager.Get<IDiagnostics>();
    }

	public bool GetCapabilities(string url, ICredentials credentials)
	{
		HttpWebRequest httpWebRequest = null;
		WebResponse webResponse = null;
		Stream stream = null;
		Stream responseStream = null;
		byte[] responseBytes = null;
		// Prefixed to diagnostics messages so a log line shows which phase was running when a
		// failure or exception occurred.
		string step = "";
		try
		{
            Tools.primitives.diagnostics("Capabilities.GetCapabilities(" + url + ")");
            step = "Step 1: ";
            httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
			// A null argument falls back to the process's default credentials rather than sending
			// the request anonymously.
			httpWebRequest.Credentials = ((credentials == null) ? CredentialCache.DefaultCredentials : credentials);
			// Timeout is in milliseconds, so 60000 allows one minute.
			httpWebRequest.Timeout = 60000;
			// Accepts the server certificate only when the platform reports no SSL policy errors.
			httpWebRequest.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;
			httpWebRequest.UserAgent = AndroidUserAgent;
			// A globally configured proxy wins. Otherwise the default proxy host and port are
			// used, and an empty host sets Proxy to null, meaning a direct connection.
			if (Global.WebProxy != null)
			{
				Tools.primitives.diagnostics(step + "Capabilities.GetCapabilities: Proxy1: " + Global.WebProxy);
				httpWebRequest.Proxy = Global.WebProxy;
			}
			else
			{
				Global.GetDefaultProxy(out var proxyHost, out var proxyPort);
				if (proxyHost != string.Empty)
				{
					Tools.primitives.diagnostics("Capabilities.GetCapabilities: Proxy2: " + proxyHost + ":" + proxyPort.ToString());
					httpWebRequest.Proxy = new WebProxy(proxyHost, proxyPort);
				}
				else
				{
					httpWebRequest.Proxy = null;
				}
			}
			step = "Step 2: ";
			// TryGetResponse catches only WebException and records its message in Error. Any other
			// exception reaches the catch below.
			if (!TryGetResponse(httpWebRequest, out webResponse))
			{
				Tools.primitives.diagnostics(step + "Capabilities.GetCapabilities: GetResponse failed");
				return false;
			}
			step = "Step 3: ";
			if (!httpWebRequest.HaveResponse)
			{
				return false;
			}
			step = "Step 4: ";
			Tools.primitives.diagnostics(step + "Capabilities.GetCapabilities: has reponse");
			responseStream = webResponse.GetResponseStream();
			responseBytes = Global.ReadFully(responseStream, 64000);
		}
		catch (Exception ex)
		{
			Error = ex.Message;
			Tools.primitives.diagnostics(step + "Capabilities.GetCapabilities: exception(1): " + Error);
			return false;
		}
		finally
		{
			if (stream != null)
			{
				stream.Close();
				stream = null;
			}
			if (responseStream != null)
			{
				responseStream.Close();
				responseStream = null;
			}
			if (webResponse != null)
			{
				webResponse.Close();
				webResponse = null;
			}
			if (httpWebRequest != null)
			{
				httpWebRequest.Abort();
				httpWebRequest = null;
			}
		}
		// Reached only when the download block ended without returning. This covers a null result
		// from ReadFully.
		if (responseBytes == null)
		{
			Error = "No data returned";
			return false;
		}
		step = "Step 5: ";
		try
		{
			string response = Encoding.UTF8.GetString(responseBytes, 0, responseBytes.Length);
			// A server error report is logged and rejected before any XML parsing is attempted.
			if (response.StartsWith("<ServiceExceptionReport"))
			{
				Tools.primitives.diagnostics(response);
				Tools.primitives.diagnostics(step + "Capabilities.GetCapabilities: ");
				return false;
			}
			step = "Step 6: ";
			int index = response.IndexOf("<!DOCTYPE");
			int end = index;
			int depth = 0;
			// Scans from the "<" of the DOCTYPE, counting nested brackets so an internal subset is
			// removed whole. For "<!DOCTYPE x [<!ENTITY a 'b'>]>" the depth goes 1, 2, 1, 0, and
			// the removal ends after the last ">". A DOCTYPE at position 0 is left in place.
			if (index > 0)
			{
				do
				{
					if (response[end] == '<')
					{
						depth++;
					}
					if (response[end] == '>')
					{
						depth--;
					}
					end++;
				}
				while (depth != 0);
				response = response.Remove(index, end - index);
			}
			index = response.IndexOf("<?", StringComparison.OrdinalIgnoreCase);
			// Drops anything before the first "<?", such as stray text, so the XML declaration is
			// the first thing LoadXml sees.
			if (index > 0)
			{
				response = response.Remove(0, index);
			}
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, LoadXml does not fetch external DTDs or entities.
			xmlDocument.XmlResolver = null;
			try
			{
				xmlDocument.LoadXml(response);
			}
			catch
			{
                Tools.primitives.diagnostics(step + "Capabilities.GetCapabilities.LoadXml: ");
                return false;
			}
			step = "Step 7: ";
			NameTable nt = new NameTable();
			namespaceManager = new XmlNamespaceManager(nt);
			if (((XmlElement)xmlDocument.DocumentElement).Attributes["version"] != null)
			{
				version = ((XmlElement)xmlDocument.DocumentElement).Attributes["version"].Value;
				if (version != "1.0.0" && version != "1.1.0" && version != "1.1.1" && version != "1.3.0")
				{
					Error = "WMS Version " + version + " is not currently supported";
					Trace.WriteLine("GetCapabilities error(1): " + Error);
					diagnosticsService.MapDiagnostics("GetCapabilities error(1): " + Error);
					return false;
				}
				namespaceManager.AddNamespace(string.Empty, "http://www.opengis.net/wms");
				// Binding "sm" per version lets the same "sm:Service" and "sm:Capability" queries
				// work for 1.3.0, which uses the WMS namespace, and for the older accepted
				// versions, which bind "sm" to the empty URI.
				if (version == "1.3.0")
				{
					namespaceManager.AddNamespace("sm", "http://www.opengis.net/wms");
				}
				else
				{
					namespaceManager.AddNamespace("sm", "");
				}
				namespaceManager.AddNamespace("xlink", "http://www.w3.org/1999/xlink");
				namespaceManager.AddNamespace("xsi", "http://www.w3.org/2001/XMLSchema-instance");
			}
			else
			{
				Error = "No service version number was found in the capabilities XML file!";
				Trace.WriteLine("GetCapabilities error(1): " + Error);
				diagnosticsService.MapDiagnostics("GetCapabilities error(1): " + Error);
				return false;
			}
			if (((XmlElement)xmlDocument.DocumentElement).Attributes["updateSequence"] != null)
			{
				updateSequence = ((XmlElement)xmlDocument.DocumentElement).Attributes["updateSequence"].Value;
			}
			step = "Step 8: ";
			XmlNode serviceNode = xmlDocument.DocumentElement.SelectSingleNode("sm:Service", namespaceManager);
			if (serviceNode == null)
			{
				Error = "No Service element returned";
				Tools.primitives.diagnostics(step + "GetCapabilities error(1): " + Error);
				return false;
			}
			Service = new WMSService(namespaceManager);
			if (!Service.Parse(serviceNode))
			{
				Error = "Error processing Service";
				Tools.primitives.diagnostics(step + "GetCapabilities error(3): " + Error);
				return false;
			}
			step = "Step 9: ";
			XmlNode capabilityNode = xmlDocument.DocumentElement.SelectSingleNode("sm:Capability", namespaceManager);
			if (capabilityNode == null)
			{
				Error = "No Service element returned";
				Tools.primitives.diagnostics(step + "GetCapabilities error(1): " + Error);
				return false;
			}
			Capability = new WMSCapability(namespaceManager);
			if (!Capability.Parse(capabilityNode))
			{
				Error = "Error processing Capability";
				Tools.primitives.diagnostics(step + "GetCapabilities error(4): " + Error);
				return false;
			}
			step = "Step 10: ";
		}
		catch (Exception ex)
		{
			Error = ex.Message;
			Tools.primitives.diagnostics(step + "Capabilities.GetCapabilities exception(2): " + Error);
			return false;
		}
		Tools.primitives.diagnostics("Capabilities.GetCapabilities OK");
		return true;
	}

	/// <summary>
	/// Reads and writes a static flag, so setting it on one instance changes WMS diagnostics for
	/// all instances.
	/// </summary>
	public bool Diagnostics
	{
		get
		{
			return Brimeto.Solvarix.MapView.Droid.Core.Tools.primitives.WMSdiagnostics;
		}
		set
		{
            Brimeto.Solvarix.MapView.Droid.Core.Tools.primitives.WMSdiagnostics = value;
		}
	}

	[DebuggerNonUserCode]
	private bool TryGetResponse(HttpWebRequest httpWebRequest, out WebResponse webResponse)
	{
		webResponse = null;
		try
		{
			webResponse = httpWebRequest.GetResponse();
		}
		catch (WebException ex)
		{
			Error = ex.Message;
			webResponse = null;
			return false;
		}
		return true;
	}

	/// <summary>
	/// Looks for the folder mapProviderTileCacheFolder/mapProviderName. The returned instance has
	/// only Capability set; Service stays null and version stays empty.
	/// </summary>
	public static WMSCapabilities GetCachedWMSCapability(string mapProviderTileCacheFolder, string mapProviderName)
	{
		if (string.IsNullOrEmpty(mapProviderTileCacheFolder) || !Directory.Exists(mapProviderTileCacheFolder))
		{
			return null;
		}
		if (string.IsNullOrEmpty(mapProviderName))
		{
			return null;
		}
		string cacheFolder = Path.Combine(mapProviderTileCacheFolder, mapProviderName);
		if (!Directory.Exists(cacheFolder))
		{
			return null;
		}
		WMSCapabilities wMSCapabilities = new WMSCapabilities();
		WMSCapability wMSCapability = wMSCapabilities.ParseCachedCapability(cacheFolder);
		if (wMSCapability == null)
		{
			return null;
		}
		wMSCapabilities.Capability = wMSCapability;
		return wMSCapabilities;
	}

	/// <summary>
	/// Asks the server at url for its capabilities; null when the request or parsing fails.
	/// </summary>
	public static WMSCapabilities GetWMSCapability(string url, ICredentials credentials)
	{
		WMSCapabilities wMSCapabilities = new WMSCapabilities();
		return wMSCapabilities.GetCapabilities(CreateCapabiltiesRequest(url), credentials) ? wMSCapabilities : null;
	}

	public static string CreateCapabiltiesRequest(string url)
	{
		StringBuilder stringBuilder = new(url);
		if (url.Contains("?"))
		{
			if (!stringBuilder.ToString().EndsWith("&") && !stringBuilder.ToString().EndsWith("?"))
			{
				stringBuilder.Append("&");
			}
		}
		else
		{
            stringBuilder.Append("?");
		}
		if (!url.ToLower().Contains("service=wms"))
		{
			stringBuilder.AppendFormat("SERVICE=WMS&");
		}
		if (!url.ToLower().Contains("request=getcapabilities"))
		{
			stringBuilder.AppendFormat("REQUEST=GetCapabilities&");
		}
		return stringBuilder.ToString();
	}
	/// <summary>
	/// Cuts everything from a case-sensitive "VERSION=" onward, then trims trailing "&amp;". For
	/// example, "a?S=1&amp;VERSION=1.1.1&amp;X=2" becomes "a?S=1", so parameters after VERSION are
	/// dropped too. A match at index 0, or no match, returns the URL unchanged.
	/// </summary>
	private static string RemoveVersionParameter(string url)
	{
		int index = url.IndexOf("VERSION=");
		if (index < 1)
		{
			return url;
		}
		url = url.Substring(0, index);
		url = url.TrimEnd('&');
		return url;
	}

	private WMSCapability ParseCachedCapability(string path)
	{
		new DirectoryInfo(path);
		// Passes a null namespace manager and parses from the folder path rather than from an XML
		// node.
		WMSCapability wMSCapability = new WMSCapability(null);
		if (!wMSCapability.Parse(path))
		{
			return null;
		}
		return wMSCapability;
	}
}
