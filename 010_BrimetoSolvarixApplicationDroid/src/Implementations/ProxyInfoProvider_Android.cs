/*
 * Builds a web proxy from the Java system properties http.proxyHost and http.proxyPort, returning
 * null unless both are non-empty; host "proxy" and port "8080" give "proxy:8080".
 */
using System.Net;
using Java.Lang;
using Brimeto.Solvarix.Interfaces;

namespace Brimeto.Solvarix.Application.Droid.Implementations;

public class ProxyInfoProvider_Android : IProxyInfoProvider
{
	public IWebProxy GetProxySettings()
	{
		string property = JavaSystem.GetProperty("http.proxyHost");
		string property2 = JavaSystem.GetProperty("http.proxyPort");
		if (string.IsNullOrEmpty(property) || string.IsNullOrEmpty(property2))
		{
			return null;
		}
		return new WebProxy(property + ":" + property2);
	}
}
