using System.Net;

namespace Brimeto.Solvarix.Interfaces
{
    /// <summary>
    /// The proxy the device's network settings name, if any.
    /// </summary>
    public interface IProxyInfoProvider
    {
        IWebProxy GetProxySettings();
    }
}
